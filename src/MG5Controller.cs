/*
 * Runs a find-the-object game. A bubble shows a randomly chosen target sprite, and Match compares
 * a clicked object's name with that target's name. A correct pick adds half a star, removes that
 * target from the pool and spawns a particle at the pointer. A wrong pick returns to the
 * background screen until StartMinigame is called again. At four stars the bubble is hidden;
 * otherwise a new target is drawn.
 */
using UnityEngine;
using System.Collections.Generic;

public class MG5Controller : MonoBehaviour
{
    public static MG5Controller instance;

    public GameObject particle;

    public List<MG5TargetSprite> sprites;
    MG5TargetSprite currentTarget;

    GameObject bgRef;
    GameObject minigameRef;
    GameObject targetRef;
    GameObject bubbleRef;
    SpriteRenderer bubbleTarget;

    void Awake()
    {
        instance = this;

        // The sibling objects are looked up by name under the shared parent, so a renamed or
        // missing object throws here in Awake.
        bgRef = transform.parent.Find("Background").gameObject;
        bgRef.SetActive(true);

        minigameRef = transform.parent.Find("Minigame Object").gameObject;
        minigameRef.SetActive(false);

        targetRef = transform.parent.Find("Target").gameObject;
        targetRef.SetActive(false);

        bubbleRef = transform.parent.Find("Bubble").gameObject;
        bubbleTarget = transform.parent.Find("Bubble Target").GetComponent<SpriteRenderer>();

        NextTarget();
    }

    void NextTarget()
    {
        // The integer Random.Range excludes its upper bound, so any returned index is valid. An
        // empty pool would make this line throw.
        currentTarget = sprites[Random.Range(0, sprites.Count)];
        bubbleTarget.sprite = currentTarget.sprite;
    }

    public void StartMinigame()
    {
        bgRef.SetActive(false);
        minigameRef.SetActive(true);
        targetRef.SetActive(true);
    }

    public void Match(string name)
    {
        if (name == currentTarget.name)
        {
            StarsManager.instance.Value += 0.5f;
            NonoController.instance.Win();
            // Removing the found target means later draws only pick sprites that have not been
            // found yet.
            sprites.Remove(currentTarget);

            Vector3 particlePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            particlePos.z = 20f;
            Instantiate(particle, particlePos, Quaternion.identity);
        }
        else
        {
            bgRef.SetActive(true);
            minigameRef.SetActive(false);
            targetRef.SetActive(false);

            NonoController.instance.Wrong();
        }

        // This check runs after either branch, so a wrong pick below four stars also switches to a
        // new target.
        if (StarsManager.instance.Value >= 4)
        {
            bubbleRef.SetActive(false);
            bubbleTarget.gameObject.SetActive(false);
        }
        else
        {
            NextTarget();
        }
    }
}
