// Stand-in for the Unity engine: objects, game objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => $"{name} ({GetType().FullName})";

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // Only game objects and components can be cloned in this stub; Unity's Instantiate
            // also copies other objects, such as scriptable objects and materials.
            if (source == null) throw new ArgumentException("Only game objects and components can be instantiated");
            GameObject clone = Cloner.Clone(source, parent);
            if (original is GameObject) return clone as T;
            int index = source.components.IndexOf(original as Component);
            return clone.components[index] as T;
        }

        public static void Destroy(Object obj, float t = 0f) => Engine.DestroyLater(obj, t);

        public static void DestroyObject(Object obj, float t = 0f) => Engine.DestroyLater(obj, t);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // For a child object the whole root hierarchy is kept here, while Unity only accepts
            // root game objects and warns otherwise.
            if (go != null) go.transform.root.gameObject.keptOnLoad = true;
        }

        /// <summary>
        /// Only components on active game objects are searched, so asking for GameObject finds
        /// nothing here, while Unity returns an active game object.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in Engine.objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.components)
                    if (c is T t && !c.destroyed) return t;
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).Where(c => !c.destroyed).ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool live;
        internal bool prefab;
        internal bool keptOnLoad;
        internal Engine.SceneData sceneData;

        public int layer;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            sceneData = Engine.building ?? Engine.activeScene;
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => !destroyed && activeSelfValue &&
            (transform.parent is null ? !prefab : transform.parent.gameObject.activeInHierarchy);

        internal bool IsPrefab => transform.root.gameObject.prefab;

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            activeSelfValue = value;
            Engine.Sync(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in required.types)
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Serialization.Fill(c);
            if (live) Engine.Activate(c);
            return c;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy && !go.IsPrefab) return;
            found.AddRange(go.GetComponents<T>());
            foreach (var child in go.transform.children.ToArray()) Collect(child.gameObject, includeInactive, found);
        }

        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Engine.Call(mb, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;

        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;
        internal bool awoken;
        internal bool started;
        internal bool onEnableCalled;

        public bool enabled
        {
            get => enabledValue;
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (this is MonoBehaviour mb && gameObject.live)
                {
                    if (value) Engine.Activate(mb);
                    else Engine.Disable(mb);
                }
            }
        }

        public bool isActiveAndEnabled => !destroyed && enabledValue && gameObject.activeInHierarchy;
    }

    public class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal object waitingFor;
        internal float resumeAt;
        internal bool stopped;
        internal int frame;
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.live)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive!");
                return null;
            }
            var coroutine = new Coroutine { routine = routine };
            coroutines.Add(coroutine);
            Engine.Advance(this, coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine)
        {
            if (coroutine == null) return;
            coroutine.stopped = true;
            coroutines.Remove(coroutine);
        }

        public void StopAllCoroutines()
        {
            foreach (var coroutine in coroutines) coroutine.stopped = true;
            coroutines.Clear();
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var instance = (T)Activator.CreateInstance(typeof(T), true);
            // The instance gets its type's name in this stub, while Unity leaves the name of a new
            // scriptable object empty.
            instance.name = typeof(T).Name;
            Serialization.Fill(instance);
            return instance;
        }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentValue;
        Vector3 localPositionValue;
        Quaternion localRotationValue = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentValue;
            set => SetParent(value, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 position = this.position;
            Quaternion rotation = this.rotation;
            parentValue?.children.Remove(this);
            parentValue = newParent;
            newParent?.children.Add(this);
            if (newParent != null) gameObject.sceneData = newParent.gameObject.sceneData;
            if (worldPositionStays)
            {
                this.position = position;
                this.rotation = rotation;
            }
            Engine.Sync(gameObject);
        }

        internal void Detach()
        {
            parentValue?.children.Remove(this);
            parentValue = null;
        }

        public Transform root => parentValue is null ? this : parentValue.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Vector3 localPosition { get => localPositionValue; set => localPositionValue = value; }
        public Quaternion localRotation { get => localRotationValue; set => localRotationValue = value; }

        public Vector3 position
        {
            get => parentValue is null ? localPositionValue : parentValue.TransformPoint(localPositionValue);
            set => localPositionValue = parentValue is null ? value : Quaternion.Inverse(parentValue.rotation) * (value - parentValue.position);
        }

        public Quaternion rotation
        {
            get => parentValue is null ? localRotationValue : parentValue.rotation * localRotationValue;
            set => localRotationValue = parentValue is null ? value : Quaternion.Inverse(parentValue.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;

        /// <summary>
        /// Scale is ignored here, so children of a scaled parent land elsewhere than in Unity,
        /// whose TransformPoint also applies the parent's scale.
        /// </summary>
        public Vector3 TransformPoint(Vector3 point) => position + rotation * point;

        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
    }

    /// <summary>What the engine's serializer does: which fields it keeps, and filling null ones.</summary>
    internal static class Serialization
    {
        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            var fields = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly && !f.IsNotSerialized)
                        fields.Insert(0, f);
            return fields;
        }

        internal static bool IsSerializableClass(Type t) =>
            t.IsClass && !t.IsAbstract && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) &&
            t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System");

        internal static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        internal static object Create(Type t)
        {
            if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(t, true);
            return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
        }

        internal static void Fill(object target, int depth = 0)
        {
            if (depth > 8) return;
            foreach (var f in Fields(target.GetType()))
            {
                if (f.GetValue(target) != null) continue;
                if (IsList(f.FieldType)) f.SetValue(target, Activator.CreateInstance(f.FieldType));
                else if (IsSerializableClass(f.FieldType))
                {
                    var value = Create(f.FieldType);
                    f.SetValue(target, value);
                    Fill(value, depth + 1);
                }
            }
        }
    }

    /// <summary>Instantiate: copies a hierarchy, pointing references inside it at the copy.</summary>
    internal static class Cloner
    {
        internal static GameObject Clone(GameObject source, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component, Component)>();
            GameObject clone = Copy(source, map, pairs);
            foreach (var (from, to) in pairs) CopyFields(from, to, map);
            clone.name = source.name + "(Clone)";
            var owner = parent != null ? parent.gameObject.sceneData : Engine.building ?? Engine.activeScene;
            foreach (var go in map.Keys.OfType<GameObject>()) ((GameObject)map[go]).sceneData = owner;
            clone.transform.SetParent(parent, false);
            Engine.Sync(clone);
            return clone;
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(source.name) { layer = source.layer, tag = source.tag, activeSelfValue = source.activeSelfValue };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (var c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (var child in source.transform.children)
            {
                var childCopy = Copy(child.gameObject, map, pairs);
                childCopy.transform.SetParent(go.transform, false);
            }
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).enabledValue = b.enabledValue;
            bool engineType = from.GetType().Assembly == typeof(Object).Assembly;
            for (var t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (engineType || ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsNotSerialized && !f.IsInitOnly))
                        f.SetValue(to, CopyValue(f.GetValue(from), map, engineType));
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, bool shallow)
        {
            switch (value)
            {
                case null: return null;
                case Events.UnityEvent e: return Activator.CreateInstance(e.GetType());
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case Array array when !shallow:
                    var newArray = (Array)array.Clone();
                    for (int i = 0; i < array.Length; i++) newArray.SetValue(CopyValue(array.GetValue(i), map, false), i);
                    return newArray;
                case IList list when !shallow && Serialization.IsList(value.GetType()):
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) newList.Add(CopyValue(item, map, false));
                    return newList;
            }
            if (shallow || !Serialization.IsSerializableClass(value.GetType())) return value;
            var copy = Serialization.Create(value.GetType());
            foreach (var f in Serialization.Fields(value.GetType())) f.SetValue(copy, CopyValue(f.GetValue(value), map, false));
            return copy;
        }
    }
}
