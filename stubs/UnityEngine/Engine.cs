// Stand-in for Unity's player loop: the host registers a level loader, loads it and runs frames. Each frame:
// Start (before a script's first Update), FixedUpdate, Update, coroutines, trigger physics, pending Destroys, then a
// pending Application.LoadLevel. An exception in a script is printed and the loop goes on. Not Unity itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static bool loading;
        internal static int? pendingLevel;
        private static Action loader;
        private static int frame;
        private static List<Coroutine> coroutines = new List<Coroutine>();
        private static List<Object> pendingDestroys = new List<Object>();
        private static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
        private static Dictionary<(Type, string, string), MethodInfo> methods = new Dictionary<(Type, string, string), MethodInfo>();

        // The live objects of the scene, in the order they were made.
        public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed); } }

        public static void SetLevel(Action buildScene) { loader = buildScene; }

        public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }

        // Clears the scene and builds it again; Awake runs once everything is there, as when Unity loads a scene. The
        // scripts of the scene unloaded get OnDestroy first.
        public static void LoadLevel()
        {
            foreach (var mb in Behaviours())
                if (mb.awoken)
                    Call(mb, "OnDestroy");
            foreach (var o in objects)
                o.destroyed = true;
            objects.Clear();
            coroutines.Clear();
            pendingDestroys.Clear();
            touching.Clear();
            pendingLevel = null;
            loading = true;
            try { loader(); }
            finally { loading = false; }
            foreach (var o in objects.ToList())
                if (o.activeInHierarchy)
                    Awaken(o);
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Frame();
        }

        public static void Frame()
        {
            frame++;
            var behaviours = Behaviours();
            Starts(behaviours);
            foreach (var mb in behaviours)
                if (mb.started && Live(mb))
                    Call(mb, "FixedUpdate");
            foreach (var body in ActiveObjects().SelectMany(o => o.components.OfType<Rigidbody2D>()))
                body.transform.Rotate(new Vector3(0, 0, body.angularVelocity * Time.deltaTime));
            foreach (var mb in behaviours)
                if (mb.started && Live(mb))
                    Call(mb, "Update");
            RunCoroutines();
            Triggers();
            foreach (var o in pendingDestroys.ToList())
                DestroyNow(o);
            pendingDestroys.Clear();
            Time.now += Time.deltaTime;
            // The new scene's scripts start at once, so it is whole when the frame ends.
            if (pendingLevel != null)
            {
                LoadLevel();
                Starts(Behaviours());
            }
        }

        static void Starts(List<MonoBehaviour> behaviours)
        {
            foreach (var mb in behaviours)
            {
                if (!mb.started && Live(mb))
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
        }

        // The app comes back into focus (or loses it): OnApplicationFocus to every running script.
        public static void Focus(bool hasFocus)
        {
            foreach (var mb in Behaviours())
                if (Live(mb))
                    Call(mb, "OnApplicationFocus", hasFocus);
        }

        static List<GameObject> ActiveObjects()
        {
            return objects.Where(o => !o.destroyed && o.activeInHierarchy).ToList();
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool Live(MonoBehaviour mb)
        {
            return !mb.gameObject.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        // Calls a message by name on one script, public or not; false when the script has no such method. The methods
        // found are kept by script, name and argument types, so a call with other arguments finds its own.
        internal static bool Call(MonoBehaviour mb, string methodName, params object[] args)
        {
            var key = (mb.GetType(), methodName, args.Length == 0 ? "" : string.Join(",", args.Select(a => a.GetType().FullName)));
            if (!methods.TryGetValue(key, out var method))
            {
                for (var t = mb.GetType(); t != null && method == null; t = t.BaseType)
                    method = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args.Select(a => a.GetType()).ToArray(), null);
                methods[key] = method;
            }
            if (method == null)
                return false;
            try
            {
                method.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Report(mb, methodName, e.InnerException);
            }
            return true;
        }

        // Prints an exception thrown in a script's message, coroutine or a button's On Click list; the game goes on.
        public static void Report(Component component, string where, Exception e)
        {
            Console.Error.WriteLine(e.GetType().Name + " in " + component.GetType().Name + "." + where + " on " + component.gameObject.name + ": " + e.Message);
        }

        internal static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken)
                return;
            mb.awoken = true;
            Call(mb, "Awake");
        }

        internal static void Awaken(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                Awake(mb);
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.activeSelf)
                    Awaken(child.gameObject);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            if (Step(co))
                coroutines.Add(co);
            return co;
        }

        // Runs the routine to its next yield; false when it has ended or thrown.
        static bool Step(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext())
                    return false;
            }
            catch (Exception e)
            {
                Report(co.owner, "coroutine", e);
                return false;
            }
            co.wait = co.routine.Current;
            co.frame = frame;
            if (co.wait is WaitForSeconds w)
                co.resumeAt = Time.now + w.seconds - 1e-6;
            return true;
        }

        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToList())
            {
                if (!coroutines.Contains(co) || co.frame == frame)
                    continue;
                if (co.wait is WaitForSeconds && Time.now < co.resumeAt)
                    continue;
                if (!Step(co))
                    coroutines.Remove(co);
            }
        }

        // Coroutines end with their object's activity: every one whose owner is now inactive or destroyed stops.
        internal static void StopInactiveCoroutines()
        {
            coroutines.RemoveAll(co => co.owner.gameObject.destroyed || !co.owner.gameObject.activeInHierarchy);
        }

        static void Triggers()
        {
            var colliders = ActiveObjects()
                .SelectMany(o => o.components.OfType<BoxCollider>())
                .Where(c => c.enabled).ToList();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !Overlap(a, b))
                        continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                        continue;
                    foreach (var mb in a.gameObject.components.OfType<MonoBehaviour>().ToList())
                        if (Live(mb) && !b.gameObject.destroyed)
                            Call(mb, "OnTriggerEnter", b);
                    foreach (var mb in b.gameObject.components.OfType<MonoBehaviour>().ToList())
                        if (Live(mb) && !a.gameObject.destroyed)
                            Call(mb, "OnTriggerEnter", a);
                }
            }
            touching = now;
        }

        // Axis-aligned boxes at the objects' world positions; rotation is not applied to the boxes.
        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 pa = a.transform.position + a.center, pb = b.transform.position + b.center;
            return Math.Abs(pa.x - pb.x) < (a.size.x + b.size.x) / 2
                && Math.Abs(pa.y - pb.y) < (a.size.y + b.size.y) / 2
                && Math.Abs(pa.z - pb.z) < (a.size.z + b.size.z) / 2;
        }

        internal static void Destroy(Object obj)
        {
            if (obj is object && !obj.destroyed)
                pendingDestroys.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            if (obj is GameObject go)
            {
                go.transform.SetParent(null, true);
                MarkDestroyed(go);
                StopInactiveCoroutines();
                objects.RemoveAll(o => o.destroyed);
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components)
                c.destroyed = true;
            foreach (var child in go.transform.children)
                MarkDestroyed(child.gameObject);
        }

        // Copies an object with its children and components; fields that point inside the copied hierarchy point at
        // the copies, as Unity's Instantiate does. Awake runs on the copy's active scripts before this returns.
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(original, null, map);
            foreach (var pair in map.ToList())
            {
                if (!(pair.Value is Component c) || c is Transform)
                    continue;
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(c) is Object target && map.TryGetValue(target, out var mapped))
                            f.SetValue(c, mapped);
                    }
                }
            }
            if (copy.activeInHierarchy && !loading)
                Awaken(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActiveSilently(original.activeSelf);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            if (parent != null)
                copy.transform.SetParent(parent, false);
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var c in original.components)
            {
                if (c is Transform)
                    continue;
                var cc = (Component)CloneMethod.Invoke(c, null);
                cc.gameObject = copy;
                if (cc is MonoBehaviour mb)
                {
                    mb.awoken = false;
                    mb.started = false;
                }
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in original.transform.children)
                CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static MethodInfo CloneMethod = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
    }
}
