// Stand-in for the Unity engine (not Unity's code): the components and attributes that the game's
// scripts use, holding their values; nothing is drawn.
using System;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Component
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        /// <summary>
        /// Half the size turned by the object's z angle, taken as an axis-aligned box.
        /// </summary>
        Vector2 Extents
        {
            get
            {
                float z = transform.rotation.eulerAngles.z * Mathf.Deg2Rad;
                float cos = Math.Abs(Mathf.Cos(z)), sin = Math.Abs(Mathf.Sin(z));
                return new Vector2(size.x * cos + size.y * sin, size.x * sin + size.y * cos) * 0.5f;
            }
        }

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 distance = transform.position - other.transform.position;
            Vector2 reach = Extents + other.Extents;
            return Math.Abs(distance.x) < reach.x && Math.Abs(distance.y) < reach.y;
        }
    }

    public class Collision2D
    {
        internal Collision2D(GameObject other)
        {
            gameObject = other;
        }

        /// <summary>
        /// The other object.
        /// </summary>
        public GameObject gameObject { get; }

        public Transform transform => gameObject.transform;
    }

    public class BoxCollider : Component
    {
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color;
        public bool enabled = true;
    }

    public class TrailRenderer : Component
    {
        public Color startColor, endColor;
    }

    public class Animator : Component
    {
        /// <summary>
        /// The last trigger set.
        /// </summary>
        public string trigger { get; private set; }

        public void SetTrigger(string name)
        {
            trigger = name;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }
}
