/*
 * Forwards each pointer click on this object to the listeners of OnClickHandler.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class ClickHandler : MonoBehaviour, IPointerClickHandler
{
	public UnityEvent OnClickHandler;
	public void OnPointerClick(PointerEventData eventData)
	{
		OnClickHandler.Invoke();
	}
}
