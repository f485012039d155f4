/*
 * A clickable sprite that shows clickedSprite while pressed, restores the sprite it had at Awake
 * on release, and invokes onPointerClick on a click.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

[RequireComponent (typeof (SpriteRenderer))]
public class SpriteButton : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
	public Sprite clickedSprite;
	public UnityEvent onPointerClick;
	
	private SpriteRenderer spriteRendererRef;
	private Sprite normalSprite;
	
	void Awake ()
	{
		spriteRendererRef = GetComponent<SpriteRenderer>();
		normalSprite = spriteRendererRef.sprite;
	}
	
	public void OnPointerDown(PointerEventData eventData)
	{
		// Both swaps are skipped when no clickedSprite is assigned, so the sprite is then never
		// changed.
		if(clickedSprite) spriteRendererRef.sprite = clickedSprite;
	}
	
	public void OnPointerClick(PointerEventData eventData)
	{
		onPointerClick.Invoke();
	}
	
	public void OnPointerUp(PointerEventData eventData)
	{
		if(clickedSprite) spriteRendererRef.sprite = normalSprite;
	}
}
