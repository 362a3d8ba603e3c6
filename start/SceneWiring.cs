using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Start
{
    /// <summary>
    /// Does what a scene file does for the serialized fields: a field whose type is one of the game's classes is
    /// linked to that object of the scene; every other reference gets a blank placeholder object; arrays, lists,
    /// strings and serializable classes are never null, as after Unity's deserialization.
    /// </summary>
    public class SceneWiring
    {
        public static readonly Assembly GameAssembly = typeof(MyGameManager).Assembly;
        public const int PlaceholderArrayLength = 2;

        readonly Dictionary<string, Func<Component, FieldInfo, object>> overrides = new Dictionary<string, Func<Component, FieldInfo, object>>();

        /// <summary>Sets one field ("Class.field") by hand; the value is made when the field is wired.</summary>
        public void Set(string classAndField, Func<Component, FieldInfo, object> make) { overrides[classAndField] = make; }

        readonly List<Action> afterWiring = new List<Action>();
        /// <summary>Runs once every field is wired, for what counts the placeholders in (a child counted from the end).</summary>
        public void AfterWiring(Action action) { afterWiring.Add(action); }

        public static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t.Assembly == GameAssembly; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly)
                        yield return f;
        }

        /// <summary>Wires every game component of the scene.</summary>
        public void WireAll()
        {
            var components = Host.AllObjects().SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(c => c.GetType().Assembly == GameAssembly).ToList();
            foreach (var c in components) Wire(c, components);
            foreach (var action in afterWiring) action();
        }

        void Wire(Component c, List<MonoBehaviour> scene)
        {
            foreach (var f in SerializedFields(c.GetType()))
            {
                if (overrides.TryGetValue(f.DeclaringType.Name + "." + f.Name, out var make)) { f.SetValue(c, make(c, f)); continue; }
                object v = f.GetValue(c);
                if (v is Object o ? o : v != null) continue;
                f.SetValue(c, Make(f.FieldType, c.transform, f.Name, scene));
            }
        }

        static bool IsGameComponent(Type t) { return t.Assembly == GameAssembly && typeof(Component).IsAssignableFrom(t); }

        /// <summary>The value a scene would give a field of this type.</summary>
        public static object Make(Type t, Transform owner, string name, List<MonoBehaviour> scene)
        {
            if (IsGameComponent(t)) return scene.FirstOrDefault(t.IsInstanceOfType);
            if (typeof(Object).IsAssignableFrom(t)) return Placeholder(t, owner, name);
            if (t == typeof(string)) return "";
            if (t.IsArray)
            {
                Type e = t.GetElementType();
                if (IsGameComponent(e))
                {
                    var found = scene.Where(e.IsInstanceOfType).ToArray();
                    var arr = Array.CreateInstance(e, found.Length);
                    Array.Copy(found, arr, found.Length);
                    return arr;
                }
                int n = typeof(Object).IsAssignableFrom(e) ? PlaceholderArrayLength : 0;
                var a = Array.CreateInstance(e, n);
                for (int i = 0; i < n; i++) a.SetValue(Placeholder(e, owner, name + i), i);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
            if (t.IsClass && !t.IsAbstract && (t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly != GameAssembly) && t.GetConstructor(Type.EmptyTypes) != null && !typeof(Delegate).IsAssignableFrom(t))
                return Activator.CreateInstance(t);
            return null;
        }

        /// <summary>A blank object for a reference, hidden from the screen: a GameObject starts inactive, as a closed
        /// menu does; a component gets an active child object of its own.</summary>
        public static Object Placeholder(Type t, Transform owner, string name)
        {
            if (t == typeof(GameObject))
            {
                var g = new GameObject(name) { hideFlags = HideFlags.HideInHierarchy };
                g.transform.SetParent(owner, false);
                g.SetActive(false);
                return g;
            }
            if (typeof(Component).IsAssignableFrom(t))
            {
                if (t.IsAbstract || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)) return null;
                if (IsGameComponent(t)) return null;
                var g = new GameObject(name) { hideFlags = HideFlags.HideInHierarchy };
                g.transform.SetParent(owner, false);
                return t == typeof(Transform) ? g.transform : g.AddComponent(t);
            }
            if (t == typeof(Texture2D) || t == typeof(Texture)) return new Texture2D(2, 2) { name = name };
            if (t == typeof(Material)) return new Material((Shader)null) { name = name };
            if (t == typeof(RenderTexture)) return new RenderTexture(256, 256, 0) { name = name };
            if (t.IsAbstract || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
            var o = (Object)Activator.CreateInstance(t, true);
            o.name = name;
            return o;
        }

        /// <summary>A child object with a component, for the values a job needs.</summary>
        public static T Child<T>(Transform parent, string name) where T : Component
        {
            var g = new GameObject(name);
            g.transform.SetParent(parent, false);
            return typeof(T) == typeof(Transform) ? (T)(Component)g.transform : g.AddComponent<T>();
        }
    }
}
