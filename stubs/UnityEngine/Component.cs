// Stand-in for Unity's Component, Behaviour, MonoBehaviour and Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public void SendMessage(string method) { gameObject.SendMessage(method); }
        public void SendMessage(string method, object value) { gameObject.SendMessage(method, value); }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        internal bool awoken, started, live;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (value) Wake(); else if (live) { live = false; Engine.Invoke(this, "OnDisable", null); }
            }
        }

        /// <summary>Awake once when the object is first active, then OnEnable each time it becomes live.</summary>
        internal void Wake()
        {
            if (destroyed || !gameObject.activeInHierarchy) return;
            if (!awoken) { awoken = true; Engine.Invoke(this, "Awake", null); }
            if (isEnabled && !live && !destroyed) { live = true; Engine.Invoke(this, "OnEnable", null); }
        }

        internal void Sleep()
        {
            if (this is MonoBehaviour m) m.StopAllCoroutines();
            if (live) { live = false; Engine.Invoke(this, "OnDisable", null); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Engine.FindMethod(GetType(), methodName, value);
            object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
            return StartCoroutine((IEnumerator)m.Invoke(this, args), methodName);
        }
        internal Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            var c = new Coroutine(this, routine, methodName);
            coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (var c in coroutines.Where(c => c.methodName == methodName).ToList()) c.Stop();
        }
        public void StopAllCoroutines() { foreach (var c in coroutines.ToList()) c.Stop(); }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        public Vector3 position
        {
            // Adds the parent's position to localPosition and ignores the parents' rotation and
            // localScale, unlike Unity, which applies the whole parent transform.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        /// <summary>
        /// Passes true, but the flag is ignored below, so localPosition is kept and the world
        /// position moves with the new parent, unlike Unity, which keeps the world position here.
        /// </summary>
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            bool was = gameObject.activeInHierarchy;
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parentTransform = p;
            if (p != null) p.children.Add(this);
            else if (!gameObject.isAsset) Engine.roots.Add(gameObject);
            if (!was && gameObject.activeInHierarchy) gameObject.Activated();
            else if (was && !gameObject.activeInHierarchy) gameObject.Deactivated();
        }

        /// <summary>Finds a descendant by a slash-separated path of child names.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
    }
}
