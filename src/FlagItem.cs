/*
 * Binds a language toggle to the saved config. The object's name, EN, FR or PT, decides whether
 * the toggle starts on and which language it writes when switched on.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlagItem : MonoBehaviour
{
	private Config config;
	private Toggle toggle;
	
	void Awake()
	{
		config = SaveLoadSystem.Instance.config;
		toggle = GetComponent<Toggle>();
		toggle.onValueChanged.AddListener(OnValueChanged);
	}
	
	void Start()
	{
		if((config.language == NonoLanguage.English 
			&& gameObject.name == "EN") ||
			(config.language == NonoLanguage.France
			&& gameObject.name == "FR") ||
			(config.language == NonoLanguage.Portugal
			&& gameObject.name == "PT"))
		{
			toggle.isOn = true;
		}
	}
	
	void OnValueChanged(bool state)
	{
		
		// Switching off writes nothing, and names other than EN, FR or PT leave the language
		// unchanged.
		if(state)
		{
			toggle.isOn = true;
			switch(gameObject.name)
			{
				case "EN":
				config.language = NonoLanguage.English;
				break;
				case "FR":
				config.language = NonoLanguage.France;
				break;
				case "PT":
				config.language = NonoLanguage.Portugal;
				break;
			}
		}
	}
}
