/*
 * Each time the component is enabled it waits delay seconds of scaled time, then invokes onDelay
 * once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

public class DelayedEvent : MonoBehaviour
{
	public float delay = 1f;
	public UnityEvent onDelay;
	void OnEnable()
	{
		StartCoroutine(DelayedMethod());
	}
	IEnumerator DelayedMethod()
	{
		yield return new WaitForSeconds(delay);
		onDelay.Invoke();
	}
}
