// Stand-in for the Unity engine's Object, GameObject, Component, Behaviour and MonoBehaviour:
// only what the scripts call. The host side (frames, messages, copying) is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        static bool Alive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static implicit operator bool(Object o)
        {
            return Alive(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b) || (!Alive(a) && !Alive(b));
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static void Destroy(Object obj)
        {
            if (obj) Engine.destroyQueue.Add(obj);
        }

        public static Object Instantiate(Object original)
        {
            return Engine.Copy(original, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Copy(original, t => { t.position = position; t.rotation = rotation; });
        }
    }

    public sealed class GameObject : Object
    {
        public string name;
        public int layer;
        internal bool activeSelf = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent(typeof(Transform));
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        internal bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(require.type) == null) AddComponent(require.type);
            var component = (Component)Activator.CreateInstance(type);
            component.owner = this;
            components.Add(component);
            Engine.FillEmptyFields(component);
            if (activeInHierarchy) Engine.Wake(component);
            return component;
        }

        internal Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public void SetActiveRecursively(bool state)
        {
            GameObject[] all = transform.GetComponentsInChildren<Transform>().Select(t => t.gameObject).ToArray();
            bool[] was = all.Select(g => g.activeInHierarchy).ToArray();
            foreach (GameObject g in all) g.activeSelf = state;
            for (int i = 0; i < all.Length; i++)
                if (was[i] != all[i].activeInHierarchy) Engine.SetLive(all[i], state);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            Engine.Send(this, methodName, value, options, false);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public Rigidbody rigidbody { get { return owner.rigidbody; } }

        public T GetComponent<T>() where T : Component
        {
            return owner.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            var found = new List<T>();
            Engine.Walk(owner, g => found.AddRange(g.components.OfType<T>()));
            return found.ToArray();
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            Engine.Send(owner, methodName, null, options, false);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            Engine.Send(owner, methodName, value, options, false);
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            Engine.Send(owner, methodName, null, options, true);
        }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            Engine.Send(owner, methodName, parameter, options, true);
        }
    }

    public class Behaviour : Component
    {
        [SerializeField]
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (awoken && owner.activeInHierarchy) Engine.Call(this, value ? "OnEnable" : "OnDisable", null);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>
        /// Returns nothing here, while Unity's StartCoroutine returns a Coroutine handle.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartRoutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            Engine.routines.RemoveAll(r => r.owner == this);
        }
    }
}
