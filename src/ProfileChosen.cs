/*
 * Routes a profile button's click: buttons still under Grid become new profiles, and all others
 * load the slot named like the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProfileChosen : MonoBehaviour
{
	void Awake()
	{
		//Assign Click event
		GetComponent<Button>().onClick.AddListener(OnClick);
	}
	
	void OnClick()
	{
		if(transform.parent.name == "Grid")
		{
			ProfileSelection.instance.AddToProfile(transform);
		}
		else
		{
			ProfileSelection.instance.LoadSlot(gameObject.name);
		}
	}
}
