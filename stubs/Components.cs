// Stands in for Unity's built-in components: they hold the state that the scripts set; nothing is
// simulated or drawn.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Component
    {
        const float orthographicSize = 5, pixelWidth = 1080, pixelHeight = 1920;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Engine.Scene.Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(); }
        }

        /// <summary>An orthographic projection: the camera's position is the screen's centre.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float pixelsPerUnit = pixelHeight / (2 * orthographicSize);
            Vector3 offset = position - transform.position;
            return new Vector3(offset.x * pixelsPerUnit + pixelWidth / 2, offset.y * pixelsPerUnit + pixelHeight / 2, offset.z);
        }
    }

    public class Canvas : Component
    {
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Animator : Component
    {
        public string state { get; private set; }

        public void Play(string stateName)
        {
            state = stateName;
        }
    }

    /// <summary>Playing prints the source's name, unless it is muted.</summary>
    public class AudioSource : Component
    {
        public bool mute;

        public void Play()
        {
            if (!mute)
            {
                Console.WriteLine("sound " + gameObject.name);
            }
        }
    }

    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType;
        public float mass = 1;

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public bool isKinematic
        {
            get { return bodyType == RigidbodyType2D.Kinematic; }
            set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        }

        /// <summary>An impulse changes the velocity by force / mass; nothing else moves the body.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (mode == ForceMode2D.Impulse)
            {
                velocity = velocity + force / mass;
            }
        }
    }

    public class Collider2D : Component
    {
        public bool enabled = true;
    }

    public class CircleCollider2D : Collider2D
    {
    }

    /// <summary>A contact with another object; the host makes one for each collision it delivers.</summary>
    public class Collision2D
    {
        public Collision2D(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }

        public GameObject gameObject { get; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }
}
