/*
 * Drives the memory game's four levels. Each level is a child named by its number, and that
 * child's children are the cards. The controller deals randomly chosen sprite pairs to those
 * cards. Cards report each found pair through DecreaseMatch. When the count reaches zero, the next
 * level is shown half a second later, and stars track the levels completed.
 */
using UnityEngine;
using System.Collections.Generic;

public class MG3Controller : MonoBehaviour {
    public static MG3Controller instance;

    public GameObject cardPrefab;
    public List<Sprite> sprites;

    int currentLevel;
    int numMatch;
    Transform currentLevelObj;

    AudioSource audioSourceRef;

    void Awake()
    {
        instance = this;
        audioSourceRef = GetComponent<AudioSource>();
    }

	void Start () {
        NextLevel();
	}

    void NextLevel()
    {
        currentLevel++;
        // Level 1 sets 0 stars. After level 4 is cleared, currentLevel is 5, the stars clamp to 4,
        // and no further level is activated.
        StarsManager.instance.Value = Mathf.Clamp(currentLevel - 1, 0f, 4f);
        if (currentLevel <= 4)
        {
            if (currentLevelObj) currentLevelObj.gameObject.SetActive(false);
            currentLevelObj = transform.Find(currentLevel + "");
            currentLevelObj.gameObject.SetActive(true);
            int childCount = currentLevelObj.childCount;
            // Each card needs a partner, so the card count is taken as even. For example, 6 cards
            // give 3 pairs.
            numMatch = childCount / 2;

            // Randomize sprites
            sprites.Shuffle();
            // The list must hold at least numMatch sprites. The first numMatch after shuffling are
            // duplicated so each sprite lands on exactly two cards, and the pairs are then
            // shuffled across positions.
            List<Sprite> filteredSprites = sprites.GetRange(0, numMatch);
            filteredSprites.AddRange(filteredSprites);
            filteredSprites.Shuffle();

            for (int i = 0; i < childCount; i++)
            {
                MG3Card card = currentLevelObj.GetChild(i).GetComponent<MG3Card>();
                card.targetSprite = filteredSprites[i];
            }
        }
    }

    public void DecreaseMatch()
    {
        numMatch--;
        audioSourceRef.Play();

        if (numMatch == 0)
        {
            Invoke("NextLevel", 0.5f);
        }
    }
}
