/*
 * Plants a seed when an inventory item is dropped on this field. The dropped DraggableItem's data
 * string is looked up in plants; a match spawns that SeedField's prefab as a child, and a miss
 * triggers the wrong-match reaction.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

[System.Serializable] public class SeedField
{
	public string data;
	public GameObject plant;
}

public class DroppableField : MonoBehaviour, IDropHandler 
{
	public List<SeedField> plants;
	private AudioSource growSfxRef;
	
	private void Awake () 
	{
		growSfxRef = GetComponent<AudioSource>();
	}
	
	public void OnDrop(PointerEventData eventData)
	{
		DraggableItem droppedItem = eventData.pointerDrag.GetComponent<DraggableItem>();
		var field = eventData.pointerCurrentRaycast.gameObject;
		// Drops from objects without a DraggableItem, or with no raycast target, are ignored.
		if(droppedItem == null || field == null) return;
		GameObject newItem = IsMatched(droppedItem.data);
		if(newItem)
		{
			droppedItem.ResetDrag();
			Inventory.instance.currentDraggedItem = null;
			Inventory.instance.Reorder();
			growSfxRef.Play();
			// Example: a target at local (2,1,0) with local z scale 0.8 gives a child at local
			// (2,1,-1) scaled (0.8,0.8,1); SetParent with false keeps these as local values.
			var instantiateItem = Instantiate(newItem, field.transform.localPosition, Quaternion.identity) as GameObject;
			var t = instantiateItem.transform.localPosition;
			t.z--;
			instantiateItem.transform.position = t;
			var z = field.transform.localScale.z;
			instantiateItem.transform.localScale = new Vector3(z, z, 1);
			instantiateItem.transform.SetParent(transform, false);
		}
		else
		{
			NonoController.instance.Wrong();
			DragDropEffectManager.instance.WrongMatchSoundEffect();
		}
	}
	
	private GameObject IsMatched(string data)
	{
		// The first entry with equal data wins, and no match returns null.
		int len = plants.Count;
		for(int i = 0; i < len; i++)
			if(plants[i].data == data) return plants[i].plant;
		return null;
	}
}
