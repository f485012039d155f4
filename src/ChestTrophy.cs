using UnityEngine;

public class ChestTrophy : MonoBehaviour
{
	public static ChestTrophy instance;
	
	void Awake()
	{
		instance = this;
		// TrophyItem shows the chest while a trophy flies in, and hides it again.
		gameObject.SetActive(false);
	}
}
