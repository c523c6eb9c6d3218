// Stand-in for Unity's UnityEngine.Object (engine not available here): names, Destroy deferred to
// the end of the frame, DontDestroyOnLoad, Instantiate (deep copy of a GameObject tree with its
// components, references inside the tree pointing at the copies) and Unity's null rule: a
// destroyed object compares equal to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        private static int s_NextInstanceID = 1;

        private string m_Name = "";
        private readonly int m_InstanceID;

        // Set once the object is gone; from then on it compares equal to null.
        internal bool m_Destroyed;

        // Set when Destroy was called with no delay and the end of the frame has not come yet.
        internal bool m_PendingDestroy;

        // Marked by DontDestroyOnLoad (only meaningful on a root GameObject).
        internal bool m_DontDestroyOnLoad;

        public Object()
        {
            m_InstanceID = s_NextInstanceID++;
        }

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public override string ToString()
        {
            if (!IsAlive(this))
            {
                return "null";
            }
            return name + " (" + GetType().FullName + ")";
        }

        #region Null rule

        internal static bool IsAlive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.m_Destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xAlive = IsAlive(x);
            bool yAlive = IsAlive(y);
            if (!xAlive && !yAlive)
            {
                return true;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return IsAlive(exists);
        }

        public override bool Equals(object other)
        {
            if (!ReferenceEquals(other, null) && !(other is Object))
            {
                return false;
            }
            return this == (other as Object);
        }

        public override int GetHashCode()
        {
            return m_InstanceID;
        }

        #endregion

        #region Destroy

        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.ScheduleDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            if (!IsAlive(target))
            {
                return;
            }
            GameObject go = target as GameObject;
            if (go == null && target is Component)
            {
                go = ((Component)target).gameObject;
            }
            if (go == null)
            {
                target.m_DontDestroyOnLoad = true;
                return;
            }
            if (go.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.m_DontDestroyOnLoad = true;
        }

        #endregion

        #region Instantiate

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)CloneObject(original, null, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)CloneObject(original, parent, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return CloneObject(original, null, true, position, rotation);
        }

        private static Object CloneObject(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
        {
            if (!IsAlive(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }

            GameObject sourceGo = original as GameObject;
            Component sourceComponent = original as Component;
            if (sourceComponent != null)
            {
                sourceGo = sourceComponent.gameObject;
            }

            if (sourceGo == null)
            {
                // Assets (sprites, textures): a shallow copy with its own arrays.
                Object copy = (Object)original.MemberwiseClone();
                typeof(Object).GetField("m_InstanceID", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(copy, s_NextInstanceID++);
                foreach (FieldInfo field in InstanceFields(copy.GetType()))
                {
                    object value = field.GetValue(copy);
                    if (value is Array)
                    {
                        field.SetValue(copy, ((Array)value).Clone());
                    }
                }
                copy.name = original.name + "(Clone)";
                return copy;
            }

            GameObject rootCopy;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();

            Engine.s_WakeSuppress++;
            try
            {
                rootCopy = CopyTree(sourceGo, map, pairs);
                rootCopy.name = sourceGo.name + "(Clone)";

                foreach (KeyValuePair<Component, Component> pair in pairs)
                {
                    CopyFields(pair.Key, pair.Value, map);
                }

                if (placed)
                {
                    rootCopy.transform.localPosition = position;
                    rootCopy.transform.localRotation = rotation;
                }
                if (parent != null)
                {
                    // Keeps the local values, as Unity's Instantiate(original, parent) does.
                    rootCopy.transform.SetParent(parent, false);
                }
            }
            finally
            {
                Engine.s_WakeSuppress--;
            }

            if (rootCopy.activeInHierarchy)
            {
                Engine.Activate(rootCopy);
            }

            if (sourceComponent != null)
            {
                Object mapped;
                return map.TryGetValue(sourceComponent, out mapped) ? mapped : null;
            }
            return rootCopy;
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.m_ActiveSelf = source.activeSelf;
            map[source] = copy;

            Transform st = source.transform;
            RectTransform ct = (RectTransform)copy.transform;
            ct.m_LocalPosition = st.m_LocalPosition;
            ct.m_LocalRotation = st.m_LocalRotation;
            ct.m_LocalScale = st.m_LocalScale;
            ct.m_SizeDelta = ((RectTransform)st).m_SizeDelta;
            map[st] = ct;

            foreach (Component component in source.m_Components)
            {
                if (component is Transform || !IsAlive(component))
                {
                    continue;
                }
                Component copied = copy.AddComponentInternal(component.GetType());
                map[component] = copied;
                pairs.Add(new KeyValuePair<Component, Component>(component, copied));
            }

            for (int i = 0; i < st.childCount; i++)
            {
                GameObject childCopy = CopyTree(st.GetChild(i).gameObject, map, pairs);
                childCopy.transform.SetParent(ct, false);
            }
            return copy;
        }

        private static readonly Dictionary<Type, FieldInfo[]> s_FieldCache = new Dictionary<Type, FieldInfo[]>();

        // Instance fields declared by the game's (or a UI stand-in's) classes, down to the engine's
        // own base classes, whose state the engine keeps itself.
        private static FieldInfo[] InstanceFields(Type type)
        {
            FieldInfo[] fields;
            if (s_FieldCache.TryGetValue(type, out fields))
            {
                return fields;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour))
                {
                    break;
                }
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            }
            fields = list.ToArray();
            s_FieldCache[type] = fields;
            return fields;
        }

        private static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
        {
            Behaviour sb = source as Behaviour;
            if (sb != null)
            {
                ((Behaviour)target).m_Enabled = sb.m_Enabled;
            }
            // Every instance field is copied, including private ones without [SerializeField];
            // Unity copies only serialized fields, so in Unity such a field on the copy keeps its
            // initializer value instead.
            foreach (FieldInfo field in InstanceFields(source.GetType()))
            {
                field.SetValue(target, Remap(field.GetValue(source), map));
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value == null)
            {
                return null;
            }
            Object uo = value as Object;
            if (!ReferenceEquals(uo, null))
            {
                Object mapped;
                return map.TryGetValue(uo, out mapped) ? mapped : uo;
            }
            UnityEventBase ev = value as UnityEventBase;
            if (ev != null)
            {
                return ev.CloneEvent();
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                Type elementType = array.GetType().GetElementType();
                if (elementType.IsValueType || elementType == typeof(string))
                {
                    return copy;
                }
                int[] index = new int[array.Rank];
                RemapArray(array, copy, 0, index, map);
                return copy;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList source = (IList)value;
                IList copy = (IList)Activator.CreateInstance(type, source.Count);
                foreach (object item in source)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            // Any other object, such as an instance of a plain class or a Dictionary, ends up
            // shared by the source and the copy; Unity deep-copies a [Serializable] class field
            // and leaves an unserialized one to the copy's own initializer.
            return value;
        }

        private static void RemapArray(Array source, Array target, int dimension, int[] index, Dictionary<Object, Object> map)
        {
            int lower = source.GetLowerBound(dimension);
            int upper = source.GetUpperBound(dimension);
            for (int i = lower; i <= upper; i++)
            {
                index[dimension] = i;
                if (dimension == source.Rank - 1)
                {
                    target.SetValue(Remap(source.GetValue(index), map), index);
                }
                else
                {
                    RemapArray(source, target, dimension + 1, index, map);
                }
            }
        }

        #endregion
    }
}
