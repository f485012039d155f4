/*
 * Sequences the line-tracing game's four levels, which are children named LV1 to LV4. Each
 * NextLevel call sets stars to the number of levels done, and after the first call it also lights
 * the lamp and plays the win. The next level object appears 4 seconds later. EelState lets levels
 * drive the eel's tapped animation flag.
 */
using UnityEngine;

public class MG7Controller : MonoBehaviour {
    public static MG7Controller instance;
    int level;

    GameObject currentLevelObject;

    Animator eel;
    Animator lamp;

    void Awake()
    {
        instance = this;

        eel = transform.parent.Find("Eel").GetComponent<Animator>();
        lamp = transform.parent.Find("Lamp").GetComponent<Animator>();
    }

	void Start ()
    {
        NextLevel();
	}
	
    public void NextLevel()
    {
        level++;
        // The first call comes from Start, before any level is completed, so no win is played
        // then.
        if (level > 1)
        {
            lamp.SetTrigger("on");
            NonoController.instance.Win();
        }
        // For example, the third call makes level 3 and sets 2 stars.
        StarsManager.instance.Value = level - 1;
        eel.SetBool("tapped", false);
        Invoke("NextLevelDelayed", 4f);
    }

    void NextLevelDelayed()
    {
        // After the fourth completion, level is 5 and nothing new is shown, while stars read 4.
        if (level <= 4)
        {
            if (currentLevelObject) currentLevelObject.SetActive(false);
            currentLevelObject = transform.Find("LV" + level).gameObject;
            currentLevelObject.SetActive(true);
        }
    }

    public void EelState(bool state)
    {
        eel.SetBool("tapped", state);
    }
}
