// The host doing the engine's part: loads the scenes (built in code, as scene/prefab assets are not here) and plays typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Drives the game without a window. Main feeds one command per line to Execute, which steps
/// PlayerLoop frames and sends pointer events or reflected method calls. Screen prints the visible
/// texts and world objects after most commands.
/// </summary>
public static class Program
{
    /// <summary>
    /// Every number parsed or printed uses the invariant culture, so "0.5" reads and writes with a
    /// dot whatever the machine's locale.
    /// </summary>
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static void Main(string[] args)
    {
        Start();
        var output = Console.Out;
        output.WriteLine(Screen());
        using (TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In)
        {
            string line;
            while ((line = input.ReadLine()) != null && line.Trim() != "quit") Execute(line, output);
        }
        output.Flush();
    }

    // Registers the two scenes and loads the menu: one frame builds it, the next runs its Start()s.
    public static void Start()
    {
        Arsenal.Matrix();
        SceneManager.Register(0, "MainUI", MenuScene.Build);
        SceneManager.Register(1, "MainGame", GameScene.Build);
        SceneManager.LoadScene(0);
        Frame();
        Frame();
    }

    public static void Execute(string commandLine, TextWriter output)
    {
        string line = commandLine.Trim();
        // Blank lines and lines starting with # are skipped without an echo, so a command file can
        // carry comments.
        if (line.Length == 0 || line.StartsWith("#")) return;
        output.WriteLine("> " + line);
        // A null separator splits on any whitespace and empty entries are dropped, so "tap  1   2"
        // gives three words. A missing argument, such as "wait" alone, throws
        // IndexOutOfRangeException, which the catch below reports.
        string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // What the scripts and stand-ins print (URLs, store answers, logs) goes to the same output.
        TextWriter console = Console.Out;
        // The original writer is restored in finally, so a failing command never leaves Console
        // writing to this output.
        Console.SetOut(output);
        try
        {
            switch (w[0])
            {
                case "show": output.WriteLine(Screen()); break;
                case "quit": break;
                case "wait": Frames(F(w[1])); output.WriteLine(Screen()); break;
                case "click": Click(w, output); break;
                case "drag": Drag(w); output.WriteLine(Screen()); break;
                case "tap": Tap(new Vector3(F(w[1]), F(w[2]))); output.WriteLine(Screen()); break;
                default: output.WriteLine("error: unknown command " + w[0] + " (wait S, click Type[#N].Method args, drag X Y, tap X Y, show, quit)"); break;
            }
        }
        catch (Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            // Methods called through reflection throw wrapped in TargetInvocationException. The
            // loop above unwraps them, so this line names the exception the game code threw, with
            // newlines flattened to keep it on one line.
            output.WriteLine("error: " + e.GetType().Name + ": " + e.Message.Replace('\n', ' ') + At(e));
        }
        finally { Console.SetOut(console); }
    }

    static string At(Exception e)
    {
        // Takes the first non-empty, trimmed line of the stack trace, which is the frame that
        // threw; the result is an empty string when there is no trace.
        string frame = (e.StackTrace ?? "").Split('\n').Select(s => s.Trim()).FirstOrDefault(s => s.Length > 0);
        return frame == null ? "" : " (" + frame + ")";
    }

    static float F(string s) { return float.Parse(s, Inv); }

    static void Frames(float seconds)
    {
        // Always runs at least one frame, even for wait 0; otherwise it runs the nearest whole
        // number of steps, e.g. with a step of 0.25 s, wait 1 runs 4 frames.
        int n = Mathf.Max(1, Mathf.RoundToInt(seconds / PlayerLoop.FrameStep));
        for (int i = 0; i < n; i++) PlayerLoop.Step(PlayerLoop.FrameStep);
    }

    static void Frame() { PlayerLoop.Step(PlayerLoop.FrameStep); }

    // ---- click Type[#N].Method [args]
    static void Click(string[] w, TextWriter output)
    {
        // The last dot splits type from method: "Slot#2.Select" gives "Slot#2" and "Select", and
        // the # part below then gives index 2 and type name "Slot". Without a #, the index is 0.
        int dot = w[1].LastIndexOf('.');
        if (dot < 0) { output.WriteLine("error: use click Type.Method or Type#N.Method"); return; }
        string typeName = w[1].Substring(0, dot), method = w[1].Substring(dot + 1);
        int index = 0, hash = typeName.IndexOf('#');
        if (hash >= 0) { index = int.Parse(typeName.Substring(hash + 1)); typeName = typeName.Substring(0, hash); }
        // Only Component subclasses in the host's own assembly are searched, by simple name, and
        // the first match wins.
        Type type = typeof(Program).Assembly.GetTypes().FirstOrDefault(t => t.Name == typeName && typeof(Component).IsAssignableFrom(t));
        // Not a component type: an active object of that name (what a button wired to GameObject.SetActive does).
        List<object> found = type != null ? Active(type).Cast<object>().ToList()
            : Object.FindObjectsOfType<Transform>().Where(t => t.name == typeName).Select(t => (object)t.gameObject).ToList();
        // When no such type exists, the call goes to a GameObject found by its name, e.g. click
        // Panel.SetActive false.
        if (type == null && found.Count > 0) type = typeof(GameObject);
        if (type == null) { output.WriteLine("error: no component type or active object " + typeName); return; }
        // The index counts from 0 among the matches, so #N needs at least N+1 of them.
        if (index >= found.Count) { output.WriteLine("error: " + found.Count + " active " + typeName + ", no #" + index); return; }
        string[] args = w.Skip(2).ToArray();
        // Picks the first public instance method, inherited ones included, with that name and
        // argument count; overloads with the same count are not told apart by parameter types.
        MethodInfo m = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
        if (m == null) { output.WriteLine("error: " + typeName + " has no public " + method + " with " + args.Length + " argument(s)"); return; }
        var ps = m.GetParameters();
        object[] values = new object[args.Length];
        for (int i = 0; i < args.Length; i++) values[i] = Parse(args[i], ps[i].ParameterType);
        object result = m.Invoke(found[index], values);
        // One frame after the call lets its effects, such as Update or the Start of new objects,
        // run before the next command. No screen is printed here, only a return value.
        Frame();
        if (m.ReturnType != typeof(void)) output.WriteLine("= " + (result ?? "null"));
    }

    static object Parse(string s, Type t)
    {
        // Surrounding quotes are trimmed, but arguments were already split on whitespace, so a
        // string cannot contain a space.
        if (t == typeof(string)) return s.Trim('"');
        // Enum names match regardless of case.
        if (t.IsEnum) return Enum.Parse(t, s, true);
        if (t == typeof(bool)) return bool.Parse(s);
        // A world point "X,Y" and a turn "DEG" (about z), for the game's spawn methods.
        if (t == typeof(Vector3)) { var xy = s.Split(','); return new Vector3(F(xy[0]), F(xy[1]), 0f); }
        if (t == typeof(Quaternion)) return Quaternion.Euler(0f, 0f, F(s));
        // Everything else, such as int or float, goes through Convert.ChangeType with the
        // invariant culture; a type it cannot convert to throws, and Execute reports that.
        return Convert.ChangeType(s, t, Inv);
    }

    // Components of a type on active objects, in creation order.
    static List<Component> Active(Type type)
    {
        // Objects inactive in the hierarchy and disabled Behaviours are dropped, so Type#N counts
        // only live, enabled components.
        return Object.FindObjectsOfType(type).Cast<Component>()
            .Where(c => c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled)).ToList();
    }

    // ---- pointer
    static PointerEventData ped;

    // The touch area: the active ScrollTouch (unless the pointer is meant for what lies under it), else the
    // handlers on the collider under the pointer.
    static GameObject TouchArea(Vector3 world, bool screenTouch = true)
    {
        // An active touch block lies over the whole screen and takes the pointer, as its image does in Unity.
        if (Object.FindObjectsOfType<Image>().Any(i => i.name == "TouchBlock")) return null;
        // The ScrollTouch is looked up anywhere, not at the point, so when screenTouch is true it
        // takes every press; the four-number drag passes false to reach whatever is under the
        // pointer.
        var touch = screenTouch ? Object.FindObjectOfType<ScrollTouch>() : null;
        if (touch != null) return touch.gameObject;
        // A zero-direction ray across all layers (~0) returns the collider that contains the
        // point, if any.
        var hit = Physics2D.Raycast(world, Vector2.zero, Mathf.Infinity, ~0);
        return hit.collider != null ? hit.collider.gameObject : null;
    }

    static void Send<T>(GameObject area, Action<T> call) where T : class
    {
        if (area == null) return;
        // Handlers on the area and on all its parents receive the event, so a handler on a parent
        // of the hit collider still hears it; a null area sends nothing.
        foreach (var h in area.GetComponentsInParent<T>()) call(h);
    }

    static Vector3 ToScreen(Vector3 world) { return Camera.main.WorldToScreenPoint(world); }

    static Transform DragTarget(GameObject area)
    {
        var touch = area != null ? area.GetComponent<ScrollTouch>() : null;
        if (touch == null) return null;
        // Walks the ScrollTouch class and its base classes up to MonoBehaviour, reading each
        // class's own fields once (DeclaredOnly). It takes the first field whose name contains
        // "target" in any case and that holds a live GameObject or Component.
        for (var t = touch.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!f.Name.ToLower().Contains("target")) continue;
                object v = f.GetValue(touch);
                // The bare g and c tests use Unity's object truth test, so a destroyed target is
                // skipped.
                if (v is GameObject g && g) return g.transform;
                if (v is Component c && c) return c.transform;
            }
        return null;
    }

    // drag X Y: the touch area's target (the planet) goes to world (X, Y).
    // drag X1 Y1 X2 Y2 (for dragging a thing itself): the pointer goes from one world point to the other.
    static void Drag(string[] w)
    {
        Vector3 goal = w.Length >= 5 ? new Vector3(F(w[3]), F(w[4])) : new Vector3(F(w[1]), F(w[2]));
        Vector3 from = w.Length >= 5 ? new Vector3(F(w[1]), F(w[2])) : Vector3.zero;
        // Only the two-point form ignores a ScrollTouch and looks at what lies under the start
        // point.
        GameObject area = TouchArea(from, w.Length < 5);
        Transform target = w.Length >= 5 ? null : DragTarget(area);
        // Without a target, the press starts at the goal itself, so the pointer has no distance to
        // travel.
        if (w.Length < 5 && target == null) from = goal;
        // With a target, the press starts where the target is now, so the drag moves it from its
        // own position.
        if (target != null) from = target.position;
        Vector2 screen = ToScreen(from);
        ped = new PointerEventData(EventSystem.current) { position = screen, pressPosition = screen, pointerId = 0, button = PointerEventData.InputButton.Left };
        // Input's mouse state follows the events: pressed here, released in Release.
        Input.SetMouse(screen, true);
        Send<IPointerDownHandler>(area, h => h.OnPointerDown(ped));
        Frame();
        // Set before BeginDrag so that Release later sends EndDrag.
        ped.dragging = true;
        Send<IBeginDragHandler>(area, h => h.OnBeginDrag(ped));
        const int steps = 10;
        // Ten steps are meant to reach the goal, followed by up to five more to correct whatever
        // the handlers did not follow.
        for (int i = 0; i < steps + 5; i++)
        {
            // now is the target's current position when there is a target, since the handlers may
            // move it less than the pointer; otherwise it is the pointer's own world point,
            // flattened to z=0 like goal.
            Vector3 now = target != null ? target.position : (Vector3)(Vector2)Camera.main.ScreenToWorldPoint(screen);
            int left = Mathf.Max(1, steps - i);
            // Each step covers 1/left of the screen distance still to go, with left = 10, 9, … 1
            // and then 1. For a target 100 px from the goal that follows exactly, every step is 10
            // px and the tenth step arrives.
            Vector2 delta = ((Vector2)ToScreen(goal) - (Vector2)ToScreen(now)) / left;
            // After the ten steps, the loop stops once less than half a pixel remains (0.25 is 0.5
            // squared).
            if (i >= steps && delta.sqrMagnitude < 0.25f) break;
            screen += delta;
            ped.delta = delta;
            ped.position = screen;
            Input.SetMouse(screen, true);
            Send<IDragHandler>(area, h => h.OnDrag(ped));
            Frame();
        }
        Release(area, screen, false);
        for (int i = 0; i < 3; i++) Frame();
    }

    static void Release(GameObject area, Vector2 screen, bool click)
    {
        ped.delta = Vector2.zero;
        ped.position = screen;
        Input.SetMouse(screen, false);
        Send<IPointerUpHandler>(area, h => h.OnPointerUp(ped));
        // Only a tap sends a click. EndDrag goes only to a drag begun in Drag, and dragging is
        // cleared afterwards because ped is shared.
        if (click) Send<IPointerClickHandler>(area, h => h.OnPointerClick(ped));
        if (ped.dragging) Send<IEndDragHandler>(area, h => h.OnEndDrag(ped));
        ped.dragging = false;
        Frame();
    }

    static void Tap(Vector3 world)
    {
        Vector2 screen = ToScreen(world);
        GameObject area = TouchArea(world);
        // A fresh event for each press, so dragging and delta from an earlier drag do not carry
        // over.
        ped = new PointerEventData(EventSystem.current) { position = screen, pressPosition = screen, pointerId = 0, button = PointerEventData.InputButton.Left };
        Input.SetMouse(screen, true);
        Send<IPointerDownHandler>(area, h => h.OnPointerDown(ped));
        Frame();
        Release(area, screen, true);
    }

    // ---- the screen as text
    public static string Screen()
    {
        var sb = new System.Text.StringBuilder();
        // Produces a header like "== scene MainUI t=1.50 gems=20"; gems appears only once
        // PlayerInfo exists.
        sb.AppendFormat(Inv, "== scene {0} t={1:0.00}", SceneManager.GetActiveScene().name, Time.time);
        if (PlayerInfo.Instance != null) sb.Append(" gems=" + PlayerInfo.Instance.myData.gem);
        sb.Append('\n');
        // Texts inside an instantiated copy (a slot, a message) share one line per copy: Type#N = part "text", ...
        var texts = new List<string>();
        var copies = new Dictionary<GameObject, int>();
        var perName = new Dictionary<string, int>();
        foreach (var t in Object.FindObjectsOfType<Text>())
        {
            if (!t.gameObject.activeInHierarchy || !t.enabled || string.IsNullOrEmpty(t.text)) continue;
            // Newlines are shown as \n so every text stays on one line.
            string shown = "\"" + t.text.Replace("\n", "\\n") + "\"";
            GameObject copy = null;
            // The loop runs all the way to the root, so copy ends as the outermost (Clone)
            // ancestor, and a clone nested inside another clone joins the outer copy's line.
            for (Transform p = t.transform; p != null; p = p.parent) if (p.name.Contains("(Clone)")) copy = p.gameObject;
            if (copy == null) { texts.Add("Text: " + t.gameObject.name + " = " + shown); continue; }
            // The clone's own text is shown bare; a child's text gets the child's name in front.
            string part = copy == t.gameObject ? shown : t.gameObject.name + " " + shown;
            if (copies.TryGetValue(copy, out int row)) { texts[row] += ", " + part; continue; }
            string name = copy.name.Replace("(Clone)", "");
            // Copies are numbered from 0 per name in the order found, e.g. the first Slot(Clone)
            // is Slot#0 and the second is Slot#1.
            perName[name] = perName.TryGetValue(name, out int n) ? n + 1 : 0;
            copies[copy] = texts.Count;
            texts.Add("Text: " + name + "#" + perName[name] + " = " + part);
        }
        Lines(sb, texts, 40, "texts");
        var world = new Dictionary<string, (int n, Vector3 p)>();
        foreach (var tr in Object.FindObjectsOfType<Transform>())
        {
            GameObject go = tr.gameObject;
            if (!go.activeInHierarchy || IsUi(go) || !Shown(go)) continue;
            string name = go.name.Replace("(Clone)", "");
            // One line per name, with the object count and the position of the first one met, e.g.
            // three Enemy(Clone) objects give Enemy x3 at the first enemy's position.
            world[name] = world.TryGetValue(name, out var e) ? (e.n + 1, e.p) : (1, tr.position);
        }
        // The ordinal sort keeps the object list in a fixed order, whatever order the objects were
        // found in.
        var rows = world.OrderBy(k => k.Key, StringComparer.Ordinal)
            .Select(k => string.Format(Inv, "{0} x{1} @ ({2:0.00}, {3:0.00})", k.Key, k.Value.n, k.Value.p.x, k.Value.p.y)).ToList();
        Lines(sb, rows, 25, "objects");
        return sb.ToString().TrimEnd('\n');
    }

    // Something in the world that can be seen or touched; a mere visual part of a bigger object (only renderers) is left out.
    static bool Shown(GameObject go)
    {
        var comps = go.GetComponents<Component>();
        if (!comps.Any(c => c is Renderer || c is Collider2D || c is Rigidbody2D || c is Camera || c is ParticleSystem)) return false;
        Transform parent = go.transform.parent;
        // Kept if it is a root, has components other than its Transform and Renderers, or its
        // parent holds only a Transform. So a sprite under an empty group is listed, while a
        // sprite under a real object is left to that object.
        return parent == null || !comps.All(c => c is Transform || c is Renderer) || parent.GetComponents<Component>().Length == 1;
    }

    static void Lines(System.Text.StringBuilder sb, List<string> lines, int max, string what)
    {
        // Over the limit, max-1 lines are printed and the last line counts the rest: 45 texts with
        // max 40 give 39 lines plus "... and 6 more texts", 40 lines in all.
        foreach (var l in lines.Take(lines.Count > max ? max - 1 : max)) sb.Append(l).Append('\n');
        if (lines.Count > max) sb.AppendFormat("... and {0} more {1}\n", lines.Count - max + 1, what);
    }

    // UI: an object with a Text, Image, CanvasGroup or RectTransform, or anything under one.
    static bool IsUi(GameObject go)
    {
        // Any ancestor that is a RectTransform or has a Text, Image or CanvasGroup makes the
        // object UI, so objects under a canvas are not listed among the world objects.
        for (Transform t = go.transform; t != null; t = t.parent)
            if (t is RectTransform || t.GetComponent<Text>() || t.GetComponent<Image>() || t.GetComponent<CanvasGroup>()) return true;
        return false;
    }
}
