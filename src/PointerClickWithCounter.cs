/*
 * Blocks onClickEvent until counter reaches zero. Each DecreaseCounter call counts down, and at
 * zero it schedules onCounterFinish after delay seconds.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class PointerClickWithCounter : MonoBehaviour, IPointerClickHandler
{
	public UnityEvent onClickEvent;
	public UnityEvent onCounterFinish;
	public int counter = 0;
	public float delay = 0;

	public void OnPointerClick(PointerEventData eventData)
	{
		if (counter == 0)
			onClickEvent.Invoke();
	}

	public void DecreaseCounter()
	{
		counter--;
		if (counter <= 0)
		{
			counter = 0;
			// Invoked by method name, and each call that ends at zero schedules another finish.
			Invoke("InvokeEvent", delay);
		}
	}

	void InvokeEvent()
	{
		onCounterFinish.Invoke();
	}
}
