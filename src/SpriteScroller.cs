/*
 * Scrolls the renderer's material texture each frame along the selected axes.
 */
using UnityEngine;

public class SpriteScroller : MonoBehaviour
{
	public float scrollSpeed = 0.5f;
	public bool vertical = true;
	public bool horizontal;
	
	private Renderer rendererRef;
	
	void Start () 
	{
		rendererRef = GetComponent<Renderer>();
	}
	
	void Update ()
	{
		// This is the fractional part: at 3.2 s with speed 0.5, 1.6 % 1 gives 0.6. With neither
		// axis set, the offset is left untouched.
		float offset = Time.time * scrollSpeed % 1;
		if(horizontal && vertical) rendererRef.material.mainTextureOffset = new Vector2(offset, offset);
		else if(horizontal) rendererRef.material.mainTextureOffset = new Vector2(offset, 0);
		else if(vertical) rendererRef.material.mainTextureOffset = new Vector2(0, offset);
	}
}
