// The game's scenes as the missing .unity files would hold them: each builder makes only the objects
// that the scripts look up (names, tags, child order, public fields) and the controls a player uses,
// wired to the scripts' handlers. Art and sound are blank placeholders with names.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    public static void Build(string scene)
    {
        // LevelList is checked first. Level7 builds the shared level layout, while Level0, Level37
        // or Levelx fall through to the logged error.
        if (scene == "LevelList") LevelList();
        else if (scene.StartsWith("Level") && int.TryParse(scene.Substring(5), out int n) && n >= 1 && n <= 36) Level();
        else if (scene == "Tutorial") Tutorial();
        else if (scene == "Shop") Shop();
        else if (scene == "Win") Win();
        else Debug.LogError("Scene '" + scene + "' couldn't be loaded because it has not been added to the build settings");
    }

    /// <summary>
    /// The object is created with all its components at once, then parented.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, params Type[] components)
    {
        var g = new GameObject(name, components);
        if (parent != null) g.transform.parent = parent.transform;
        return g;
    }

    /// <summary>
    /// The position is set after parenting, so x and y are world coordinates.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, float x, float y, params Type[] components)
    {
        var g = Obj(name, parent, components);
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    static GameObject Tagged(string tag, GameObject g)
    {
        g.tag = tag;
        return g;
    }

    /// <summary>
    /// RectTransform always comes first. For example, UI("X", p, typeof(Image)) creates
    /// RectTransform, then Image.
    /// </summary>
    static GameObject UI(string name, GameObject parent, params Type[] components)
    {
        var types = new Type[components.Length + 1];
        types[0] = typeof(RectTransform);
        components.CopyTo(types, 1);
        return Obj(name, parent, types);
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        var t = UI(name, parent, typeof(Text)).GetComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// The component order is Image, Button, then any extras; a null onClick adds no listener.
    /// </summary>
    static Button Press(string name, GameObject parent, UnityAction onClick, params Type[] components)
    {
        var types = new Type[components.Length + 2];
        types[0] = typeof(Image);
        types[1] = typeof(Button);
        components.CopyTo(types, 2);
        var b = UI(name, parent, types).GetComponent<Button>();
        if (onClick != null) b.onClick.AddListener(onClick);
        return b;
    }

    static HoldButton Hold(string name, GameObject parent, UnityAction down, UnityAction up)
    {
        // A hold button is a Button object with a HoldButton added, so Click and press both find
        // something on it.
        var h = Press(name, parent, null, typeof(HoldButton)).GetComponent<HoldButton>();
        h.onDown.AddListener(down);
        h.onUp.AddListener(up);
        return h;
    }

    static Toggle Choice(string name, GameObject parent, ToggleGroup group, UnityAction onTurnedOn)
    {
        var t = UI(name, parent, typeof(Image), typeof(Toggle)).GetComponent<Toggle>();
        t.group = group;
        // Runs onTurnedOn only when the toggle turns on; turning it off calls nothing.
        t.onValueChanged.AddListener(on => { if (on) onTurnedOn(); });
        return t;
    }

    /// <summary>
    /// A blank sprite whose name is what Show prints.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    static RuntimeAnimatorController Controller(string name) => new RuntimeAnimatorController { name = name };

    /// <summary>
    /// Mono clips at 44100 samples per second, so Sound("Jump", 0.3f) has 13230 samples.
    /// </summary>
    static AudioClip Sound(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    static AudioSource Audio(GameObject g, AudioClip clip = null)
    {
        // Reuses an existing AudioSource; leaving clip out sets it to null.
        var a = g.GetComponent<AudioSource>() ?? g.AddComponent<AudioSource>();
        a.clip = clip;
        return a;
    }

    static BoxCollider2D Box(GameObject g, float width, float height)
    {
        // Reuses an existing collider and only resizes it.
        var b = g.GetComponent<BoxCollider2D>() ?? g.AddComponent<BoxCollider2D>();
        b.size = new Vector2(width, height);
        return b;
    }

    static GameObject Camera(float size)
    {
        // The camera is tagged MainCamera and placed at z = -10.
        var cam = Tagged("MainCamera", Obj("Main Camera", null, typeof(Camera)));
        cam.GetComponent<Camera>().orthographicSize = size;
        cam.transform.position = new Vector3(0, 0, -10);
        return cam;
    }

    static GameObject Canvas(string name)
    {
        var canvas = UI(name, null);
        // Every canvas is sized 1920 by 1080.
        canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(1920, 1080);
        return canvas;
    }

    /// <summary>A dust burst prefab, as the landing particles.</summary>
    static GameObject Particles(string name) => Engine.Prefab(Obj(name, null, typeof(ParticleSystem)));
}
