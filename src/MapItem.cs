/*
 * Drives one map tile named by its level number. A locked level shows as a half-transparent,
 * unclickable silhouette, and an opened level fades out its hexes. Clicking loads the tile's
 * scene, or toggles the IAP animator for levels above 2 when the full version is not owned.
 */
using UnityEngine;
using UnityEngine.Events;

public class MapItem : MonoBehaviour
{
	public string scene;
	
	private Transform map;
	private Animator iapAnimator;
	private AudioClip mapClip;
	private Utility utility;
	
	private int level;
	
	void Awake()
	{
		map = transform.Find("map");
		iapAnimator = GameObject.Find("IAP").GetComponent<Animator>();
		mapClip = transform.parent.GetComponent<AudioSource>().clip;
		utility = transform.parent.GetComponent<Utility>();
		// The object's name must parse as an integer and is the 1-based level, so a tile named 3
		// reads level[2].
		level = int.Parse(gameObject.name);
		
		map.GetComponent<SpriteButton>().onPointerClick.AddListener(OnMapClicked);
	}
	
	void Start()
	{
		if(SaveLoadSystem.Instance.slot.level[level - 1] == LevelProgress.Locked)
		{
			//Turn to silhouette
			SpriteRenderer sr = map.GetComponent<SpriteRenderer>();
			Color c = sr.color;
			c.a = 0.5f;
			sr.color = c;
			map.GetComponent<Collider2D>().enabled = false;	
		}
		else //If the level has been opened
		{
			Transform hexes = transform.Find("hexes");
			LeanTween.alpha(hexes.gameObject, 0, 1.5f);
			foreach(Transform child in hexes)
			{
				LeanTween.scale(child.gameObject, new Vector3(0.5f, 0.5f, 1.0f), 1.5f);
			}
		}
	}
	
	void OnMapClicked()
	{	
		if( level > 2 && !SaveLoadSystem.Instance.config.fullversion)
		{
			iapAnimator.SetTrigger("toggle");
		}
		else
		{
			utility.PlayAudioClip(mapClip);
			Application.LoadLevel(scene);
		}
	}
}
