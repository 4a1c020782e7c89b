// Stand-in for the Unity engine: objects, game objects, components and behaviours. Only the
// members the game's scripts call, with the answers Unity gives; no rendering, physics or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name = "";
        internal bool alive = true;

        // An object is true while it is alive, and a destroyed one equals null, as in Unity.
        public static implicit operator bool(Object obj) { return !ReferenceEquals(obj, null) && obj.alive; }

        public static bool operator ==(Object a, Object b)
        {
            bool aliveA = a, aliveB = b;
            return aliveA && aliveB ? ReferenceEquals(a, b) : aliveA == aliveB;
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        /// <summary>
        /// This compares references only, so a destroyed object does not Equals null here though ==
        /// says it does; Unity's Equals uses the same alive-aware test as ==.
        /// </summary>
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        internal Object Copy() { return (Object)MemberwiseClone(); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Player.Clone(original as GameObject ?? ((Component)original).gameObject, position, rotation);
            return original is GameObject ? copy : copy.GetComponent(original.GetType());
        }

        /// <summary>
        /// Given a component, this destroys its whole game object, whereas Unity's Destroy removes
        /// only that component.
        /// </summary>
        public static void Destroy(Object obj) { Player.Destroy(obj as GameObject ?? ((Component)obj).gameObject); }

        public static void DontDestroyOnLoad(Object target) { (target as GameObject ?? ((Component)target).gameObject).kept = true; }

        public static Object FindObjectOfType(Type type)
        {
            return Player.Live().SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene, kept, destroying;

        public GameObject()
        {
            inScene = true;
            Player.scene.Add(this);
            AddComponent(typeof(Transform));
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return (Transform)components[0]; } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (inScene && !Player.building)
                Player.Send(component, "Awake");
            return component;
        }

        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        public static GameObject[] FindGameObjectsWithTag(string tag) { return Player.Live().Where(o => o.tag == tag).ToArray(); }

        /// <summary>
        /// Any tag string is accepted and gives null when no object carries it, whereas Unity
        /// throws for a tag not defined in the Tag Manager.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public Collider collider { get { return gameObject.collider; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public AudioSource audio { get { return gameObject.audio; } }

        // This object's components of the type, then those of its children, depth first.
        public Component[] GetComponentsInChildren(Type type)
        {
            return gameObject.components.Where(type.IsInstanceOfType)
                .Concat(transform.children.SelectMany(child => child.GetComponentsInChildren(type))).ToArray();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs to the first yield now, then one step a frame while this object lives.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                Player.coroutines.Add(Tuple.Create(this, routine));
        }
    }

    public enum Space { World, Self }

    public sealed class Transform : Component
    {
        /// <summary>
        /// The position is a plain world-space field: moving a parent leaves its children where
        /// they are, whereas in Unity they move with it.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;

        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (_parent != null) _parent.children.Remove(this);
                _parent = value;
                if (value != null) value.children.Add(this);
            }
        }

        public Vector3 up { get { return rotation * Vector3.up; } }

        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }

        public void Rotate(Vector3 eulerAngles) { rotation = rotation * Quaternion.Euler(eulerAngles); }

        public Vector3 TransformPoint(float x, float y, float z) { return position + rotation * new Vector3(x, y, z); }

        public void LookAt(Transform target, Vector3 worldUp) { rotation = Quaternion.LookRotation(target.position - position, worldUp); }
    }
}
