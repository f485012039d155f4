/*
 * Handles a fruit click according to the fruit's parent. A fruit under a parent named "Controller"
 * spawns a copy on the right side, and a copy under "Right Fruits" is removed. Each object plays
 * its sound once, on its first collision 0.6 s or more after it is created.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Minigame2
{
    public class MG2FruitClickHandler : MonoBehaviour,
                                          IPointerClickHandler
    {
        AudioSource audioSrc;
        bool audioPlayed;

        void Awake()
        {
            audioSrc = GetComponent<AudioSource>();
            // Starts as if already played, so collisions in the first 0.6 s after creation stay
            // silent.
            audioPlayed = true;
            Invoke("EnableSound", 0.6f);
        }

        void EnableSound()
        {
            audioPlayed = false;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            string parentName = transform.parent.name;

            if (parentName == "Controller")
            {
                MG2Controller.instance.FruitSpawn(gameObject, true);
            }
            else if (parentName == "Right Fruits")
            {
                // Lets the player take a fruit back off the right side.
                Destroy(gameObject);
            }
        }

        void OnCollisionEnter2D(Collision2D collision)
        {
            if (!audioPlayed)
            {
                audioSrc.Play();
                audioPlayed = true;
            }
        }
    }
}
