// Plain stand-in of the Unity engine (UnityEngine), not Unity itself: game objects, components and
// their lifecycle (Awake, OnEnable, Start, Update, OnDisable), coroutines and a rectangle per object.
// No rendering. Only the members that the game's scripts, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>Removes a game object at once; it gets OnDisable and no more calls.</summary>
        public static void Destroy(Object obj) => (obj as GameObject)?.DestroyNow();

        /// <summary>Keeps a root object across scene loads.</summary>
        public static void DontDestroyOnLoad(Object target) =>
            ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

        /// <summary>
        /// Only components are searched, so asking for GameObject finds nothing here, whereas Unity
        /// also returns game objects.
        /// </summary>
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object =>
            Engine.objects.Where(g => includeInactive || g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, destroyed;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform, even outside a canvas, where Unity would give a
            // plain Transform.
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy =>
            activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>On an active object Awake and OnEnable run at once; else on first activation.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (activeInHierarchy) (component as MonoBehaviour)?.Enable();
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool before = activeInHierarchy;
            activeSelf = value;
            if (before != activeInHierarchy) Propagate(!before);
        }

        void Propagate(bool on)
        {
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
                if (on) behaviour.Enable(); else behaviour.Disable();
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.activeSelf) child.gameObject.Propagate(on);
        }

        /// <summary>
        /// Object.Destroy calls this at once, whereas Unity destroys at the end of the current
        /// frame; a component passed to Destroy is ignored here, while Unity would remove that
        /// component.
        /// </summary>
        internal void DestroyNow()
        {
            if (destroyed) return;
            if (activeInHierarchy) Propagate(false);
            MarkDestroyed();
            transform.SetParent(null, false);
        }

        void MarkDestroyed()
        {
            destroyed = true;
            Engine.objects.Remove(this);
            foreach (Transform child in transform.children) child.gameObject.MarkDestroyed();
        }

        /// <summary>Calls the named method on every script of this object; a string value is converted
        /// to the method's parameter type.</summary>
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
            {
                MethodInfo method = behaviour.GetType().GetMethod(methodName, Engine.Flags);
                if (method == null) continue;
                ParameterInfo[] parameters = method.GetParameters();
                object[] arguments = parameters.Length == 0 ? null
                    : new[] { Convert.ChangeType(value, parameters[0].ParameterType, CultureInfo.InvariantCulture) };
                method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
                received = true;
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        /// <summary>
        /// Inactive children are searched too, unlike Unity's parameterless GetComponentInChildren,
        /// which skips inactive game objects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
                if (found == null) found = child.GetComponentInChildren<T>();
            return found;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation;

        /// <summary>Every object here has a RectTransform; worldPositionStays keeps its world position.</summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            RectTransform self = (RectTransform)this;
            Vector2 world = self.World;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            // Only the anchored position is kept, whereas Unity's worldPositionStays also keeps
            // the world rotation and scale.
            if (worldPositionStays)
                self.anchoredPosition = world - (newParent == null ? Vector2.zero : ((RectTransform)newParent).World);
        }

        public void SetAsLastSibling()
        {
            parent?.children.Remove(this);
            parent?.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;

        /// <summary>World position: the sum of anchoredPosition up the parents.</summary>
        internal Vector2 World => anchoredPosition + (parent == null ? Vector2.zero : ((RectTransform)parent).World);

        /// <summary>Bottom-left, top-left, top-right, bottom-right, around the world position.</summary>
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            Vector2 centre = World;
            // Only this object's own scale is used, and the rectangle is centred on its position;
            // Unity also applies the pivot, the rotation and the parents' scale.
            float halfWidth = sizeDelta.x * localScale.x / 2f, halfHeight = sizeDelta.y * localScale.y / 2f;
            fourCornersArray[0] = new Vector2(centre.x - halfWidth, centre.y - halfHeight);
            fourCornersArray[1] = new Vector2(centre.x - halfWidth, centre.y + halfHeight);
            fourCornersArray[2] = new Vector2(centre.x + halfWidth, centre.y + halfHeight);
            fourCornersArray[3] = new Vector2(centre.x + halfWidth, centre.y - halfHeight);
        }
    }

    public class MonoBehaviour : Component
    {
        bool awoken, enabledNow;
        internal bool started;

        internal bool Live => enabledNow && gameObject.activeInHierarchy;

        internal void Enable()
        {
            if (!awoken) { awoken = true; Call("Awake"); }
            if (gameObject.destroyed || enabledNow) return;
            enabledNow = true;
            Call("OnEnable");
        }

        internal void Disable()
        {
            if (!enabledNow) return;
            enabledNow = false;
            StopAllCoroutines();
            Call("OnDisable");
        }

        /// <summary>Calls a message such as Start or Update when the script has it.</summary>
        internal void Call(string message) =>
            GetType().GetMethod(message, Engine.Flags, Type.EmptyTypes)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);

        /// <summary>Runs the routine to its first yield at once; the engine's frames resume it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Start(new Coroutine(this, routine, null));

        public Coroutine StartCoroutine(string methodName) =>
            Engine.Start(new Coroutine(this, (IEnumerator)GetType().GetMethod(methodName, Engine.Flags, Type.EmptyTypes)
                .Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null), methodName));

        /// <summary>Stops only the coroutines that were started by this name.</summary>
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine coroutine in Engine.coroutines)
                if (coroutine.owner == this && coroutine.methodName == methodName) coroutine.stopped = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in Engine.coroutines)
                if (coroutine.owner == this) coroutine.stopped = true;
        }
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        readonly IEnumerator routine;
        internal bool done, stopped;
        int resumeFrame;
        float resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
        }

        internal bool Due => !stopped && owner.Live && Engine.frame >= resumeFrame && Engine.time >= resumeTime;

        /// <summary>Runs to the next yield: null resumes next frame, WaitForSeconds after that much time.</summary>
        internal void Step()
        {
            if (!routine.MoveNext()) { done = true; return; }
            resumeFrame = Engine.frame + 1;
            // Any other yielded value, including a Coroutine, resumes on the next frame, whereas
            // Unity waits for a yielded coroutine to finish.
            resumeTime = routine.Current is WaitForSeconds wait ? Engine.time + wait.seconds : 0f;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
