/*
 * Lets a sprite be dragged with the pointer through the EventSystem. Beginning a drag scales the
 * sprite up, fades it and disables its collider, dragging makes it follow the pointer in world
 * space, and ending the drag tweens it back to where it started. It registers itself with
 * Inventory whenever it is enabled, and ResetDrag restores the parent, position, scale and color
 * it had in Awake.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(BoxCollider2D), typeof(SpriteRenderer))]
public class DraggableItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	public string data;
	public float dragScale = 1.5f;
	public Vector2 dragOffset;
	
	private Vector3 startPosition;
	private BoxCollider2D boxColliderRef;
	private SpriteRenderer spriteRendererRef;
	
	private Transform firstParent;
	private Vector3 firstPosition;
	private Color firstColor;
	private Vector3 firstScale;

	void Awake()
	{
		boxColliderRef = GetComponent<BoxCollider2D>();
		spriteRendererRef = GetComponent<SpriteRenderer>();
		//allow reset
		firstParent = transform.parent;
		firstPosition = transform.localPosition;
		firstColor = spriteRendererRef.color;
		firstScale = transform.localScale;
	}

	void OnEnable()
	{
		if(Inventory.instance)
			Inventory.instance.AddItem(gameObject);
	}

	public void ResetDrag()
	{
		// Deactivating first matters because reactivating it later runs OnEnable, which adds the
		// item to the Inventory again.
		gameObject.SetActive(false);
		transform.SetParent(firstParent, false);		
		boxColliderRef.enabled = true;
		transform.localPosition = firstPosition;		
		transform.localScale = firstScale;		
		spriteRendererRef.color = firstColor;
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		Inventory.instance.currentDraggedItem = gameObject;
		startPosition = transform.position;
		LeanTween.scale(gameObject, new Vector3(dragScale, dragScale), 0.2f).setEase(LeanTweenType.easeOutElastic);
		LeanTween.alpha(gameObject, 0.75f, 0.2f);
		// Turning the collider off while dragging lets pointer raycasts reach objects under the
		// item.
		boxColliderRef.enabled = false;

		DragDropEffectManager.instance.PickSoundEffect();
	}

	public void OnDrag(PointerEventData eventData)
	{
		Vector3 targetPosition = Camera.main.ScreenToWorldPoint(eventData.position);

		targetPosition.x += dragOffset.x;
		targetPosition.y += dragOffset.y;
		// Z is forced to 0 because the converted point takes the camera's depth.
		targetPosition.z = 0;

		transform.position = targetPosition;
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		Inventory.instance.currentDraggedItem = null;
		LeanTween.move(gameObject, startPosition, 0.2f);
		LeanTween.scale(gameObject, new Vector3(1, 1), 0.2f);
		LeanTween.alpha(gameObject, 1, 0.2f);
		boxColliderRef.enabled = true;
	}
}
