// The host's commands: each typed line becomes what a player does in Unity's player (a click, a held
// button, a touch, a contact that the physics would report, time passing), then the engine runs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Guards the sceneLoaded subscription so that it is added once, however often Start runs;
    /// without it each restart would add another handler, and every load would build its scene once
    /// per handler.
    /// </summary>
    static bool subscribed;

    /// <summary>A new start of the game at the LevelList scene; returns what it logged.</summary>
    public static List<string> Start()
    {
        // Passes the assembly that holds SpawnerScript, which is the same assembly Show uses to
        // pick out the game's own scripts and fields.
        Engine.Reset(typeof(SpawnerScript).Assembly);
        // From here on, every scene load calls Scenes.Build with the scene's name, and that is
        // what fills the freshly loaded scene with its objects.
        if (!subscribed) SceneManager.sceneLoaded += (scene, mode) => Scenes.Build(scene.name);
        subscribed = true;
        SceneManager.LoadScene("LevelList");
        // The log is taken only after two frames have run, so whatever the scripts print during
        // those frames is part of what Start returns.
        Engine.Frame();
        Engine.Frame();
        return Collapse(Engine.TakeLog());
    }

    /// <summary>Runs one command line; returns the lines to print.</summary>
    public static List<string> Execute(string line)
    {
        // Splits the line into words: a quoted run becomes one word without its quotes. For
        // example, show "Moving Floor" gives the words show and Moving Floor.
        var words = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToList();
        var output = new List<string>();
        // A blank or all-space line returns at once, without running any frame or touching the
        // engine.
        if (words.Count == 0) return output;
        string command = words[0];
        Engine.StartPending();
        try
        {
            switch (command)
            {
                // Each action command is followed by exactly one frame, while show and prefs run
                // no frame and only read state.
                case "click": Click(Find(words[1])); Engine.Frame(); break;
                // Press and release invoke the HoldButton's down or up listeners through
                // Engine.Run.
                case "press": Engine.Run(Hold(words[1]).onDown.Invoke); Engine.Frame(); break;
                case "release": Engine.Run(Hold(words[1]).onUp.Invoke); Engine.Frame(); break;
                case "touch":
                    // The phase is parsed without regard to case, so touch began 100 200 gives
                    // TouchPhase.Began at (100, 200).
                    Engine.Touch(Enum.Parse<TouchPhase>(words[1], true), new Vector2(Number(words[2]), Number(words[3])));
                    Engine.Frame();
                    break;
                // The first named object is passed with the second, along with the name of the
                // physics message to deliver; the five contact commands differ only in that
                // message name.
                case "hit": Engine.Contact(Find(words[1]), Find(words[2]), "OnCollisionEnter2D"); Engine.Frame(); break;
                case "leave": Engine.Contact(Find(words[1]), Find(words[2]), "OnCollisionExit2D"); Engine.Frame(); break;
                case "stay": Engine.Contact(Find(words[1]), Find(words[2]), "OnCollisionStay2D"); Engine.Frame(); break;
                case "enter": Engine.Contact(Find(words[1]), Find(words[2]), "OnTriggerEnter2D"); Engine.Frame(); break;
                case "exit": Engine.Contact(Find(words[1]), Find(words[2]), "OnTriggerExit2D"); Engine.Frame(); break;
                case "wait":
                    // Seconds become frames at 60 per second, rounded. For example, wait 0.5 runs
                    // 30 frames, wait 0.01 runs 1 (0.6 rounds up), and zero or a negative value
                    // runs none.
                    for (int i = (int)Math.Round(Number(words[1]) * 60); i > 0; i--) Engine.Frame();
                    break;
                // Only the load is requested here; the sceneLoaded handler added in Start builds
                // the scene's objects.
                case "load": SceneManager.LoadScene(words[1]); Engine.Frame(); break;
                case "show": output.Add(Show(words[1])); break;
                case "prefs": output.AddRange(PlayerPrefs.All().Select(p => p.Key + " = " + p.Value)); break;
                default: output.Add("Unknown command: " + command); break;
            }
        }
        catch (HostException e)
        {
            output.Add(e.Message);
        }
        catch (ArgumentOutOfRangeException)
        {
            // Indexing past the end of words throws this exception, so a line such as click with
            // no name prints Missing argument: click.
            output.Add("Missing argument: " + line);
        }
        Engine.StartPending();
        // Lines logged by the engine come first, collapsed, followed by this command's own output.
        return Collapse(Engine.TakeLog()).Concat(output).ToList();
    }

    /// <summary>
    /// Carries messages meant for the user; Execute catches it and prints the message instead of
    /// stopping.
    /// </summary>
    class HostException : Exception
    {
        public HostException(string message) : base(message) { }
    }

    /// <summary>
    /// Uses the invariant culture so that 0.5 always parses with a dot as the decimal mark.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>The active object of that name; "NAME#2" is the second of that name.</summary>
    public static GameObject Find(string name)
    {
        // With a #N suffix, the Nth active object of that name is picked. For example,
        // SelectIndicator#2 skips one match and takes the next; an index past the last match
        // yields null and ends in the HostException below.
        var match = Regex.Match(name, "^(.*)#(\\d+)$");
        var found = match.Success
            ? Engine.FindActive(match.Groups[1].Value).Skip(int.Parse(match.Groups[2].Value) - 1).FirstOrDefault()
            : GameObject.Find(name);
        return found ?? throw new HostException("No active object named " + name);
    }

    /// <summary>
    /// Fails with a readable message when the named object has no HoldButton component.
    /// </summary>
    static HoldButton Hold(string name) =>
        Find(name).GetComponent<HoldButton>() ?? throw new HostException(name + " is not a hold button");

    static void Click(GameObject target)
    {
        // When an object has both a Button and a Toggle, the Button is used.
        var button = target.GetComponent<Button>();
        var toggle = target.GetComponent<Toggle>();
        if (button != null)
        {
            if (!button.IsInteractable()) throw new HostException(target.name + " is not interactable");
            Engine.Run(button.onClick.Invoke);
        }
        else if (toggle != null)
        {
            if (!toggle.IsInteractable()) throw new HostException(target.name + " is not interactable");
            // Sets isOn to true rather than flipping it, so clicking a toggle never turns it off.
            Engine.Run(() => toggle.isOn = true);
        }
        else throw new HostException(target.name + " is not a button or a toggle");
    }

    /// <summary>One line of an object's state.</summary>
    public static string Show(string name)
    {
        // A plain name goes to Engine.FindAny rather than the active-only lookup, and the line
        // reports active or inactive for whichever object it finds.
        var g = (name.Contains('#') ? Find(name) : Engine.FindAny(name)) ?? throw new HostException("No object named " + name);
        var parts = new List<string> { g.name + ":", g.activeInHierarchy ? "active" : "inactive", "pos=" + (Vector2)g.transform.position };
        // Rotation is listed only when it is not zero, taken modulo 360 and printed with no
        // decimals.
        if (g.transform.eulerAngles.z != 0) parts.Add("rot=" + (g.transform.eulerAngles.z % 360).ToString("F0", CultureInfo.InvariantCulture));
        var rb = g.GetComponent<Rigidbody2D>();
        if (rb != null) parts.Add("vel=" + rb.velocity + (rb.isKinematic ? " kinematic" : ""));
        var text = g.GetComponent<Text>();
        if (text != null) parts.Add("text=\"" + text.text + "\"");
        var image = g.GetComponent<Image>();
        // Fill is printed with at most three decimals, so 0.5 shows as 0.5 and 1 shows as 1.
        if (image != null) parts.Add("sprite=" + (image.sprite?.name ?? "none") + " color=" + image.color + " fill=" + image.fillAmount.ToString("0.###", CultureInfo.InvariantCulture));
        var sr = g.GetComponent<SpriteRenderer>();
        if (sr != null) parts.Add("sprite=" + (sr.sprite?.name ?? "none"));
        var selectable = g.GetComponent<Selectable>();
        if (selectable != null) parts.Add("interactable=" + selectable.IsInteractable());
        var toggle = g.GetComponent<Toggle>();
        if (toggle != null) parts.Add("on=" + toggle.isOn);
        var animator = g.GetComponent<Animator>();
        if (animator != null) parts.Add("state=" + animator.state + (animator.enabled ? "" : " (animator off)"));
        var audio = g.GetComponent<AudioSource>();
        if (audio != null) parts.Add("clip=" + (audio.clip?.name ?? "none") + (audio.isPlaying ? " playing" : ""));
        var particles = g.GetComponent<ParticleSystem>();
        if (particles != null) parts.Add("played=" + particles.timesPlayed);
        parts.Add("tag=" + g.tag);
        // Only scripts from the game's assembly are listed, each with its public instance int,
        // bool and string fields declared in that assembly; a script with no such fields adds
        // nothing.
        foreach (var script in g.GetComponents<MonoBehaviour>().Where(m => m.GetType().Assembly == typeof(SpawnerScript).Assembly))
        {
            var fields = script.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public).Where(f => f.DeclaringType.Assembly == typeof(SpawnerScript).Assembly).Where(f => f.FieldType == typeof(int) || f.FieldType == typeof(bool) || f.FieldType == typeof(string));
            if (fields.Any()) parts.Add(script.GetType().Name + "(" + string.Join(" ", fields.Select(f => f.Name + "=" + f.GetValue(script))) + ")");
        }
        return string.Join(" ", parts);
    }

    /// <summary>Each distinct line once, in first-seen order, with its count when repeated.</summary>
    static List<string> Collapse(List<string> lines) =>
        lines.GroupBy(l => l).Select(grp => grp.Count() > 1 ? grp.Key + " (x" + grp.Count() + ")" : grp.Key).ToList();
}
