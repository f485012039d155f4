/*
 * Runs a balance-scale game. Each child of "Fruits To Balance" is a set; when activated, it drops
 * its fruits on the left side and chooses which pickable fruits are shown. Clicking a pickable
 * fruit clones it onto the right side, which starts the balance check. Update adds time while the
 * arm is within 2 degrees of level and subtracts it otherwise. After more than 5 net seconds, both
 * sides are cleared, stars rise by 4 divided by the set count, and the next set is shown.
 */
using UnityEngine;

namespace Minigame2
{
    public class MG2Controller : MonoBehaviour
    {
        public static MG2Controller instance;

        /// <summary>
        /// World positions are read once in Awake, so later moves of the marker objects are not
        /// followed.
        /// </summary>
        Vector3 leftSpawnPos;
        Vector3 rightSpawnPos;
        GameObject limeFruit;
        GameObject appleFruit;
        GameObject orangeFruit;
        GameObject watermelonFruit;
        Transform arm;
        Transform spawnedFruitsRightParent;
        Transform spawnedFruitsLeftParent;
        Transform fruitsToBalanceSet;

        GameObject prevSet;
        int index;

        /// <summary>
        /// Stays off until a fruit is dropped on the right side, so a set that starts level cannot
        /// score on its own.
        /// </summary>
        bool beginCheckBalance;
        float counter;

        AudioSource fruitPickSfx;

        void Awake()
        {
            instance = this;
            fruitPickSfx = GetComponent<AudioSource>();

            leftSpawnPos = transform.Find("Left Position").position;
            rightSpawnPos = transform.Find("Right Position").position;

            limeFruit = transform.Find("Lime").gameObject;
            appleFruit = transform.Find("Apple").gameObject;
            orangeFruit = transform.Find("Orange").gameObject;
            watermelonFruit = transform.Find("Watermelon").gameObject;
            arm = transform.parent.Find("Balance").Find("Arm");

            spawnedFruitsRightParent = transform.parent.Find("Right Fruits");
            spawnedFruitsLeftParent = transform.parent.Find("Left Fruits");
            fruitsToBalanceSet = transform.parent.Find("Fruits To Balance");
        }

        void Start()
        {
            NextSet();
        }

        void Update()
        {
            if (beginCheckBalance)
            {
                float armRot = arm.rotation.eulerAngles.z;
                // eulerAngles.z lies between 0 and 360, so a level arm reads either from 0 to 2 or
                // from 358 to 360.
                if (armRot <= 2f && armRot >= -2f ||
                    armRot <= 362f && armRot >= 358f)
                {
                    counter += Time.deltaTime;
                }
                else
                {
                    counter -= Time.deltaTime;
                }

                // Floored at zero, so time spent tilted only undoes earlier progress and never
                // builds a deficit.
                if (counter < 0f) counter = 0f;

                // For example, 3 s level, then 1 s tilted, then 3 s level totals 5, which is not
                // yet over 5, so a little more level time is needed.
                if (counter > 5f)
                {
                    foreach (Transform child in spawnedFruitsLeftParent)
                    {
                        Destroy(child.gameObject);
                    }
                    foreach (Transform child in spawnedFruitsRightParent)
                    {
                        Destroy(child.gameObject);
                    }

                    // For example, with 4 sets, each balanced set adds 1 star, reaching 4 after
                    // the last.
                    StarsManager.instance.Value += 4f / fruitsToBalanceSet.childCount;
                    NextSet();
                }
            }
        }

        public void SetFruitsState(bool lime, bool apple, bool orange, bool watermelon)
        {
            limeFruit.SetActive(lime);
            appleFruit.SetActive(apple);
            orangeFruit.SetActive(orange);
            watermelonFruit.SetActive(watermelon);
        }

        public void FruitSpawn(GameObject fruit, bool right = true)
        {
            // The clone copies the given object with its components and is activated explicitly,
            // since a template may be inactive.
            GameObject fruitClone = Instantiate(fruit);
            fruitClone.SetActive(true);

            Vector3 spawnPos;
            if (right)
            {
                fruitPickSfx.Play();
                spawnPos = rightSpawnPos;
                // Only right-side drops start the check; left-side drops come from the set being
                // shown.
                beginCheckBalance = true;
                fruitClone.transform.SetParent(spawnedFruitsRightParent, false);
            }
            else
            {
                spawnPos = leftSpawnPos;
                fruitClone.transform.SetParent(spawnedFruitsLeftParent, false);
            }

            // Adds up to 1 unit of random jitter on each axis, so repeated drops do not spawn on
            // the same spot.
            spawnPos.x += Random.Range(-1f, 1f);
            spawnPos.y += Random.Range(-1f, 1f);

            fruitClone.transform.position = spawnPos;
            // Makes the clone a dynamic body, so physics drops it onto the scale.
            fruitClone.GetComponent<Rigidbody2D>().isKinematic = false;
        }

        private void NextSet()
        {
            counter = 0f;
            beginCheckBalance = false;

            index++;
            if (prevSet)
                prevSet.SetActive(false);

            // After the last set, index exceeds the count, so only the previous set is hidden and
            // the check stays off.
            if (index <= fruitsToBalanceSet.childCount)
            {
                // index is one-based, so set n is child n-1.
                prevSet = fruitsToBalanceSet.GetChild(index - 1).gameObject;
                prevSet.SetActive(true);
            }
        }
    }
}
