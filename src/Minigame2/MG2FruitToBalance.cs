/*
 * Seeds one balance set when it first becomes active. Every listed fruit is dropped on the left
 * side, and the four flags choose which pickable fruits the player may use for this set.
 */
using UnityEngine;

namespace Minigame2
{
    public class MG2FruitToBalance : MonoBehaviour {
        public GameObject[] fruits;
        public bool limeEnabled = true;
        public bool appleEnabled = true;
        public bool orangeEnabled = true;
        public bool watermelonEnabled = true;

        void Start()
        {
            // Start runs when MG2Controller.NextSet first activates this set, after the
            // controller's Awake has set the instance.
            foreach(GameObject fruit in fruits)
            {
                MG2Controller.instance.FruitSpawn(fruit, false);
            }

            MG2Controller.instance.SetFruitsState(limeEnabled, appleEnabled, orangeEnabled, watermelonEnabled);
        }
    }
}
