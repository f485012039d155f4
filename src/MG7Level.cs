/*
 * Makes the player trace a level's child segments in order within one drag. Children are named 1,
 * 2, 3 and so on, and only the next segment's collider is enabled. Dragging over that segment
 * reveals its sprite and enables the following collider. Dragging off every collider, or releasing
 * the mouse, hides everything and starts over. When the last segment shows, the controller
 * advances and this component disables itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MG7Level : MonoBehaviour,
                                IDragHandler {

    SpriteRenderer[] renderers;
    Collider2D[] colliders;

    /// <summary>
    /// One-based number of the segment expected next; child i carries the name i+1.
    /// </summary>
    int next = 1;

    void Start()
    {
        int childCount = transform.childCount;

        renderers = new SpriteRenderer[childCount];
        colliders = new Collider2D[childCount];

        for (int i = 0; i < childCount; i++)
        {
            Transform child = transform.GetChild(i);
            renderers[i] = child.GetComponent<SpriteRenderer>();
            renderers[i].enabled = false;

            colliders[i] = child.GetComponent<Collider2D>();
            colliders[i].enabled = false;
        }

        // Only segment 1 can be hit at the start, so the raycast cannot find later segments early.
        colliders[next - 1].enabled = true;
    }

    void Update()
    {
        // Releasing the button always resets, so the path has to be finished in a single drag.
        // After completion the component is disabled, so Update stops resetting it.
        if (Input.GetMouseButtonUp(0)) Reset();
    }

    void Reset()
    {
        next = 1;

        MG7Controller.instance.EelState(false);

        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].enabled = false;
            colliders[i].enabled = false;
        }

        colliders[next - 1].enabled = true;
    }

    public void OnDrag(PointerEventData eventData)
    {
        GameObject hoveredLine = eventData.pointerCurrentRaycast.gameObject;

        if (hoveredLine)
        {
            MG7Controller.instance.EelState(true);

            //Continuous cut
            int clicked = int.Parse(hoveredLine.name);
            // The hit object's name is parsed as the segment number, so a raycast target without
            // an integer name makes int.Parse throw. Hovering an already shown segment keeps
            // progress, because its collider stays enabled.
            if (clicked == next)
            {
                renderers[clicked - 1].enabled = true;

                next++;
                // For example, with 3 segments, finishing segment 3 makes next 4, which is greater
                // than 3, so the level is done.
                if (next > renderers.Length)
                {
                    MG7Controller.instance.NextLevel();
                    enabled = false;
                }
                else
                {
                    colliders[next - 1].enabled = true;
                }
            }
        }
        else
        {
            // The raycast hit nothing, meaning the pointer left the traced path.
            Reset();
        }
    }
}
