// Stand-in for the UnityEngine game engine (time, input, storage, camera, plain 2D physics,
// assets and attributes). Not the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; } = 1f / 60f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180f;

        public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }

        public static int Clamp(int value, int min, int max) { return Math.Clamp(value, min, max); }

        public static int RoundToInt(float f) { return (int)Math.Round(f); }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>Both ends included.</summary>
        public static float Range(float minInclusive, float maxInclusive) { return minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive); }

        /// <summary>The max is excluded.</summary>
        public static int Range(int minInclusive, int maxExclusive) { return maxExclusive > minInclusive ? random.Next(minInclusive, maxExclusive) : minInclusive; }

        public static float value { get { return (float)random.NextDouble(); } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }

        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }

        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed size that the host may set, where Unity reports the real window size and gives
        /// no setter.
        /// </summary>
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public static class Application
    {
        private static string _path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), AppDomain.CurrentDomain.FriendlyName);

        /// <summary>The folder exists whenever it is read; hosts and tests may point it elsewhere.</summary>
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(_path); return _path; }
            set { _path = value; }
        }
    }

    /// <summary>Kept in one file under persistentDataPath, read on first use, written by Save.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> _values;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        private static Dictionary<string, int> Values
        {
            get
            {
                return _values ??= File.Exists(FilePath)
                    ? JsonConvert.DeserializeObject<Dictionary<string, int>>(File.ReadAllText(FilePath))
                    : new Dictionary<string, int>();
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out int value) ? value : defaultValue; }

        public static void SetInt(string key, int value) { Values[key] = value; }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteKey(string key) { Values.Remove(key); }

        public static void DeleteAll() { Values.Clear(); }

        /// <summary>
        /// Nothing reaches the file unless Save is called, unlike Unity, which also writes the
        /// preferences when the application quits.
        /// </summary>
        public static void Save() { File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values)); }
    }

    public enum KeyCode { A, D, LeftArrow, RightArrow }

    /// <summary>The host and tests set the mouse and keys; a press lasts one frame.</summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }

        public static bool mouseButtonDown { get; set; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseButtonDown; }

        public static bool GetKey(KeyCode key) { return keys.Contains(key); }

        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
            {
                keys.Add(key);
            }
            else
            {
                keys.Remove(key);
            }
        }
    }

    /// <summary>Orthographic: orthographicSize world units above and below its position, within
    /// the pixels of its viewport rect.</summary>
    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public float orthographicSize = 5f;

        /// <summary>
        /// Any enabled camera counts here, the first one found, whereas Unity's main is the first
        /// enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled); } }

        private Rect Pixels { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Rect pixels = Pixels;
            Vector3 center = transform.position;
            float halfWidth = orthographicSize * pixels.width / pixels.height;
            return new Vector3(center.x + ((position.x - pixels.x) / pixels.width * 2f - 1f) * halfWidth,
                center.y + ((position.y - pixels.y) / pixels.height * 2f - 1f) * orthographicSize, center.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Rect pixels = Pixels;
            Vector3 center = transform.position;
            float halfWidth = orthographicSize * pixels.width / pixels.height;
            return new Vector3(pixels.x + ((position.x - center.x) / halfWidth + 1f) / 2f * pixels.width,
                pixels.y + ((position.y - center.y) / orthographicSize + 1f) / 2f * pixels.height, position.z - center.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), Vector3.forward);
        }
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
    }

    public static class Physics2D
    {
        /// <summary>Finds the newest active collider whose box holds the origin point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            // The direction is ignored and only the origin point is tested, and only box colliders
            // are seen, unlike Unity, which casts a ray along the direction against all 2D
            // colliders.
            return new RaycastHit2D { collider = Object.FindObjectsOfType<BoxCollider2D>().LastOrDefault(c => c.enabled && c.Contains(origin)) };
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public class Collision2D
    {
        public Collider2D collider;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        private Rect Box
        {
            get
            {
                // The box ignores the transform's rotation and any collider offset, unlike Unity,
                // whose box turns with the object.
                Vector3 center = transform.position, scale = transform.lossyScale;
                float w = Math.Abs(size.x * scale.x), h = Math.Abs(size.y * scale.y);
                return new Rect(center.x - w / 2f, center.y - h / 2f, w, h);
            }
        }

        internal bool Contains(Vector2 p)
        {
            Rect box = Box;
            return p.x >= box.x && p.x <= box.x + box.width && p.y >= box.y && p.y <= box.y + box.height;
        }

        internal bool Overlaps(BoxCollider2D other)
        {
            Rect a = Box, b = other.Box;
            return a.x <= b.x + b.width && b.x <= a.x + a.width && a.y <= b.y + b.height && b.y <= a.y + a.height;
        }
    }

    /// <summary>Moved by the fixed step with gravity unless kinematic; rotation is the z angle.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public bool isKinematic;

        public float rotation
        {
            get { float z = transform.eulerAngles.z; return z > 180f ? z - 360f : z; }
            set { Vector3 e = transform.eulerAngles; transform.eulerAngles = new Vector3(e.x, e.y, value); }
        }

        /// <summary>A force over one fixed step: velocity grows by force / mass * fixedDeltaTime.</summary>
        public void AddForce(Vector2 force)
        {
            if (!isKinematic)
            {
                velocity += force * (Time.fixedDeltaTime / mass);
            }
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Newtonsoft fills public fields and properties and skips private fields marked
        /// SerializeField, unlike Unity's JsonUtility, which fills public and SerializeField fields
        /// but not properties.
        /// </summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite) { JsonConvert.PopulateObject(json, objectToOverwrite); }
    }

    /// <summary>Loads from the Resources folder beside the program; null where no file is there.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (!Directory.Exists(folder) || Directory.GetFiles(folder, Path.GetFileName(path) + ".*").Length == 0)
            {
                return null;
            }
            // Only the file's presence is checked: the asset is a new empty object named after it,
            // whereas Unity loads the asset's data.
            T asset = Activator.CreateInstance<T>();
            asset.name = Path.GetFileName(path);
            return asset;
        }
    }

    public class PropertyAttribute : Attribute { }

    public sealed class SerializeField : Attribute { }

    public sealed class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header) { }
    }

    public sealed class SpaceAttribute : PropertyAttribute { }

    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }

    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName, menuName;
        public int order;
    }
}

namespace UnityEngine.Serialization
{
    public sealed class FormerlySerializedAs : Attribute
    {
        public FormerlySerializedAs(string oldName) { }
    }
}
