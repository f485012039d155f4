/*
 * Holds one gallery entry's localized name and description, chosen from descriptions by the saved
 * language. The entry removes itself while its required level is not yet reached.
 */
using UnityEngine;

[System.Serializable]
public class GalleryItemDescription
{
	public NonoLanguage language;//default is english

	public string nameItem;
	[TextArea(3, 10)]
	public string description;
}
public class GalleryItem : MonoBehaviour
{

	public GalleryItemDescription[] descriptions;
	
	public int minimumLevel;
	
	[HideInInspector]
	public string nameItem;
	public string description;

	void Awake()
	{
		if(minimumLevel > 0)
		{
			// minimumLevel is 1-based, so 3 reads level[2], and a Locked or Unlocked value there
			// destroys the item.
			LevelProgress p = SaveLoadSystem.Instance.slot.level[minimumLevel - 1];
			if( p == LevelProgress.Unlocked || p == LevelProgress.Locked )
			{
				Destroy(gameObject);
			}
		}
		
		NonoLanguage language = SaveLoadSystem.Instance.config.language;
		
		for(int i = 0; i < descriptions.Length; i++)
		{		
			GalleryItemDescription gid = descriptions[i];
			if(gid.language == language)
			{
				description = gid.description;	
				nameItem = gid.nameItem;
				break;
			}
		}
	}
}
