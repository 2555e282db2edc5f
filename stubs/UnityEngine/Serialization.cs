// Stand-in for the Unity engine's serialization of objects: Instantiate's deep copy of a hierarchy with its
// serialized values, and prefabs read from JSON (object references as paths, persistent button calls).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>The engine's field rules, used to clone objects and to read prefabs.</summary>
    internal static class Serialization
    {
        /// <summary>A call stored with an event, as the inspector wires a button: method on a target, one argument.</summary>
        class PersistentCall
        {
            internal GameObject target;
            internal string method;
            internal JToken argument;
        }

        static readonly ConditionalWeakTable<UnityEvent, List<PersistentCall>> persistentCalls =
            new ConditionalWeakTable<UnityEvent, List<PersistentCall>>();

        /// <summary>Public and [SerializeField] instance fields, not readonly or [NonSerialized], base classes first.</summary>
        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            List<FieldInfo> fields = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                fields.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)));
            return fields;
        }

        internal static Type ElementType(Type t) =>
            t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

        /// <summary>Values the engine serializes: primitives, strings, structs, object references, [Serializable]
        /// classes (not the framework's own), arrays and lists of them.</summary>
        static bool Serialized(Type t)
        {
            Type element = ElementType(t);
            if (element != null)
                return Serialized(element);
            // Any struct counts here, and so does a collection whose elements are themselves
            // arrays or lists; Unity serializes neither a custom struct lacking [Serializable] nor
            // nested collections.
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly);
        }

        static object New(Type type) =>
            type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);

        internal static Type FindType(string name) =>
            AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null)
            ?? throw new TypeLoadException("No type " + name);

        #region Instantiate
        /// <summary>Clones original's GameObject with its hierarchy, components and serialized values; references inside
        /// the hierarchy point at the clone's objects. Returns the clone of original.</summary>
        internal static Object Instantiate(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone;
            Engine.hold++;
            try
            {
                clone = CloneTree(source, map);
                foreach (KeyValuePair<Object, Object> pair in map.ToList())
                    if (pair.Key is Component)
                        CopyFields(pair.Key, pair.Value, map);
                clone.name = source.name + "(Clone)";
                if (parent != null)
                    clone.transform.SetParent(parent);
                if (position.HasValue)
                {
                    clone.transform.position = position.Value;
                    clone.transform.rotation = rotation.Value;
                }
            }
            finally
            {
                Engine.hold--;
            }
            clone.Activate();
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name) { tag = source.tag, active = source.activeSelf };
            map[source] = go;
            foreach (Component c in source.components)
                map[c] = go.AddComponent(c.GetType());
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(go.transform);
            return go;
        }

        static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(source.GetType()))
                if (Serialized(f.FieldType))
                    f.SetValue(target, Copy(f.GetValue(source), map));
        }

        static object Copy(object value, Dictionary<Object, Object> map)
        {
            // A null reference to a [Serializable] class stays null in the copy, whereas Unity's
            // serializer puts a new instance of the field's type in its place.
            if (value == null || value is string || value.GetType().IsValueType)
                return value;
            if (value is Object o)
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(Copy(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copy.Add(Copy(item, map));
                return copy;
            }
            object result = New(value.GetType());
            CopyFields(value, result, map);
            if (value is UnityEvent e && persistentCalls.TryGetValue(e, out List<PersistentCall> calls))
                foreach (PersistentCall call in calls)
                    AddCall((UnityEvent)result, (GameObject)Copy(call.target, map), call.method, call.argument);
            return result;
        }
        #endregion

        #region Prefabs
        /// <summary>A template from {"name", "active", "tag", "components": [{"type", fields...}], "children": [...]}.</summary>
        internal static GameObject LoadPrefab(JObject json)
        {
            List<(Component, JObject)> values = new List<(Component, JObject)>();
            Engine.hold++;
            try
            {
                GameObject root = Build(json, null, values);
                foreach ((Component c, JObject data) in values)
                    foreach (JProperty p in data.Properties())
                        if (p.Name != "type")
                            SetField(c, p.Name, p.Value, root);
                return root;
            }
            finally
            {
                Engine.hold--;
            }
        }

        static GameObject Build(JObject json, GameObject parent, List<(Component, JObject)> values)
        {
            GameObject go = new GameObject((string)json["name"]);
            if (parent == null)
            {
                go.template = true;
                Engine.roots.Remove(go);
            }
            else
                go.transform.SetParent(parent.transform);
            go.active = (bool?)json["active"] ?? true;
            go.tag = (string)json["tag"] ?? go.tag;
            foreach (JObject c in json["components"] ?? new JArray())
                values.Add((go.AddComponent(FindType((string)c["type"])), c));
            foreach (JObject child in json["children"] ?? new JArray())
                Build(child, go, values);
            return go;
        }

        static void SetField(object target, string name, JToken value, GameObject root)
        {
            FieldInfo f = Fields(target.GetType()).FirstOrDefault(x => x.Name == name)
                ?? throw new MissingFieldException(target.GetType().Name, name);
            f.SetValue(target, Read(value, f.FieldType, f.GetValue(target), root));
        }

        /// <summary>A field value: GameObjects and components by path in the prefab ("" the root), other assets as blank
        /// ones of that name, events as persistent calls, the rest through JsonUtility's serializer.</summary>
        static object Read(JToken value, Type type, object existing, GameObject root)
        {
            if (value.Type == JTokenType.Null)
                return null;
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = Resolve(root, (string)value);
                return type == typeof(GameObject) ? go : (object)go.GetComponent(type);
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                // Another asset becomes an empty object of the field's type that carries only the
                // name, not the asset Unity would load.
                Object asset = (Object)New(type);
                asset.name = (string)value;
                return asset;
            }
            if (typeof(UnityEvent).IsAssignableFrom(type) && value is JArray calls)
            {
                UnityEvent e = (UnityEvent)(existing ?? New(type));
                foreach (JObject call in calls)
                    AddCall(e, Resolve(root, (string)call["target"]), (string)call["method"], call["argument"]);
                return e;
            }
            Type element = ElementType(type);
            if (element != null && value is JArray items)
            {
                IList list = type.IsArray ? Array.CreateInstance(element, items.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < items.Count; i++)
                {
                    object item = Read(items[i], element, null, root);
                    if (type.IsArray)
                        list[i] = item;
                    else
                        list.Add(item);
                }
                return list;
            }
            if (value is JObject fields && !type.IsValueType)
            {
                object target = existing ?? New(type);
                foreach (JProperty p in fields.Properties())
                    SetField(target, p.Name, p.Value, root);
                return target;
            }
            return value.ToObject(type, JsonUtility.Serializer);
        }

        static GameObject Resolve(GameObject root, string path) =>
            path == "" ? root : root.transform.Find(path)?.gameObject ?? throw new ArgumentException("No object at " + path + " in " + root.name);

        /// <summary>Stores the call with the event (so clones get it, re-pointed) and adds it as a listener.</summary>
        static void AddCall(UnityEvent e, GameObject target, string method, JToken argument)
        {
            persistentCalls.GetOrCreateValue(e).Add(new PersistentCall { target = target, method = method, argument = argument });
            // The persistent call is added as an ordinary runtime listener, so RemoveAllListeners
            // drops it in this stub, while Unity keeps persistent calls through that method.
            e.AddListener(() =>
            {
                // The first behaviour on the target that has a method of that name and argument
                // count gets the call, whereas Unity's persistent call is bound to one component.
                foreach (Behaviour b in target.GetComponents<Behaviour>())
                {
                    MethodInfo m = Engine.Method(b.GetType(), method, argument == null ? 0 : 1);
                    if (m != null)
                    {
                        Engine.Call(b, method, m.GetParameters().Length == 0 ? new object[0]
                            : new[] { argument?.ToObject(m.GetParameters()[0].ParameterType) });
                        return;
                    }
                }
            });
        }
        #endregion
    }
}
