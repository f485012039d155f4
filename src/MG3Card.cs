/*
 * Runs one card of a memory game. A click flips an unrevealed card to its assigned sprite. A
 * static reference holds the first card of the current pair until a second card is clicked.
 * Matching sprite names tell MG3Controller that a pair is done. A mismatch signals a wrong answer
 * and flips both cards back after 1.5 seconds.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MG3Card : MonoBehaviour,
                                  IPointerClickHandler
{
    /// <summary>
    /// Shared by every card. Each card's Awake clears it, so a freshly loaded scene starts with no
    /// pending pick.
    /// </summary>
    public static MG3Card firstCard;

    public Sprite targetSprite;
    Sprite origSprite;

    SpriteRenderer rendererRef;
    Animator animatorRef;

    bool isRevealed;

    void Awake()
    {
        // The sprite shown is the one on the first child's renderer. Its starting sprite is kept
        // here so Conceal can restore it.
        rendererRef = transform.GetChild(0).GetComponent<SpriteRenderer>();
        animatorRef = GetComponent<Animator>();

        origSprite = rendererRef.sprite;
        firstCard = null;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (isRevealed == false)
        {
            Reveal();

            if (firstCard == null)
            {
                firstCard = this;
            }
            else
            {
                //Same
                if (firstCard.targetSprite.name == this.targetSprite.name)
                {
                    // Pairs are compared by sprite name, so two distinct sprite assets with the
                    // same name also count as a match.
                    MG3Controller.instance.DecreaseMatch();
                    firstCard = null;
                }
                //Different
                else
                {
                    NonoController.instance.Wrong();
                    // Both cards keep isRevealed true until Conceal runs, so clicks on them are
                    // ignored for these 1.5 seconds. The cleared firstCard lets a new pair start
                    // meanwhile.
                    DelayedConceal(1.5f);
                    firstCard.DelayedConceal(1.5f);
                    firstCard = null;
                }

            }
        }
    }

    void Reveal()
    {
        animatorRef.SetTrigger("spin");
        rendererRef.sprite = targetSprite;
        isRevealed = true;
    }

    void DelayedConceal(float delay)
    {
        // Invoke looks the method up by its string name, so renaming Conceal breaks this call
        // without a compile error.
        Invoke("Conceal", delay);
    }

    void Conceal()
    {
        animatorRef.SetTrigger("spin");
        rendererRef.sprite = origSprite;
        isRevealed = false;
    }
}
