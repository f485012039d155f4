/*
 * Handles taps in a spot-the-pair game. The first tap stores the item in a static field and puts
 * highlight1 on it. The second tap compares its sprite name with the stored one. A match plays the
 * win, tells MG6Controller, and advances the level 0.6 s later; a mismatch plays the wrong answer.
 * Either way highlight2 marks the second item, and both highlights and the stored item reset after
 * 0.5 s.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MG6Item : MonoBehaviour,
                       IPointerClickHandler
{
    /// <summary>
    /// Shared by all items. It is cleared by each item's Awake and by ResetHighlight.
    /// </summary>
    public static MG6Item firstItem;

    SpriteRenderer rendererRef;

    void Awake()
    {
        firstItem = null;
        rendererRef = GetComponent<SpriteRenderer>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // While the second highlight shows, the last guess is still open and a tap would count it again.
        if (MG6Controller.highlight2.activeSelf) return;

        // First click
        if (firstItem == null)
        {
            firstItem = this;
            MG6Controller.highlight1.SetActive(true);
            MG6Controller.highlight1.transform.position = transform.position;
        }
        else
        {
            // Correct answer
            if (rendererRef.sprite.name == firstItem.rendererRef.sprite.name &&
                firstItem != this)
            {
                // Because both branches require firstItem != this, tapping the stored item again
                // does nothing and it stays selected.
                NonoController.instance.Win();
                MG6Controller.instance.CorrectMatch();

                MG6Controller.highlight2.SetActive(true);
                MG6Controller.highlight2.transform.position = transform.position;

                // Both invokes are scheduled on the second item. The reset at 0.5 s runs before
                // the level change at 0.6 s, so the highlights are cleared first.
                Invoke("ResetHighlight", 0.5f);
                Invoke("NextLevel", 0.6f);
            }
            // Wrong answer
            else if (firstItem != this)
            {
                NonoController.instance.Wrong();

                MG6Controller.highlight2.SetActive(true);
                MG6Controller.highlight2.transform.position = transform.position;

                Invoke("ResetHighlight", 0.5f);
            }
            
        }
    }

    void NextLevel()
    {
        MG6Controller.instance.NextLevel();
    }

    /// <summary>
    /// Clearing highlight2 here is what lets taps through again, because of the activeSelf check at
    /// the top of OnPointerClick.
    /// </summary>
    void ResetHighlight()
    {
        firstItem = null;
        MG6Controller.highlight1.SetActive(false);
        MG6Controller.highlight2.SetActive(false);
    }
}
