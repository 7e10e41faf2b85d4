// What a player does and sees, as typed commands: the example host plays the engine's part of input and output.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    public static void Command(string line)
    {
        // At most three parts, so for "type" everything after the field name stays one string,
        // spaces included: "type PlayernameInputField Ann Lee" gives the text "Ann Lee". A missing
        // argument throws, and Program prints the error and goes on.
        string[] a = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return;
        switch (a[0])
        {
            case "frames": Frames(int.Parse(a[1])); break;
            case "seed": UnityEngine.Random.InitState(int.Parse(a[1])); break;
            case "click": Click(a[1]); break;
            case "type": Type(a[1], a.Length > 2 ? a[2] : ""); break;
            case "touch": Touch(F(a[1]), F(a[2])); break;
            case "drag": Drag(F(a[1]), F(a[2])); break;
            case "release": Release(); break;
            case "mouse": Mouse(F(a[1]), F(a[2])); break;
            case "look": Look(F(a[1]), F(a[2])); break;
            case "wheel": Wheel(F(a[1])); break;
            // Case is ignored, so "key w 10" holds W for ten frames. A name outside KeyCode
            // throws.
            case "key": Key(Enum.Parse<KeyCode>(a[1], true), int.Parse(a[2])); break;
            case "show": Show(a.Length > 1 ? a[1] : ""); break;
            default: Console.WriteLine("unknown command: " + a[0]); break;
        }
    }

    /// <summary>
    /// Invariant culture, so "1.5" parses the same on any machine.
    /// </summary>
    static float F(string s) => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);

    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++) Engine.Frame();
    }

    /// <summary>The active component of type T on the object of that name.</summary>
    public static T Named<T>(string name) => UnityEngine.Object.FindObjectsOfType<T>().First(c => ((Component)(object)c).name == name);

    /// <summary>
    /// Calls the button's listeners directly, without pointer events or a frame. Named throws if no
    /// object has that name.
    /// </summary>
    public static void Click(string name) => Named<Button>(name).onClick.Invoke();
    public static void Type(string name, string text) => Named<InputField>(name).text = text;

    /// <summary>
    /// Every enabled handler of T gets the same event, wherever it is on screen. Only the position
    /// is filled in.
    /// </summary>
    static void Pointer<T>(float x, float y, Action<T, PointerEventData> send)
    {
        var data = new PointerEventData { position = new Vector2(x, y) };
        foreach (T handler in UnityEngine.Object.FindObjectsOfType<T>())
            if (((Behaviour)(object)handler).enabled) send(handler, data);
    }

    public static void Touch(float x, float y) => Pointer<IPointerDownHandler>(x, y, (h, d) => h.OnPointerDown(d));
    public static void Drag(float x, float y) => Pointer<IDragHandler>(x, y, (h, d) => h.OnDrag(d));
    /// <summary>
    /// The release carries no point of its own, so it uses the last position that Mouse set.
    /// </summary>
    public static void Release() => Pointer<IPointerUpHandler>(Input.mousePosition.x, Input.mousePosition.y, (h, d) => h.OnPointerUp(d));

    /// <summary>A left click: button 0 down at that point for one frame.</summary>
    public static void Mouse(float x, float y)
    {
        // GUI.Button reads this position and down[0] during the frame. Clearing the flag
        // afterwards keeps the press to exactly one frame.
        Input.mousePosition = new Vector3(x, y, 0);
        Input.down[0] = true;
        Engine.Frame();
        Input.down[0] = false;
    }

    /// <summary>A right-drag: button 1 down with the mouse axes for one frame, then up.</summary>
    public static void Look(float dx, float dy)
    {
        // The first frame has button 1 down with the axes set. The second frame has them cleared
        // and button 1 up, so a reader sees the drag start and end.
        Input.down[1] = true;
        Input.axes["Mouse X"] = dx;
        Input.axes["Mouse Y"] = dy;
        Engine.Frame();
        Input.down[1] = false;
        Input.axes.Clear();
        Input.up[1] = true;
        Engine.Frame();
        Input.up[1] = false;
    }

    public static void Wheel(float v)
    {
        // The scroll lasts one frame; after the clear, GetAxis gives 0 again.
        Input.axes["Mouse ScrollWheel"] = v;
        Engine.Frame();
        Input.axes.Clear();
    }

    public static void Key(KeyCode key, int frames)
    {
        // The key stays held through every frame run here. With frames 0 it is pressed and
        // released without a frame seeing it.
        Input.keys.Add(key);
        Frames(frames);
        Input.keys.Remove(key);
    }

    /// <summary>Each active object whose name starts with prefix, where it is and what it shows; then the GUI labels.</summary>
    public static void Show(string prefix)
    {
        // An empty prefix matches every object.
        foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.name.StartsWith(prefix)))
        {
            var parts = new List<string> { go.name, go.transform.position.ToString() };
            if (go.GetComponent<Text>() is Text text) parts.Add("\"" + text.text + "\"");
            if (go.GetComponent<InputField>() is InputField field) parts.Add("\"" + field.text + "\"");
            // Fill is shown with up to two decimals: 0.5 gives "0.5", 1 gives "1".
            if (go.GetComponent<Image>() is Image image) parts.Add("sprite=" + (image.sprite?.name ?? "none") + " fill=" + image.fillAmount.ToString("0.##"));
            if (go.GetComponent<Renderer>() is Renderer renderer) parts.Add("material=" + (renderer.material?.name ?? "none"));
            foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(s => s.gameObject == go && s.isPlaying))
                parts.Add("sound=" + source.clip?.name + (source.loop ? " looping" : "") + (source.mute ? " muted" : ""));
            Console.WriteLine(string.Join(" ", parts));
        }
        // Engine.Frame clears the labels before OnGUI, so these are the last frame's labels.
        foreach (string label in GUI.labels) Console.WriteLine("label: " + label);
    }
}
