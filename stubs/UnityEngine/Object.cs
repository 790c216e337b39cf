// Stand-in for UnityEngine's Object base class, its statics (Destroy, Instantiate, FindObjectOfType...)
// and the script attributes (engine replacement; Unity is not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        [NonSerialized] internal int id = ++lastId;
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objName;

        public virtual string name { get { return objName; } set { objName = value; } }

        public override string ToString() => name + " (" + GetType().Name + ")";

        // Like the engine: a destroyed object compares equal to null and converts to false.
        static bool Dead(Object o) => o is null || o.destroyed;
        public static implicit operator bool(Object o) => !Dead(o);
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        // Destruction happens at the end of the frame.
        public static void Destroy(Object obj) { if (!Dead(obj)) World.destroyQueue.Add(obj); }
        public static void DestroyObject(Object obj) => Destroy(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keep = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in World.objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public static Object Instantiate(Object original) => Clone(original, false, Vector3.zero, Quaternion.identity);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, true, position, rotation);

        // Copies the whole GameObject tree; references into the tree are pointed at the copy.
        static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
        {
            if (Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                Object o = (Object)original.MemberwiseClone();
                o.id = ++lastId;
                o.name = original.name + "(Clone)";
                return o;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            World.hold++;
            try
            {
                GameObject root = CloneTree(src, map);
                foreach (KeyValuePair<object, object> pair in map)
                    if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
                root.name = src.name + "(Clone)";
                Transform rt = root.transform, st = src.transform;
                rt.localPosition = place ? position : st.position;
                rt.localRotation = place ? rotation : st.rotation;
                rt.localScale = st.lossyScale;
            }
            finally { World.Release(); }
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name);
            go.tag = src.tag;
            go.active = src.active;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components)
                if (!(c is Transform)) map[c] = go.Attach(c.GetType());
            foreach (Transform child in src.transform.children)
                CloneTree(child.gameObject, map).transform.SetParentRaw(go.transform);
            return go;
        }

        // Public and private fields, base classes included; the engine's own bookkeeping is left out.
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            // Unity copies only serialized fields into a clone and skips any marked NonSerialized;
            // here every field of the game's own classes is copied, private and NonSerialized ones
            // included, so a clone also carries the original's runtime state.
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(all))
                    if (t.Assembly != typeof(Object).Assembly || !f.IsDefined(typeof(NonSerializedAttribute), false))
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string) return v;
            if (v is Object) return map.TryGetValue(v, out object m) ? m : v;
            if (v is Array a)
            {
                Array c = (Array)a.Clone();
                if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < c.Length; i++) c.SetValue(CopyValue(a.GetValue(i), map), i);
                return c;
            }
            Type t = v.GetType();
            if (t.IsValueType || v is Delegate) return v;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) list.Add(CopyValue(e, map));
                return list;
            }
            // Plain [Serializable] classes of the game (like Wheels) are copied too.
            if (!t.IsDefined(typeof(SerializableAttribute), false) || (t.Namespace ?? "").StartsWith("System")) return v;
            object copy = RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(v, copy, map);
            return copy;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
