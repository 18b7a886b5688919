// Stand-in for the player's hands and eyes (not Unity API): reads typed commands, one a line, and plays them on the
// running scene. Each command that acts (key, click, drag, hover, call, type, slide) is followed by one frame, as a
// real input would land in a frame; wait runs frames for that much game time.
//   key <KeyCode>                 the key is down on the next frame
//   key <KeyCode> <seconds>       the key is down on the next frame and held for that much game time, then let go
//                                 (up on the frame after)
//   click <name-or-path> [right|double]  press the active Button/Toggle with that name, or send OnMouseDown/OnMouseUp
//                                 and OnPointerClick to the object (or its nearest parent that handles the click);
//                                 double clicks twice, the second click counted 2 (PointerEventData.clickCount)
//   drag <from> <to>              OnBeginDrag/OnDrag to <from> (or its nearest parent that drags), then hover <to>,
//                                 then OnEndDrag: the drop lands where the pointer is let go, and stays there
//   hover <name-or-path>          the pointer (Input.mousePosition) moves onto the object, where Camera.main shows it;
//                                 OnMouseEnter/OnPointerEnter to what lies on top there (the object, or a part of it
//                                 drawn over it with its own collider), OnMouseExit/OnPointerExit to the last hovered
//   call <Type>.<method> [args]   a public method of the live component of that type (args: int, float, bool, string,
//                                 enum names; "quoted text" for spaces)
//   type <name-or-path> <text>    set an InputField's text
//   slide <name-or-path> <value>  move a Slider to that value (0..1): its onValueChanged fires, as a drag does
//   wait <seconds>                run frames for that much game time
//   screen                        print each active, non-empty Text/TMP text/InputField text with its path (not those
//                                 under a CanvasGroup whose alpha is 0)
//   quit                          Application.Quit and stop; the end of the input does the same
// A name or path ending in #N picks the Nth active object it names, in the hierarchy's order (name#2: the second).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Commands
    {
        static GameObject hovered;
        static readonly List<GameObject> entered = new List<GameObject>();
        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();

        /// <summary>Plays every command of the input, then quits (at "quit", at the end of the input, or when the
        /// game itself calls Application.Quit).</summary>
        public static void Run(TextReader input)
        {
            bool quitting = false;
            Action onQuit = () => quitting = true;
            Application.quitting += onQuit;
            try
            {
                string line;
                while (!quitting && (line = input.ReadLine()) != null)
                    if (!Execute(line)) return;
                if (!quitting) Application.Quit();
            }
            finally { Application.quitting -= onQuit; }
        }

        /// <summary>Plays one command line; false when it was quit.</summary>
        public static bool Execute(string line)
        {
            var words = Split(line);
            if (words.Count == 0 || words[0].StartsWith("#")) return true;
            string cmd = words[0].ToLowerInvariant();
            try
            {
                switch (cmd)
                {
                    case "quit":
                    case "exit":
                        Application.Quit();
                        return false;
                    case "wait":
                        Engine.Run(words.Count > 1 ? float.Parse(words[1], CultureInfo.InvariantCulture) : 1f);
                        return true;
                    case "screen":
                        Screen();
                        return true;
                    case "key":
                        if (words.Count < 2) { Warn("key needs a KeyCode"); return true; }
                        var key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1], true);
                        if (words.Count > 2)
                        {
                            Input.HoldKey(key);
                            Engine.Run(float.Parse(words[2], CultureInfo.InvariantCulture));
                            Input.ReleaseKey(key);
                        }
                        else Input.QueueKey(key);
                        Engine.Step();
                        return true;
                    case "click":
                        if (words.Count < 2) { Warn("click needs an object"); return true; }
                        string how = words.Count > 2 ? words[2].ToLowerInvariant() : "";
                        Click(words[1], how == "right", 1);
                        if (how == "double") Click(words[1], false, 2);
                        break;
                    case "drag":
                        if (words.Count < 3) { Warn("drag needs <from> <to>"); return true; }
                        Drag(words[1], words[2]);
                        break;
                    case "hover":
                        if (words.Count < 2) { Warn("hover needs an object"); return true; }
                        Hover(words[1]);
                        break;
                    case "call":
                        if (words.Count < 2) { Warn("call needs <Type>.<method>"); return true; }
                        Call(words[1], words.Skip(2).ToList());
                        break;
                    case "type":
                        if (words.Count < 2) { Warn("type needs an object"); return true; }
                        TypeText(words[1], string.Join(" ", words.Skip(2)));
                        break;
                    case "slide":
                        if (words.Count < 3) { Warn("slide needs <name-or-path> <value>"); return true; }
                        Slide(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
                        break;
                    default:
                        Warn("unknown command: " + words[0]);
                        return true;
                }
            }
            catch (TargetInvocationException e) { Lifecycle.LogException(e.InnerException ?? e); }
            catch (Exception e) { Lifecycle.LogException(e); }
            Engine.Step();
            return true;
        }

        // ---- screen ----
        static void Screen()
        {
            foreach (var root in Engine.roots.ToArray()) Print(root.transformRef);
        }

        static void Print(Transform t)
        {
            if (t.destroyed || !t.go.activeInHierarchy) return;
            // a CanvasGroup faded out to nothing hides all it holds
            if (t.go.components.Any(c => c is CanvasGroup g && g.enabledValue && !g.destroyed && g.alpha <= 0f)) return;
            foreach (var c in t.go.components)
            {
                if (c.destroyed || !(c is Behaviour b) || !b.enabledValue) continue;
                string s = c is UI.Text text ? text.text : c is TMPro.TMP_Text tmp ? tmp.text : c is UI.InputField field ? field.text : null;
                if (string.IsNullOrWhiteSpace(s)) continue;
                Console.Out.WriteLine(PathOf(t) + ": " + s.Replace("\r", "").Replace("\n", " / "));
            }
            foreach (var child in t.children.ToArray()) Print(child);
        }

        static string PathOf(Transform t)
        {
            var sb = new StringBuilder(t.go.name);
            for (var p = t.parentRef; p != null; p = p.parentRef) sb.Insert(0, p.go.name + "/");
            return sb.ToString();
        }

        // ---- finding objects ----
        /// <summary>The active object whose path ends with that name or path; one that handles clicks first. A path
        /// ending in #N names the Nth of them in the hierarchy's order.</summary>
        static GameObject FindObject(string path, bool preferClickable)
        {
            int hash = path.LastIndexOf('#'), nth = 0;
            if (hash > 0 && int.TryParse(path.Substring(hash + 1), out nth) && nth > 0) path = path.Substring(0, hash);
            string[] parts = path.Trim('/').Split('/');
            var found = new List<GameObject>();
            foreach (var g in Engine.roots.ToArray().SelectMany(r => InOrder(r.transformRef)))
            {
                if (g.name != parts[parts.Length - 1]) continue;
                Transform t = g.transformRef;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.parentRef;
                    ok = t != null && t.go.name == parts[i];
                }
                if (ok) found.Add(g);
            }
            if (found.Count < Math.Max(nth, 1)) { Warn("no active object named " + path + (nth > 0 ? " #" + nth : "")); return null; }
            if (nth > 0) return found[nth - 1];
            if (preferClickable)
                foreach (var g in found)
                    if (g.components.Any(c => c is IPointerClickHandler && c is Behaviour b && b.isActiveAndEnabled)) return g;
            return found[0];
        }

        static IEnumerable<GameObject> InOrder(Transform t)
        {
            if (t.destroyed || !t.go.activeInHierarchy) yield break;
            yield return t.go;
            foreach (var child in t.children.ToArray())
                foreach (var g in InOrder(child)) yield return g;
        }

        /// <summary>As the EventSystem does: the event goes to the nearest object up the hierarchy that handles it;
        /// that object, or null.</summary>
        static GameObject Bubble<T>(GameObject target, PointerEventData data, ExecuteEvents.EventFunction<T> functor) where T : IEventSystemHandler
        {
            for (Transform t = target == null || target.destroyed ? null : target.transformRef; t != null; t = t.parentRef)
                if (ExecuteEvents.Execute(t.go, data, functor)) return t.go;
            return null;
        }

        static PointerEventData Pointer(int clickCount = 0) =>
            new PointerEventData(EventSystem.current) { clickCount = clickCount, position = new Vector2(Input.mousePosition.x, Input.mousePosition.y) };

        // ---- click / hover ----
        static void Click(string path, bool right, int clickCount)
        {
            var target = FindObject(path, true);
            if (target == null) return;
            int button = right ? 1 : 0;
            Input.QueueMouseButton(button);
            if (!right)
            {
                target.SendMessage("OnMouseDown");
                if (!target.destroyed) target.SendMessage("OnMouseUp");
                if (!target.destroyed) target.SendMessage("OnMouseUpAsButton");
            }
            var data = Pointer(clickCount);
            data.button = right ? PointerEventData.InputButton.Right : PointerEventData.InputButton.Left;
            Bubble(target, data, ExecuteEvents.pointerClickHandler);
        }

        static void Hover(string path)
        {
            var named = FindObject(path, false);
            if (named == null) return;
            // the pointer moves onto the object, where the scene's camera shows it (Input.mousePosition, screen pixels)
            Vector3 point = named.transformRef.position;
            Vector3 at = Camera.main != null ? Camera.main.WorldToScreenPoint(point) : point;
            Input.mousePosition = new Vector3(at.x, at.y, 0f);
            // what lies on top there takes the pointer: a part drawn over the object (later in its hierarchy) whose own
            // collider holds the point and that answers the pointer, as a socket's gem over its socket
            var target = named;
            foreach (var g in InOrder(named.transformRef).Skip(1))
                if (g.components.Any(c => c is Collider2D col && col.enabledValue && !col.destroyed && col.OverlapPoint(point))
                    && g.components.Any(c => c is Behaviour b && b.enabledValue && !b.destroyed && (c is IPointerEnterHandler
                        || c.GetType().GetMethod("OnMouseEnter", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null)))
                    target = g;
            var data = Pointer();
            if (hovered != null && hovered != target)
            {
                hovered.SendMessage("OnMouseExit");
                foreach (var g in entered) if (g != null) ExecuteEvents.Execute(g, data, ExecuteEvents.pointerExitHandler);
            }
            hovered = target;
            target.SendMessage("OnMouseEnter");
            // the pointer enters the part and each object it lies in up to the one named, as the EventSystem sends it
            entered.Clear();
            for (Transform t = target.transformRef; t != null && !t.destroyed; t = t.go == named ? null : t.parentRef)
            {
                entered.Add(t.go);
                ExecuteEvents.Execute(t.go, data, ExecuteEvents.pointerEnterHandler);
            }
        }

        // ---- drag ----
        static void Drag(string fromPath, string toPath)
        {
            var data = Pointer();
            var dragged = Bubble(FindObject(fromPath, false), data, ExecuteEvents.beginDragHandler);
            if (dragged == null) { Warn(fromPath + " can't be dragged"); return; }
            ExecuteEvents.Execute(dragged, data, ExecuteEvents.dragHandler);
            Hover(toPath);   // the pointer, dragging, moves over <to>: the drop is wherever it is let go
            ExecuteEvents.Execute(dragged, data, ExecuteEvents.endDragHandler);
        }

        // ---- type ----
        static void TypeText(string path, string text)
        {
            var target = FindObject(path, false);
            if (target == null) return;
            if (target.FindComponent(typeof(UI.InputField)) is UI.InputField field) field.text = text;
            else Warn(path + " has no InputField");
        }

        // ---- slide ----
        static void Slide(string path, float value)
        {
            var target = FindObject(path, false);
            if (target == null) return;
            if (target.FindComponent(typeof(UI.Slider)) is UI.Slider slider) slider.value = value;
            else Warn(path + " has no Slider");
        }

        // ---- call ----
        static void Call(string target, List<string> args)
        {
            int dot = target.LastIndexOf('.');
            if (dot <= 0) { Warn("call needs <Type>.<method>"); return; }
            string typeName = target.Substring(0, dot), methodName = target.Substring(dot + 1);
            Type type = FindType(typeName);
            if (type == null) { Warn("no component type " + typeName); return; }

            MethodInfo method = null;
            object[] values = null;
            foreach (var m in type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
            {
                if (m.Name != methodName || m.IsGenericMethodDefinition) continue;
                var ps = m.GetParameters();
                if (ps.Length < args.Count || ps.Skip(args.Count).Any(p => !p.IsOptional)) continue;
                var vals = new object[ps.Length];
                bool ok = true;
                for (int i = 0; i < ps.Length && ok; i++)
                    if (i < args.Count) ok = TryConvert(args[i], ps[i].ParameterType, out vals[i]);
                    else vals[i] = ps[i].DefaultValue;
                if (ok) { method = m; values = vals; break; }
            }
            if (method == null) { Warn("no public " + typeName + "." + methodName + " taking " + args.Count + " argument(s) of those kinds"); return; }

            Component instance = null;
            if (!method.IsStatic)
            {
                var live = Engine.FindAll(type, true).Cast<Component>().ToList();
                instance = live.FirstOrDefault(c => c is Behaviour b ? b.isActiveAndEnabled : c.go.activeInHierarchy)
                           ?? live.FirstOrDefault(c => c.go.activeInHierarchy) ?? live.FirstOrDefault();
                if (instance == null) { Warn("no live " + typeName); return; }
            }
            object result = method.Invoke(instance, values);
            if (result is IEnumerator routine)
            {
                var runner = instance as MonoBehaviour ?? Engine.FindAll(typeof(MonoBehaviour), false).Cast<MonoBehaviour>().FirstOrDefault();
                if (runner != null) runner.StartCoroutine(routine);
            }
            else if (method.ReturnType != typeof(void))
                Console.Out.WriteLine("=> " + (result == null ? "null" : result.ToString()));
        }

        static Type FindType(string name)
        {
            if (typeCache.TryGetValue(name, out var cached)) return cached;
            Type found = null;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = asm.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var t in types)
                    if (typeof(Component).IsAssignableFrom(t) && (t.FullName == name || t.Name == name || t.FullName?.Replace('+', '.') == name))
                    {
                        found = t;
                        if (!Lifecycle.IsStub(t)) break;   // the project's own class wins over a stand-in of the same name
                    }
                if (found != null && !Lifecycle.IsStub(found)) break;
            }
            if (found != null) typeCache[name] = found;
            return found;
        }

        static bool TryConvert(string s, Type type, out object value)
        {
            value = null;
            var inv = CultureInfo.InvariantCulture;
            Type t = Nullable.GetUnderlyingType(type) ?? type;
            if (t == typeof(string) || t == typeof(object)) { value = s; return true; }
            if (t.IsEnum)
            {
                if (Enum.TryParse(t, s, true, out var e) && (Enum.IsDefined(t, e) || int.TryParse(s, out _))) { value = e; return true; }
                return false;
            }
            if (t == typeof(bool)) { if (bool.TryParse(s, out var b)) { value = b; return true; } return s == "1" ? (value = true) != null : s == "0" && (value = false) != null; }
            if (t == typeof(int)) { if (int.TryParse(s, NumberStyles.Integer, inv, out var i)) { value = i; return true; } return false; }
            if (t == typeof(long)) { if (long.TryParse(s, NumberStyles.Integer, inv, out var l)) { value = l; return true; } return false; }
            if (t == typeof(float)) { if (float.TryParse(s, NumberStyles.Float, inv, out var f)) { value = f; return true; } return false; }
            if (t == typeof(double)) { if (double.TryParse(s, NumberStyles.Float, inv, out var d)) { value = d; return true; } return false; }
            if (typeof(Object).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract)
            {
                // an object argument by name: a live GameObject, or the component of that type on it
                var g = s.Equals("null", StringComparison.OrdinalIgnoreCase) ? null : FindObject(s, false);
                if (g == null) return s.Equals("null", StringComparison.OrdinalIgnoreCase);
                value = t == typeof(GameObject) ? g : (object)g.FindComponent(t);
                return value != null;
            }
            return false;
        }

        // ---- words ----
        static List<string> Split(string line)
        {
            var words = new List<string>();
            if (line == null) return words;
            var sb = new StringBuilder();
            bool quoted = false, any = false;
            foreach (char ch in line.Trim())
            {
                if (ch == '"') { quoted = !quoted; any = true; continue; }
                if (char.IsWhiteSpace(ch) && !quoted)
                {
                    if (any) { words.Add(sb.ToString()); sb.Clear(); any = false; }
                    continue;
                }
                sb.Append(ch);
                any = true;
            }
            if (any) words.Add(sb.ToString());
            return words;
        }

        static void Warn(string message) => Console.Error.WriteLine("command: " + message);
    }
}
