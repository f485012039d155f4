/*
 * Runs a fruit-catching game. Fruits scroll leftward through MG1Parallax at a shared speed, and
 * clicking one whose sprite name matches the target scores. A correct fruit adds a quarter star,
 * speeds up scrolling, picks a new random target, and sends the parrot to it, blocking clicks
 * until the parrot arrives. A wrong fruit drops every visible fruit, loses the fractional part of
 * the stars, and plays the fail animation. Each accepted click also advances the sky color.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Minigame1
{
    public class MG1Controller : MonoBehaviour
    {
        public static MG1Controller instance;
        public float xLeft;
        public float xRight;
        public float yTop;
        public float yBottom;
        /// <summary>
        /// Read every frame by MG1Parallax as the base scroll speed in world units per second.
        /// </summary>
        public float speed = 1f;

        private SpriteRenderer target;
        private MG1Parallax fruitParallax;
        private Animator parrot;

        private bool isFruitClickable = true;

        void Awake()
        {
            instance = this;
            // The camera is taken to be centred on the origin, so the right and top edges are the
            // negatives of the bottom-left corner. For example, a corner at (-8, -5) gives x from
            // -8 to 8 and y from -5 to 5.
            Vector3 cornerBottomLeft = Camera.main.ViewportToWorldPoint(new Vector3(0f, 0f, 0f));
            xLeft = cornerBottomLeft.x;
            xRight = -cornerBottomLeft.x;
            yBottom = cornerBottomLeft.y;
            yTop = -cornerBottomLeft.y;

            target = transform.parent.Find("Target")
                                        .GetComponent<SpriteRenderer>();
            fruitParallax = transform.Find("Fruits").GetComponent<MG1Parallax>();
            parrot = transform.parent.Find("Parrot").GetComponent<Animator>();
        }

        public void OnFruitClicked(MG1Fruit fruit)
        {
            if (isFruitClickable)
            {
                if (fruit.rendererRef.sprite.name == target.sprite.name)
                    CorrectFruitClicked(fruit);
                else
                    WrongFruitClicked(fruit);

                MG1Sky.instance.NextColor();
            }
        }

        private void CorrectFruitClicked(MG1Fruit fruit)
        {
            isFruitClickable = false;
            // Each correct fruit makes every layer scroll a quarter unit per second faster.
            speed += 0.25f;

            // Computed now but applied in the tween callback, so the star display changes when the
            // parrot reaches the fruit. Sixteen correct fruits from zero, with no misses, reach 4.
            float targetStars = StarsManager.instance.Value + 0.25f;
            target.sprite = fruitParallax.sprites[Random.Range(0, fruitParallax.sprites.Length)];
            // Makes MG1Parallax favour the new target when it respawns fruits.
            fruitParallax.preferredSprite = target.sprite;

            NonoController.instance.Win();

            // Animation
            parrot.SetTrigger("bite");
            Vector3 parrotPos = parrot.transform.position;
            // The parrot moves to 2 units left of the fruit in 0.4 s. The callback then sends it
            // back to its starting position in 0.6 s.
            LeanTween.move(parrot.gameObject,
                new Vector3(fruit.transform.position.x - 2f, fruit.transform.position.y, fruit.transform.position.z),
                0.4f)
                .setOnComplete(() =>
                {
                    LeanTween.move(parrot.gameObject, parrotPos, 0.6f);
                    fruit.gameObject.SetActive(false);
                    // Clicks are re-enabled only after the parrot reaches the fruit, so one fruit
                    // cannot score twice; after the fourth star they stay off.
                    isFruitClickable = targetStars < 4;
                    StarsManager.instance.Value = targetStars;
                });

            // Runs immediately, before the tween finishes, so on the final fruit clicks stop at
            // once and scrolling halts.
            if (targetStars >= 4)
            {
                isFruitClickable = false;
                speed = 0f;

                transform.parent.Find("Bubble").gameObject.SetActive(false);
                transform.parent.Find("Target").gameObject.SetActive(false);
            }
        }

        private void WrongFruitClicked(MG1Fruit fruit)
        {
            foreach (Transform child in fruitParallax.transform)
            {
                child.GetComponent<MG1Fruit>().BeginFalling();
            }

            // Partial progress toward the next star is lost while whole stars are kept; for
            // example, 2.75 drops to 2.
            StarsManager.instance.Value = Mathf.Floor(StarsManager.instance.Value);

            NonoController.instance.Wrong();
            parrot.SetTrigger("fail");
        }
    }
}
