// Stand-in for the engine's UnityEngine.Object: names, destruction with the engine's null semantics, Instantiate, FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId = 1;
        internal int m_InstanceID = s_NextId++;
        internal bool m_Destroyed;
        string m_Name = "";

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && m_Destroyed); }
        public override int GetHashCode() { return m_InstanceID; }

        // A destroyed object compares equal to null and tests false, as in the engine.
        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        // ---- destruction ----
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            PlayerLoop.ScheduleDestroy(obj, Time.time + t);
        }
        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            PlayerLoop.DestroyNow(obj);
        }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (IsNull(go)) return;
            go.transform.root.gameObject.SetSceneRecursive(SceneManagement.Scene.s_DontDestroyOnLoad);
        }

        // ---- lookup ----
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in FindObjectsOfType(type)) return o;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> result = new List<T>();
            foreach (Object o in FindObjectsOfType(type: typeof(T))) result.Add((T)o);
            return result.ToArray();
        }
        // Objects of the loaded scenes that are active in the hierarchy (no prefab assets, no inactive objects).
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> result = new List<Object>();
            foreach (GameObject go in GameObject.s_All.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsAssignableFrom(typeof(GameObject))) result.Add(go);
                foreach (Component c in go.m_Components)
                    if (type.IsInstanceOfType(c)) result.Add(c);
            }
            return result.ToArray();
        }

        // ---- Instantiate: a deep copy of the GameObject tree with its components' field values;
        // references inside the copied tree point at the copies ----
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static Object Instantiate(Object original) { return CloneInto(original); }

        static Object CloneInto(Object original)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (srcRoot == null)
                return (Object)CloneMemberwise(original);

            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy;
            PlayerLoop.s_Deferred++;
            try
            {
                copy = CloneTree(srcRoot, null, map);
                copy.name = srcRoot.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map)
                    if (pair.Key is Component c && !(c is Transform))
                        CopyFields(c, (Component)pair.Value, map);
                Transform src = srcRoot.transform, dst = copy.transform;
                dst.m_LocalScale = src.m_LocalScale;
                dst.m_LocalPosition = src.position;
                dst.m_LocalRotation = src.rotation;
            }
            finally { PlayerLoop.s_Deferred--; }
            PlayerLoop.RefreshActivation(copy);
            return original is GameObject ? copy : map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject dst = new GameObject(src.name);
            if (src.transform is RectTransform) dst.AddComponent<RectTransform>();
            if (parent != null) dst.transform.SetParent(parent, false);
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.m_ActiveSelf = src.m_ActiveSelf;
            dst.tag = src.tag;
            dst.layer = src.layer;
            Transform st = src.transform, dt = dst.transform;
            dt.m_LocalPosition = st.m_LocalPosition;
            dt.m_LocalRotation = st.m_LocalRotation;
            dt.m_LocalScale = st.m_LocalScale;
            if (st is RectTransform sr) ((RectTransform)dt).CopyFrom(sr);
            foreach (Component c in src.m_Components)
            {
                if (c is Transform) continue;
                Component nc = dst.AddComponent(c.GetType());
                map[c] = nc;
            }
            foreach (Transform child in st.m_Children)
                CloneTree(child.gameObject, dt, map);
            return dst;
        }

        static readonly Type[] s_EngineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

        // Copies the fields the engine would serialize: every field of the engine's own components,
        // public or [SerializeField] fields (not [NonSerialized]) of the game's scripts.
        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            bool engineType = src.GetType().Assembly == typeof(Object).Assembly;
            if (src is Behaviour sb) ((Behaviour)dst).m_Enabled = sb.m_Enabled;
            for (Type t = src.GetType(); t != null && Array.IndexOf(s_EngineBases, t) < 0; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
                    if (!engineType && !serialized) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null) return null;
            if (value is Object uo)
            {
                Object mapped;
                return map.TryGetValue(uo, out mapped) ? mapped : uo;
            }
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || depth > 8) return value;
            // Here delegate fields are copied, with their targets remapped into the copy. Unity
            // does not serialize delegates, so its clone keeps whatever its field initializer or
            // constructor set.
            if (value is Delegate d) return RemapDelegate(d, map);
            if (value is Array arr)
            {
                Array na = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) na.SetValue(CopyValue(arr.GetValue(i), map, depth + 1), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList src = (IList)value, nl = (IList)Activator.CreateInstance(t);
                foreach (object o in src) nl.Add(CopyValue(o, map, depth + 1));
                return nl;
            }
            if (value is Events.UnityEventBase || (t.IsDefined(typeof(SerializableAttribute), false) && !t.Namespace.StartsWithOrdinal("System")))
            {
                object copy = t.IsValueType ? value : CloneMemberwise(value);
                for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                    foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1));
                return copy;
            }
            // Other references, such as dictionaries or instances of classes without
            // [Serializable], end up shared by the original and the copy. Unity does not serialize
            // such fields, so its clone keeps the values from its own field initializers instead.
            return value;
        }

        // Listeners whose target is inside the copied tree call the copy; others stay as they are.
        static Delegate RemapDelegate(Delegate d, Dictionary<Object, Object> map)
        {
            Delegate result = null;
            foreach (Delegate part in d.GetInvocationList())
            {
                Object mapped;
                Delegate np = part;
                if (part.Target is Object target && map.TryGetValue(target, out mapped))
                    np = Delegate.CreateDelegate(part.GetType(), mapped, part.Method);
                result = Delegate.Combine(result, np);
            }
            return result;
        }

        static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static object CloneMemberwise(object o)
        {
            object copy = s_MemberwiseClone.Invoke(o, null);
            if (copy is Object uo) { uo.m_InstanceID = s_NextId++; uo.name = ((Object)o).name + "(Clone)"; }
            return copy;
        }
    }

    static class StringExt
    {
        public static bool StartsWithOrdinal(this string s, string prefix) { return s != null && s.StartsWith(prefix, StringComparison.Ordinal); }
    }
}
