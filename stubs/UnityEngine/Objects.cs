// Stand-in for the Unity engine's object model (UnityEngine): objects, game objects, components,
// transforms and behaviours with their lifecycle as Unity runs it. Engine drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public enum Space { World, Self }

    /// <summary>
    /// Object has no == overload here, so comparisons are by reference only, whereas Unity's Object
    /// compares equal to null once destroyed.
    /// </summary>
    public class Object {
        private string _name;

        public virtual string name { get => _name; set => _name = value; }

        public static T Instantiate<T>(T original) where T : Object => Copy(original, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object {
            T copy = Copy(original, parent);
            Transform copyTransform = copy is GameObject go ? go.transform : ((Component)(Object)copy).transform;
            copyTransform.position = position;
            copyTransform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// Clones the original's game object with its children and components. Public and
        /// [SerializeField] fields are copied, references into the original's hierarchy point at
        /// the copy; the copy wakes once it is whole and placed.
        /// </summary>
        private static T Copy<T>(T original, Transform parent) where T : Object {
            // A null original throws NullReferenceException from the cast here, whereas Unity's
            // Instantiate throws ArgumentException.
            GameObject source = original is GameObject go ? go : ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            Engine.WakeSuspended++;
            GameObject clone;
            try {
                clone = Clone(source, map);
                clone.name = source.name + "(Clone)";
                foreach (var pair in map)
                    if (pair.Key is Component from && !(from is Transform))
                        CopySerializedFields(from, (Component)pair.Value, map);
                if (parent != null)
                    clone.transform.SetParent(parent, false);
            } finally {
                Engine.WakeSuspended--;
            }
            Engine.Wake(clone);
            return (T)map[original];
        }

        private static GameObject Clone(GameObject source, Dictionary<Object, Object> map) {
            var clone = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            map[source] = clone;
            map[source.transform] = clone.transform;
            clone.ActiveSelf = source.ActiveSelf;
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localRotation = source.transform.localRotation;
            clone.transform.localScale = source.transform.localScale;
            foreach (Component component in source.Components.Skip(1))
                map[component] = clone.Attach((Component)Activator.CreateInstance(component.GetType()));
            foreach (Transform child in source.transform.Children)
                Clone(child.gameObject, map).transform.SetParent(clone.transform, false);
            return clone;
        }

        private static void CopySerializedFields(Component from, Component to, Dictionary<Object, Object> map) {
            for (Type type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType) {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                        field.SetValue(to, Remap(field.GetValue(from), map));
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map) {
            if (value is Object obj)
                return map.TryGetValue(obj, out Object copy) ? copy : obj;
            // Only generic lists get a fresh copy with their references remapped. Arrays and other
            // reference values are shared with the original, whereas Unity copies serialized
            // arrays and remaps the object references in them.
            if (value is IList list && value.GetType().IsGenericType) {
                var copyList = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copyList.Add(Remap(item, map));
                return copyList;
            }
            return value;
        }

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.Objects.Where(go => go.activeInHierarchy).SelectMany(go => go.Components).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object {
        internal readonly List<Component> Components = new List<Component>();
        internal bool ActiveSelf = true;

        public Transform transform { get; }

        /// <summary>
        /// Giving typeof(RectTransform) makes the transform a RectTransform, as in a UI object.
        /// </summary>
        public GameObject(string name, params Type[] components) {
            this.name = name;
            transform = (Transform)Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Engine.Objects.Add(this);
            foreach (Type type in components.Where(t => t != typeof(RectTransform)))
                AddComponent(type);
        }

        public bool activeSelf => ActiveSelf;

        public bool activeInHierarchy => ActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal Component Attach(Component component) {
            component.GameObjectField = this;
            Components.Add(component);
            if (component is MonoBehaviour behaviour)
                Engine.Behaviours.Add(behaviour);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// Adds the components named by [RequireComponent] first; on an awake object the new one
        /// wakes at once.
        /// </summary>
        public Component AddComponent(Type type) {
            foreach (RequireComponent required in type.GetCustomAttributes<RequireComponent>(true))
                if (GetComponent(required.m_Type0) == null)
                    AddComponent(required.m_Type0);
            Component component = Attach((Component)Activator.CreateInstance(type));
            if (component is MonoBehaviour behaviour)
                Engine.Wake(behaviour);
            return component;
        }

        public Component GetComponent(Type type) => Components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// This object's components, then each child's in sibling order, depth first.
        /// </summary>
        public T[] GetComponentsInChildren<T>() =>
            SelfAndDescendants().Where(go => go.activeInHierarchy).SelectMany(go => go.Components).OfType<T>().ToArray();

        internal IEnumerable<GameObject> SelfAndDescendants() =>
            new[] { this }.Concat(transform.Children.SelectMany(child => child.gameObject.SelfAndDescendants()));

        public void SetActive(bool value) {
            if (ActiveSelf == value)
                return;
            bool wasActive = activeInHierarchy;
            if (!value)
                Engine.Disable(this);
            ActiveSelf = value;
            if (!wasActive && activeInHierarchy)
                Engine.Wake(this);
        }
    }

    public class Component : Object {
        internal GameObject GameObjectField;

        public GameObject gameObject => GameObjectField;
        public Transform transform => GameObjectField.transform;

        public override string name { get => GameObjectField.name; set => GameObjectField.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component { }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction {
        internal IEnumerator Routine;
        internal int ResumeFrame;
        internal float ResumeTime;
    }

    public class MonoBehaviour : Behaviour {
        internal bool Awoken, Enabled, Started;
        internal readonly List<Coroutine> Coroutines = new List<Coroutine>();

        /// <summary>
        /// Runs the routine up to its first yield now; Engine resumes it after later Updates.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) {
            // The routine starts even on an inactive object here, whereas Unity refuses to start a
            // coroutine on an inactive game object and logs an error.
            var coroutine = new Coroutine { Routine = routine };
            Coroutines.Add(coroutine);
            Engine.Advance(this, coroutine);
            return coroutine;
        }

        public void StopAllCoroutines() { Coroutines.Clear(); }
    }

    public class Transform : Component {
        private Transform _parent;
        internal readonly List<Transform> Children = new List<Transform>();

        public Vector3 localPosition { get; set; } = Vector3.zero;
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get => _parent; set => SetParent(value); }

        internal Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);

        public Vector3 position {
            get => _parent == null ? localPosition : _parent.position + _parent.rotation * Vector3.Scale(_parent.lossyScale, localPosition);
            set => localPosition = _parent == null ? value : Divide(Quaternion.Inverse(_parent.rotation) * (value - _parent.position), _parent.lossyScale);
        }

        public Quaternion rotation {
            get => _parent == null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;

        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self) {
            Quaternion turn = Quaternion.Euler(xAngle, yAngle, zAngle);
            if (relativeTo == Space.Self)
                localRotation = localRotation * turn;
            else
                rotation = turn * rotation;
        }

        /// <summary>
        /// Keeps the world pose unless told otherwise; the object is woken or disabled when the
        /// move changes whether it is active in the hierarchy.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true) {
            Vector3 worldPosition = position, worldScale = lossyScale;
            Quaternion worldRotation = rotation;
            bool wasActive = gameObject.activeInHierarchy;
            bool willBeActive = gameObject.ActiveSelf && (newParent == null || newParent.gameObject.activeInHierarchy);
            if (wasActive && !willBeActive)
                Engine.Disable(gameObject);
            _parent?.Children.Remove(this);
            _parent = newParent;
            newParent?.Children.Add(this);
            if (worldPositionStays) {
                position = worldPosition;
                rotation = worldRotation;
                localScale = newParent == null ? worldScale : Divide(worldScale, newParent.lossyScale);
            }
            if (!wasActive && willBeActive)
                Engine.Wake(gameObject);
        }

        private static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
    }

    public class RectTransform : Transform {
        /// <summary>
        /// The local x and y, the anchors being the parent's centre.
        /// </summary>
        public Vector2 anchoredPosition {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
