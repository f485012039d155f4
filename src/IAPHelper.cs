/*
 * Relays the IAPNonoSystem success event to this object's own onSuccess event and forwards unlock
 * requests. It removes its listener when destroyed.
 */
using UnityEngine;
using UnityEngine.Events;

public class IAPHelper : MonoBehaviour
{	
	public UnityEvent onSuccess = new UnityEvent();
	
	private UnityEvent refer;
	
	void Start()
	{
		refer = IAPNonoSystem.Instance.onSuccess;
		refer.AddListener(OnSuccess);		
	}
	
	void OnDestroy()
	{
		if(refer != null)
		{
			refer.RemoveListener(OnSuccess);	
		}
	}
	
	void OnSuccess()
	{
		onSuccess.Invoke();
	}
	
	public void UnlockFullversion()
	{
		IAPNonoSystem.Instance.UnlockFullversion();
	}	
}
