/*
 * Collects public one-call actions for scene loading, level progress, one-shot audio, minigame
 * control, links and quitting. The static fields are shared by every instance and persist across
 * scene loads.
 */
using UnityEngine;

public class Utility : MonoBehaviour {
    
    private static string prevScene;
    private static string currentScene;
    private static AudioSource audioManager;

    public void SetFullScreen(bool fullscreen) {
        Screen.fullScreen = fullscreen;
    }
    public void ChangeScene(string scene) {
        // PreviousScene also passes through here, so calling it twice returns to the scene you
        // started from. ReloadScene doesn't record a scene.
        prevScene = Application.loadedLevelName;
        Application.LoadLevel(scene);
    }
    
    public void ChangeSceneFullVersionCheck(string scene) {
        prevScene = Application.loadedLevelName;
        if (SaveLoadSystem.Instance.config.fullversion)
        {
            Application.LoadLevel(scene);
        }
        else
        {
            // Without the full version, every requested scene is replaced by the map scene.
            Application.LoadLevel("mapscene");
        }
    }
    public void PreviousScene() {
        ChangeScene(prevScene);
    }
    public void ReloadScene() {
        Application.LoadLevel(Application.loadedLevelName);
    }
    public void Log(string log) {
        Debug.Log(log);
    }
    public void DestroyGameObject(GameObject obj) {
        Destroy(obj);
    }

    public void CompleteLevel(int number) {
        // Level numbers start at 1, so level 1 writes index 0.
        SaveLoadSystem.Instance.slot.level[number - 1] = LevelProgress.Complete;
    }
    public void UnlockLevel(int number) {
        SaveLoadSystem.Instance.slot.level[number - 1] = LevelProgress.Unlocked;
    }
    public void PlayAudioClip(AudioClip clip)
    {
        // The source is created only once and survives scene loads, so clips keep playing after a
        // scene change.
        if (audioManager == null)
        {
            GameObject audioObject = new GameObject("~Persistant Audio Source");
            DontDestroyOnLoad(audioObject);
            audioManager = audioObject.AddComponent<AudioSource>();
        }

        audioManager.PlayOneShot(clip);
    }
    public void RemoveMinigame() {
        SceneController.Instance.RemoveMinigame();
    }
    public void ReloadMinigame() {
        SceneController.Instance.ReloadMinigame();
    }
    public void OpenURL(string address) {
        Application.OpenURL(address);
    }
	public void ExitGame(){
		Application.Quit();
	}
}
public enum LevelProgress {
    Locked,
    Unlocked,
    Progress,
    Complete
}
public enum NonoLanguage {
    English,
    France,
    Portugal
}
