// Stand-in for Unity's components: no renderer, audio device or physics engine here. Renderers keep what would be
// drawn, audio prints what would be heard, colliders are boxes the size of their object, and a Rigidbody2D turns
// torque into z rotation in the physics step.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }

    // A blank placeholder for the game's art: only its name.
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    // A blank placeholder for the game's sounds: a name and a length.
    public class AudioClip : Object
    {
        public readonly float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        double end;

        public bool isPlaying
        {
            get { return Engine.time < end; }
        }

        public void Play()
        {
            end = Engine.time + clip.length;
            Console.WriteLine("sound " + clip.name);
        }

        public void Stop()
        {
            end = 0;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            // volumeScale is ignored here. Unity scales the clip's loudness by it.
            Console.WriteLine("sound " + clip.name);
        }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    // The main camera is orthographic, of size 5, over a 1920x1080 screen; it looks along z.
    public class Camera : Behaviour
    {
        const float Width = 1920, Height = 1080;
        public float orthographicSize = 5;

        public static Camera main
        {
            // Any camera found is taken here, whatever its tag. Unity's main camera is the first
            // enabled camera tagged MainCamera.
            get { return Object.FindObjectOfType<Camera>(); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            Vector3 eye = transform.position;
            float units = 2 * orthographicSize / Height;
            return new Vector3(eye.x + (point.x - Width / 2) * units, eye.y + (point.y - Height / 2) * units, eye.z + point.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            Vector3 eye = transform.position;
            float pixels = Height / (2 * orthographicSize);
            return new Vector3(Width / 2 + (point.x - eye.x) * pixels, Height / 2 + (point.y - eye.y) * pixels, point.z - eye.z);
        }

        public Ray ScreenPointToRay(Vector3 point)
        {
            return new Ray(ScreenToWorldPoint(point), new Vector3(0, 0, 1));
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;

        public Transform transform
        {
            get { return collider.transform; }
        }
    }

    public class Collider : Behaviour
    {
        public Vector3 size = Vector3.one;
    }

    public class BoxCollider : Collider
    {
    }

    public class Collider2D : Behaviour
    {
        public Vector2 size = Vector2.one;
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public static class Physics
    {
        // The nearest collider whose box, scaled with its object, holds the point seen from the camera.
        internal static T Pick<T>(Vector2 point, Func<T, Vector2> size) where T : Behaviour
        {
            return Object.FindObjectsOfType<T>(false).Where(c => c.enabled && Inside(c.transform, size(c), point)).OrderBy(c => c.transform.position.z).FirstOrDefault();
        }

        static bool Inside(Transform t, Vector2 size, Vector2 point)
        {
            Vector3 half = Vector3.Scale(t.lossyScale, size) * 0.5f, centre = t.position;
            return Mathf.Abs(point.x - centre.x) <= Mathf.Abs(half.x) && Mathf.Abs(point.y - centre.y) <= Mathf.Abs(half.y);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            Collider hit = Pick<Collider>(ray.origin, c => c.size);
            hitInfo = new RaycastHit { collider = hit };
            return hit != null && hit.transform.position.z - ray.origin.z <= maxDistance;
        }
    }

    public static class Physics2D
    {
        public static Collider2D OverlapPoint(Vector2 point)
        {
            return Physics.Pick<Collider2D>(point, c => c.size);
        }
    }

    public enum ForceMode2D
    {
        Force
    }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// Inertia is a fixed 1 here, while in Unity it follows from the body's mass and colliders.
        /// </summary>
        public float angularVelocity, angularDrag = 0.05f, inertia = 1;
        float torque;

        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            this.torque += torque;
        }

        // Torque over the step turns into angular velocity (degrees a second), which the drag slows.
        internal void Step(float seconds)
        {
            angularVelocity = (angularVelocity + torque / inertia * Mathf.Rad2Deg * seconds) / (1 + seconds * angularDrag);
            torque = 0;
            transform.rotation = Quaternion.Euler(0, 0, transform.rotation.eulerAngles.z + angularVelocity * seconds);
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        public static int touchCount
        {
            get { return Engine.Touches.Length; }
        }

        public static Touch[] touches
        {
            get { return Engine.Touches; }
        }

        public static Vector3 mousePosition
        {
            get { return Engine.MousePosition; }
        }

        public static Touch GetTouch(int index)
        {
            return Engine.Touches[index];
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && Engine.MouseDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && Engine.MouseUp;
        }

        public static bool GetKey(KeyCode key)
        {
            return Engine.Keys.Contains(key);
        }
    }
}
