using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Plays a player's input lines against the running scene and tells what changed on screen and in the speakers.
/// Lines: "press Component.Method [arg]" (a UI button wired to that public method), "down Object" / "up Object"
/// (pointer on a UI object), "key Escape", "axis Mouse X 1", "mouse 0 down|up", "wait 2", "pref Aim 1.0" (a setting
/// saved on the device earlier), "show" (UI, texts and cameras again).
/// </summary>
public class Player
{
    readonly Dictionary<string, string> texts = new Dictionary<string, string>();
    readonly HashSet<string> panels = new HashSet<string>();
    readonly Dictionary<string, Vector3> views = new Dictionary<string, Vector3>();
    string scene = "";
    int records;
    World world;

    /// <summary>Objects outside the canvases: every one's path, the live ones, renderers' flags, animators' bools.</summary>
    class World
    {
        public readonly Dictionary<GameObject, string> All = new Dictionary<GameObject, string>();
        public readonly HashSet<GameObject> Live = new HashSet<GameObject>();
        public readonly Dictionary<Renderer, bool> Renderers = new Dictionary<Renderer, bool>();
        public readonly Dictionary<(Animator animator, string name), bool> Bools = new Dictionary<(Animator, string), bool>();

        public World()
        {
            foreach (var g in Engine.Objects.Where(g => !IsUi(g)))
            {
                All[g] = Path(g);
                if (!g.activeInHierarchy) continue;
                Live.Add(g);
                foreach (var r in g.GetComponents<Renderer>()) Renderers[r] = r.enabled;
                foreach (var a in g.GetComponents<Animator>())
                    foreach (var b in a.Bools) Bools[(a, b.Key)] = b.Value;
            }
        }
    }

    // The world as a newly loaded scene holds it, before its first frame, is what later changes are told against.
    static Player current;
    static Player() => UnityEngine.SceneManagement.SceneManager.sceneLoaded += (s, mode) => { if (current != null) current.world = new World(); };
    public Player() => current = this;

    /// <summary>Runs one input line and returns what the player sees and hears change.</summary>
    public List<string> Do(string line)
    {
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return new List<string>();
        var before = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        switch (words[0])
        {
            case "press": Press(words[1], words.Length > 2 ? words[2] : null); Engine.Step(); break;
            case "down": Pointer(words[1], true); Engine.Step(); break;
            case "up": Pointer(words[1], false); Engine.Step(); break;
            case "key": Input.PressKey(Enum.Parse<KeyCode>(words[1])); Engine.Step(); Engine.Step(); break;
            case "axis": Input.SetAxis(string.Join(" ", words[1..^1]), Num(words[^1])); Engine.Step(); break;
            case "mouse": Input.SetMouseButton(int.Parse(words[1]), words[2] == "down"); Engine.Step(); break;
            case "wait": Engine.Run(Num(words[1])); break;
            case "pref": Pref(words[1], words[2]); break;
            case "show": texts.Clear(); panels.Clear(); views.Clear(); scene = ""; break;
            default: throw new ArgumentException("unknown input: " + line);
        }
        // A newly loaded scene gets its first frame (its Starts) before the player looks.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != before) Engine.Step();
        return Changes();
    }

    static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>A setting already saved on the device from an earlier session (such as the "Aim" sensitivity).</summary>
    static void Pref(string key, string value)
    {
        if (int.TryParse(value, out var i)) PlayerPrefs.SetInt(key, i);
        else if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var f)) PlayerPrefs.SetFloat(key, f);
        else PlayerPrefs.SetString(key, value);
    }

    /// <summary>
    /// Presses the on-screen button wired to that public method; where the scene wires no button to it, calls the
    /// method on the first live component of that type, as such a button would.
    /// </summary>
    public static void Press(string target, string arg = null)
    {
        var parts = target.Split('.');
        var wired = Engine.Objects.Select(g => g.GetComponent<Button>()).Where(b => b != null && Wired(b.onClick, parts[0], parts[1])).ToList();
        if (wired.Count > 0)
        {
            var button = wired.FirstOrDefault(b => b.gameObject.activeInHierarchy && b.interactable)
                ?? throw new ArgumentException("the " + target + " button is not on screen");
            button.onClick.Invoke();
            return;
        }
        var component = Live().SelectMany(g => g.GetComponents<MonoBehaviour>())
            .FirstOrDefault(c => c.GetType().Name == parts[0] && c.enabled)
            ?? throw new ArgumentException("no active " + parts[0] + " in the scene");
        var method = component.GetType().GetMethod(parts[1], BindingFlags.Public | BindingFlags.Instance)
            ?? throw new ArgumentException(parts[0] + " has no public " + parts[1]);
        var args = method.GetParameters().Select(p => Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        // A thrown exception is printed as an error line, as a wired button's click prints it.
        try { method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null); }
        catch (Exception e) { Engine.Error(e); }
    }

    static bool Wired(UnityEngine.Events.UnityEvent click, string component, string method) =>
        Enumerable.Range(0, click.GetPersistentEventCount()).Any(i =>
            click.GetPersistentTarget(i)?.GetType().Name == component && click.GetPersistentMethodName(i) == method);

    /// <summary>Pointer down or up on the active object of that name.</summary>
    public static void Pointer(string name, bool down)
    {
        var target = Live().FirstOrDefault(g => g.name == name) ?? throw new ArgumentException("no active " + name);
        foreach (var c in target.GetComponents<MonoBehaviour>())
        {
            if (down && c is IPointerDownHandler d) d.OnPointerDown(new PointerEventData(null));
            if (!down && c is IPointerUpHandler u) u.OnPointerUp(new PointerEventData(null));
        }
    }

    static IEnumerable<GameObject> Live() => Engine.Objects.Where(g => g != null && g.activeInHierarchy);

    static bool IsUi(GameObject g) => g.transform.root.GetComponent<Canvas>() != null;

    static string Path(GameObject g) => g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name;

    /// <summary>Tells a change of the outermost of the objects that changed together.</summary>
    static void Outermost(List<string> output, string change, IEnumerable<string> paths)
    {
        var all = paths.ToList();
        // Objects of one path (copies of one prefab) are told once, with their number.
        output.AddRange(all.Where(p => !all.Any(o => p.StartsWith(o + "/"))).GroupBy(p => p)
            .Select(g => change + " " + g.Key + (g.Count() > 1 ? " x" + g.Count() : "")));
    }

    /// <summary>
    /// The scene loaded, panels shown and hidden, visible texts, where the cameras look from, and what was recorded since
    /// the last call.
    /// </summary>
    public List<string> Changes()
    {
        var output = new List<string>();
        var active = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        if (active != scene)
        {
            scene = active;
            texts.Clear();
            panels.Clear();
            views.Clear();
            output.Add("scene " + scene);
        }
        // UI objects that came or went (a Text tells its own); of a group that changed together, the outermost one.
        var shown = new HashSet<string>(Live().Where(g => IsUi(g) && g.GetComponent<Text>() == null).Select(Path));
        Outermost(output, "shown", shown.Where(p => !panels.Contains(p)));
        Outermost(output, "hidden", panels.Where(p => !shown.Contains(p)));
        panels.Clear();
        panels.UnionWith(shown);
        // World objects switched on or off, made or destroyed (the outermost of a group), renderers switched, and
        // animator bools that changed.
        var before = world;
        world = new World();
        if (before != null)
        {
            var after = world;
            Outermost(output, "made", after.Live.Where(g => !before.All.ContainsKey(g)).Select(g => after.All[g]));
            Outermost(output, "switched on", after.Live.Where(g => before.All.ContainsKey(g) && !before.Live.Contains(g)).Select(g => after.All[g]));
            Outermost(output, "switched off", before.Live.Where(g => after.All.ContainsKey(g) && !after.Live.Contains(g)).Select(g => after.All[g]));
            Outermost(output, "destroyed", before.Live.Where(g => !after.All.ContainsKey(g)).Select(g => before.All[g]));
            foreach (var (r, on) in after.Renderers.Where(r => before.Renderers.TryGetValue(r.Key, out var was) && was != r.Value))
                output.Add("renderer " + (on ? "on " : "off ") + after.All[r.gameObject]);
            foreach (var ((a, name), value) in after.Bools.Where(b => before.All.ContainsKey(b.Key.animator.gameObject) && before.Bools.GetValueOrDefault(b.Key) != b.Value))
                output.Add("animator " + after.All[a.gameObject] + ": " + name + " " + value.ToString().ToLowerInvariant());
        }
        var now = new Dictionary<string, string>();
        foreach (var g in Live().Where(IsUi))
        {
            var t = g.GetComponent<Text>();
            if (t != null && t.enabled && !string.IsNullOrEmpty(t.text)) now[Path(g)] = t.text;
        }
        foreach (var kv in now.Where(kv => !texts.TryGetValue(kv.Key, out var old) || old != kv.Value))
            output.Add("text " + kv.Key + ": " + kv.Value);
        texts.Clear();
        foreach (var kv in now) texts[kv.Key] = kv.Value;
        // Where each live camera looks from, when it has moved by more than half a unit.
        foreach (var camera in Live().Select(g => g.GetComponent<Camera>()).Where(c => c != null && c.enabled))
        {
            var at = camera.transform.position;
            if (views.TryGetValue(camera.name, out var was) && Vector3.Distance(was, at) <= 0.5f) continue;
            views[camera.name] = at;
            output.Add(FormattableString.Invariant($"view {camera.name} at ({at.x:0.#}, {at.y:0.#}, {at.z:0.#})"));
        }
        if (records > Engine.Records.Count) records = 0;
        output.AddRange(Engine.Records.Skip(records));
        records = Engine.Records.Count;
        return output;
    }
}
