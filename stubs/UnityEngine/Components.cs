// A plain stand-in for the Unity components the game uses: no rendering, no sound output and
// only the physics the game needs (bodies that move by their velocity, box triggers).
using System;

namespace UnityEngine
{
    public class Camera : Component
    {
        // The first active camera.
        public static Camera main
        {
            get { return Object.FindObjectOfType<Camera>(); }
        }
    }

    public class Animator : Component
    {
        public float speed = 1;
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying = true;

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = clip;
        }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class MultilineAttribute : Attribute
    {
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float drag = 0;
        internal Vector2 force;

        public void AddForce(Vector2 added)
        {
            force += added;
        }
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
        public Vector2 offset;

        internal virtual Vector2 Size()
        {
            return Vector2.zero;
        }

        // Boxes that line up with the axes, scaled by their own object.
        internal bool Overlaps(Collider2D other)
        {
            Vector2 scale = transform.localScale;
            Vector2 otherScale = other.transform.localScale;
            Vector2 center = (Vector2)transform.position + new Vector2(offset.x * scale.x, offset.y * scale.y);
            Vector2 otherCenter = (Vector2)other.transform.position + new Vector2(other.offset.x * otherScale.x, other.offset.y * otherScale.y);
            float width = Math.Abs(Size().x * scale.x) + Math.Abs(other.Size().x * otherScale.x);
            float height = Math.Abs(Size().y * scale.y) + Math.Abs(other.Size().y * otherScale.y);
            return Math.Abs(center.x - otherCenter.x) * 2 < width && Math.Abs(center.y - otherCenter.y) * 2 < height;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Size()
        {
            return size;
        }
    }
}
