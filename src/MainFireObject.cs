/*
 * Gives a group of reflecting child objects one shared colour ID. At Start, every FireObject below
 * it takes colorID. The ChangeChildren context menu, also run by Reset, adds a FireObject to each
 * child collider and tags it "Fire", then retags the last one "Destroy" so Bullet removes bullets
 * that reach it.
 */
using UnityEngine;

public class MainFireObject : MonoBehaviour
{
    //CN Color不同物件分辨用   
    public Player.ColorID colorID;

    private SpriteRenderer renderer;

    /// <summary>
    /// The SpriteRenderer is fetched on first use, so the colour can be read or set from any point
    /// in the object's life.
    /// </summary>
    public Color color
    {
        get
        {
            if (renderer == null)
            {
                renderer = GetComponent<SpriteRenderer>();
            }
            return renderer.color;
        }
        set
        {
            if (renderer == null)
            {
                renderer = GetComponent<SpriteRenderer>();
            }

            renderer.color = value;
        }
    }

    private void Start()
    {
        FireObject[] fireObjects = GetComponentsInChildren<FireObject>();
        foreach (var item in fireObjects)
        {
            item.color = colorID;
        }
    }

    [ContextMenu("初始化子物件")]
    private void ChangeChildren()
    {
        // GetComponentsInChildren also returns this object's own colliders, and the returned order
        // decides which object becomes the "Destroy" end.
        Collider2D[] cols = GetComponentsInChildren<Collider2D>();
        foreach (var item in cols)
        {

            if (!item.gameObject.GetComponent<FireObject>())
            {
                item.gameObject.AddComponent<FireObject>();
            }

            FireObject fireObject = item.gameObject.GetComponent<FireObject>();
            fireObject.color = colorID;
            item.gameObject.tag = "Fire";
        }
        if (cols.Length > 0)
        {
            cols[cols.Length - 1].gameObject.tag = "Destroy";
        }
    }

    void Reset()
    {
        ChangeChildren();
    }
}
