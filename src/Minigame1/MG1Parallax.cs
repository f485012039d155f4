/*
 * Scrolls each child leftward every frame at the controller's speed times a per-layer multiplier.
 * Children that pass the left screen edge are recycled once they are no longer rendered. A
 * recycled child gets a random sprite, with a one-in-five chance of the preferred sprite instead.
 * It is placed past the right edge by half its width plus a random gap, reactivated, and
 * optionally given a random height. Clicks only log the sprite name.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Minigame1
{
    public class MG1Parallax : MonoBehaviour,IPointerClickHandler
    {
        public float speedMultiplier = 1f;
        public float spawnDistance = 5f;
        public bool randomizeY;
        public Sprite[] sprites;
        public Sprite preferredSprite;
        /// <summary>
        /// Filled in Awake in child order, so renderers[i] always belongs to children[i].
        /// </summary>
        Transform[] children;
        SpriteRenderer[] renderers;
        MG1Controller controller;
        void Awake()
        {
            int childCount = transform.childCount;
            children = new Transform[childCount];
            renderers = new SpriteRenderer[childCount];
            for (int i = 0; i < childCount; i++)
            {
                Transform child = transform.GetChild(i);
                children[i] = child;
                renderers[i] = child.GetComponent<SpriteRenderer>();
            }
        }

        void Start()
        {
            // Taken in Start rather than Awake, so MG1Controller's Awake has already set the
            // instance.
            controller = MG1Controller.instance;
        }

        void Update()
        {
            for (int i = 0; i < children.Length; i++)
            {
                Transform child = children[i];
                Vector3 pos = child.position;
                pos.x -= controller.speed * speedMultiplier * Time.deltaTime;

                SpriteRenderer rend = renderers[i];

                // Wrapping
                if (pos.x < controller.xLeft)
                {
                    // Waiting until the renderer is no longer visible keeps a wide sprite from
                    // jumping away while part of it is still on screen. Until then it keeps moving
                    // left.
                    if (!rend.isVisible)
                    {
                        rend.sprite = sprites[Random.Range(0, sprites.Length)];
                        // The integer Random.Range(0, 5) returns 0 to 4, so the preferred sprite
                        // is chosen one time in five. A null preferredSprite skips this.
                        if (preferredSprite && Random.Range(0, 5) == 0)
                        {
                            rend.sprite = preferredSprite;
                        }

                        // For example, with xRight 8, a sprite 2 units wide and spawnDistance 5,
                        // the child is placed between x 9 and 14.
                        pos.x = controller.xRight + rend.sprite.bounds.size.x * 0.5f + Random.Range(0, spawnDistance);
                        // Reactivates fruits that MG1Controller hid after they were eaten.
                        child.gameObject.SetActive(true);

                        if (randomizeY)
                        {
                            // Keeps a 1-unit margin from the top and bottom screen edges.
                            pos.y = Random.Range(controller.yBottom + 1, controller.yTop - 1);
                        }
                    }
                }

                child.position = pos;
            }

        }

        public void OnPointerClick(PointerEventData eventData)
        {
            GameObject target = eventData.pointerCurrentRaycast.gameObject;
            Debug.Log(target.GetComponent<SpriteRenderer>().sprite.name);
        }
    }
}
