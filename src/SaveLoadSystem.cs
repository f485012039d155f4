/*
 * Keeps the game's config and the progress of one selected save slot in memory, and writes both as
 * binary-serialized files under Application.persistentDataPath. Instance lazily creates an object
 * that persists across scenes and loads config.sav. LoadSlot switches slots, while NewSlot and
 * DeleteCurrentSlot manage slot files and names. Config and slot are both saved on quit and
 * whenever the app is paused.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;

public class SaveLoadSystem : MonoBehaviour
{
	public const string CONFIG_FILE = "config.sav";
	private static SaveLoadSystem instance;
	
	// Global Variables
	public Config config;
	public Slot slot;
	public string selectedSlot = string.Empty;
	
	
	public static SaveLoadSystem Instance
	{
		get
		{
			if (!instance)
			{
				var _obj = new GameObject("~Save Load System");
				DontDestroyOnLoad (_obj);
				instance = _obj.AddComponent<SaveLoadSystem>();
				instance.Init();
			}
			return instance;
		}
	}
	
	void Init ()
	{
		config = new Config();
		slot = new Slot();
		// The values created just above stay when config.sav does not exist yet.
		LoadConfig();
	}

	// Ações do sistema de salvamento
	void OnApplicationQuit ()
	{
		SaveConfig();
		SaveSlot();
	}
	
	void OnApplicationPause (bool pauseStatus)
	{
		if(pauseStatus)
		{
			SaveConfig();
			SaveSlot();
		}
	}
	
	public void SaveConfig ()
	{
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Create (Application.persistentDataPath + "/" + CONFIG_FILE);
		bf.Serialize (file, config);
		file.Close ();
	}
	
	public void SaveSlot ()
	{
		// With no slot selected, nothing is written.
		if(selectedSlot != string.Empty)
		{
			BinaryFormatter bf = new BinaryFormatter ();
			FileStream file = File.Create (Application.persistentDataPath + "/" + selectedSlot + ".sav");
			bf.Serialize (file, slot);
			file.Close ();
		}
	}
	
	public void LoadConfig ()
	{
		if (File.Exists(Application.persistentDataPath + "/" + CONFIG_FILE))
		{
			BinaryFormatter bf = new BinaryFormatter ();
			FileStream file = File.Open (Application.persistentDataPath + "/" + CONFIG_FILE, FileMode.Open);
			config = ((Config)bf.Deserialize (file));
			file.Close ();
		}
	}
	
	public void LoadSlot (string name)
	{
		// Saves the previously selected slot before switching; if name has no file, slot keeps its
		// current in-memory data.
		if(selectedSlot != string.Empty) SaveSlot();
		
		selectedSlot = name;
		
		if (File.Exists(Application.persistentDataPath + "/" + name + ".sav"))
		{
			BinaryFormatter bf = new BinaryFormatter ();
			FileStream file = File.Open (Application.persistentDataPath + "/" + name + ".sav", FileMode.Open);

			slot = ((Slot)bf.Deserialize (file));
			file.Close ();
		}
	}
	
	// Save a new slot
	public void NewSlot(string name)
	{
		// Adds the name even if it is already listed and writes a fresh Slot file, but neither
		// selects it nor saves config.
		config.slots.Add(name);
		
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Create(Application.persistentDataPath + "/" + name + ".sav");
		bf.Serialize(file, new Slot());
		file.Close();
	}
	
	public void DeleteCurrentSlot ()
	{
		// The in-memory slot is left as is, and config is not saved here.
		config.slots.Remove(selectedSlot);
		File.Delete(Application.persistentDataPath + "/" + selectedSlot + ".sav");
		selectedSlot = string.Empty;
	}
}

#region Informações Armazenadas

[System.Serializable] public class Config
{
	public NonoLanguage language;
	public List <string> slots = new List<string>(); //Nomes dos arquivos
	public bool fullversion;
}

[System.Serializable] public class Slot
{
	/// <summary>
	/// Seven levels, of which only the first starts unlocked.
	/// </summary>
	public LevelProgress[] level = new LevelProgress[] {
		LevelProgress.Unlocked, //Minhas plantas
		LevelProgress.Locked,
		LevelProgress.Locked,
		LevelProgress.Locked,
		LevelProgress.Locked,
		LevelProgress.Locked,
		LevelProgress.Locked
	};

	//Coleção de plantas
	public List<int> unlockedTreasure = new List<int>();
}
#endregion
