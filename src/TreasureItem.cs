/*
 * Shows a treasure's unlocked or locked child depending on whether its integer name is in the
 * slot's unlocked list. A tap sets the tapped animation flag, and the sound plays only when the
 * treasure is unlocked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TreasureItem : MonoBehaviour, IPointerClickHandler
{	
	private Animator animator;
	private AudioSource audio;
	private Transform unlocked;
	
	void Awake()
	{
		unlocked = transform.Find("unlocked");
		Transform locked = transform.Find("locked");
		animator = unlocked.GetComponent<Animator>();
		audio = GetComponent<AudioSource>();
		
		if(SaveLoadSystem.Instance.slot.unlockedTreasure.Contains(int.Parse(gameObject.name)))
		{
			locked.gameObject.SetActive(false);
		}
		else
		{
			unlocked.gameObject.SetActive(false);
		}
	}
	
	public void OnPointerClick(PointerEventData eventData)
	{
		animator.SetBool("tapped", true);
		if(unlocked.gameObject.activeSelf)
		{
			audio.Play();
		}
	}
}
