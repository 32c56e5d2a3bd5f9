// Stand-in for Unity's GameObject: components, activity, Find and SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        internal bool isAsset;
        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] types) : this(name, false)
        {
            foreach (Type t in types) AddComponent(t);
        }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            transform = new Transform();
            Attach(transform, false);
            if (!asset) Engine.roots.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeInHierarchy
        {
            get { return !isAsset && !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c, true);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal void Attach(Component c, bool wake)
        {
            c.gameObject = this;
            components.Add(c);
            if (wake && activeInHierarchy) (c as Behaviour)?.Wake();
        }

        public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy && !isAsset) return new T[0];
            return GetComponents<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy) Activated();
            else if (was && !activeInHierarchy) Deactivated();
        }

        internal void Activated()
        {
            if (!activeInHierarchy) return;
            foreach (var b in components.OfType<Behaviour>().ToList()) b.Wake();
            foreach (Transform t in transform.children.ToList()) t.gameObject.Activated();
        }

        internal void Deactivated()
        {
            foreach (var b in components.OfType<Behaviour>().ToList()) b.Sleep();
            foreach (Transform t in transform.children.ToList()) if (t.gameObject.activeSelf) t.gameObject.Deactivated();
        }

        public static GameObject Find(string path)
        {
            string[] parts = path.TrimStart('/').Split('/');
            foreach (GameObject root in Engine.roots.ToList())
            {
                if (!root.activeInHierarchy || root.name != parts[0]) continue;
                Transform t = parts.Length == 1 ? root.transform : root.transform.Find(string.Join("/", parts.Skip(1)));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            if (parts.Length == 1)
                return Engine.AllObjects().FirstOrDefault(g => g.name == path && g.activeInHierarchy);
            return null;
        }

        public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string method, SendMessageOptions options) { SendMessage(method, null, options); }
        /// <summary>Calls the named method, private ones too, on every script of the object, as Unity does.</summary>
        public void SendMessage(string method, object value, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (var b in components.OfType<MonoBehaviour>().ToList())
                    if (!b.destroyed && Engine.Invoke(b, method, value)) received = true;
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver!");
        }
    }
}
