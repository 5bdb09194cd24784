// Stand-in for the Unity engine's modules (UnityEngine, UnityEngine.UI, UnityEngine.EventSystems,
// UnityEngine.SceneManagement): bodies without a physics solver, wheels whose rpm the host sets,
// an animator of named parameters, no sound device, input and scenes set by the host, and
// in-memory PlayerPrefs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Impulse, Acceleration }

    public enum RigidbodyConstraints { None, FreezeRotationZ }

    /// <summary>Forces change the velocity only: no gravity, no collisions. A kinematic body ignores them.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public Vector3 centerOfMass;
        public bool isKinematic;
        public RigidbodyConstraints constraints;

        /// <summary>The force in the body's own axes.</summary>
        public void AddRelativeForce(Vector3 force, ForceMode mode) => AddForce(transform.rotation * force, mode);

        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) => AddForce(force, mode);

        private void AddForce(Vector3 force, ForceMode mode)
        {
            if (!isKinematic)
                velocity += mode == ForceMode.Impulse ? force / mass : force * Time.fixedDeltaTime;
        }
    }

    public class Collider : Behaviour { }

    public class CapsuleCollider : Collider { }

    /// <summary>No wheel physics: rpm is what the host sets.</summary>
    public class WheelCollider : Collider
    {
        public float rpm, radius = 0.5f, brakeTorque, motorTorque, steerAngle;

        public void GetWorldPose(out Vector3 pos, out Quaternion quat)
        {
            pos = transform.position;
            quat = transform.rotation * Quaternion.Euler(0, steerAngle, 0);
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    /// <summary>Made by the host when it reports a contact with that collider at that point.</summary>
    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
        public GameObject gameObject => collider.gameObject;

        public Collision(Collider collider, Vector3 point)
        {
            this.collider = collider;
            contacts = new[] { new ContactPoint { point = point } };
        }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.GetValueOrDefault(name);
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;

        // No sound device here: the clip is not heard.
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    public class Camera : Behaviour { }

    public class Material : Object { }

    public class Renderer : Component
    {
        public Material material;
    }

    public enum KeyCode { Escape }

    /// <summary>Axes and keys are what the host sets: a key pressed is down for the next frame only.</summary>
    public static class Input
    {
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void PressKey(KeyCode key) => pressed.Add(key);

        internal static void NextFrame()
        {
            down = pressed;
            pressed = new HashSet<KeyCode>();
        }

        internal static void Reset()
        {
            axes.Clear();
            pressed.Clear();
            down.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void SetInt(string key, int value) => values[key] = value;
        public static int GetInt(string key) => values.GetValueOrDefault(key) is int i ? i : 0;
        public static void SetString(string key, string value) => values[key] = value;
        public static string GetString(string key) => values.GetValueOrDefault(key) as string ?? "";
        public static void DeleteAll() => values.Clear();
    }

    /// <summary>No browser here: OpenURL keeps the url in openedURL.</summary>
    public static class Application
    {
        public static event Action quitting;
        public static string openedURL { get; private set; }

        public static void Quit() => quitting?.Invoke();
        public static void OpenURL(string url) => openedURL = url;
    }

    public class SerializeField : Attribute { }

    public class HideInInspector : Attribute { }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    /// <summary>Keeps the scene asked for; the host builds it.</summary>
    public static class SceneManager
    {
        private static int active;

        public static void LoadScene(int sceneBuildIndex) => active = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene { buildIndex = active };
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public RectTransform rectTransform => (RectTransform)transform;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
