// Stand-in for Unity's Object: names, Unity's null rules for destroyed objects, Instantiate,
// Destroy (at the end of the frame) and DontDestroyOnLoad.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private string objectName = string.Empty;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && IsNull(this); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static void Destroy(Object o) { if (!IsNull(o)) Engine.destroyQueue.Add(o); }
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            // Unity honours DontDestroyOnLoad only for root objects and warns when it is given a
            // child. This stub instead keeps the whole tree under the object's root.
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.AllObjects().SelectMany(g => g.components.Cast<Object>().Prepend(g))
                .OfType<T>().Where(x => x).ToArray();
        }

        public static Object Instantiate(Object original) { return Clone(original, null); }
        /// <summary>Copies the object's hierarchy into the scene; references inside it point at the copies.</summary>
        static Object Clone(Object original, Transform parent)
        {
            // Text, picture and sound assets come back as the same object rather than a copy.
            // Unity's Instantiate clones them.
            if (original is TextAsset || original is Texture || original is AudioClip) return original;
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, parent, map);
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            copy.Activated();
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, false);
            go.activeSelf = source.activeSelf;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            go.transform.SetParent(parent);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                var made = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(made, false);
                map[c] = made;
            }
            foreach (Transform child in source.transform.children.ToList()) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
                    | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    if (f.DeclaringType == typeof(Behaviour) || f.DeclaringType == typeof(MonoBehaviour)) continue;
                    // As Unity, only serialized fields are copied; the others keep their initial values.
                    if (!f.IsPublic) continue;
                    // Private fields marked with SerializeField are skipped here too, though Unity
                    // copies them.
                    object v = f.GetValue(from);
                    bool objects = (v is Array ? v.GetType().GetElementType() : f.FieldType.IsGenericType && v is System.Collections.IList
                        ? f.FieldType.GetGenericArguments()[0] : typeof(object)).IsSubclassOf(typeof(Object));
                    // a field holding a plain object (a table, a list of other values) keeps what the copy's own initializer made
                    if (v != null && !(v is Object) && !(v is Array) && !(v is string) && !f.FieldType.IsValueType && !objects) continue;
                    // Lists of plain values and serializable class fields keep the copy's own
                    // initial values here, while Unity copies their contents. An array of
                    // non-object values is shared by reference with the original.
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
                    else if (objects)
                    {
                        // an array or a list of objects, as Unity serializes both
                        var list = (System.Collections.IList)(v is Array a ? a.Clone() : Activator.CreateInstance(f.FieldType, v));
                        for (int i = 0; i < list.Count; i++)
                            if (list[i] is Object e && map.TryGetValue(e, out Object m)) list[i] = m;
                        v = list;
                    }
                    f.SetValue(to, v);
                }
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
