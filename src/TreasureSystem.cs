/*
 * Scrolls a ScrollRect by deltaScrolling of its normalized range for each press of the up or down
 * sprite button. The listeners are added while the object is enabled and removed when it is
 * disabled.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public class TreasureSystem : MonoBehaviour
{	
	private ScrollRect scroller;
	private SpriteButton upButton;
	private SpriteButton downButton;
	
	public float deltaScrolling = 0.2f;
	
	void Awake()
	{
		scroller = GetComponent<ScrollRect>();
		upButton = GameObject.Find("menu-up-button").GetComponent<SpriteButton>();
		downButton = GameObject.Find("menu-down-button").GetComponent<SpriteButton>();
	}
	
	void OnEnable()
	{
		upButton.onPointerClick.AddListener(UpItem);
		downButton.onPointerClick.AddListener(DownItem);
	}
	
	void OnDisable()
	{
		upButton.onPointerClick.RemoveListener(UpItem);
		downButton.onPointerClick.RemoveListener(DownItem);
	}
	
	void UpItem()
	{
		// A normalized position of 1 is the top, so scrolling up adds, and 0.2 moves a fifth of
		// the scrollable range.
		scroller.verticalNormalizedPosition += deltaScrolling;
	}
	
	void DownItem()
	{
		scroller.verticalNormalizedPosition -= deltaScrolling;
	}
}
