// Stand-in for the Unity engine's built-in components and attributes (not Unity itself). Physics,
// rendering, sound and particles are not simulated: the components keep the values scripts give
// them, and the host reports contacts with SendMessage.
using System;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType;
        public float gravityScale = 1;
        public bool simulated = true;
        public void AddForce(Vector2 force) { }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D { }
    public class CircleCollider2D : Collider2D { }

    public class Collision2D
    {
        public GameObject gameObject { get; }
        public Collision2D(GameObject other) => gameObject = other;
    }

    public class Animator : Behaviour
    {
        /// <summary>The state played last.</summary>
        public string state { get; private set; }
        public void Play(string stateName) => state = stateName;
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1, volume = 1;
        public bool isPlaying { get; private set; }
        /// <summary>How many times Play started the sound; Play restarts one that is playing.</summary>
        public int plays { get; private set; }
        public void Play() { isPlaying = true; plays++; }
        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Light : Behaviour
    {
        public Color color;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = new Material[0];
    }

    public class SpriteRenderer : Renderer
    {
        public bool flipX;
        public Sprite sprite;
    }

    public class Material : Object
    {
        public int renderQueue;
    }

    public class Sprite : Object { }

    public class TextMesh : Component
    {
        public string text;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
