using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small helpers for composing scenes in code the way a Unity scene file would hold them. Missing art, clips and
/// sprites are blank placeholders that carry only a name.
/// </summary>
public static class Build
{
    public static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform, false);
        if (!active) g.SetActive(false);
        return g;
    }

    public static GameObject Obj(string name, GameObject parent, Vector3 localPosition, bool active = true)
    {
        var g = Obj(name, parent, active);
        g.transform.localPosition = localPosition;
        return g;
    }

    /// <summary>A UI object with a Text; visible texts are what the start prints.</summary>
    public static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        var t = Obj(name, parent, active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>A UI object with an Image (buttons, panels, bars).</summary>
    public static GameObject Ui(string name, GameObject parent, bool active = true, string sprite = null)
    {
        var g = Obj(name, parent, active);
        var image = g.AddComponent<Image>();
        if (sprite != null) image.sprite = Sprite(sprite);
        return g;
    }

    /// <summary>Wires a UI button's click to a method, as the Inspector's On Click list does.</summary>
    public static void Wire(GameObject button, UnityEngine.Events.UnityAction click) => button.GetComponent<Button>().onClick.AddListener(click);

    /// <summary>A standing body's capsule: on the ground, height tall.</summary>
    public static CapsuleCollider Capsule(GameObject g, float radius, float height)
    {
        var c = g.AddComponent<CapsuleCollider>();
        c.center = new Vector3(0, height / 2, 0);
        c.height = height;
        c.radius = radius;
        return c;
    }

    public static AudioClip Clip(string name, float length = 1f) => new AudioClip(name, length);

    public static Sprite Sprite(string name) => new Sprite(name);

    public static Material Material(string name) => new Material(name);

    public static AudioSource Source(GameObject g, string clip, float length = 1f)
    {
        var s = g.AddComponent<AudioSource>();
        s.playOnAwake = false;
        if (clip != null) s.clip = Clip(clip, length);
        return s;
    }

    /// <summary>A legacy Animation holding named clips of the given lengths.</summary>
    public static Animation Anim(GameObject g, params (string name, float length)[] clips)
    {
        var a = g.AddComponent<Animation>();
        foreach (var c in clips) a.AddClip(new AnimationClip(c.name, c.length), c.name);
        return a;
    }

    /// <summary>Fills every unset public AudioClip field of a component with a placeholder clip named after the field.</summary>
    public static T Clips<T>(T component) where T : Component
    {
        foreach (var f in component.GetType().GetFields())
            if (f.FieldType == typeof(AudioClip) && f.GetValue(component) == null) f.SetValue(component, Clip(f.Name));
        return component;
    }

    public static T[] Array<T>(params T[] items) => items;
}
