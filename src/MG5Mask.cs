/*
 * Slides the alpha texture of this sprite's material so it follows a drag, and moves the circle
 * collider's offset to the same world point. A click that does not end a drag looks for a collider
 * within radius 1 of the click. It passes that collider's object name to MG5Controller.Match.
 * isDragging lets the click that ends a drag be ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(SpriteRenderer))]
public class MG5Mask : MonoBehaviour,
                       IPointerClickHandler,
                       IDragHandler {
    const string ALPHA_TEXTURE = "_AlphaTex";

    Material maskMaterial;
    Vector2 maskTile;

    Vector2 spriteBound;

    CircleCollider2D circleCollider;
    bool isDragging;

    void Awake()
    {
        // Reading renderer.material gives this renderer its own material instance, so offset
        // changes do not affect other objects sharing the asset.
        maskMaterial = GetComponent<SpriteRenderer>().material;
        maskTile = maskMaterial.GetTextureScale(ALPHA_TEXTURE);

        circleCollider = GetComponent<CircleCollider2D>();
        // The top-right corner in world space. The mapping below treats the sprite as spanning
        // from minus this value to plus this value around the origin.
        spriteBound = GetComponent<SpriteRenderer>().bounds.max;
    }

    public void OnDrag(PointerEventData eventData)
    {
        isDragging = true;

        Vector2 clickPos = Camera.main.ScreenToWorldPoint(eventData.position);
        circleCollider.offset = clickPos;

        Vector2 pos = Camera.main.ScreenToWorldPoint(eventData.position);
        // Maps world x onto a texture offset. For example, with spriteBound.x 5 and tile 0.5,
        // pointer x -5 gives 0/10 * -0.5 + 0.5 = 0.5, and x 5 gives 1 * -0.5 + 0.5 = 0.
        pos.x = (pos.x + spriteBound.x) / (spriteBound.x * 2) * -maskTile.x + 0.5f;
        pos.y = (pos.y + spriteBound.y) / (spriteBound.y * 2) * -maskTile.y + 0.5f;
        maskMaterial.SetTextureOffset(ALPHA_TEXTURE, pos);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!isDragging)
        {
            Vector2 clickPos = Camera.main.ScreenToWorldPoint(eventData.position);
            // OverlapCircle returns a single collider, so when several lie within 1 unit, this
            // code does not choose which one is passed on.
            Collider2D coll = Physics2D.OverlapCircle(clickPos, 1f);

            if (coll)
            {
                MG5Controller.instance.Match(coll.gameObject.name);
            }
        }
        else
        {
            // The click that arrives at the end of a drag only clears the flag, so releasing the
            // mask is not counted as a pick.
            isDragging = false;
        }
    }
}
