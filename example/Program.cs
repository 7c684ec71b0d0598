// The start, which does Unity's part: sets up the project (layers, assets, scenes), runs the player loop and reads the player's input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // The first argument names the scene to load. After that, each line read from standard
        // input is one command, until a quit is requested or input ends.
        Game.Start(args.Length > 0 ? args[0] : "StartMenu");
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null) Game.Run(line);
    }
}

public static class Game
{
    /// <summary>
    /// Start sets this before any scene is built, and every registered scene builder uses this same
    /// instance.
    /// </summary>
    public static GameAssets Assets { get; private set; }

    // The scripts name layers 6, 7 and 9 by number: enemy bullets pass through enemies, each other and the dashing player.
    static readonly string[] Layers = { "Default", null, null, null, null, null, "Enemies", "EnemyBullets", "Player",
        "PlayerInvulnerable", "PlayerBullets", "Walls", "Rooms", "Loot" };

    // What each layer touches; every pair not listed here (both ways) is ignored.
    static readonly (string layer, string[] touches)[] Matrix =
    {
        ("PlayerBullets", new[] { "Enemies", "Walls" }),
        ("EnemyBullets", new[] { "Player", "Walls" }),
        ("Rooms", new[] { "Player", "PlayerInvulnerable" }),
        ("Loot", new[] { "Player", "PlayerInvulnerable" }),
    };

    public static void Start(string scene = "StartMenu")
    {
        // Everything is reset first, so calling Start again begins a run from scratch instead of
        // carrying over the last one.
        EngineLoop.Reset();
        // A fresh run of the game: the scripts' static state as a new process has it.
        BGamesData.SetBGPlayer(null);
        BGamesWebAux.loadPoints(0, 0, 0, 0, 0);
        Level.EnemyCount = 0;
        PlayerController.CurrentRoom = null;
        PlayerController.playerTransform = null;

        // The array index is the layer number, so "Enemies" is 6, "EnemyBullets" 7 and
        // "PlayerInvulnerable" 9. The null slots are left undefined.
        for (int i = 0; i < Layers.Length; i++)
            if (Layers[i] != null) LayerMask.DefineLayer(i, Layers[i]);
        // Each listed layer stops colliding with every named layer outside its list, itself
        // included. "Rooms" ignores Loot, so Rooms and Loot never collide. Pairs between layers
        // that have no row, such as Player and Walls, are not changed here.
        foreach (var (layer, touches) in Matrix)
            for (int i = 0; i < Layers.Length; i++)
                if (Layers[i] != null && !touches.Contains(Layers[i]))
                    Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer(layer), i, true);

        // The assets are built after the layers exist, because Build turns layer names into
        // numbers while it builds them.
        GameAssets a = Assets = new GameAssets();
        // The scenes are registered as builders that close over a. Loading a scene calls its
        // builder, which creates fresh objects from the shared assets.
        SceneManager.RegisterScene("StartMenu", () => Scenes.StartMenu(a));
        SceneManager.RegisterScene("1", () => Scenes.Level(a, 1));
        SceneManager.RegisterScene("2", () => Scenes.Level(a, 2));
        SceneManager.RegisterScene("3", () => Scenes.Level(a, 3));
        SceneManager.RegisterScene("Dungeon", () => Scenes.Dungeon(a));
        SceneManager.LoadScene(scene);
    }

    // One command line, as typed by the player.
    public static void Run(string line)
    {
        // With a limit of 3 parts, the third keeps its spaces. "type Name John Smith" gives
        // ["type", "Name", "John Smith"].
        string[] p = (line ?? "").Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # do nothing; the engine doesn't step for them.
        if (p.Length == 0 || p[0].StartsWith("#")) return;
        string arg = p.Length > 1 ? p[1] : null, rest = p.Length > 2 ? p[2] : null;
        try
        {
            switch (p[0])
            {
                case "click": Click(arg, rest); break;
                case "type":
                    var field = Active<InputField>(arg);
                    if (field == null) { Console.WriteLine("No input field named " + arg); return; }
                    field.text = rest ?? "";
                    break;
                // Key names are matched ignoring case, and an unknown name throws
                // ArgumentException, which the catch below reports.
                case "press": Input.Press(Enum.Parse<KeyCode>(arg, true)); break;
                // These commands return rather than break, so they skip the single step at the
                // end: axis, wait, show, look, unknown commands and a type aimed at a missing
                // field.
                case "axis": Input.SetAxis(arg, Num(rest)); return;
                case "mouse":
                    // Only "down" and "up" change button 0. Any other first argument is read as
                    // the x coordinate, with rest as y.
                    if (arg == "down" || arg == "up") Input.SetMouseButton(0, arg == "down");
                    else Input.mousePosition = new Vector3(Num(arg), Num(rest), 0);
                    break;
                case "wait": EngineLoop.Run(Num(arg)); return;
                case "show": Show(); return;
                case "look": Look(); return;
                default: Console.WriteLine("Unknown command: " + p[0]); return;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is NullReferenceException)
        {
            // A bad key name, a missing or malformed number, or a bad true/false value for a
            // toggle lands here. The error is printed and the engine does not step.
            Console.WriteLine("Can't run \"" + line.Trim() + "\": " + e.Message);
            return;
        }
        // Click, type, press and mouse advance the engine by exactly one step after acting.
        EngineLoop.Step();
    }

    static void Click(string name, string value)
    {
        Action act = null;
        // With a value, the name must be an active toggle or slider; without one, it must be an
        // active button. If no match is found, the engine still steps.
        if (value != null)
        {
            var toggle = Active<Toggle>(name);
            var slider = Active<Slider>(name);
            // A toggle is checked before a slider, so when both share the name, the toggle wins.
            // The value is parsed before the action is built, so bool.Parse errors reach Run's
            // catch.
            if (toggle != null) { bool on = bool.Parse(value); act = () => toggle.isOn = on; }
            else if (slider != null) { float v = Num(value); act = () => slider.value = v; }
            else Console.WriteLine("No toggle or slider named " + name);
        }
        else
        {
            var button = Active<Button>(name);
            // Invoke runs every listener added through Btn, in the order they were added.
            if (button != null) act = button.onClick.Invoke;
            else Console.WriteLine("No button named " + name);
        }
        // A handler's exception is logged and the game goes on, as in Unity.
        try { act?.Invoke(); }
        catch (Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message); }
    }

    /// <summary>
    /// Only objects active in the hierarchy count. When several share a name, the first one found
    /// is used.
    /// </summary>
    static T Active<T>(string name) where T : Component =>
        UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.gameObject.activeInHierarchy && c.gameObject.name == name);

    /// <summary>
    /// The invariant culture makes "0.5" parse the same in every locale. A null argument throws
    /// ArgumentNullException, which Run's catch takes as an ArgumentException.
    /// </summary>
    static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// This rounds to two decimals, and adding 0f turns -0 into 0. For example, -0.001 rounds to -0
    /// and prints as "0", while 1.50 prints as "1.5" because of "0.##".
    /// </summary>
    static string F(float v) => ((float)Math.Round(v, 2) + 0f).ToString("0.##", CultureInfo.InvariantCulture);

    // The screen: every active Text, image (fill and sprite), input field, toggle and slider, then the buttons.
    static void Show()
    {
        // Line breaks in a text are printed as " | " so that each element stays on one output
        // line.
        foreach (Text t in All<Text>()) Console.WriteLine(t.gameObject.name + ": " + (t.text ?? "").Replace("\r", "").Replace("\n", " | "));
        foreach (Image i in All<Image>())
            Console.WriteLine(i.gameObject.name + ": fill " + F(i.fillAmount) + (i.sprite != null ? " [" + i.sprite.name + "]" : ""));
        foreach (InputField f in All<InputField>()) Console.WriteLine(f.gameObject.name + ": [input] " + f.text);
        foreach (Toggle t in All<Toggle>()) Console.WriteLine(t.gameObject.name + ": [toggle] " + t.isOn);
        foreach (Slider s in All<Slider>()) Console.WriteLine(s.gameObject.name + ": [slider] " + F(s.value));
        // Buttons are listed by object name on a single line, and the line is left out when there
        // are none.
        var buttons = All<Button>().Select(b => b.gameObject.name).ToArray();
        if (buttons.Length > 0) Console.WriteLine("Buttons: " + string.Join(", ", buttons));
    }

    // The world: every active object with a SpriteRenderer and its position.
    static void Look()
    {
        foreach (SpriteRenderer r in All<SpriteRenderer>())
            Console.WriteLine(r.gameObject.name + " (" + F(r.transform.position.x) + ", " + F(r.transform.position.y) + ")");
    }

    /// <summary>
    /// This returns an array of the components on active objects only, so inactive panels and their
    /// children are left out of show and look.
    /// </summary>
    static T[] All<T>() where T : Component =>
        UnityEngine.Object.FindObjectsOfType<T>().Where(c => c.gameObject.activeInHierarchy).ToArray();
}
