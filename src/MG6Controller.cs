using UnityEngine;
using System.Collections.Generic;

public class MG6Controller : MonoBehaviour {
    public static MG6Controller instance;
    public static GameObject highlight1;
    public static GameObject highlight2;

    public List<MG6SpriteCollection> collections;

    int currentLevel;

    void Awake()
    {
        instance = this;
        // The highlights sit beside the controller and stay hidden until an item is clicked.
        highlight1 = transform.parent.Find("Highlight 1").gameObject;
        highlight2 = transform.parent.Find("Highlight 2").gameObject;
        highlight1.SetActive(false);
        highlight2.SetActive(false);
    }

	void Start () {
        // Sets up level 1.
        NextLevel();
	}

    public void NextLevel()
    {
        currentLevel++;
        // After the last collection nothing more is laid out.
        if (currentLevel <= collections.Count)
        {
            int childCount = transform.childCount;
            // Each item needs its own sprite but for one pair, so a collection holds at least
            // one sprite less than there are items.
            List<Sprite> sprites = collections[currentLevel - 1].sprites;
            sprites.Shuffle();
            List<Sprite> filteredSprites = sprites.GetRange(0, childCount - 1);
            filteredSprites.Add(filteredSprites[0]);
            filteredSprites.Shuffle();

            for (int i = 0; i < childCount; i++)
            {
                transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = filteredSprites[i];
            }
        }
    }

    public void CorrectMatch()
    {
        // One star a level, so four collections reach four stars.
        StarsManager.instance.Value += 1;
    }
}
