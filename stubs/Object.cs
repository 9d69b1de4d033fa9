// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour, Transform,
// RectTransform): only what the game's scripts, the example and the tests call, so that they run without the engine.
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

        internal virtual bool Alive => !destroyed;

        // As in Unity, a destroyed object reads as null.
        public static implicit operator bool(Object obj) => !ReferenceEquals(obj, null) && obj.Alive;

        public static bool operator ==(Object a, Object b)
        {
            if (!a || !b)
            {
                return !a && !b;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other) => other is Object obj && this == obj;

        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => Copy(original, null, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Copy(original, null, obj => { obj.transform.position = position; obj.transform.rotation = rotation; });
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Copy(original, parent, null);

        // The object and its children go at the end of the frame.
        public static void Destroy(Object obj)
        {
            // This stub ignores a component passed here and destroys nothing, unlike Unity, which
            // removes just that component.
            if (obj is GameObject gameObject && gameObject)
            {
                Host.destroyQueue.Add(gameObject);
            }
        }

        // A deep copy of the GameObject, its children and their components, as Unity's.
        private static T Copy<T>(T original, Transform parent, Action<GameObject> place) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copies = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, copies);
            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                if (pair.Key is Component component && !(component is Transform))
                {
                    CopyFields(component, pair.Value, copies);
                }
            }
            copy.name = source.name + "(Clone)";
            copy.transform.SetParent(parent);
            place?.Invoke(copy);
            Host.Awaken(copy);
            return (T)copies[original];
        }

        // The fields that the component's own types declare; a reference into the copied tree points to its copy.
        private static void CopyFields(Component source, Object copy, Dictionary<Object, Object> copies)
        {
            // This stub copies every declared field, private and non-serialized ones too, unlike
            // Unity, which copies only serialized fields.
            BindingFlags declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
                | BindingFlags.DeclaredOnly;
            for (Type type = source.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(declared))
                {
                    object value = field.GetValue(source);
                    field.SetValue(copy, value is Object obj && copies.TryGetValue(obj, out Object mapped) ? mapped : value);
                }
            }
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.activeSelf };
            copies[source] = copy;
            foreach (Component component in source.components)
            {
                copies[component] = copy.AddComponent(component.GetType());
            }
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localAngle = source.transform.localAngle;
            copy.transform.localScale = source.transform.localScale;
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject, copies).transform.SetParent(copy.transform);
            }
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool awoken;
        internal bool isAsset;

        /// <summary>
        /// This stub accepts any string as a tag, unlike Unity, which throws when the tag is not
        /// defined in the project.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent(typeof(Transform));
            Host.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public bool activeSelf => active;

        internal bool activeInHierarchy =>
            active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        // Only objects active in the scene get messages, collide and are found.
        internal bool live => !destroyed && !isAsset && activeInHierarchy;

        public void SetActive(bool value)
        {
            active = value;
            if (value)
            {
                Host.Awaken(this);
            }
            else
            {
                Host.routines.RemoveAll(routine => !routine.owner.gameObject.live);
            }
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        // A RectTransform takes the place of the object's Transform.
        internal Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            if (component is Transform && components.Count > 0)
            {
                components[0] = component;
            }
            else
            {
                components.Add(component);
            }
            return component;
        }

        public static GameObject Find(string name) => Host.objects.Find(obj => obj.live && obj.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        internal override bool Alive => gameObject.Alive;

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>()
        {
            T found = gameObject.activeInHierarchy ? GetComponent<T>() : default;
            for (int i = 0; found == null && i < transform.children.Count; i++)
            {
                found = transform.children[i].GetComponentInChildren<T>();
            }
            return found;
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs the routine to its first yield at once; the host resumes it each frame after Update.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var running = new Host.Routine { owner = this, body = routine };
            if (running.Next())
            {
                Host.routines.Add(running);
            }
            return new Coroutine();
        }

        public void StopAllCoroutines() => Host.routines.RemoveAll(routine => routine.owner == this);
    }

    // Positions and turns are kept local to the parent; this game turns objects about z only.
    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;
        internal float localAngle;

        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        // Setting the parent keeps the world position, as in Unity.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                SetParent(value);
                position = world;
            }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return new Quaternion(parentTransform == null ? localAngle : parentTransform.rotation.angle + localAngle); }
            set { localAngle = value.angle - (parentTransform == null ? 0f : parentTransform.rotation.angle); }
        }

        internal void SetParent(Transform value)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }

        /// <summary>
        /// This stub finds only a direct child with the exact name, unlike Unity, which also
        /// accepts a path through several children.
        /// </summary>
        public Transform Find(string childName) => children.Find(child => child.name == childName);

        public void Translate(Vector3 translation) => position += rotation * translation;

        /// <summary>
        /// This stub ignores the x and y angles, unlike Unity, which turns about all three axes.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) => localAngle += zAngle;

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) => localAngle += zAngle;

        // From this transform's space to the world: scale, turn, move, then the same for each parent.
        private Vector3 TransformPoint(Vector3 point)
        {
            Vector3 local = localPosition + new Quaternion(localAngle) * Vector3.Scale(localScale, point);
            return parentTransform == null ? local : parentTransform.TransformPoint(local);
        }

        private Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 outer = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
            Vector3 local = new Quaternion(-localAngle) * (outer - localPosition);
            return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = value; }
        }
    }
}
