// A plain stand-in for the Unity engine: time, screen, input, cameras, colliders, assets, renderers,
// logging and the application, with only the members that src/ and the stubs call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 in this stub, where Unity reports the real window or screen size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
    }

    /// <summary>The input of the frame, as StandInEngine sets it.</summary>
    public static class Input
    {
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static bool mouseButton;

        public static int touchCount { get { return touches.Count; } }

        public static Touch GetTouch(int index) { return touches[index]; }

        /// <summary>
        /// Only button 0 is tracked here; Unity also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouseButton; }

        /// <summary>
        /// An axis name that was never set gives 0 here, where Unity throws for an axis that is not
        /// set up.
        /// </summary>
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out var value) ? value : 0f; }
    }

    public class Camera : Component
    {
        public float fieldOfView = 60f;

        /// <summary>The active camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = (float)Math.Tan(fieldOfView / 2 * Mathf.Deg2Rad);
            var direction = new Vector3((position.x / Screen.width * 2 - 1) * tan * Screen.width / Screen.height,
                (position.y / Screen.height * 2 - 1) * tan, 1);
            return new Ray(transform.position, transform.rotation * direction);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    /// <summary>An axis-aligned box of the given size around the object's position.</summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Overlaps(Collider other)
        {
            Vector3 gap = transform.position - other.transform.position, reach = (size + other.size) / 2;
            return Math.Abs(gap.x) < reach.x && Math.Abs(gap.y) < reach.y && Math.Abs(gap.z) < reach.z;
        }

        internal bool Raycast(Ray ray, out float distance)
        {
            float near = 0f, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float min = transform.position[i] - size[i] / 2, max = transform.position[i] + size[i] / 2;
                float origin = ray.origin[i], direction = ray.direction[i];
                if (Math.Abs(direction) < 1e-8f)
                {
                    if (origin < min || origin > max) far = -1f;
                    continue;
                }
                float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            // A ray that starts inside the box hits at distance 0 here; Unity's raycast does not
            // hit a collider the ray starts inside.
            distance = near;
            return near <= far;
        }
    }

    public static class Physics
    {
        /// <summary>Every layer but Ignore Raycast.</summary>
        public const int DefaultRaycastLayers = -5;

        /// <summary>The nearest active collider on the ray; the stand-in has no layers, so the mask is not read.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float nearest = maxDistance;
            foreach (var collider in StandInEngine.ActiveComponents<Collider>())
            {
                if (collider.Raycast(ray, out float distance) && distance <= nearest)
                {
                    nearest = distance;
                    hitInfo.collider = collider;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class Material : Object { }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Component { }

    /// <summary>
    /// Loads a prefab that the start registers, else the placeholders that src/Resources/ ships
    /// beside the build output, by exact name: a .mat file is a Material, a .png a Sprite.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (StandInEngine.prefabs.TryGetValue(path, out var prefab) && systemTypeInstance.IsInstanceOfType(prefab)) return prefab;
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            foreach (string file in Directory.Exists(folder) ? Directory.GetFiles(folder, path + ".*") : new string[0])
            {
                if (!assets.TryGetValue(file, out var asset))
                {
                    switch (Path.GetExtension(file))
                    {
                        case ".mat": asset = new Material(); break;
                        case ".png": asset = new Sprite(); break;
                    }
                    if (asset is null) continue;
                    asset.name = path;
                    assets[file] = asset;
                }
                if (systemTypeInstance.IsInstanceOfType(asset)) return asset;
            }
            return null;
        }
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class MaterialPropertyBlock
    {
        internal Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetFloat(string name, float value) { values[name] = value; }
        public void SetColor(string name, Color value) { values[name] = value; }
        public float GetFloat(string name) { return values.TryGetValue(name, out var v) ? (float)v : 0f; }
        public Color GetColor(string name) { return values.TryGetValue(name, out var v) ? (Color)v : default; }
    }

    public class SpriteRenderer : Component
    {
        readonly MaterialPropertyBlock block = new MaterialPropertyBlock();

        public void GetPropertyBlock(MaterialPropertyBlock properties) { properties.values = new Dictionary<string, object>(block.values); }
        public void SetPropertyBlock(MaterialPropertyBlock properties) { block.values = new Dictionary<string, object>(properties.values); }
    }

    /// <summary>Logs on standard output, warnings and errors marked as such.</summary>
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
        /// <summary>
        /// Only prints the address, where Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("Opening URL: " + url); }
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            // Public properties are written too, where Unity's JsonUtility writes only
            // serializable fields.
            return JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions { IncludeFields = true });
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { buildIndex = StandInEngine.sceneIndex }; }

        /// <summary>Destroys the open scene's objects, then builds the scene registered for the index.</summary>
        public static void LoadScene(int sceneBuildIndex) { StandInEngine.Load(sceneBuildIndex); }
    }
}
