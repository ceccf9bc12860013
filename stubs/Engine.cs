// Stand-in for the part of the Unity editor and player that hosts the game: the build list of
// scenes, the frame loop with its messages, coroutines and Invoke, physics trigger reports,
// application focus and prefab assets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary> The build list: build index i runs Scenes[i] to create that scene's objects. </summary>
        public static readonly List<Action> Scenes = new List<Action>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<int> loaded = new List<int>();
        internal static int activeScene = -1;
        static int building = -1;
        static int frame;
        static readonly List<Action> pending = new List<Action>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
        static readonly List<Tuple<Collider, Collider>> touching = new List<Tuple<Collider, Collider>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal static int NewObjectScene { get { return building >= 0 ? building : activeScene; } }

        /// <summary> An active root that belongs to no scene: a prefab asset for Instantiate. </summary>
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            prefab.scene = -1;
            return prefab;
        }

        /// <summary> One frame of the given length in unscaled seconds. </summary>
        public static void Step(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;

            var due = pending.ToList();
            pending.Clear();
            foreach (var action in due) action();

            if (Time.deltaTime > 0)
            {
                // FixedUpdate runs once per Step here, whatever the step's length; Unity runs it
                // on a fixed timestep, so a long frame gets several calls and a short one may get
                // none.
                Broadcast("FixedUpdate");
                foreach (var pair in touching.ToList())
                    if (pair.Item1 && pair.Item2) Touch(pair.Item1, pair.Item2, "OnTriggerStay");
            }
            Broadcast("Update");

            foreach (var invoke in invokes.Where(i => i.Item3 <= Time.time).ToList())
            {
                invokes.Remove(invoke);
                if (invoke.Item1) Send(invoke.Item1, invoke.Item2);
            }
            foreach (var routine in routines.Where(r => r.readyFrame <= frame && r.readyTime <= Time.time).ToList())
                Advance(routine);

            // OnGUI is sent once per Step; Unity sends it once per GUI event, which means several
            // calls in a frame.
            Broadcast("OnGUI");
        }

        /// <summary> What physics reports when a collider enters or leaves a trigger. </summary>
        public static void Trigger(Collider trigger, Collider other, bool entered)
        {
            var pair = Tuple.Create(trigger, other);
            if (entered) touching.Add(pair);
            else touching.Remove(pair);
            Touch(trigger, other, entered ? "OnTriggerEnter" : "OnTriggerExit");
        }

        public static void Focus(bool focused)
        {
            foreach (var c in Live()) Send(c, "OnApplicationFocus", focused);
        }

        static void Touch(Collider trigger, Collider other, string message)
        {
            if (!trigger.gameObject.activeInHierarchy || !other.gameObject.activeInHierarchy) return;
            foreach (var c in trigger.gameObject.components.OfType<MonoBehaviour>().Where(c => c.awoken).ToList()) Send(c, message, other);
            foreach (var c in other.gameObject.components.OfType<MonoBehaviour>().Where(c => c.awoken).ToList()) Send(c, message, trigger);
        }

        static void Broadcast(string message)
        {
            foreach (var c in Live())
            {
                if (!c || !c.enabled || !c.gameObject.activeInHierarchy) continue;
                if (!c.started)
                {
                    c.started = true;
                    // A Start that returns IEnumerator is only invoked here, so its body never
                    // runs; Unity runs such a Start as a coroutine.
                    Send(c, "Start");
                }
                Send(c, message);
            }
        }

        static List<MonoBehaviour> Live()
        {
            return LoadedObjects().Where(o => o.activeInHierarchy).SelectMany(o => o.components)
                .OfType<MonoBehaviour>().Where(c => c.awoken && c.enabled).ToList();
        }

        /// <summary> Every object of the loaded scenes, active or not, as the editor's hierarchy lists them. </summary>
        public static IEnumerable<GameObject> LoadedObjects()
        {
            return objects.Where(IsLive).ToList();
        }

        internal static bool IsLive(GameObject o)
        {
            return !o.destroyed && loaded.Contains(o.transform.root.gameObject.scene);
        }

        internal static void Send(MonoBehaviour c, string message, params object[] args)
        {
            MethodInfo method;
            string key = c.GetType().FullName + "." + message;
            if (!methods.TryGetValue(key, out method))
            {
                for (var t = c.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                methods[key] = method;
            }
            if (method == null) return;
            try
            {
                method.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                // As in the player, an exception in one script is logged and the frame goes on.
                Console.WriteLine("Exception in {0}.{1}: {2}", c.GetType().Name, message, e.InnerException);
            }
        }

        internal static void Wake(Component c)
        {
            var script = c as MonoBehaviour;
            if (!script) return;
            if (!script.awoken)
            {
                script.awoken = true;
                Send(script, "Awake");
            }
            if (script.enabled && script.gameObject.activeInHierarchy) SendEnabled(script, true);
        }

        internal static void SendEnabled(MonoBehaviour c, bool value)
        {
            if (c.enabledSent == value) return;
            c.enabledSent = value;
            Send(c, value ? "OnEnable" : "OnDisable");
        }

        static void WakeTree(GameObject o)
        {
            if (!o.activeSelf || o.destroyed) return;
            foreach (var c in o.components.ToList()) if (o.activeInHierarchy) Wake(c);
            foreach (var child in o.transform.children.ToList()) WakeTree(child.gameObject);
        }

        static void SleepTree(GameObject o)
        {
            foreach (var c in o.components.OfType<MonoBehaviour>().ToList())
            {
                if (c.awoken) SendEnabled(c, false);
                StopCoroutines(c);
            }
            foreach (var child in o.transform.children.ToList())
                if (child.gameObject.activeSelf) SleepTree(child.gameObject);
        }

        internal static void ActivationChanged(GameObject o)
        {
            if (!IsLive(o)) return;
            if (o.activeInHierarchy) WakeTree(o);
            else SleepTree(o);
        }


        internal static void Later(Action action) { pending.Add(action); }

        internal static void Load(int index, bool single)
        {
            if (single)
            {
                foreach (var o in objects.Where(o => o.transform.parent == null && IsLive(o)).ToList()) Destroy(o);
                loaded.Clear();
            }
            building = index;
            Scenes[index]();
            building = -1;
            loaded.Add(index);
            if (single || activeScene < 0) activeScene = index;
            foreach (var o in objects.Where(o => o.transform.parent == null && o.scene == index).ToList()) WakeTree(o);
        }

        internal static void Unload(int index)
        {
            foreach (var o in objects.Where(o => o.transform.parent == null && o.scene == index && IsLive(o)).ToList()) Destroy(o);
            loaded.Remove(index);
            if (activeScene == index) activeScene = loaded.Count > 0 ? loaded[0] : -1;
        }

        internal static void Destroy(GameObject o)
        {
            if (o.activeInHierarchy && IsLive(o)) SleepTree(o);
            if (o.transform.parent) o.transform.Attach(null);
            // The object is removed at once and gets OnDisable but never OnDestroy; Unity sends
            // OnDestroy, and Object.Destroy removes the object only after the current frame's
            // updates.
            MarkDestroyed(o);
            objects.RemoveAll(x => x.destroyed);
        }

        static void MarkDestroyed(GameObject o)
        {
            o.destroyed = true;
            foreach (var c in o.components.OfType<MonoBehaviour>()) StopCoroutines(c);
            foreach (var child in o.transform.children) MarkDestroyed(child.gameObject);
        }


        internal static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var source = original is Component ? ((Component)(Object)original).gameObject : (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                CopyFields(pair.Key, pair.Value, map);

            if (parent)
            {
                copy.scene = parent.root.gameObject.scene;
                copy.transform.Attach(parent);
            }
            else
            {
                copy.scene = NewObjectScene;
                copy.transform.localPosition = source.transform.position;
                copy.transform.localRotation = source.transform.rotation;
            }
            if (IsLive(copy) && copy.activeInHierarchy) WakeTree(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.scene = -1;
            copy.layer = source.layer;
            if (!source.activeSelf) copy.SetActive(false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                clone.gameObject = copy;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (var child in source.transform.children)
                CloneTree(child.gameObject, map).transform.Attach(copy.transform);
            return copy;
        }

        // Copies what Unity serializes (public fields that are not delegates) and points references
        // inside the copied hierarchy at the copies.
        static void CopyFields(Object source, Object clone, Dictionary<Object, Object> map)
        {
            if (source is Behaviour) ((Behaviour)clone).isEnabled = ((Behaviour)source).isEnabled;
            // Public fields are copied by reference, so a cloned List or array is shared with the
            // source and the Objects in it are not remapped, and private [SerializeField] fields
            // are not copied; Unity copies both kinds of field and deep-copies serialized
            // collections.
            for (var t = source.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        f.SetValue(clone, Remap(f.GetValue(source), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object copy;
            return value is Object && map.TryGetValue((Object)value, out copy) ? copy : value;
        }


        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner, routine = routine };
            routines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        static void Advance(Coroutine coroutine)
        {
            if (coroutine.stopped || !coroutine.owner)
            {
                routines.Remove(coroutine);
                return;
            }
            bool more;
            try
            {
                more = coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception in coroutine of {0}: {1}", coroutine.owner.GetType().Name, e);
                more = false;
            }
            if (!more || coroutine.stopped)
            {
                routines.Remove(coroutine);
                return;
            }
            // Only WaitForSeconds is read here, so any other yielded value, such as null, another
            // Coroutine or a nested IEnumerator, resumes on the next frame; Unity waits for a
            // nested routine to finish.
            var wait = coroutine.routine.Current as WaitForSeconds;
            coroutine.readyFrame = frame + 1;
            coroutine.readyTime = wait != null ? Time.time + wait.seconds : 0;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var r in routines.Where(r => r.owner == owner)) r.stopped = true;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay)
        {
            invokes.Add(Tuple.Create(owner, method, Time.time + delay));
        }

    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool stopped;
        internal int readyFrame;
        internal float readyTime;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
