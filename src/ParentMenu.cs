/*
 * When the full version is owned, hides the Selrilor button and moves the More Apps button into
 * its place.
 */
using UnityEngine;

public class ParentMenu : MonoBehaviour
{
	GameObject selrilorButton;
	GameObject moreAppsButton;
	
	void Awake()
	{
		selrilorButton = transform.Find("Selrilor Button").gameObject;
		moreAppsButton = transform.Find("More Apps Button").gameObject;
		
		if(SaveLoadSystem.Instance.config.fullversion)
		{
			moreAppsButton.transform.position = selrilorButton.transform.position;
			selrilorButton.SetActive(false);
		}
	}
}
