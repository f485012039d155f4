/*
 * Shows gallery items one at a time from the Items child, and the up and down sprite buttons step
 * through them while the number and description text update. Every item is activated in Awake so
 * that each GalleryItem's Awake runs and drops locked entries. The items are then hidden in Start
 * before the first one is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GallerySystem : MonoBehaviour
{
	private Text numberText;
	private Text descriptionText;
	private Transform items;
	private Transform currentItem;
	
	private SpriteButton upButton;
	private SpriteButton downButton;
	
	private int index;
	
	void Awake()
	{
		numberText = transform.Find("Background").Find("Number Text").GetComponent<Text>();
		descriptionText = transform.Find("Background").Find("Panel").Find("Description Text").GetComponent<Text>();
		items = transform.Find("Items");
		
		upButton = GameObject.Find("menu-up-button").GetComponent<SpriteButton>();
		downButton = GameObject.Find("menu-down-button").GetComponent<SpriteButton>();

		foreach(Transform item in items)
		{
			item.gameObject.SetActive(true);
		}
	}
	
	IEnumerator Start()
	{
		foreach(Transform item in items)
		{
			item.gameObject.SetActive(false);
		}
		// Items destroyed in Awake leave the child list only at the end of this frame.
		yield return null;
		RefreshItem();
	}
	
	void OnEnable()
	{
		upButton.onPointerClick.AddListener(PrevItem);
		downButton.onPointerClick.AddListener(NextItem);
	}
	
	void OnDisable()
	{
		upButton.onPointerClick.RemoveListener(PrevItem);
		downButton.onPointerClick.RemoveListener(NextItem);
	}
	
	void RefreshItem()
	{
		// index is zero-based over the remaining children, and the text shows it plus one, so
		// index 0 reads # 1.
		currentItem = items.GetChild(index);
		currentItem.gameObject.SetActive(true);
		numberText.text = "# " + (index + 1);
		GalleryItem galleryItem = currentItem.GetComponent<GalleryItem>();
		descriptionText.text = galleryItem.nameItem + "\n\n" + galleryItem.description;

		// Puts the description text back at world y 0 each time an item is shown.
		Vector3 newPosition = descriptionText.rectTransform.position;
		newPosition.y = 0;
		descriptionText.rectTransform.position = newPosition;
	}
	
	public void NextItem()
	{	
		// Stops at the last child and does not wrap around.
		if(index < items.childCount - 1)
		{
			index ++;
			currentItem.gameObject.SetActive(false);
			RefreshItem();
		}
	}
	
	public void PrevItem()
	{	
		if(index > 0)
		{
			index--;
			currentItem.gameObject.SetActive(false);
			RefreshItem();
		}
	}
}
