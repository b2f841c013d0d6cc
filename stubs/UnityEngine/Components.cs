// Stand-in for the Unity engine's components and services that the scripts call: camera, physics
// queries, rendering, sound, animation, resources, logging. No renderer and no collision simulation:
// the host delivers trigger contacts with GameObject.SendMessage.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>Orthographic, on a portrait screen.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        /// <summary>
        /// Fixed at 720 by 1280 in this stub; in Unity these follow the screen or target texture.
        /// </summary>
        public int pixelWidth = 720, pixelHeight = 1280;

        /// <summary>
        /// Any Camera in the scene, tag ignored, in this stub; Unity's Camera.main is the first
        /// enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return FindObjectOfType<Camera>(); } }

        public Vector3 ViewportToWorldPoint(Vector3 point)
        {
            float halfHeight = orthographicSize, halfWidth = orthographicSize * pixelWidth / pixelHeight;
            Vector3 c = transform.position;
            return new Vector3(c.x + (point.x * 2 - 1) * halfWidth, c.y + (point.y * 2 - 1) * halfHeight, c.z + point.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));
        }
    }

    /// <summary>A box of size around its object's position.</summary>
    public class Collider2D : Behaviour
    {
        /// <summary>
        /// Every collider is a box in this stub; Unity's Collider2D is abstract and has no size,
        /// which BoxCollider2D carries.
        /// </summary>
        public Vector2 size = Vector2.one;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator LayerMask(int mask) { return new LayerMask { value = mask }; }
    }

    public static class Physics2D
    {
        /// <summary>The nearest active collider whose layer is in the mask.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D best = default;
            float bestDistance = float.MaxValue;
            Vector2 d = direction.normalized;
            foreach (GameObject go in Engine.objects)
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
                    continue;
                foreach (Component c in go.components)
                {
                    if (!(c is Collider2D box) || !box.enabled)
                        continue;
                    Vector3 p = box.transform.position;
                    float near = 0, far = distance;
                    if (Slab(origin.x, d.x, p.x, box.size.x / 2, ref near, ref far) && Slab(origin.y, d.y, p.y, box.size.y / 2, ref near, ref far) && near < bestDistance)
                    {
                        bestDistance = near;
                        best.collider = box;
                        best.point = new Vector2(origin.x + d.x * near, origin.y + d.y * near);
                    }
                }
            }
            return best;
        }

        static bool Slab(float origin, float direction, float center, float half, ref float near, ref float far)
        {
            if (Math.Abs(direction) < 1e-6f)
                return Math.Abs(origin - center) <= half;
            float t1 = (center - half - origin) / direction, t2 = (center + half - origin) / direction;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }

    /// <summary>A one-unit sprite: the bounds are the object's scale.</summary>
    public class Renderer : Component
    {
        /// <summary>
        /// The centre stays at the origin here; Unity's renderer bounds are centred on the object
        /// in world space.
        /// </summary>
        public Bounds bounds { get { return new Bounds { size = transform.localScale }; } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    /// <summary>Blank placeholder art.</summary>
    public class Sprite : Object { }

    /// <summary>Blank placeholder sound.</summary>
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public AudioClip lastOneShot;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        public void SetInteger(string name, int value) { integers[name] = value; }
        public int GetInteger(string name) { return integers.TryGetValue(name, out int v) ? v : 0; }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>Reads Resources/&lt;path&gt;.json beside the program; null when there is none.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            // systemTypeInstance is ignored in this stub; Unity returns only an asset of that
            // type.
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            return File.Exists(file) ? new TextAsset { text = File.ReadAllText(file) } : null;
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    public class AsyncOperation
    {
        public bool isDone { get { return true; } }
    }

    public static class Application
    {
        public static string openedURL;
        public static int loadedLevel = -1;

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
            openedURL = url;
        }

        public static AsyncOperation LoadLevelAsync(int index)
        {
            loadedLevel = index;
            return new AsyncOperation();
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message, Object context) { Console.Error.WriteLine(message); }
    }

    public static class Gizmos
    {
        public static readonly List<(Vector3 from, Vector3 to)> lines = new List<(Vector3, Vector3)>();
        public static void DrawLine(Vector3 from, Vector3 to) { lines.Add((from, to)); }
    }
}
