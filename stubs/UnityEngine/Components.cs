// Stand-in for the Unity engine (not Unity itself): the built-in components and assets the game's
// scripts touch, as plain holders of what they set and read. Nothing is rendered, simulated or
// heard; an AudioSource that plays prints its clip's name instead.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float orthographicSize = 5;
        public int cullingMask = -1;

        /// <summary>
        /// The active camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject g in Host.objects)
                {
                    if (g.tag == "MainCamera" && !g.asset && g.activeInHierarchy && g.GetComponent<Camera>() != null) return g.GetComponent<Camera>();
                }
                return null;
            }
        }

        /// <summary>
        /// For an orthographic camera: the screen's centre is the camera's position.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float height = orthographicSize * 2, width = height * Screen.width / Screen.height;
            Vector3 local = new Vector3((position.x / Screen.width - 0.5f) * width, (position.y / Screen.height - 0.5f) * height, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public bool useGravity = true;
        public bool isKinematic;

        public void AddForce(Vector3 force) { }
        public void AddTorque(Vector3 torque) { }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Animator : Behaviour { }

    public class AudioListener : Behaviour { }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pan, volume = 1, pitch = 1;
        public bool loop;

        public void Play()
        {
            Console.WriteLine("Sound: " + clip.name);
        }
    }

    public class Texture : Object { }

    public class TextAsset : Object
    {
        public TextAsset(byte[] bytes) { this.bytes = bytes; }

        public byte[] bytes { get; private set; }
    }

    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public static class GUI
    {
        public static Color color = Color.white;

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }
}
