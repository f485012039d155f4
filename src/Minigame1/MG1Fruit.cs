/*
 * Drives a single scrolling fruit. A click is forwarded to MG1Controller only when the fruit's
 * local x is above -5. BeginFalling makes a visible fruit drop at 10 units per second with its
 * collider off. The fall ends once no camera renders the fruit, and the collider comes back when
 * it becomes visible again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

namespace Minigame1
{
    public class MG1Fruit : MonoBehaviour,
                            IPointerClickHandler
    {
        public SpriteRenderer rendererRef;
        public Collider2D colliderRef;

        /// <summary>
        /// Loop flag for the Falling coroutine; OnBecameInvisible clears it, which ends the loop on
        /// the next frame.
        /// </summary>
        private bool isFalling = false;

        void Awake()
        {
            rendererRef = GetComponent<SpriteRenderer>();
            colliderRef = GetComponent<Collider2D>();
        }

        void OnBecameInvisible()
        {
            isFalling = false;
        }

        void OnBecameVisible()
        {
            colliderRef.enabled = true;
        }

        IEnumerator Falling()
        {
            isFalling = true;
            while (isFalling)
            {
                Vector3 pos = transform.position;
                // Scaled by frame time, so the fruit falls 10 world units per second regardless of
                // frame rate.
                pos.y -= 10f * Time.deltaTime;
                transform.position = pos;
                yield return null;
            }
        }

        public void BeginFalling()
        {
            // Off-screen fruits are skipped, so no fall is started that a later visibility change
            // would not end.
            if (rendererRef.isVisible)
            {
                colliderRef.enabled = false;
                StartCoroutine(Falling());
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (transform.localPosition.x > -5f)
            {
                MG1Controller.instance.OnFruitClicked(this);
            }
        }
    }
}
