// Stand-in for Unity's engine: the scene, the frame loop and the editor's gizmo pass. Engine is not a
// Unity class: example/ and tests/ call Step, Clear and DrawGizmos to play the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<GameObject> destroying = new List<GameObject>();
        private static List<(MonoBehaviour owner, IEnumerator routine)> waiting = new List<(MonoBehaviour, IEnumerator)>();

        /// <summary>Components in the scene, in creation order: no prefab, inactive or destroyed object.</summary>
        internal static IEnumerable<Component> Live => components.Where(c => c.gameObject.live);

        private static List<MonoBehaviour> Behaviours => Live.OfType<MonoBehaviour>().ToList();

        /// <summary>Empties the scene, the assets and the input, so that a new scene can be built.</summary>
        public static void Clear()
        {
            objects.Clear();
            components.Clear();
            destroying.Clear();
            waiting.Clear();
            Resources.assets.Clear();
            Physics2D.touching.Clear();
            Input.Clear();
        }

        /// <summary>One frame: Start where due, FixedUpdate, physics, Update, coroutines, destroys; then keys are released.</summary>
        public static void Step()
        {
            List<MonoBehaviour> due;
            while ((due = Behaviours.Where(b => !b.started).ToList()).Count > 0)
                foreach (var behaviour in due)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            foreach (var behaviour in Behaviours.Where(b => b.started))
                Send(behaviour, "FixedUpdate");
            Physics2D.Step();
            foreach (var behaviour in Behaviours.Where(b => b.started))
                Send(behaviour, "Update");
            var resumed = waiting;
            waiting = new List<(MonoBehaviour, IEnumerator)>();
            foreach (var (owner, routine) in resumed.Where(w => !w.owner.gameObject.destroyed))
                Resume(owner, routine);
            foreach (var gone in objects.Where(o => destroying.Any(o.Under)).ToList())
                gone.destroyed = true;
            objects.RemoveAll(o => o.destroyed);
            components.RemoveAll(c => c.gameObject.destroyed);
            destroying.Clear();
            Input.Clear();
        }

        /// <summary>The editor's gizmo pass: OnDrawGizmos on every behaviour that has it.</summary>
        public static void DrawGizmos()
        {
            foreach (var behaviour in Behaviours)
                Send(behaviour, "OnDrawGizmos");
        }

        internal static Component Attach(GameObject gameObject, Component component)
        {
            component.gameObject = gameObject;
            gameObject.components.Add(component);
            components.Add(component);
            // As Unity's serializer does, a public list left null starts empty.
            foreach (var field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>) && field.GetValue(component) == null)
                    field.SetValue(component, Activator.CreateInstance(field.FieldType));
            return component;
        }

        /// <summary>Calls a message method, private or public, when the component's class has it.</summary>
        internal static void Send(Component component, string message, params object[] args)
        {
            var method = component.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                waiting.Add((owner, routine));
        }

        /// <summary>
        /// A new object for the original and each of its children, with copies of their components; fields
        /// that point into the original point into the copy. Awake then runs on the copies.
        /// </summary>
        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>();
            foreach (var source in objects.Where(o => o.Under(original)).ToList())
            {
                var copy = new GameObject(source.name);
                copy.SetActive(source.activeSelf);
                copies[source] = copy;
                copies[source.transform] = copy.transform;
                foreach (var component in source.components.Skip(1))
                    copies[component] = Attach(copy, (Component)Activator.CreateInstance(component.GetType()));
            }
            foreach (var (source, copy) in copies.Where(p => p.Key is Component).ToList())
                for (var type = source.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    {
                        var value = field.GetValue(source);
                        field.SetValue(copy, value is Object target && copies.TryGetValue(target, out var inCopy) ? inCopy : value);
                    }
            var root = (GameObject)copies[original];
            root.transform.position = position;
            root.transform.rotation = rotation;
            foreach (var behaviour in copies.Values.OfType<MonoBehaviour>().ToList())
                Send(behaviour, "Awake");
            return root;
        }
    }
}
