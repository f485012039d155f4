/*
 * Blends the sky through a cycle of sprites. Base shows the lower color while Top fades toward the
 * next, and each NextColor call moves 0.2 along the cycle. For example, an index of 2.4 shows
 * colors[2] on Base and colors[3] on Top, tweened to alpha 0.4 over one second. Top starts fully
 * transparent.
 */
using UnityEngine;

namespace Minigame1
{
    public class MG1Sky : MonoBehaviour
    {
        public static MG1Sky instance;
        public Sprite[] colors;

        /// <summary>
        /// Fractional position in the cycle: the whole part picks the base sprite and the fraction
        /// sets the top alpha.
        /// </summary>
        float index;

        SpriteRenderer topRef;
        SpriteRenderer baseRef;
        
        void Awake()
        {
            instance = this;

            topRef = transform.Find("Top")
                                .GetComponent<SpriteRenderer>();
            baseRef = transform.Find("Base")
                                .GetComponent<SpriteRenderer>();

            //Hide top
            Color col = topRef.color;
            col.a = 0f;
            topRef.color = col;
        }

        public void NextColor()
        {
            index += 0.2f;
            // Indices are taken before wrapping. For example, with 4 colors, index 3.2 gives
            // bottom 3 and top 4; index then wraps to 0.2 and topIndex to 0, so Top fades
            // colors[0] in over colors[3].
            int bottomIndex = Mathf.FloorToInt(index);
            int topIndex = Mathf.CeilToInt(index);

            if (index > colors.Length - 1)
            {
                index -= colors.Length - 1;
            }

            if (topIndex > colors.Length - 1)
            {
                topIndex = 0;
            }

            // A newly assigned top sprite is reset to transparent first, so it fades in from zero
            // instead of appearing at the previous alpha.
            if (topRef.sprite != colors[topIndex])
            {
                // Set transparent
                Color col = topRef.color;
                col.a = 0f;
                topRef.color = col;

                topRef.sprite = colors[topIndex];
            }

            baseRef.sprite = colors[bottomIndex];

            LeanTween.alpha(topRef.gameObject, index - Mathf.Floor(index), 1f);
        }
    }
}
