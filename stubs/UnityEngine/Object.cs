// Stand-in for the game engine (UnityEngine), not the engine itself: objects, components,
// behaviours, their message methods and coroutines, as far as the game's scripts and the host use them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        internal static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        // A destroyed object equals null, as the engine's objects do.
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && !Alive(this);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object o)
        {
            if (Alive(o)) Engine.pendingDestroy.Add(o);
        }

        // A deep copy of a GameObject; fields that point inside the copied hierarchy point at the copy.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            // Only a GameObject can be copied here, so passing a component throws an invalid-cast
            // exception; Unity also copies that component's GameObject and returns the copied
            // component, and it names the copy with a "(Clone)" suffix, which this stub leaves
            // off.
            var copy = ((GameObject)original).Copy(map);
            foreach (var c in map.Values.OfType<MonoBehaviour>())
                for (var t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var inner)) f.SetValue(c, inner);
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            copy.Enable();
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool asset;

        public GameObject(string name)
        {
            this.name = name;
            asset = Engine.loadingAssets > 0;
            if (!asset) Engine.objects.Add(this);
            transform = new Transform();
            Attach(transform);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => !asset && !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Attach(c);
            if (activeInHierarchy && c is MonoBehaviour b) b.Wake();
            return c;
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (!asset) Engine.components.Add(c);
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy) Enable();
            else if (was && !activeInHierarchy) Disable();
        }

        internal void Enable()
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToArray())
                if (activeInHierarchy) b.Wake();
            foreach (var child in transform.children.ToArray())
                if (activeInHierarchy && child.gameObject.activeSelf) child.gameObject.Enable();
        }

        void Disable()
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToArray()) b.Sleep();
            foreach (var child in transform.children.ToArray())
                if (child.gameObject.activeSelf) child.gameObject.Disable();
        }

        internal GameObject Copy(Dictionary<Object, Object> map)
        {
            var go = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            map[this] = go;
            map[transform] = go.transform;
            go.transform.localPosition = transform.localPosition;
            go.transform.localRotation = transform.localRotation;
            go.transform.localScale = transform.localScale;
            foreach (var c in components.Skip(1))
            {
                var copy = c.Clone();
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (var child in transform.children) child.gameObject.Copy(map).transform.SetParent(go.transform);
            return go;
        }

        internal void Kill()
        {
            destroyed = true;
            Engine.objects.Remove(this);
            foreach (var c in components)
            {
                c.destroyed = true;
                Engine.components.Remove(c);
                if (c is MonoBehaviour b) Engine.StopCoroutines(b);
            }
            foreach (var child in transform.children.ToArray()) child.gameObject.Kill();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public Component GetComponent(string type) => gameObject.GetComponent(type);

        internal virtual Component Clone()
        {
            var c = (Component)MemberwiseClone();
            c.destroyed = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here, so changing it sends neither OnEnable nor OnDisable; in Unity,
        /// enabled is a property whose setter sends them.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        bool awoken, onEnabled;
        internal bool started;

        internal bool Live => !destroyed && enabled && gameObject.activeInHierarchy;

        internal override Component Clone()
        {
            var c = (MonoBehaviour)base.Clone();
            c.awoken = c.onEnabled = c.started = false;
            return c;
        }

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
            if (enabled && !onEnabled && gameObject.activeInHierarchy)
            {
                onEnabled = true;
                Send("OnEnable");
            }
        }

        internal void Sleep()
        {
            if (onEnabled)
            {
                onEnabled = false;
                Send("OnDisable");
            }
            Engine.StopCoroutines(this);
        }

        // Message methods are found by name on the runtime type and its base types, at any access level.
        internal object Send(string message) =>
            Engine.FindMethod(GetType(), message)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);

        public Coroutine StartCoroutine(string methodName)
        {
            var c = new Coroutine { owner = this, name = methodName, routine = (IEnumerator)Send(methodName) };
            Engine.coroutines.Add(c);
            c.Advance();
            return c;
        }

        public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, methodName);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator routine;
        internal bool stopped;
        int resumeFrame;
        double resumeTime;
        WWW download;

        internal bool Ready => !stopped && Engine.frame >= resumeFrame && Time.scaled >= resumeTime - 1e-6 && (download == null || download.isDone);

        internal void Advance()
        {
            if (!routine.MoveNext())
            {
                stopped = true;
                Engine.coroutines.Remove(this);
                return;
            }
            resumeFrame = Engine.frame + 1;
            resumeTime = routine.Current is WaitForSeconds w ? Time.scaled + w.seconds : 0;
            download = routine.Current as WWW;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// Advance treats this like any other yielded value and resumes on the next frame; Unity
    /// resumes after the next physics step.
    /// </summary>
    public class WaitForFixedUpdate { }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get; private set; }

        /// <summary>
        /// The local position, rotation and scale are kept, so the world pose moves with the new
        /// parent; Unity's SetParent keeps the world pose by default.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        /// <summary>
        /// Only a direct child whose name matches exactly is found; Unity's Find also follows a
        /// path of names separated by slashes.
        /// </summary>
        public Transform FindChild(string childName) => children.Find(c => c.name == childName);

        public Vector3 position
        {
            // The parent's scale is not applied to the child's offset, unlike Unity, so under a
            // scaled parent the world position differs from the engine's.
            get => parent == null ? localPosition : parent.rotation * localPosition + parent.position;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            var turn = Quaternion.Euler(xAngle, yAngle, zAngle);
            if (relativeTo == Space.Self) localRotation = localRotation * turn;
            else rotation = turn * rotation;
        }
    }

    public enum Space { World, Self }
}
