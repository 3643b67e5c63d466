// Stand-in for the Unity player loop: the build list of scenes, scene loading, the frame (Start, physics,
// Update, coroutines), lifecycle messages, cloning, and the lines a client prints. The example drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Photon.Pun;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        public static string Client = "A";
        public static TextWriter Output = Console.Out;
        public static float Step = 0.02f;
        public static bool Quit;
        public static readonly List<KeyValuePair<string, Action>> Scenes = new List<KeyValuePair<string, Action>>();
        public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();
        public static Scene ActiveScene;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<GameObject> created = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static int frame;
        internal static double time, realtime;
        internal static int pendingLoad = -1;

        public static void Print(string line)
        {
            Output.WriteLine(Client + " " + line);
        }

        public static int SceneIndex(string name)
        {
            return Scenes.FindIndex(s => s.Key == name);
        }

        // An exception in a script is printed, and the frame goes on.
        internal static void Report(Exception e, string where)
        {
            Print("error: " + e.GetType().Name + ": " + e.Message + " (" + where + ")");
        }

        public static List<GameObject> Roots()
        {
            return roots.FindAll(g => g.activeInHierarchy);
        }

        // Takes what the example built since the last call out of the scene, to be cloned later.
        public static GameObject Prefab(GameObject go)
        {
            created.Clear();
            Prefabs[go.name] = go;
            return go;
        }

        public static void Frame()
        {
            if (Quit)
            {
                return;
            }
            frame++;
            Time.deltaTime = Step * Time.timeScale;
            time += Time.deltaTime;
            realtime += Step;
            PhotonNetwork.Pump();
            List<MonoBehaviour> behaviours = Behaviours();
            foreach (MonoBehaviour mb in behaviours)
            {
                if (!mb.started && Runs(mb))
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
            // Physics steps once per frame by that frame's delta here, and no FixedUpdate or
            // LateUpdate is sent, whereas Unity steps physics at its fixed timestep with
            // FixedUpdate before each step, and calls LateUpdate after Update.
            Physics.Simulate(Time.deltaTime);
            foreach (MonoBehaviour mb in behaviours)
            {
                if (mb.started && Runs(mb))
                {
                    Send(mb, "Update");
                }
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && !c.owner.destroyed && c.owner.gameObject.activeInHierarchy)
                {
                    if (c.frame < frame && (c.realtime ? realtime : time) >= c.until - 1e-6)
                    {
                        Advance(c);
                    }
                }
                else
                {
                    c.done = true;
                }
            }
            coroutines.RemoveAll(c => c.done);
            PhotonNetwork.SyncPositions();
            if (pendingLoad >= 0)
            {
                Load(pendingLoad);
            }
            Input.Clear();
        }

        static bool Runs(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        public static void Load(int index)
        {
            pendingLoad = -1;
            foreach (GameObject root in roots.ToArray())
            {
                if (!root.dontDestroy)
                {
                    DestroyTree(root);
                }
            }
            created.Clear();
            Scenes[index].Value();
            List<GameObject> fresh = created.FindAll(g => g.transform.parent == null);
            created.Clear();
            foreach (GameObject go in fresh)
            {
                go.inWorld = true;
                roots.Add(go);
            }
            ActiveScene = new Scene(index, Scenes[index].Key);
            foreach (GameObject go in fresh)
            {
                if (go.activeInHierarchy)
                {
                    Activate(go);
                }
            }
            SceneManager.Loaded(ActiveScene);
        }

        internal static List<GameObject> ActiveObjects()
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject root in roots.ToArray())
            {
                Collect(root, found);
            }
            return found;
        }

        static void Collect(GameObject go, List<GameObject> found)
        {
            if (go.active && !go.destroyed)
            {
                found.Add(go);
                foreach (Transform child in go.transform.children)
                {
                    Collect(child.gameObject, found);
                }
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            foreach (GameObject go in ActiveObjects())
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour mb)
                    {
                        found.Add(mb);
                    }
                }
            }
            return found;
        }

        // Awake (once) and OnEnable for an object that has just become active, and its active children.
        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed && !go.destroyed)
                {
                    if (!mb.awoken)
                    {
                        mb.awoken = true;
                        Send(mb, "Awake");
                    }
                    if (mb.enabled && !mb.destroyed && go.activeInHierarchy)
                    {
                        Send(mb, "OnEnable");
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.active && !go.destroyed)
                {
                    Activate(child.gameObject);
                }
            }
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (nowActive)
            {
                Activate(go);
            }
            else
            {
                Deactivate(go);
            }
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                Disable(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.active)
                {
                    Deactivate(child.gameObject);
                }
            }
        }

        internal static void Disable(Component c)
        {
            if (c is MonoBehaviour mb && mb.awoken && mb.enabled)
            {
                Send(mb, "OnDisable");
            }
        }

        internal static void DestroyTree(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            if (go.activeInHierarchy)
            {
                Deactivate(go);
            }
            Destroyed(go);
            if (go.transform.parent != null)
            {
                go.transform.parent.children.Remove(go.transform);
            }
            roots.Remove(go);
        }

        static void Destroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                if (c is MonoBehaviour mb && mb.awoken)
                {
                    Send(mb, "OnDestroy");
                }
                c.destroyed = true;
            }
            foreach (Transform child in go.transform.children)
            {
                Destroyed(child.gameObject);
            }
        }

        // Calls a Unity message (any access) on a script; an exception is printed and the frame goes on.
        public static void Send(MonoBehaviour mb, string message, object arg = null)
        {
            Type type = mb.GetType();
            string key = type.FullName + "." + message;
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == message && m.GetParameters().Length == (arg == null ? 0 : 1))
                        {
                            method = m;
                        }
                    }
                }
                methods[key] = method;
            }
            if (method != null)
            {
                Invoke(method, mb, arg == null ? null : new[] { arg });
            }
        }

        public static void Invoke(MethodInfo method, object target, object[] args)
        {
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException, method.DeclaringType.Name + "." + method.Name);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext())
                {
                    c.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                c.done = true;
                Report(e, "coroutine of " + c.owner.GetType().Name);
                return;
            }
            object wait = c.routine.Current;
            c.frame = frame;
            c.realtime = wait is WaitForSecondsRealtime;
            // Any yielded value other than WaitForSeconds or WaitForSecondsRealtime, including a
            // nested IEnumerator, a Coroutine or a WaitUntil, only waits one frame here, whereas
            // Unity runs a yielded IEnumerator as a nested coroutine and waits for it to finish.
            c.until = wait is WaitForSeconds w ? time + w.seconds : c.realtime ? realtime + ((WaitForSecondsRealtime)wait).seconds : time;
        }

        // Instantiate: copies the hierarchy and the serialized fields of its components; references to
        // parts of the original point at the copy's own parts.
        internal static GameObject Clone(GameObject original, Transform parent, Vector3 position, bool activate)
        {
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = CopyTree(original, map);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map)
            {
                if (pair.Key is Component from)
                {
                    CopyFields(from, (Component)pair.Value, map);
                }
            }
            if (parent != null)
            {
                copy.transform.parentTransform = parent;
                parent.children.Add(copy.transform);
                copy.transform.localPosition = position;
            }
            else
            {
                copy.transform.localPosition = position;
                copy.inWorld = true;
                roots.Add(copy);
            }
            if (activate && copy.activeInHierarchy)
            {
                Activate(copy);
            }
            return copy;
        }

        static GameObject CopyTree(GameObject original, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject { name = original.name, tag = original.tag, layer = original.layer, active = original.active };
            map[original] = copy;
            foreach (Component c in original.components)
            {
                Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                made.gameObject = copy;
                copy.components.Add(made);
                map[c] = made;
            }
            foreach (Transform child in original.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Unlike Unity, a serialized field that holds a plain class instance or a
                    // Dictionary gives the copy the same reference as the original instead of its
                    // own copy or its initializer value, and UnityEvent fields keep the new
                    // component's initializer value instead of the original's listeners.
                    bool serialized = (f.IsPublic && !f.IsNotSerialized) || f.IsDefined(typeof(SerializeField));
                    if (serialized && !typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType))
                    {
                        f.SetValue(to, Remap(f.GetValue(from), map));
                    }
                }
            }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is Object && map.TryGetValue(value, out object mapped))
            {
                return mapped;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            return value;
        }
    }
}
