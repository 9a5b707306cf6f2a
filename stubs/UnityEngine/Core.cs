// A plain stand-in for the Unity engine: objects, components, the open scene and its frames, with
// only the members that src/ and the replacements under stubs/ call. No renderer, no physics engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public override bool Equals(object other) { return ReferenceEquals(this, other); }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        /// <summary>
        /// Only the root's components are copied, by a shallow MemberwiseClone, and the children
        /// are not; Unity clones the whole hierarchy and deep-copies serialized fields. A copied
        /// script keeps its started flag. Each script gets OnEnable on attach even when the source
        /// is inactive, before SetActive turns the copy off.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            var source = (GameObject)original;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            foreach (var component in source.components.Skip(1))
            {
                copy.Attach(component.Copy());
            }
            copy.SetActive(source.activeSelf);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (inScene)
            {
                StandInEngine.objects.Add(this);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Attach(new T());
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy && component is MonoBehaviour)
            {
                StandInEngine.Send(component, "OnEnable");
            }
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        // Runs OnEnable or OnDisable on the scripts whose active-in-hierarchy state changes.
        public void SetActive(bool value)
        {
            var subtree = Subtree().ToList();
            var before = subtree.Select(g => g.activeInHierarchy).ToList();
            activeSelf = value;
            for (int i = 0; i < subtree.Count; i++)
            {
                if (subtree[i].activeInHierarchy != before[i])
                {
                    foreach (var script in subtree[i].components.OfType<MonoBehaviour>().ToList())
                    {
                        StandInEngine.Send(script, before[i] ? "OnDisable" : "OnEnable");
                    }
                }
            }
        }

        IEnumerable<GameObject> Subtree()
        {
            return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Subtree()));
        }

        /// <summary>
        /// Matches the whole name only; Unity's Find also reads a '/' in the name as a hierarchy
        /// path.
        /// </summary>
        public static GameObject Find(string name) { return StandInEngine.ActiveObjects.FirstOrDefault(g => g.name == name); }

        /// <summary>
        /// Any tag string is accepted, and a tag no object has gives null; Unity throws when the
        /// tag is not defined in its tag list.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return StandInEngine.ActiveObjects.FirstOrDefault(g => g.tag == tag); }

        public static GameObject[] FindGameObjectsWithTag(string tag) { return StandInEngine.ActiveObjects.Where(g => g.tag == tag).ToArray(); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        internal Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message) { Debug.Log(message); }
    }

    // Positions and rotations are world values; a parent only carries the active state.
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public void Rotate(Vector3 eulers) { rotation = rotation * Quaternion.Euler(eulers); }

        public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }

        public void Translate(Vector3 translation) { position += rotation * translation; }

        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class DefaultExecutionOrder : Attribute
    {
        public int order;

        public DefaultExecutionOrder(int order) { this.order = order; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    /// <summary>
    /// The stand-in's own class for the engine's work that no script API names: the scenes
    /// registered for the build indexes, a frame's input and the stepping of frames.
    /// </summary>
    public static class StandInEngine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static int sceneIndex;
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>The open scene's objects, inactive ones too, in creation order.</summary>
        public static IReadOnlyList<GameObject> Objects { get { return objects; } }

        public static void RegisterScene(int buildIndex, Action build) { scenes[buildIndex] = build; }

        /// <summary>A prefab, an asset outside the scenes, that Resources.Load gives by its name.</summary>
        public static void RegisterPrefab(string name, Action<GameObject> build)
        {
            var prefab = new GameObject(name, false);
            build(prefab);
            prefabs[name] = prefab;
        }

        /// <summary>The open scene's objects active in the hierarchy.</summary>
        internal static IEnumerable<GameObject> ActiveObjects { get { return objects.Where(g => g.activeInHierarchy); } }

        /// <summary>The components of type T on the open scene's objects active in the hierarchy.</summary>
        internal static IEnumerable<T> ActiveComponents<T>()
        {
            return ActiveObjects.SelectMany(g => g.components.OfType<T>());
        }

        /// <summary>
        /// Unloading sends only OnDisable; Unity also sends OnDestroy to the scene's scripts.
        /// </summary>
        internal static void Load(int buildIndex)
        {
            foreach (var script in ActiveComponents<MonoBehaviour>().ToList())
            {
                Send(script, "OnDisable");
            }
            foreach (var component in objects.SelectMany(g => g.components.Append<Object>(g)))
            {
                component.destroyed = true;
            }
            objects.Clear();
            touching.Clear();
            sceneIndex = buildIndex;
            scenes[buildIndex]();
        }

        public static void SetTouch(int fingerId, Vector2 position)
        {
            int index = Input.touches.FindIndex(t => t.fingerId == fingerId);
            var touch = new Touch { fingerId = fingerId, position = position };
            if (index < 0) Input.touches.Add(touch); else Input.touches[index] = touch;
        }

        public static void LiftTouch(int fingerId) { Input.touches.RemoveAll(t => t.fingerId == fingerId); }

        public static void SetMouseButton(bool down) { Input.mouseButton = down; }

        public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }

        public static void ClearInput()
        {
            Input.touches.Clear();
            Input.axes.Clear();
            Input.mouseButton = false;
        }

        /// <summary>
        /// One frame: Start for the scripts not yet started, the trigger entries, the sliders under
        /// the touches, then Update and LateUpdate, each script in execution order.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            var scripts = ActiveComponents<MonoBehaviour>()
                .OrderBy(s => s.GetType().GetCustomAttribute<DefaultExecutionOrder>()?.order ?? 0).ToList();
            foreach (var script in scripts.Where(s => !s.started && !s.destroyed && s.gameObject.activeInHierarchy))
            {
                script.started = true;
                Send(script, "Start");
            }
            Triggers();
            // The engine's UI: a touch on a slider sets its value (0 to 1) from the touch's height on it.
            foreach (var touch in Input.touches)
            {
                var slider = ActiveComponents<UI.Slider>().LastOrDefault(s => s.rect.Contains(touch.position));
                if (slider != null) slider.value = Mathf.Clamp((touch.position.y - slider.rect.y) / slider.rect.height, 0, 1);
            }
            foreach (var script in scripts) Send(script, "Update");
            foreach (var script in scripts) Send(script, "LateUpdate");
        }

        // Two active colliders that begin to overlap send OnTriggerEnter to each other's scripts.
        static void Triggers()
        {
            var colliders = ActiveComponents<Collider>().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (colliders[i].Overlaps(colliders[j])) now.Add((colliders[i], colliders[j]));
                }
            }
            var entered = now.Except(touching).ToList();
            touching = now;
            foreach (var (a, b) in entered)
            {
                foreach (var (self, other) in new[] { (a, b), (b, a) })
                {
                    foreach (var script in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                    {
                        Send(script, "OnTriggerEnter", other);
                    }
                }
            }
        }

        /// <summary>
        /// Calls a script's message by name, private and protected ones too, when the script has
        /// it and is live; an exception it throws is logged, as the engine does.
        /// </summary>
        internal static void Send(Component target, string message, params object[] args)
        {
            if (target.destroyed || (message != "OnDisable" && !target.gameObject.activeInHierarchy)) return;
            var key = (target.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
            {
                messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                method?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }
}
