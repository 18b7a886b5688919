// Stand-in for Unity's player loop (not Unity API): keeps the live objects and runs the frames.
// A frame: Input.NextFrame, Time.Step, pending Starts, FixedUpdate (per Time.fixedDeltaTime of game time), Update,
// coroutines and Invoke, FrameTick, LateUpdate, end-of-frame coroutines, the Destroy queue (OnDisable/OnDestroy),
// then a scene load asked for during the frame.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Frames run since the start (or the last Reset).</summary>
        public static int frameCount;

        /// <summary>Raised every frame after Update and coroutines, before LateUpdate.</summary>
        public static event Action FrameTick;

        internal sealed class Invocation { internal MonoBehaviour owner; internal string method; internal float due, repeat; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Component> pendingStarts = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<(Object obj, float due)> destroyQueue = new List<(Object, float)>();
        internal static readonly List<AsyncOperation> sceneLoads = new List<AsyncOperation>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly HashSet<Type> sceneHeld = new HashSet<Type>();
        internal static readonly List<string> sceneOrder = new List<string>();
        internal static string activeSceneName = "";
        internal static int activeSceneHandle = 1;
        internal static bool inFrame, inEndOfFrame;
        /// <summary>Components added while a scene builder runs: filled and awoken once the whole scene exists.</summary>
        internal static List<Component> building;
        static float fixedElapsed;

        /// <summary>A field the scene left empty (None in the Inspector): the stand-in fills nothing in it.</summary>
        public static void LeaveEmpty(Component component, string field) => Placeholders.leftEmpty.Add((component, field));

        /// <summary>Registers the builder of a scene: it creates the scene's root GameObjects and their components.
        /// holds: the component types of the scene's own managers; a field of one of these types elsewhere gets the
        /// live one or stays empty, never a placeholder (a made-up battle or menu manager would start its scene).</summary>
        public static void RegisterScene(string name, Action build, params Type[] holds)
        {
            if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
            scenes[name] = build;
            foreach (var t in holds) if (t != null) sceneHeld.Add(t);
        }

        internal static bool IsSceneHeld(Type t)
        {
            foreach (var held in sceneHeld) if (held.IsAssignableFrom(t)) return true;
            return false;
        }

        /// <summary>Loads a registered scene as SceneManager.LoadScene does; outside a frame it is loaded at once,
        /// during a frame at the end of it.</summary>
        public static void LoadScene(string name)
        {
            if (inFrame) RequestLoad(name, false);
            else DoLoad(name, false);
        }

        internal static AsyncOperation RequestLoad(string name, bool additive)
        {
            var op = new AsyncOperation { sceneName = name, additive = additive };
            sceneLoads.Add(op);
            return op;
        }

        static void DoLoad(string name, bool additive)
        {
            if (!scenes.TryGetValue(name, out var build))
            {
                Console.Error.WriteLine("Scene '" + name + "' couldn't be loaded because it has not been registered.");
                return;
            }
            Console.Out.WriteLine("scene: " + name);
            if (!additive)
            {
                foreach (var r in roots.ToArray()) if (!r.dontDestroy) DestroyNow(r);
                destroyQueue.RemoveAll(d => d.obj.destroyed);
                activeSceneName = name;
                activeSceneHandle++;
                Time.MarkLevelLoad();
            }
            var added = building = new List<Component>();
            try
            {
                try { build(); }
                catch (Exception e) { Lifecycle.LogException(e); }
                // the placeholders made while filling join the scene: filled in turn, awoken after the scene's own objects
                for (int i = 0; i < added.Count; i++) if (!added[i].destroyed) Placeholders.Fill(added[i]);
            }
            finally { building = null; }
            foreach (var c in added) c.pendingSetup = false;
            foreach (var c in added) Lifecycle.Refresh(c);
        }

        /// <summary>Runs one frame.</summary>
        public static void Step()
        {
            inFrame = true;
            try
            {
                frameCount++;
                Input.NextFrame();
                Time.Step();
                RunStarts();
                fixedElapsed += Time.deltaTime;
                for (int i = 0; i < 10 && Time.fixedDeltaTime > 0f && fixedElapsed + 1e-5f >= Time.fixedDeltaTime; i++)
                {
                    fixedElapsed -= Time.fixedDeltaTime;
                    Broadcast("FixedUpdate");
                }
                Broadcast("Update");
                Coroutine.RunPass(false);
                RunInvokes();
                if (FrameTick != null)
                    foreach (Action handler in FrameTick.GetInvocationList())
                    {
                        try { handler(); }
                        catch (Exception e) { Lifecycle.LogException(e); }
                    }
                Broadcast("LateUpdate");
                inEndOfFrame = true;
                Coroutine.RunPass(true);
                inEndOfFrame = false;
                RunDestroyQueue();
                RunSceneLoads();
            }
            finally { inFrame = inEndOfFrame = false; }
        }

        /// <summary>Runs frames for that much time (1/60 s a frame, unscaled, so it ends even when timeScale is 0).</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / Time.FrameStep - 1e-3);
            for (int i = 0; i < frames; i++) Step();
        }

        /// <summary>Back to nothing: every object gone (no callbacks), no scenes, time and input at their start.</summary>
        public static void Reset()
        {
            foreach (var g in objects) g.destroyed = true;
            foreach (var c in components) c.destroyed = true;
            objects.Clear(); roots.Clear(); components.Clear(); pendingStarts.Clear();
            coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); sceneLoads.Clear();
            scenes.Clear(); sceneOrder.Clear(); sceneHeld.Clear();
            activeSceneName = "";
            activeSceneHandle++;
            frameCount = 0;
            fixedElapsed = 0f;
            inFrame = inEndOfFrame = false;
            building = null;
            Time.Reset();
            Input.Reset();
            Application.quitRequested = false;
        }

        /// <summary>OnApplicationQuit to every live component (for Application.Quit).</summary>
        internal static void BroadcastQuit()
        {
            foreach (var c in components.ToArray())
                if (!c.destroyed && c.awoken) Lifecycle.Call(c, "OnApplicationQuit");
        }

        static void RunStarts()
        {
            for (int guard = 0; pendingStarts.Count > 0 && guard < 100; guard++)
            {
                var batch = pendingStarts.ToArray();
                pendingStarts.Clear();
                foreach (var c in batch)
                {
                    if (c.destroyed || c.startState != 1) continue;
                    if (!c.enabledState) { c.startState = 0; continue; }
                    c.startState = 2;
                    Lifecycle.Call(c, "Start");
                }
            }
        }

        static void Broadcast(string message)
        {
            foreach (var c in components.ToArray())
                if (c.startState == 2 && c.enabledState && !c.destroyed && Lifecycle.Has(c, message))
                    Lifecycle.Call(c, message);
        }

        static void RunInvokes()
        {
            foreach (var inv in invokes.ToArray())
            {
                for (int n = 0; n < 100 && invokes.Contains(inv); n++)
                {
                    if (inv.owner == null) { invokes.Remove(inv); break; }
                    if (Time.time + 1e-4f < inv.due) break;
                    if (inv.repeat > 0f) inv.due += inv.repeat; else invokes.Remove(inv);
                    if (Lifecycle.FindMethod(inv.owner.GetType(), inv.method, 0) == null)
                        Console.Error.WriteLine("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
                    else Lifecycle.Call(inv.owner, inv.method);
                }
            }
        }

        static void RunDestroyQueue()
        {
            for (int guard = 0; guard < 10; guard++)
            {
                var due = new List<Object>();
                destroyQueue.RemoveAll(d =>
                {
                    if (d.obj.destroyed) return true;
                    if (d.due > Time.time + 1e-4f) return false;
                    due.Add(d.obj);
                    return true;
                });
                if (due.Count == 0) return;
                foreach (var o in due) DestroyNow(o);
            }
        }

        static void RunSceneLoads()
        {
            foreach (var op in sceneLoads.ToArray())
            {
                if (op.progress < 0.9f) op.progress = 0.9f;
                if (!op.allowSceneActivation) continue;
                sceneLoads.Remove(op);
                DoLoad(op.sceneName, op.additive);
                op.Complete();
            }
        }

        // ---- object registry ----
        internal static List<Object> FindAll(Type type, bool includeInactive)
        {
            var result = new List<Object>();
            if (type == typeof(GameObject))
            {
                foreach (var g in objects)
                    if (!g.destroyed && (includeInactive || g.activeInHierarchy)) result.Add(g);
                return result;
            }
            foreach (var c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed && (includeInactive || c.go.activeInHierarchy)) result.Add(c);
            return result;
        }

        internal static void MarkScene(GameObject g, bool dontDestroy)
        {
            g.dontDestroy = dontDestroy;
            foreach (var child in g.transformRef.children) MarkScene(child.go, dontDestroy);
        }

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            switch (o)
            {
                case GameObject g: DestroyGameObject(g); break;
                case Transform _: Console.Error.WriteLine("Destroying the transform component is not allowed."); break;
                case Component c:
                    if (c.enabledState) { c.enabledState = false; Lifecycle.Call(c, "OnDisable"); }
                    if (c.awoken) Lifecycle.Call(c, "OnDestroy");
                    c.destroyed = true;
                    c.go.components.Remove(c);
                    components.Remove(c);
                    break;
                default: o.destroyed = true; break;
            }
        }

        static void DestroyGameObject(GameObject g)
        {
            if (g.dying) return;   // destroyed again from its own OnDisable/OnDestroy: once only
            var all = new List<GameObject>();
            Collect(g, all);
            foreach (var x in all) x.dying = true;
            foreach (var x in all)
                foreach (var c in x.components.ToArray())
                    if (c.enabledState) { c.enabledState = false; Lifecycle.Call(c, "OnDisable"); }
            foreach (var x in all)
                foreach (var c in x.components.ToArray())
                {
                    if (c.awoken) Lifecycle.Call(c, "OnDestroy");
                    c.destroyed = true;
                }
            foreach (var x in all) x.destroyed = true;
            var t = g.transformRef;
            if (t.parentRef != null) t.parentRef.children.Remove(t); else roots.Remove(g);
            objects.RemoveAll(x => x.destroyed);
            components.RemoveAll(c => c.destroyed);
        }

        static void Collect(GameObject g, List<GameObject> into)
        {
            into.Add(g);
            foreach (var child in g.transformRef.children) Collect(child.go, into);
        }
    }
}
