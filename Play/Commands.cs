// Plays the engine's part: turns typed input lines into keys, axes, pointer events, clicks and
// drags on the scene, runs frames, and prints what is on screen.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Commands
{
    // Runs one line, then one frame; false once the game has quit.
    public static bool Run(string line, TextWriter output)
    {
        // A null separator splits on any whitespace and empty entries are dropped, so runs of
        // spaces count as one and a blank line gives no words.
        string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return !Engine.quit;
        // A line that fails to parse runs no frame; "wait" has already run its own frames, so none
        // follows it.
        if (!Do(w, output)) output.WriteLine("can't read: " + line);
        else if (w[0] != "wait") Engine.Frame(Scene.Step);
        return !Engine.quit;
    }

    static bool Do(string[] w, TextWriter output)
    {
        // Every command looks up its second word as a path, but only enter, exit, click, drag and
        // show use the result.
        GameObject target = w.Length > 1 ? Find(w[1]) : null;
        // Only what is on screen takes pointer events and clicks.
        var trigger = Visible(target) ? target.GetComponent<EventTrigger>() : null;
        var button = Visible(target) ? target.GetComponent<Button>() : null;
        float x = 0, y = 0;
        // True when the third word parses, and the fourth too if there is one: "drag P 100 200"
        // gives x 100 and y 200, and "axis Horizontal 1" gives x 1.
        bool numbers = w.Length > 2 && Number(w[2], out x) && (w.Length < 4 || Number(w[3], out y));
        switch (w[0])
        {
            case "down": case "up":
                if (w.Length != 2) return false;
                // The frame that Run starts next is the one in which GetButtonDown or GetButtonUp
                // sees this, and the end of that frame clears it.
                Input.SetButton(w[1], w[0] == "down");
                return true;
            case "axis":
                if (w.Length != 3 || !numbers) return false;
                Input.SetAxis(w[1], x);
                return true;
            case "wait":
                if (w.Length != 2 || !Number(w[1], out x)) return false;
                // Seconds become frames of Scene.Step, so "wait 1" runs 50 frames; the loop stops
                // early once the game quits.
                for (int i = 0; i < Math.Round(x / Scene.Step) && !Engine.quit; i++) Engine.Frame(Scene.Step);
                return true;
            case "enter": case "exit":
                if (w.Length != 2 || trigger == null) return false;
                // The pointer moves to the object's world position first, so handlers that read
                // Input.mousePosition see it there.
                Input.mousePosition = target.transform.position;
                trigger.Fire(w[0] == "enter" ? EventTriggerType.PointerEnter : EventTriggerType.PointerExit);
                return true;
            case "click":
                if (w.Length != 2 || button == null) return false;
                Input.mousePosition = target.transform.position;
                button.onClick.Invoke();
                return true;
            case "drag":
                if (w.Length != 4 || !numbers || trigger == null) return false;
                // All three drag events fire before any frame runs: BeginDrag at the object, then
                // Drag and EndDrag with the pointer already at (x, y).
                Input.mousePosition = target.transform.position;
                trigger.Fire(EventTriggerType.BeginDrag);
                Input.mousePosition = new Vector3(x, y, 0);
                trigger.Fire(EventTriggerType.Drag);
                trigger.Fire(EventTriggerType.EndDrag);
                return true;
            case "show":
                // Bare "show" lists every visible object; with a path it lists only the visible
                // part of that subtree, and a path that finds nothing counts as unreadable.
                if (w.Length > 2 || w.Length == 2 && target == null) return false;
                foreach (var go in target == null ? Engine.AllObjects() : Engine.AllObjects().Where(o => Under(o, target)))
                    if (Visible(go)) output.WriteLine(Describe(go));
                return true;
        }
        return false;
    }

    static bool Number(string s, out float value) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

    // Names joined by "/"; a number picks a child by its index.
    public static GameObject Find(string path)
    {
        GameObject found = null;
        foreach (string name in path.Split('/'))
        {
            var list = found == null ? Engine.Roots.ToList() : Enumerable.Range(0, found.transform.childCount).Select(i => found.transform.GetChild(i).gameObject).ToList();
            // A part that parses as an integer is always taken as an index, so a name made of
            // digits can never match: "HUD/skill1/0" is skill1's first child. An index out of
            // range or a missing name gives null, and among siblings with the same name the first
            // wins.
            found = int.TryParse(name, out int index) ? (index >= 0 && index < list.Count ? list[index] : null) : list.FirstOrDefault(o => o.name == name);
            if (found == null) return null;
        }
        return found;
    }

    static bool Under(GameObject go, GameObject top) => go == top || go.transform.parent != null && Under(go.transform.parent.gameObject, top);

    static string PathOf(GameObject go) => go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;

    // Active with its parents, and no disabled Canvas above it.
    public static bool Visible(GameObject go)
    {
        if (go == null || !go.activeInHierarchy) return false;
        // The walk starts at the object itself, so a disabled Canvas on the object hides it too.
        for (var t = go.transform; t != null; t = t.parent)
            if (t.GetComponent<Canvas>() is Canvas c && !c.enabled) return false;
        return true;
    }

    static string Describe(GameObject go)
    {
        string s = PathOf(go) + " at " + go.transform.position;
        if (!(go.transform is RectTransform)) s += " facing " + go.transform.forward;
        // Components are checked in the order they were added, and each one that matches a case
        // adds its part.
        foreach (var c in go.Components)
            switch (c)
            {
                case Text t: s += " text \"" + t.text + "\" " + t.color; break;
                case Image i: s += " image " + (i.sprite == null ? "none" : i.sprite.name) + " " + i.color + " fill " + F(i.fillAmount); break;
                case Slider sl: s += " slider " + F(sl.value); break;
                case MonsterCharacter m: s += " hp " + F(m.curHP) + " / " + F(m.maxHP); break;
                case Animator a: s += " animator" + string.Concat(a.values.Select(v => " " + v.Key + "=" + v.Value)); break;
                case AudioSource au: if (au.played) s += " played"; break;
                case MeshFilter mf: s += " mesh " + mf.mesh.vertices.Length + " vertices"; break;
                case MeshRenderer mr: s += " " + mr.material.color; break;
                case LineRenderer lr: s += " line " + lr.positionCount + " points"; break;
            }
        return s;
    }

    /// <summary>
    /// At most two decimals, with trailing zeros dropped: 100 prints as "100", 0.5 as "0.5" and one
    /// third as "0.33".
    /// </summary>
    static string F(float v) => v.ToString("0.##", CultureInfo.InvariantCulture);
}
