using UnityEngine;

public class GameoverPanel : MonoBehaviour
{
	public static GameoverPanel instance;
	
	void Awake()
	{
		instance = this;
		// Hidden until StarsManager reaches four stars.
		gameObject.SetActive(false);
	}
	
	public void Show()
	{
		gameObject.SetActive(true);
	}
}
