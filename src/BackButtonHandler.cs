/*
 * Invokes BackEvent once on each frame Escape is first pressed.
 */
using UnityEngine;
using UnityEngine.Events;

public class BackButtonHandler : MonoBehaviour 
{
	public UnityEvent BackEvent;
	
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape)) BackEvent.Invoke();
	}
}
