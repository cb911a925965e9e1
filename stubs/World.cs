// Stand-in for the engine's (UnityEngine) player loop: the objects of the running scene, script
// messages found by name, coroutines, invokes, trigger overlaps, scene loads and destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class World
    {
        internal class Invoke
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float rate;
            public bool cancelled;
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double due;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> prefabs = new List<GameObject>();
        internal static readonly List<Invoke> invokes = new List<Invoke>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<KeyValuePair<int, Action>> later = new List<KeyValuePair<int, Action>>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly List<string> loads = new List<string>();
        internal static readonly List<string> sceneNames = new List<string>();
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<MonoBehaviour> building = new List<MonoBehaviour>();
        static int buildDepth;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

        internal static double now;
        internal static int frame;

        internal static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
                foreach (GameObject g in Subtree(child.gameObject)) yield return g;
        }

        /// <summary>Components of the scene's live, active objects, in the order they were made.</summary>
        internal static IEnumerable<T> Behaving<T>() where T : Component
        {
            return objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components)
                .OfType<T>().Where(c => !c.destroyed);
        }

        // ---- messages ----

        /// <summary>Calls the named method, public or not, on the behaviour; returns false when it has none.</summary>
        internal static bool Call(MonoBehaviour b, string name, object arg, bool hasArg)
        {
            MethodInfo[] found;
            if (!methods.TryGetValue((b.GetType(), name), out found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = b.GetType(); t != typeof(MonoBehaviour) && list.Count == 0; t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1));
                methods[(b.GetType(), name)] = found = list.ToArray();
            }
            if (found.Length == 0) return false;
            MethodInfo method = found.FirstOrDefault(m => m.GetParameters().Length == (hasArg && arg != null ? 1 : 0)) ?? found[0];
            ParameterInfo[] parameters = method.GetParameters();
            object[] args = parameters.Length == 0 ? null : new[] { arg };
            if (args != null && arg == null && parameters[0].ParameterType.IsValueType)
                args[0] = Activator.CreateInstance(parameters[0].ParameterType);
            try
            {
                if (method.Invoke(b, args) is IEnumerator steps) StartCoroutine(b, steps);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + " in " + b.GetType().Name + "." + name + ": " + e.InnerException);
            }
            return true;
        }

        static void Broadcast(string name, object arg = null, bool hasArg = false)
        {
            foreach (MonoBehaviour b in Behaving<MonoBehaviour>().Where(b => name == "OnLevelWasLoaded" ? b.awoken : b.started).ToList())
                if (!b.destroyed && b.gameObject.activeInHierarchy) Call(b, name, arg, hasArg);
        }

        // ---- activity ----

        internal static void Enable(MonoBehaviour b)
        {
            if (buildDepth > 0)
            {
                if (!b.queued) building.Add(b);
                b.queued = true;
                return;
            }
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake", null, false);
            }
            if (!b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable", null, false);
        }

        internal static void ChangeActivity(GameObject go, Action change)
        {
            List<GameObject> tree = Subtree(go).ToList();
            bool[] before = tree.Select(g => g.activeInHierarchy).ToArray();
            change();
            for (int i = 0; i < tree.Count; i++)
            {
                GameObject g = tree[i];
                if (g.destroyed || g.prefab || before[i] == g.activeInHierarchy) continue;
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (g.activeInHierarchy) Enable(b);
                    else if (b.awoken) Call(b, "OnDisable", null, false);
                }
            }
        }

        /// <summary>Objects made inside get their Awake once the whole build is done.</summary>
        internal static void Build(Action build)
        {
            buildDepth++;
            try { build(); }
            finally { buildDepth--; }
            if (buildDepth > 0) return;
            List<MonoBehaviour> queue = building.ToList();
            building.Clear();
            foreach (MonoBehaviour b in queue)
            {
                b.queued = false;
                if (!b.destroyed && !b.gameObject.prefab && b.gameObject.activeInHierarchy) Enable(b);
            }
        }

        internal static void MakePrefab(GameObject go)
        {
            foreach (GameObject g in Subtree(go))
            {
                g.prefab = true;
                objects.Remove(g);
                if (!prefabs.Contains(g)) prefabs.Add(g);
            }
        }

        // ---- destruction and copies ----

        internal static void Destroy(Object obj, bool immediate)
        {
            if (!obj) return;
            if (!immediate)
            {
                doomed.Add(obj);
                return;
            }
            // Neither this branch nor the object branch below sends OnDestroy, unlike Unity, which
            // calls OnDestroy on destroyed behaviours that had awoken.
            if (obj is Component c)
            {
                if (c is MonoBehaviour b && b.awoken && c.gameObject.activeInHierarchy) Call(b, "OnDisable", null, false);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            GameObject go = (GameObject)obj;
            List<GameObject> tree = Subtree(go).ToList();
            foreach (GameObject g in tree)
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                    if (b.awoken && !b.destroyed && g.activeInHierarchy && !g.prefab) Call(b, "OnDisable", null, false);
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            foreach (GameObject g in tree)
            {
                g.destroyed = true;
                foreach (Component part in g.components) part.destroyed = true;
                objects.Remove(g);
                prefabs.Remove(g);
            }
        }

        /// <summary>Copies the whole hierarchy with its components' fields; references inside it point at the copies.</summary>
        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject result = null;
            Build(() =>
            {
                foreach (GameObject g in Subtree(original))
                {
                    GameObject copy = new GameObject(g == original ? g.name + "(Clone)" : g.name)
                    {
                        tag = g.tag, layer = g.layer, activeSelf = g.activeSelf
                    };
                    copy.transform.position = position + (g.transform.position - original.transform.position);
                    copy.transform.eulerAngles = g.transform.eulerAngles;
                    if (g != original) copy.transform.parent = (Transform)copies[g.transform.parent];
                    copies[g] = copy;
                    copies[g.transform] = copy.transform;
                    foreach (Component c in g.components.Where(c => !(c is Transform)))
                    {
                        Component made = (Component)Activator.CreateInstance(c.GetType());
                        made.go = copy;
                        copy.components.Add(made);
                        copies[c] = made;
                    }
                    result = result ?? copy;
                }
                foreach (KeyValuePair<Object, Object> pair in copies.Where(p => p.Key is Component && !(p.Key is Transform)))
                {
                    for (Type t = pair.Key.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            object value = f.GetValue(pair.Key);
                            if (value is Object o && copies.ContainsKey(o)) value = copies[o];
                            f.SetValue(pair.Value, value);
                        }
                    if (pair.Value is MonoBehaviour b && b.gameObject.activeInHierarchy) Enable(b);
                }
            });
            return result;
        }

        // ---- coroutines, invokes, later answers ----

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine r = new Routine { owner = owner, steps = steps };
            if (Advance(r)) routines.Add(r);
        }

        internal static void StopCoroutines(MonoBehaviour owner) { routines.RemoveAll(r => r.owner == owner); }

        static bool Advance(Routine r)
        {
            bool more;
            try { more = r.steps.MoveNext(); }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + " in a coroutine of " + r.owner.GetType().Name + ": " + e);
                return false;
            }
            if (!more) return false;
            // Any yielded value other than WaitForSeconds waits exactly one frame here, so
            // WaitForEndOfFrame and a nested coroutine are not honoured the way Unity honours
            // them.
            WaitForSeconds wait = r.steps.Current as WaitForSeconds;
            r.due = wait != null ? now + wait.seconds : now;
            r.frame = wait != null ? -1 : frame;
            return true;
        }

        internal static void Later(Action answer) { later.Add(new KeyValuePair<int, Action>(frame, answer)); }

        static bool Due(double time) { return now >= time - 1e-6; }

        static void RunTimers()
        {
            foreach (Invoke i in invokes.ToList())
                while (!i.cancelled && !i.owner.destroyed && Due(i.due))
                {
                    i.due += i.rate;
                    Call(i.owner, i.method, null, false);
                    if (i.rate <= 0f) i.cancelled = true;
                }
            invokes.RemoveAll(i => i.cancelled || i.owner.destroyed);

            foreach (Routine r in routines.ToList())
            {
                if (r.owner.destroyed) routines.Remove(r);
                else if (r.frame < frame && Due(r.due) && !Advance(r)) routines.Remove(r);
            }

            foreach (KeyValuePair<int, Action> answer in later.Where(a => a.Key < frame).ToList())
            {
                later.Remove(answer);
                answer.Value();
            }
        }

        // ---- triggers ----

        static bool Overlap(Bounds a, Bounds b)
        {
            return Math.Abs(a.center.x - b.center.x) * 2f < a.size.x + b.size.x
                && Math.Abs(a.center.y - b.center.y) * 2f < a.size.y + b.size.y
                && Math.Abs(a.center.z - b.center.z) * 2f < a.size.z + b.size.z;
        }

        static void Trigger(Collider self, Collider other, string message)
        {
            GameObject g = self.gameObject;
            if (g.destroyed || !g.activeInHierarchy) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                if (!b.destroyed && b.started) Call(b, message, other, true);
        }

        static void RunTriggers()
        {
            List<Collider> colliders = Behaving<Collider>().Where(c => c.enabled).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            // Any two enabled colliders whose bounds overlap count as touching here, regardless of
            // isTrigger or a Rigidbody, unlike Unity, which needs a trigger collider and a
            // Rigidbody on one side.
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (Overlap(colliders[i].bounds, colliders[j].bounds)) now.Add((colliders[i], colliders[j]));
            foreach ((Collider a, Collider b) in touching.Where(p => !now.Contains(p)).ToList())
            {
                Trigger(a, b, "OnTriggerExit");
                Trigger(b, a, "OnTriggerExit");
            }
            foreach ((Collider a, Collider b) in now)
            {
                if (!a.enabled || !b.enabled || a.destroyed || b.destroyed) continue;
                string message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                Trigger(a, b, message);
                Trigger(b, a, message);
            }
            touching = now;
        }

        // ---- the frame ----

        internal static void RequestLoad(string name) { loads.Add(name); }

        static void Load(string name)
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.persistent).ToList())
                Destroy(g, true);
            if (!sceneNames.Contains(name)) sceneNames.Add(name);
            Application.loadedLevelName = name;
            Application.loadedLevel = sceneNames.IndexOf(name);
            Action build;
            if (builders.TryGetValue(name, out build)) Build(build);
            Broadcast("OnLevelWasLoaded", Application.loadedLevel, true);
        }

        internal static void Step(float seconds)
        {
            frame++;
            now += seconds;
            Time.deltaTime = seconds;
            Time.time = (float)now;

            List<MonoBehaviour> starting;
            while ((starting = Behaving<MonoBehaviour>().Where(b => b.awoken && !b.started).ToList()).Count > 0)
                foreach (MonoBehaviour b in starting)
                {
                    b.started = true;
                    if (!b.destroyed && b.gameObject.activeInHierarchy) Call(b, "Start", null, false);
                }
            // This stub runs FixedUpdate exactly once per Step whatever the length of the step,
            // unlike Unity, which runs it on a fixed timestep, zero or more times per frame.
            Broadcast("FixedUpdate");
            RunTriggers();
            Broadcast("Update");
            RunTimers();
            Broadcast("OnGUI");

            foreach (Object o in doomed.ToList()) Destroy(o, true);
            doomed.Clear();
            while (loads.Count > 0)
            {
                string name = loads[0];
                loads.RemoveAt(0);
                Load(name);
            }
            Input.Clear();
        }

        internal static void Reset()
        {
            foreach (MonoBehaviour b in Behaving<MonoBehaviour>().ToList()) Call(b, "OnApplicationQuit", null, false);
            foreach (GameObject g in objects.Concat(prefabs).Where(g => g.transform.parent == null).ToList()) Destroy(g, true);
            objects.Clear();
            prefabs.Clear();
            invokes.Clear();
            routines.Clear();
            later.Clear();
            doomed.Clear();
            loads.Clear();
            sceneNames.Clear();
            builders.Clear();
            touching.Clear();
            now = 0;
            frame = 0;
            Time.deltaTime = 0f;
            Time.time = 0f;
            Application.loadedLevelName = string.Empty;
            Application.loadedLevel = 0;
            Input.Clear();
            PlayerPrefs.Forget();
        }
    }
}
