/*
 * Drives the game from typed commands without a person at the screen. The constructor resets the
 * engine, registers the scenes, loads scene 0 and steps two frames. Run parses one command line,
 * acts through Input, a button click or stepped frames, and then appends a Report. Report compares
 * the current canvas panels and enabled texts with the snapshot it kept from its previous call, so
 * each change is told once. Show lists the current state without touching that snapshot.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for a person or a test: loads the menu, carries out typed commands and
/// tells, after each, what a person would see or hear.
/// </summary>
public class Game
{
    /// <summary>
    /// Text of each enabled Text component at the last Report; Report replaces it each time, so
    /// only new or changed texts are told.
    /// </summary>
    Dictionary<Text, string> texts = new Dictionary<Text, string>();
    /// <summary>
    /// Canvas panels that were active at the last Report. Both snapshots start empty, so the first
    /// Report tells every panel and text as shown.
    /// </summary>
    HashSet<GameObject> panels = new HashSet<GameObject>();

    public Game()
    {
        Engine.Reset();
        Scenes.Register();
        Application.LoadLevel(0);
        // No Report runs here, so the report after the first command also carries everything the
        // menu put on screen while loading.
        Frames(2);
    }

    public string Run(string line)
    {
        // Repeated spaces are dropped, so an empty or blank line has no first word and falls
        // through to the help text.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string said = "";
        try
        {
            switch (words.FirstOrDefault())
            {
                case "click":
                    // The remaining words are joined again, so a name containing spaces is looked
                    // up whole.
                    said = Click(string.Join(" ", words.Skip(1)));
                    Frames(2);
                    break;
                case "tap":
                    // A missing coordinate throws IndexOutOfRangeException and a non-number throws
                    // FormatException; both end in the help text below.
                    Input.Tap(Number(words[1]), Number(words[2]));
                    Frames(2);
                    break;
                case "key":
                    // Key names match KeyCode members ignoring case; an unknown name throws
                    // ArgumentException and gives the help text.
                    Input.Press(Enum.Parse<KeyCode>(words[1], true));
                    Frames(2);
                    break;
                case "wait":
                    // Seconds become a frame count: with a 0.5 second step, "wait 1.2" gives
                    // round(2.4) = 2 frames. A zero or negative count steps nothing.
                    Frames((int)Math.Round(Number(words[1]) / Engine.FrameStep));
                    break;
                case "show":
                    // Returns without a Report, so the snapshots stay unchanged and the next
                    // action still tells every change since the last report.
                    return Show();
                default:
                    return "commands: click NAME, tap X Y, key NAME, wait SECONDS, show\n";
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            // Only the three malformed-input exceptions land here; any other exception reaches the
            // caller.
            return "commands: click NAME, tap X Y, key NAME, wait SECONDS, show\n";
        }
        // Click's message, if any, comes before what the stepped frames changed.
        return said + Report();
    }

    static float Number(string word)
    {
        // The invariant culture makes a decimal point parse the same way whatever the machine's
        // locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static void Frames(int count)
    {
        // Stepping stops once the engine has been asked to quit, even partway through the count.
        for (int i = 0; i < count && !Engine.quitRequested; i++)
        {
            Engine.Step();
        }
    }

    static string Click(string name)
    {
        // GameObject.Find only finds active objects, so a button on a hidden panel is reported as
        // missing.
        GameObject go = GameObject.Find(name);
        if (go == null)
        {
            return "no active object named " + name + "\n";
        }
        Button button = go.GetComponent<Button>();
        Toggle toggle = go.GetComponent<Toggle>();
        // When an object has both a Button and a Toggle, the Button is used.
        Selectable selectable = (Selectable)button ?? toggle;
        if (selectable == null)
        {
            return name + " is not a button\n";
        }
        // A press is refused if the selectable is non-interactable or the component itself is
        // disabled.
        if (!selectable.interactable || !selectable.enabled)
        {
            return name + " can't be pressed now\n";
        }
        try
        {
            if (button != null)
            {
                button.onClick.Invoke();
            }
            else
            {
                // A toggle is pressed by flipping its isOn state.
                toggle.isOn = !toggle.isOn;
            }
        }
        catch (Exception e)
        {
            // A failing handler becomes a said line, so it shows up in the report and the run goes
            // on.
            Engine.Say("error: " + e.GetType().Name + ": " + e.Message);
        }
        return "";
    }

    /// <summary>
    /// What happened since the last report: sounds, addresses, ads, scene loads and logs, panels
    /// shown or hidden, and texts that changed.
    /// </summary>
    public string Report()
    {
        StringBuilder report = new StringBuilder();
        // Consecutive equal lines are folded: a, a, a, b is reported as "a (x3)" and then "b".
        List<string> lines = Engine.TakeOutput();
        for (int i = 0; i < lines.Count; i++)
        {
            int same = 1;
            while (i + same < lines.Count && lines[i + same] == lines[i])
            {
                same++;
            }
            report.AppendLine(same > 1 ? lines[i] + " (x" + same + ")" : lines[i]);
            // Skips the repeats just counted; the loop's own increment then moves past the last of
            // them.
            i += same - 1;
        }
        // A panel is an object whose parent is a root object named Canvas, that is, a direct child
        // of a top-level canvas.
        HashSet<GameObject> shown = new HashSet<GameObject>(Engine.Objects.Where(o => o.transform.parent != null && o.transform.parent.parent == null && o.transform.parent.name == "Canvas"));
        foreach (GameObject panel in panels.Where(p => !shown.Contains(p)))
        {
            report.AppendLine("hidden: " + panel.name);
        }
        foreach (GameObject panel in shown.Where(p => !panels.Contains(p)))
        {
            report.AppendLine("shown: " + panel.name);
        }
        panels = shown;
        // Only enabled texts count. A text that is disabled and later re-enabled is told again,
        // even with the same string, because it dropped out of the snapshot.
        Dictionary<Text, string> now = Engine.Objects.Select(o => o.GetComponent<Text>()).Where(t => t != null && t.enabled).ToDictionary(t => t, t => t.text);
        foreach (KeyValuePair<Text, string> text in now.Where(t => !texts.TryGetValue(t.Key, out string old) || old != t.Value))
        {
            report.AppendLine(text.Key.name + ": " + text.Value);
        }
        texts = now;
        return report.ToString();
    }

    /// <summary>Each active object that shows a text, a button, a toggle, a picture, a fighter or an enemy.</summary>
    static string Show()
    {
        StringBuilder show = new StringBuilder();
        foreach (GameObject go in Engine.Objects)
        {
            List<string> parts = new List<string>();
            Text text = go.GetComponent<Text>();
            Selectable selectable = go.GetComponent<Selectable>();
            Image image = go.GetComponent<Image>();
            PlayerController fighter = go.GetComponent<PlayerController>();
            AbstractEnemyScript enemy = go.GetComponent<AbstractEnemyScript>();
            if (text != null && text.enabled)
            {
                parts.Add("\"" + text.text + "\"");
            }
            if (selectable != null)
            {
                // A Toggle shows whether it is on; any other selectable is called a button.
                string kind = selectable is Toggle toggle ? (toggle.isOn ? "toggle on" : "toggle off") : "button";
                parts.Add(selectable.interactable ? kind : kind + ", can't be pressed");
            }
            if (image != null && image.sprite != null)
            {
                parts.Add("picture " + image.sprite.name);
            }
            if (fighter != null)
            {
                parts.Add("fighter at " + go.transform.position + ", health " + fighter.currentHealth + "/" + fighter.maxHealth);
            }
            if (enemy != null)
            {
                parts.Add("enemy at " + go.transform.position + ", health " + enemy.health);
            }
            // Objects with none of these parts are left out of the listing.
            if (parts.Count > 0)
            {
                show.AppendLine(go.name + ": " + string.Join(", ", parts));
            }
        }
        return show.ToString();
    }
}
