// Stand-in for the Unity engine (UnityEngine.Object): headless, written from the project's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        string m_Name = "";
        internal bool m_Destroyed;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        static bool Alive(Object o) { return (object)o != null && !o.m_Destroyed; }

        // As in Unity, a destroyed object equals null and is false.
        public static bool operator ==(Object a, Object b)
        {
            bool an = !Alive(a), bn = !Alive(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return Alive(o); }

        public override string ToString() { return m_Destroyed ? "null" : name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (Alive(obj)) PlayerLoop.QueueDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            Transform t = go.transform;
            while (t.m_Parent != null) t = t.m_Parent;
            t.m_GameObject.m_DontDestroy = true;
        }

        // Active objects only, and enabled ones for Behaviours.
        public static Object[] FindObjectsOfType(Type type)
        {
            if (typeof(Component).IsAssignableFrom(type)) return PlayerLoop.Active(type).ToArray();
            var found = new List<Object>();
            foreach (GameObject g in PlayerLoop.s_Objects)
                if (g.m_Scene && !g.m_Destroyed && g.m_ActiveH && type.IsInstanceOfType(g)) found.Add(g);
            return found.ToArray();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            Object[] all = FindObjectsOfType(typeof(T));
            var r = new T[all.Length];
            Array.Copy(all, r, all.Length);
            return r;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            Transform src = Source(original)?.m_Transform;
            return Clone(original, null, src != null, src != null ? src.position : Vector3.zero, src != null ? src.rotation : Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Instantiate(original, parent, false);
        }

        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
        {
            Transform src = Source(original)?.m_Transform;
            bool world = instantiateInWorldSpace && src != null;
            return Clone(original, parent, world, world ? src.position : Vector3.zero, world ? src.rotation : Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Clone(original, null, true, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return Clone(original, parent, true, position, rotation);
        }

        static GameObject Source(Object o) { return o as GameObject ?? (o as Component)?.m_GameObject; }

        // Clones the whole hierarchy (dormant), copies the serialized fields with references into the hierarchy
        // pointed at the clones, places it, then brings it into the scene (Awake/OnEnable on the active parts).
        static T Clone<T>(T original, Transform parent, bool place, Vector3 position, Quaternion rotation) where T : Object
        {
            if (!Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = Source(original);
            if (src == null)
            {
                // For an object that is neither a GameObject nor a Component, this is a shallow
                // memberwise copy: reference fields such as lists and serializable classes are
                // shared with the original, and non-serialized fields are copied too. Unity
                // instead builds the copy from serialized data, so it gets its own lists and
                // nested objects.
                var copy = (Object)original.MemberwiseClone();
                copy.m_Name = original.name + "(Clone)";
                return (T)copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(src, map);
            foreach (var kv in map)
                if (kv.Key is Component) Serializer.CopyFields(kv.Key, kv.Value, map, 0);
            root.name = src.name + "(Clone)";
            Transform t = root.m_Transform;
            if (parent != null) t.Attach(parent, -1);
            if (place)
            {
                t.position = position;
                t.rotation = rotation;
            }
            PlayerLoop.Enter(root);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.m_Transform.GetType(), false);
            go.tag = src.tag;
            go.layer = src.layer;
            go.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = go;
            map[src.m_Transform] = go.m_Transform;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var n = (Component)Serializer.Create(c.GetType());
                n.m_GameObject = go;
                PlayerLoop.Track(n);
                go.m_Components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.m_Transform.m_Children)
                CloneTree(child.m_GameObject, map).m_Transform.Attach(go.m_Transform, -1);
            return go;
        }
    }

    // Unity's serialization rules, as far as cloning needs them: public or [SerializeField] instance fields, not
    // [NonSerialized], readonly or const, of primitive, enum, string, struct, UnityEngine.Object, [Serializable]
    // class types, or arrays / List<T> of these.
    static class Serializer
    {
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        internal static object Create(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }

        static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] result;
            if (s_Fields.TryGetValue(type, out result)) return result;
            var list = new List<FieldInfo>();
            for (Type b = type; b != null && b != typeof(Object) && b != typeof(object); b = b.BaseType)
                foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Field(f.FieldType))
                        list.Add(f);
            return s_Fields[type] = list.ToArray();
        }

        static bool Field(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && Element(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Element(t.GetGenericArguments()[0]);
            return Element(t);
        }

        static bool Element(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray || t.IsPointer || t.IsInterface || t.IsAbstract || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
            // Any struct outside the System namespaces counts as serialized here. Unity copies a
            // custom struct only if it is marked [Serializable].
            return t.IsValueType || t.IsSerializable;
        }

        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in Fields(src.GetType()))
                f.SetValue(dst, Value(f.GetValue(src), map, depth));
        }

        static object Value(object v, Dictionary<Object, Object> map, int depth)
        {
            // A null field of a [Serializable] class type stays null in the copy. Unity's copy
            // gives such a field a new default instance instead, because Unity serialization does
            // not keep null for plain serializable classes.
            if (v == null || v is string) return v;
            if (v is Object o)
            {
                Object n;
                return map.TryGetValue(o, out n) ? n : o;
            }
            Type t = v.GetType();
            // A struct value is returned as it is, and struct array elements are left as they are
            // at 690. Object references inside the struct keep pointing into the original
            // hierarchy, and class fields inside it stay shared. Unity remaps such references to
            // the clones and copies the nested data.
            if (t.IsValueType) return v;
            if (v is Array a)
            {
                var copy = (Array)a.Clone();
                if (!t.GetElementType().IsValueType)
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(Value(a.GetValue(i), map, depth), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (object x in (IList)v) list.Add(Value(x, map, depth));
                return list;
            }
            if (depth >= 10) return null;
            object obj = Create(t);
            CopyFields(v, obj, map, depth + 1);
            return obj;
        }
    }
}
