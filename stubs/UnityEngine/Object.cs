// Stand-in for the Unity engine (UnityEngine), not the engine: only the members that the project's
// scripts, the player, the example and the tests call, behaving as ../shared/standin.md says.
// This file: objects, game objects, components and the scene they live in.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<Object> sLive = new List<Object>();
        private static readonly List<Object> sPending = new List<Object>();
        private bool mDestroyed;
        private string mName = "";

        public Object() { sLive.Add(this); }

        public virtual string name { get { return mName; } set { mName = value; } }

        /// <summary>
        /// Whether FindObjectsOfType sees it: assets always, scene objects while active.
        /// </summary>
        internal virtual bool inScene { get { return true; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.mDestroyed; }
        public static bool operator ==(Object a, Object b) { bool la = a, lb = b; return la ? ReferenceEquals(a, b) : !lb; }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o && this == o; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj)
        {
            if (!obj)
                return;
            if (obj is Transform)
                Debug.LogError("Destroying the transform component is not allowed.");
            else if (Player.inFrame)
                sPending.Add(obj);
            else
                obj.DestroyNow();
        }

        internal virtual void DestroyNow()
        {
            mDestroyed = true;
            sLive.Remove(this);
        }

        internal static void FlushDestroys()
        {
            var pending = sPending.ToArray();
            sPending.Clear();
            foreach (var obj in pending)
                if (obj) obj.DestroyNow();
        }

        /// <summary>
        /// No scene is ever loaded here, so there is nothing to keep.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static Object[] FindObjectsOfType(Type type)
        {
            return sLive.Where(o => type.IsInstanceOfType(o) && o.inScene).ToArray();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }
    }

    public enum PrimitiveType { Cube = 3 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        private bool mActiveSelf = true;

        public GameObject(string name = "New Game Object", params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            mComponents.Add(transform);
            foreach (var type in components)
                if (type != typeof(RectTransform)) AddComponent(type);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get { return mActiveSelf; } }
        public bool activeInHierarchy { get { return mActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        internal override bool inScene { get { return activeInHierarchy; } }

        /// <summary>
        /// Only sets the flag. Unlike Unity, activating an object sends no Awake to behaviours
        /// added while it was inactive, and sends no OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) { mActiveSelf = value; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            // A Canvas allows no second Canvas on its object.
            if (componentType == typeof(Canvas) && GetComponent<Canvas>() != null)
                return null;
            var component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            mComponents.Add(component);
            if (activeInHierarchy && component is MonoBehaviour behaviour)
                Player.Send(behaviour, "Awake");
            return component;
        }

        public T GetComponent<T>() { return mComponents.OfType<T>().FirstOrDefault(); }

        /// <summary>
        /// The object itself first, then its children depth-first; without includeInactive only
        /// objects active in the hierarchy.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        private void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
                return;
            found.AddRange(mComponents.OfType<T>());
            foreach (var child in transform.mChildren)
                child.gameObject.Collect(found, includeInactive);
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var go = new GameObject(type.ToString());
            // Unlike Unity, no collider is added, and the mesh holds 24 vertices all at the
            // origin.
            go.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = type.ToString(), vertices = new Vector3[24] };
            go.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));
            return go;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that was never defined gives null here, where Unity throws. Inactive objects
            // are already left out by FindObjectsOfType.
            return FindObjectsOfType<GameObject>().FirstOrDefault(go => go.tag == tag);
        }

        internal override void DestroyNow()
        {
            foreach (var child in transform.mChildren.ToArray())
                child.gameObject.DestroyNow();
            foreach (var component in mComponents.ToArray())
                component.DestroyNow();
            base.DestroyNow();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        internal override bool inScene { get { return gameObject.activeInHierarchy; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }

        internal override void DestroyNow()
        {
            gameObject.mComponents.Remove(this);
            base.DestroyNow();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain flag here: unlike Unity, changing it sends no OnEnable or OnDisable.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool mStarted;
    }

    public class Transform : Component
    {
        internal readonly List<Transform> mChildren = new List<Transform>();
        private Transform mParent;

        public Vector3 localPosition { get; set; }
        public Vector3 localEulerAngles { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Transform parent { get { return mParent; } set { SetParent(value); } }
        public int childCount { get { return mChildren.Count; } }

        public Transform root { get { return mParent != null ? mParent.root : this; } }
        public Transform GetChild(int index) { return mChildren[index]; }

        /// <summary>
        /// World space without rotation: the parents' positions and scales only.
        /// </summary>
        public Vector3 lossyScale { get { return mParent != null ? Vector3.Scale(mParent.lossyScale, localScale) : localScale; } }
        /// <summary>
        /// Rotation is ignored here too, unlike Unity. A child at local (1,0,0) under a parent at
        /// (5,0,0) with scale 2 sits at (7,0,0), whatever either rotation is. The setter inverts
        /// this by subtracting the parent's position and dividing by the parents' scale.
        /// </summary>
        public Vector3 position
        {
            get { return mParent != null ? Vector3.Scale(mParent.lossyScale, localPosition) + mParent.position : localPosition; }
            set
            {
                var scale = mParent != null ? mParent.lossyScale : Vector3.one;
                var offset = mParent != null ? value - mParent.position : value;
                localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
            }
        }

        /// <summary>
        /// The local values are kept, whatever worldPositionStays says.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            mParent?.mChildren.Remove(this);
            mParent = parent;
            mParent?.mChildren.Add(this);
        }

        internal override void DestroyNow()
        {
            SetParent(null);
            base.DestroyNow();
        }
    }

    public class RectTransform : Transform { }

    public sealed class SerializeField : Attribute { }
    public sealed class ExecuteInEditMode : Attribute { }
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
