/*
 * Drives the running game as a player would and returns a text report for each command. The
 * constructor resets Engine, registers SceneSetup's scenes and then loads the first one, so a host
 * must exist before any command runs. Run takes the first word of a typed line as the command and
 * passes the rest to the matching method. Click, touch, lift and key act on the UI or input, and
 * wait advances whole frames. Screen, show and prefs only read state, and the editor commands draw
 * gizmos or run context-menu items. The fingers set ties Touch to Lift, keeping Fire1 held while
 * any touched control is still down.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A player's input and eyes on the running game: each command is one method, and Run reads a typed line.
/// </summary>
public class PlayerHost
{
    /// <summary>
    /// One frame at 60 frames per second; Key runs one such frame and Wait counts seconds in these
    /// frames, so both advance Engine at the same rate.
    /// </summary>
    public const float FrameTime = 1f / 60f;

    /// <summary>
    /// Names of controls now touched; being a set, touching one control twice still needs only one
    /// lift to free it.
    /// </summary>
    readonly HashSet<string> fingers = new HashSet<string>();

    public PlayerHost(string firstScene = Scenes.MainMenu)
    {
        Engine.Reset();
        SceneSetup.Register();
        Engine.LoadScene(firstScene);
    }

    public string Run(string line)
    {
        // Splits only at the first space, so "editor menu OBJECT ITEM" gives the command "editor"
        // and the rest "menu OBJECT ITEM"; a blank line leaves an empty command word and falls
        // through to the unknown-command reply.
        string[] words = line.Trim().Split(new[] { ' ' }, 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "click": return Click(rest);
            case "touch": return Touch(rest);
            case "lift": return Lift(rest);
            case "key": return Key(rest);
            // The invariant culture always reads a dot as the decimal point; an empty or
            // non-numeric rest makes float.Parse throw rather than give a reply.
            case "wait": return Wait(float.Parse(rest, CultureInfo.InvariantCulture));
            case "screen": return Screen();
            case "show": return Show(rest);
            case "prefs": return Prefs();
            case "editor":
                // The offsets 7 and 5 are the lengths of "gizmos " and "menu "; any other editor
                // word breaks out to the unknown-command reply.
                if (rest.StartsWith("gizmos ")) return EditorGizmos(rest.Substring(7));
                if (rest.StartsWith("menu ")) return EditorMenu(rest.Substring(5));
                break;
        }
        return "Unknown command: " + line;
    }

    public string Click(string name)
    {
        // Takes the first active object of that name, in creation order, that has an enabled
        // Button, so where several panels hold a button of one name only the first shown one is
        // pressed.
        Button button = Engine.AllObjects.Where(g => g.name == name && g.activeInHierarchy)
            .Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null && b.enabled);
        if (button == null) return name + " is not on screen";
        if (!button.interactable) return name + " is not interactable";
        // Calls the listeners directly, with no pointer events and no frame run, so whatever they
        // do has already happened when this returns.
        button.onClick.Invoke();
        return "Clicked " + name;
    }

    public string Touch(string name)
    {
        GameObject control = GameObject.Find(name);
        // A control counts as on screen only if something on it handles pointer entry; enter and
        // then down are sent, in the order a touch gives them.
        if (control == null || control.GetComponents<IPointerEnterHandler>().Length == 0) return name + " is not on screen";
        foreach (IPointerEnterHandler h in control.GetComponents<IPointerEnterHandler>()) h.OnPointerEnter(new PointerEventData());
        foreach (IPointerDownHandler h in control.GetComponents<IPointerDownHandler>()) h.OnPointerDown(new PointerEventData());
        fingers.Add(name);
        // Held while any finger is down; Lift releases it only once the set is empty again.
        Input.HoldButton("Fire1", true);
        return "Finger on " + name;
    }

    public string Lift(string name)
    {
        // Only a control touched before can be lifted; up and then exit mirror Touch's enter and
        // then down.
        if (!fingers.Remove(name)) return "No finger on " + name;
        GameObject control = Engine.AllObjects.First(g => g.name == name);
        foreach (IPointerUpHandler h in control.GetComponents<IPointerUpHandler>()) h.OnPointerUp(new PointerEventData());
        foreach (IPointerExitHandler h in control.GetComponents<IPointerExitHandler>()) h.OnPointerExit(new PointerEventData());
        Input.HoldButton("Fire1", fingers.Count > 0);
        return "Finger lifted from " + name;
    }

    public string Key(string name)
    {
        KeyCode key;
        if (!Enum.TryParse(name, out key)) return "No key " + name;
        // Runs one frame after the release so that frame's scripts see it; Engine.Frame ends by
        // calling Input.EndFrame.
        Input.ReleaseKey(key);
        Engine.Frame(FrameTime);
        return "Released " + name;
    }

    public string Wait(float seconds)
    {
        // Rounds to whole frames: 0.5 s gives 30 frames, while 0.008 s gives 0.48, which rounds to
        // 0 and runs none.
        int frames = (int)Math.Round(seconds * 60f);
        for (int i = 0; i < frames && !Application.HasQuit; i++) Engine.Frame(FrameTime);
        return Application.HasQuit ? "The game has quit" : "Waited " + seconds.ToString(CultureInfo.InvariantCulture) + " s";
    }

    public string Screen()
    {
        List<GameObject> shown = Engine.AllObjects.Where(g => g.activeInHierarchy).ToList();
        List<string> lines = new List<string>
        {
            "Scene: " + Application.loadedLevelName,
            "Panels: " + string.Join(", ", shown.Where(g => g.name.StartsWith("Pnl_")).Select(g => g.name)),
        };
        foreach (Text t in shown.Select(g => g.GetComponent<Text>()).Where(t => t != null && t.enabled && t.text.Length > 0))
            lines.Add("Text " + t.name + ": \"" + t.text + "\" " + t.color);
        // Images whose name contains "Fg" are read as bars; the format keeps up to three decimals,
        // so a fill of 0.33333 prints as 0.333 and a fill of 1 as 1.
        foreach (Image i in shown.Select(g => g.GetComponent<Image>()).Where(i => i != null && i.enabled && i.name.Contains("Fg")))
            lines.Add("Bar " + i.name + ": fill " + i.fillAmount.ToString("0.###", CultureInfo.InvariantCulture) + " " + i.color);
        lines.Add("Buttons: " + string.Join(", ", shown.Select(g => g.GetComponent<Button>()).Where(b => b != null)
            .Select(b => b.name + (b.interactable ? "" : " (locked)"))));
        lines.Add("Selected: " + (Engine.SelectedObject ? Engine.SelectedObject.name : "none"));
        // The fader is the Image on the first shown SceneFader object, reported only while that
        // Image is enabled.
        Image fader = shown.Select(g => g.GetComponent<SceneFader>()).Where(f => f != null).Select(f => f.GetComponent<Image>()).FirstOrDefault();
        if (fader != null && fader.enabled) lines.Add("Fader: " + fader.color);
        GameObject music = GameObject.FindGameObjectWithTag(Tags.GameAudio);
        if (music) lines.Add("Music: volume " + music.GetComponent<AudioSource>().volume + (music.GetComponent<AudioSource>().isPlaying ? ", playing" : ", not playing"));
        return string.Join(Environment.NewLine, lines);
    }

    public string Show(string name)
    {
        // Ordering by !activeInHierarchy puts false, the active objects, first, so an active
        // object of the name wins over an inactive one.
        GameObject g = Engine.AllObjects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();
        if (g == null) return "No object " + name;
        Rigidbody body = g.GetComponent<Rigidbody>();
        Renderer mesh = g.GetComponent<Renderer>();
        return name + ": active " + g.activeInHierarchy + ", position " + g.transform.position + ", rotation " + g.transform.rotation.eulerAngles
            + ", scale " + g.transform.localScale + (body ? ", velocity " + body.velocity + " (" + body.velocity.magnitude.ToString("0.0", CultureInfo.InvariantCulture) + " m/s)" : "")
            + (mesh ? ", drawn " + mesh.enabled : "");
    }

    public string Prefs()
    {
        return string.Join(Environment.NewLine, PlayerPrefs.All.Select(p => p.Key + " = " + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
    }

    /// <summary>The editor's part: draws the object's gizmos and prints each shape.</summary>
    public string EditorGizmos(string name)
    {
        GameObject g = Engine.AllObjects.FirstOrDefault(o => o.name == name);
        if (g == null) return "No object " + name;
        // Cleared first so the reply holds only the shapes drawn by this call.
        Gizmos.Drawn.Clear();
        g.SendMessage("OnDrawGizmos");
        return string.Join(Environment.NewLine, Gizmos.Drawn);
    }

    /// <summary>The editor's part: runs a [ContextMenu] item, given as "OBJECT ITEM".</summary>
    public string EditorMenu(string objectAndItem)
    {
        // Each object whose name plus a space starts the input is tried in turn, so with objects
        // "Car" and "Car Body" the input "Car Body Reset" tries both, with the items "Body Reset"
        // and "Reset".
        foreach (GameObject g in Engine.AllObjects.Where(o => objectAndItem.StartsWith(o.name + " ")))
        {
            string item = objectAndItem.Substring(g.name.Length + 1);
            foreach (MonoBehaviour script in g.GetComponents<MonoBehaviour>())
            {
                // Private methods count too; the item must equal the attribute's menuItem exactly,
                // and the first matching method on the first script that has one is run.
                MethodInfo method = script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.GetCustomAttribute<ContextMenu>()?.menuItem == item);
                if (method == null) continue;
                method.Invoke(script, null);
                return "Ran " + item + " on " + g.name;
            }
        }
        return "No menu item in " + objectAndItem;
    }
}
