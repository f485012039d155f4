/*
 * Moves a UI element upward each frame at speed units per second and loops it endlessly.
 */
using UnityEngine;

public class CreditScrolling : MonoBehaviour
{
	private RectTransform trans;

	public float speed = 100f;
	public float yTop = 2000;
	public float yBottom = -1000;

	void Awake()
	{
		trans = GetComponent<RectTransform>();
	}

	void Update()
	{
		Vector2 position = trans.anchoredPosition;
		position.y += speed * Time.deltaTime;
	
		// Wraps only after passing yTop, and any overshoot is discarded.
		if (position.y > yTop)
		{	
			position.y = yBottom;
		}		
		trans.anchoredPosition = position;
	}
}
