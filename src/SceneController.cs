/*
 * Loads a minigame scene additively over the current one and later removes it. LoadMinigame
 * records the enabled state of the renderers and 2D colliders under this object and turns them
 * off, mutes its audio, freezes its animators and hides two child objects. RemoveMinigame restores
 * those states and destroys the object named Minigame, and isInScene keeps the two calls
 * alternating.
 */
using UnityEngine;

public class SceneController : MonoBehaviour
{
	public static SceneController Instance;
	
	private Renderer[] sceneRenderers;
	private bool[] sceneRenderersState;

	private Collider2D[] sceneColliders;
	private bool[] sceneCollidersState;

	private AudioSource[] sceneAudioSources;
	private Animator[] sceneAnimators;

	private GameObject defaultObject;	
	private GameObject sceneObject;

	private bool isInScene = true;
	private string prevMinigame;

	void Awake()
	{
		Instance = this;
		defaultObject = transform.Find("Default Object").gameObject;
		sceneObject = transform.Find("Scene Object").gameObject;
	}

	public void LoadMinigame(string minigame)
	{
		if(isInScene)
		{
			isInScene = false;
			prevMinigame = minigame;

			// The components are collected again on each load, so they match what sits under this
			// object at that moment.
			sceneRenderers = GetComponentsInChildren<Renderer>();
			sceneRenderersState = new bool[sceneRenderers.Length];
			sceneColliders = GetComponentsInChildren<Collider2D>();
			sceneCollidersState = new bool[sceneColliders.Length];
			sceneAudioSources = GetComponentsInChildren<AudioSource>();
			sceneAnimators = GetComponentsInChildren<Animator>();

			for(int i = 0; i < sceneColliders.Length; i++)
			{
				Collider2D col = sceneColliders[i];
				sceneCollidersState[i] = col.enabled;				
				col.enabled = false;
			}

			for(int i = 0; i < sceneRenderers.Length; i++)
			{
				Renderer rend = sceneRenderers[i];
				sceneRenderersState[i] = rend.enabled;
				rend.enabled = false;
			}

			foreach (AudioSource snd in sceneAudioSources)
			{
				// Only enabled flags are saved, and RemoveMinigame sets volume and animator speed
				// to 1 whatever they were before.
				snd.volume = 0;
			}

			foreach (Animator anim in sceneAnimators)
			{
				anim.speed = 0;
			}

			defaultObject.SetActive(false);
			sceneObject.SetActive(false);

			Application.LoadLevelAdditive(minigame);
		}
	}

	public void ReloadMinigame()
	{
		// Replaces the loaded minigame with a fresh copy of the last one loaded and leaves
		// isInScene unchanged.
		Object.DestroyImmediate(GameObject.Find("Minigame"));	
		Application.LoadLevelAdditive(prevMinigame);
	}
	
	public void RemoveMinigame()
	{
		if(!isInScene)
		{
			isInScene = true;

			for(int i = 0; i < sceneColliders.Length; i++)
			{
				Collider2D col = sceneColliders[i];
				col.enabled = sceneCollidersState[i];
			}

			for(int i = 0; i < sceneRenderers.Length; i++)
			{
				Renderer rend = sceneRenderers[i];
				rend.enabled = sceneRenderersState[i];
			}

			foreach (AudioSource snd in sceneAudioSources)
			{
				snd.volume = 1;
			}

			foreach (Animator anim in sceneAnimators)
			{
				anim.speed = 1;
			}

			Object.DestroyImmediate(GameObject.Find("Minigame"));
			defaultObject.SetActive(true);
			sceneObject.SetActive(true);
		}
	}
}
