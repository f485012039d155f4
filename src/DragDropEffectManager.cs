/*
 * Plays the shared pick, match and wrong-match sounds through one required AudioSource and spawns
 * the pick particle prefab. Other scripts reach it through a static instance while it is enabled.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class DragDropEffectManager : MonoBehaviour
{
	public static DragDropEffectManager instance;

	public GameObject pickParticleEffect;
	public AudioClip matchSoundEffect;
	public AudioClip wrongMatchSoundEffect;
	public AudioClip pickSoundEffect;
	private AudioSource audioSourceRef;

	void Awake()
	{
		audioSourceRef = GetComponent<AudioSource>();
	}

	void OnEnable()
	{
		instance = this;
	}

	/// <summary>
	/// Clearing on disable means callers reading instance get null while this object is inactive.
	/// </summary>
	void OnDisable()
	{
		instance = null;
	}

	public void PickParticleEffect(Vector3 position)
	{
		Instantiate(pickParticleEffect, position, Quaternion.identity);
	}

	public void PickSoundEffect()
	{
		audioSourceRef.PlayOneShot(pickSoundEffect);
	}

	public void MatchSoundEffect()
	{
		audioSourceRef.PlayOneShot(matchSoundEffect);
	}

	public void WrongMatchSoundEffect()
	{
		audioSourceRef.PlayOneShot(wrongMatchSoundEffect);
	}
}
