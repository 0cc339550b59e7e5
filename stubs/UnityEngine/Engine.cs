// Stand-in host: the part that the Unity engine itself plays (the frame loop, messages, the
// physics step, copying and destroying objects). Not Unity API; the example and the tests call
// it to drive the scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double until;
            public int mark;
        }

        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Routine> routines = new List<Routine>();
        private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
        private static HashSet<(Collider, Collider)> _contacts = new HashSet<(Collider, Collider)>();
        private static double _time, _fixedTime;
        private static int _frames, _fixedSteps;
        private static string _click;

        /// <summary>Runs one frame in Unity's order.</summary>
        public static void Frame(float deltaTime = 0.02f)
        {
            _frames++;
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start", null);
                Call(behaviour, "OnApplicationPause", false);
            }
            float scaled = deltaTime * Time.timeScale;
            _time += scaled;
            Time.time = (float)_time;
            for (_fixedTime += scaled; _fixedTime >= Time.fixedDeltaTime - 1e-6; _fixedTime -= Time.fixedDeltaTime)
            {
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                PhysicsStep(Time.fixedDeltaTime);
                _fixedSteps++;
                Resume(true);
            }
            Time.deltaTime = scaled;
            Broadcast("Update");
            Resume(false);
            Broadcast("LateUpdate");
            // OnGUI runs once a frame here, whereas Unity calls it at least twice a frame, for
            // layout and repaint, plus once per input event.
            Broadcast("OnGUI");
            _click = null;
            while (destroyQueue.Count > 0)
            {
                Object[] queue = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object obj in queue) DestroyNow(obj);
            }
        }

        /// <summary>Destroys every object and sets the time back.</summary>
        public static void Clear()
        {
            while (objects.Count > 0)
                foreach (GameObject root in objects.Where(g => g.transform.parent == null).ToArray()) DestroyNow(root);
            destroyQueue.Clear();
            routines.Clear();
            _contacts.Clear();
            _time = _fixedTime = 0;
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            _click = null;
        }

        /// <summary>Sets a serialized field, as a scene file would.</summary>
        public static void SetField(object target, string name, object value)
        {
            FieldInfo field = null;
            for (Type t = target.GetType(); field == null; t = t.BaseType) field = t.GetField(name, Declared);
            field.SetValue(target, field.FieldType.IsEnum ? Enum.ToObject(field.FieldType, value) : value);
        }

        /// <summary>The next OnGUI pass finds the button with this text pressed.</summary>
        public static void Click(string text)
        {
            _click = text;
        }

        internal static bool Pressed(string text)
        {
            if (text != _click) return false;
            _click = null;
            return true;
        }

        /// <summary>The components of type T on active objects.</summary>
        private static IEnumerable<T> Live<T>()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>();
        }

        private static MonoBehaviour[] Behaviours()
        {
            return Live<MonoBehaviour>().Where(b => b.enabled && b.awoken && !b.destroyed).ToArray();
        }

        internal static Collider[] Colliders()
        {
            return Live<Collider>().Where(c => c.enabled).ToArray();
        }

        private static void Broadcast(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
                if (behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy) Call(behaviour, message, null);
        }

        private static MethodInfo Method(Type type, string name)
        {
            MethodInfo found;
            if (_methods.TryGetValue((type, name), out found)) return found;
            for (Type t = type; found == null && t != null; t = t.BaseType)
                found = t.GetMethods(Declared).FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return _methods[(type, name)] = found;
        }

        /// <summary>Calls a message on one component; false when it has no such method.</summary>
        internal static bool Call(Component component, string name, object value)
        {
            MethodInfo method = Method(component.GetType(), name);
            if (method == null) return false;
            try
            {
                method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (Exception e)
            {
                Debug.LogError((e as TargetInvocationException)?.InnerException ?? e);
            }
            return true;
        }

        internal static void Send(GameObject target, string name, object value, SendMessageOptions options, bool children)
        {
            var receivers = new List<Component>();
            if (children) Walk(target, g => receivers.AddRange(g.components));
            else receivers.AddRange(target.components);
            bool received = false;
            foreach (Component component in receivers) received |= Call(component, name, value);
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver");
        }

        internal static void Walk(GameObject root, Action<GameObject> action)
        {
            action(root);
            foreach (Transform child in root.transform) Walk(child.gameObject, action);
        }

        internal static void Wake(Component component)
        {
            if (!component.awoken)
            {
                component.awoken = true;
                Call(component, "Awake", null);
            }
            if (component is Behaviour behaviour && behaviour.enabled) Call(component, "OnEnable", null);
        }

        internal static void SetLive(GameObject gameObject, bool live)
        {
            foreach (Component component in gameObject.components.ToArray())
            {
                if (live) Wake(component);
                else if (component is Behaviour behaviour && behaviour.enabled && component.awoken) Call(component, "OnDisable", null);
            }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject gameObject = obj as GameObject ?? ((Component)obj).gameObject;
            Component[] components = obj is Component single ? new[] { single } : gameObject.components.ToArray();
            bool live = gameObject.activeInHierarchy;
            foreach (Component component in components)
            {
                if (live && component is Behaviour behaviour && behaviour.enabled && component.awoken) Call(component, "OnDisable", null);
                if (component.awoken) Call(component, "OnDestroy", null);
            }
            foreach (Component component in components) component.destroyed = true;
            if (obj != gameObject)
            {
                gameObject.components.Remove((Component)obj);
                return;
            }
            foreach (Transform child in gameObject.transform.children.ToArray()) DestroyNow(child.gameObject);
            gameObject.transform.SetParent(null);
            gameObject.destroyed = true;
            objects.Remove(gameObject);
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo field in t.GetFields(Declared))
                    if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsDefined(typeof(NonSerializedAttribute)) && !field.IsInitOnly)
                        yield return field;
        }

        /// <summary>Gives null string, array and list fields empty values, as Unity's serializer does.</summary>
        internal static void FillEmptyFields(Component component)
        {
            foreach (FieldInfo field in SerializedFields(component.GetType()))
            {
                Type type = field.FieldType;
                if (field.GetValue(component) != null) continue;
                if (type == typeof(string)) field.SetValue(component, "");
                else if (type.IsArray) field.SetValue(component, Array.CreateInstance(type.GetElementType(), 0));
                else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) field.SetValue(component, Activator.CreateInstance(type));
            }
        }

        internal static Object Copy(Object original, Action<Transform> place)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone(source, map);
            copy.name = source.name + "(Clone)";
            // The clone's root is always made active here, whereas Unity's Instantiate keeps the
            // original's active state, so an inactive prefab would give an inactive copy there.
            copy.activeSelf = true;
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform))
                    foreach (FieldInfo field in SerializedFields(pair.Key.GetType()))
                        field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), map));
            if (place != null) place(copy.transform);
            Walk(copy, g => { if (g.activeInHierarchy) SetLive(g, true); });
            return map[original];
        }

        private static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { layer = source.layer, activeSelf = source.activeSelf };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component component in source.components.Skip(1))
            {
                var clone = (Component)Activator.CreateInstance(component.GetType());
                clone.owner = copy;
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (Transform child in source.transform) Clone(child.gameObject, map).transform.SetParent(copy.transform);
            return copy;
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object copy;
            if (value is Object obj && map.TryGetValue(obj, out copy)) return copy;
            if (value is Array array)
            {
                Array result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) result.SetValue(Remap(array.GetValue(i), map), i);
                return result;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var result = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) result.Add(Remap(item, map));
                return result;
            }
            // Serialized values that are neither objects, arrays nor lists, such as a plain
            // serializable class, are shared with the original here; Unity gives the clone its own
            // copy of them.
            return value;
        }

        /// <summary>
        /// Accumulated force goes into velocity as it is, with no gravity, whereas Unity applies
        /// gravity to bodies by default. Overlapping colliders are only reported and never pushed
        /// apart, unlike Unity's collision response.
        /// </summary>
        private static void PhysicsStep(float dt)
        {
            foreach (Rigidbody body in Live<Rigidbody>().ToArray())
            {
                if (!body.isKinematic)
                {
                    body.velocity += body.force * dt;
                    body.transform.position += body.velocity * dt;
                }
                body.force = Vector3.zero;
            }
            Collider[] colliders = Colliders();
            var contacts = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Any rigidbody on either side suffices, so two non-trigger colliders get
                    // collision messages here even when the only body is kinematic, which Unity's
                    // collision matrix does not send.
                    if ((a.rigidbody || b.rigidbody) && Overlap(a.bounds, b.bounds))
                    {
                        contacts.Add((a, b));
                        Contact(a, b, _contacts.Contains((a, b)) ? "Stay" : "Enter");
                    }
                }
            foreach ((Collider a, Collider b) in _contacts)
                if (!contacts.Contains((a, b)) && a && b) Contact(a, b, "Exit");
            _contacts = contacts;
        }

        /// <summary>
        /// Only axis-aligned bounds are compared, so boxes that merely share a face count as apart
        /// and rotated or round shapes overlap by their boxes, unlike Unity's exact shape tests.
        /// </summary>
        private static bool Overlap(Bounds a, Bounds b)
        {
            for (int axis = 0; axis < 3; axis++)
                if (a.min[axis] >= b.max[axis] || b.min[axis] >= a.max[axis]) return false;
            return true;
        }

        private static void Contact(Collider a, Collider b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            string name = (trigger ? "OnTrigger" : "OnCollision") + phase;
            Send(a.gameObject, name, trigger ? (object)b : new Collision(b), SendMessageOptions.DontRequireReceiver, false);
            Send(b.gameObject, name, trigger ? (object)a : new Collision(a), SendMessageOptions.DontRequireReceiver, false);
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            if (Advance(routine)) routines.Add(routine);
        }

        private static bool Advance(Routine routine)
        {
            if (!routine.body.MoveNext()) return false;
            // Any yield other than WaitForFixedUpdate or WaitForSeconds, including
            // WaitForEndOfFrame, a nested IEnumerator or a Coroutine, resumes on the next frame
            // here; Unity resumes WaitForEndOfFrame in the same frame and waits for a nested
            // coroutine to finish.
            object wait = routine.body.Current;
            routine.mark = wait is WaitForFixedUpdate ? _fixedSteps : _frames;
            routine.until = wait is WaitForSeconds seconds ? _time + seconds.seconds - 1e-6 : 0;
            return true;
        }

        private static void Resume(bool fixedStep)
        {
            foreach (Routine routine in routines.ToArray())
            {
                if (!routines.Contains(routine)) continue;
                if (!routine.owner || !routine.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(routine);
                    continue;
                }
                bool waitsFixed = routine.body.Current is WaitForFixedUpdate;
                if (waitsFixed != fixedStep || routine.mark >= (fixedStep ? _fixedSteps : _frames) || _time < routine.until) continue;
                routines.Remove(routine);
                if (Advance(routine)) routines.Add(routine);
            }
        }
    }
}
