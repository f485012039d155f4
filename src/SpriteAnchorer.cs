/*
 * Places the object once, at Start, against an edge or corner of the main camera's view chosen by
 * anchor, shifted by offset; z is kept unchanged.
 */
using UnityEngine;

public class SpriteAnchorer : MonoBehaviour
{
	public TextAnchor anchor;
	public Vector2 offset;
	
	void Start ()
	{
		// Cache for performance
		Vector3 minCamPos = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 0));
		// World positions of the view's bottom-left and top-right corners; the results are written
		// as local positions.
		Vector3 maxCamPos = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, 0));
		
		switch (anchor)
		{
		// Example: with the view spanning x -5 to 5 and y -3 to 3 and offset (1,-1), UpperLeft
		// gives (-4, 2).
		case TextAnchor.UpperLeft:
			transform.localPosition = new Vector3(minCamPos.x + offset.x, maxCamPos.y + offset.y, transform.localPosition.z);
			break;
		// Center columns and rows use offset alone, so they are measured from 0, not from the
		// camera's position.
		case TextAnchor.UpperCenter:
			transform.localPosition = new Vector3(offset.x, maxCamPos.y + offset.y, transform.localPosition.z);
			break;
		case TextAnchor.UpperRight:
			transform.localPosition = new Vector3(maxCamPos.x + offset.x, maxCamPos.y + offset.y, transform.localPosition.z);
			break;
		case TextAnchor.MiddleLeft:
			transform.localPosition = new Vector3(minCamPos.x + offset.x, offset.y, transform.localPosition.z);
			break;
		case TextAnchor.MiddleCenter:
			transform.localPosition = new Vector3(offset.x, offset.y, transform.localPosition.z);
			break;
		case TextAnchor.MiddleRight:
			transform.localPosition = new Vector3(maxCamPos.x + offset.x, offset.y, transform.localPosition.z);
			break;
		case TextAnchor.LowerLeft:
			transform.localPosition = new Vector3(minCamPos.x + offset.x, minCamPos.y + offset.y, transform.localPosition.z);
			break;
		case TextAnchor.LowerCenter:
			transform.localPosition = new Vector3(offset.x, minCamPos.y + offset.y, transform.localPosition.z);
			break;
		case TextAnchor.LowerRight:
			transform.localPosition = new Vector3(maxCamPos.x + offset.x, minCamPos.y + offset.y, transform.localPosition.z);
			break;
		}
	}
}
