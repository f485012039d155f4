/*
 * Keeps picked-up items as children of an inventory bar and shows at most four at a time in a
 * vertical column starting at startIndex, spaced 2.05 units apart. AddItem puts a new item first
 * with a spin and a move tween. ScrollUp, ScrollDown and Remove change which children are visible
 * by calling Reorder.
 */
using UnityEngine;

public class Inventory : MonoBehaviour
{
	public static Inventory instance;
	public GameObject currentDraggedItem;
	
	private int startIndex = 0;
	private float spacing = 2.05f;
	private Vector2 firstPosition = new Vector2(1.1f, 3.1f);
	
	void OnEnable()
	{
		instance = this;
	}
	
	void OnDisable()
	{
		instance = null;
	}
	
	public void ScrollDown()
	{
		int childCount = transform.childCount;
		// Scrolls only while a child lies past the visible four, so six children allow startIndex
		// up to 2.
		if(childCount > 4)
		{
			if(startIndex + 4 < childCount)
			{
				startIndex++;
				Reorder();
			}
		}
	}
	
	public void ScrollUp()
	{
		if(startIndex > 0)
		{
			startIndex--;
			Reorder();
		}
	}
	
	public void AddItem(GameObject item)
	{ 
		//Check for duplicate
		int childCount = transform.childCount;
		for(int i = 0; i < childCount; i ++)
		{
			Transform child = transform.GetChild(i);
			if(child.gameObject == item)
			{
				return;
			}
		}
		
		//Effect
		DragDropEffectManager.instance.PickParticleEffect(item.transform.position);
		
		//Position
		Vector3 end = transform.position;
		end.x += firstPosition.x;
		end.y += firstPosition.y;
		
		//Parenting
		item.transform.SetParent(transform);
		
		//Place to center, and pop out
		item.transform.SetAsFirstSibling();
		startIndex = 0;
		// The item's old position is restored after Reorder so the tween to end starts where the
		// item was picked up.
		Vector3 start = item.transform.position;
		Reorder();
		item.transform.position = start;
		LeanTween.rotateZ(item, 720, 0.5f);

		//Move out, and reorder again
		LeanTween.move(item, end, 0.5f).setOnComplete(() => { Reorder(); } );
	}

	/// <summary>
	/// Removes the item from the inventory bar
	/// </summary>
	public void Remove(GameObject item)
	{
		item.transform.SetParent(null); //Remove from bar
		Object.Destroy(item); //destroy it
		instance.Reorder(); //Force reordering
	}
	
	public void Reorder()
	{
		int childCount = transform.childCount;
		float startY = firstPosition.y;
		
		if(startIndex + 4 > childCount)
		{
			// Clamps so the last four stay visible. With fewer than four children this goes
			// negative, for example -2 with two children, and the range check still shows them
			// all.
			startIndex = childCount - 4;
		}
		
		for(int i = 0; i < childCount; ++i)
		{
			Transform child = transform.GetChild(i);
			
			if(i >= startIndex && i < startIndex + 4)
			{
				child.gameObject.SetActive(true);
				Vector3 position = child.position;
				position.y = startY;
				child.position = position;
				startY -= spacing;
			}
			else
			{
				child.gameObject.SetActive(false);
			}
		} 
	}
}
