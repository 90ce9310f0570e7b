// The start: does the engine's part for the scenes of Scenes.cs. It loads Menu, then reads one
// command a line from standard input, typed or piped, until the input ends or the game quits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Begin loads Menu and runs its first frames before the usage line is printed; the loop then
    /// ends when ReadLine gives null at the end of input, or when Application.Quit sets
    /// Runtime.quit during a frame.
    /// </summary>
    public static void Main()
    {
        Commands.Begin();
        Console.WriteLine(Commands.Usage);
        string line;
        while (!Runtime.quit && (line = Console.ReadLine()) != null)
        {
            string output = Commands.Run(line);
            // Commands that succeed quietly answer "", so they print no blank line.
            if (output != "") Console.WriteLine(output);
        }
    }
}

public static class Commands
{
    /// <summary>
    /// Run returns this text for an unknown command or bad arguments, so a caller sees the list
    /// instead of an error.
    /// </summary>
    public const string Usage = "commands: click | key | mouse DX DY | wait SECONDS | press Class.Method [ARG] | "
        + "over on|off | type TEXT | pass | hit [N] | ground [N] | show";
    /// <summary>
    /// Press accepts only these class names; any other name gives Usage.
    /// </summary>
    static readonly string[] handlers = { "MenuUI", "GameUI", "GameControl" };
    /// <summary>
    /// Without this flag a second Begin would append Menu and BearGame to the scene list again.
    /// </summary>
    static bool registered;

    // Registers the scenes once and loads Menu.
    public static void Begin()
    {
        if (!registered) Scenes.Register();
        registered = true;
        // LoadScene only records the request; Step runs the frame at whose end Menu is built, then
        // one more so that its scripts get Start.
        SceneManager.LoadScene(0);
        Step();
    }

    // A frame; when it loads a scene, one more, so that the new scene has started.
    static void Step()
    {
        // After Frame builds a scene, that scene's scripts have had Awake but not Start, which
        // only the next frame calls.
        if (Runtime.Frame()) Runtime.Frame();
    }

    public static string Run(string line)
    {
        // At most two parts, so the remainder keeps its inner spaces for "type": "type Ann Lee"
        // gives "type" and "Ann Lee".
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        string rest = words.Length > 1 ? words[1].Trim() : "";
        string[] args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string answer = "";
        switch (words[0])
        {
            case "click":
            case "key":
                // Input lasts one frame, because Frame clears it after Update.
                Runtime.SetInput(words[0] == "click", words[0] == "key");
                break;
            case "mouse":
                // Needs exactly two numbers, as in "mouse 0 2.5".
                if (args.Length != 2 || !Number(args[0], out float dx) || !Number(args[1], out float dy)) return Usage;
                Runtime.SetInput(false, false, dx, dy);
                break;
            case "wait":
                if (args.Length != 1 || !Number(args[0], out float seconds)) return Usage;
                // Whole frames: 0.5 seconds at 1/60 s a frame gives 30 frames; anything under half
                // a frame runs none. It returns before the Step below, so no extra frame runs.
                for (int i = 0; i < Math.Round(seconds / Runtime.FrameLength); i++) Runtime.Frame();
                return "";
            case "press":
                answer = Press(args);
                // Malformed calls return at once with no frame, but a handler's error message is
                // still followed by a frame.
                if (answer == Usage) return answer;
                break;
            case "over":
                // Live lists shown objects in creation order, so the first shown ClickBT wins; in
                // BearGame that is PauseButton, made before PauseMenu and Info.
                ClickBT button = Runtime.Live<ClickBT>().FirstOrDefault();
                if (args.Length != 1 || args[0] != "on" && args[0] != "off") return Usage;
                if (button == null) return "no ClickBT button is shown";
                if (args[0] == "on") button.OnPointerEnter(new PointerEventData());
                else button.OnPointerExit(new PointerEventData());
                break;
            case "type":
                InputField field = Runtime.Live<InputField>().FirstOrDefault();
                // NameInput sits under NewRecord, so while NewRecord is hidden no field is found.
                if (field == null) return "no name field is shown";
                field.text = rest;
                break;
            case "pass":
            case "hit":
            case "ground":
                int n = 0;
                // n defaults to 0, the lead; 1 to 4 pick a follower. "pass" takes only the lead,
                // so "pass 1" gives Usage.
                if (args.Length > 1 || args.Length == 1 && (!int.TryParse(args[0], out n) || n < 0 || n > 4) || words[0] == "pass" && n != 0)
                    return Usage;
                answer = Touch(words[0], n);
                break;
            case "show":
                return Show();
            default:
                return Usage;
        }
        // Every command that reaches here is followed by a frame, so its effect, or a scene load
        // it asked for, is visible to the next command.
        Step();
        return answer;
    }

    /// <summary>
    /// The invariant culture makes "2.5" parse on any machine, while "2,5" fails.
    /// </summary>
    static bool Number(string text, out float value) =>
        float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

    // Calls a handler as a scene's button does; ARG is a number or an object's name.
    static string Press(string[] args)
    {
        // "GameUI.Restart" splits into "GameUI" and "Restart"; with no arguments, or more than
        // two, target is empty and the call gives Usage.
        string[] target = args.Length is 1 or 2 ? args[0].Split('.') : new string[0];
        if (target.Length != 2 || !handlers.Contains(target[0])) return Usage;
        // The exact type name must match; a subclass's name does not count.
        MonoBehaviour script = Runtime.Live<MonoBehaviour>().FirstOrDefault(b => b.GetType().Name == target[0]);
        // GetMethod with a name alone searches only public methods.
        MethodInfo method = script?.GetType().GetMethod(target[1]);
        if (method == null) return "no " + args[0] + " in this scene";
        ParameterInfo[] parameters = method.GetParameters();
        // "press X.Y" suits a method with no parameters, and "press X.Y 2" suits one with a single
        // parameter.
        if (parameters.Length != args.Length - 1) return Usage;
        object[] values = new object[parameters.Length];
        // An int parameter gets the parsed number; any other single parameter gets the first
        // object with that name, hidden ones included. A bad number or an unknown name leaves
        // null, which gives Usage.
        if (values.Length == 1 && parameters[0].ParameterType == typeof(int))
            values[0] = int.TryParse(args[1], out int number) ? number : null;
        else if (values.Length == 1)
            values[0] = Runtime.objects.FirstOrDefault(o => o.name == args[1]);
        if (values.Length == 1 && values[0] == null) return Usage;
        try
        {
            method.Invoke(script, values);
        }
        catch (TargetInvocationException e)
        {
            // Reflection wraps the handler's exception; the inner message comes back as
            // "GameUI.Restart: message".
            return args[0] + ": " + e.InnerException.Message;
        }
        return "";
    }

    // Dragon n (0 the lead, 1 to 4 the followers) flies through the nearest column's gap, or
    // touches one of its halves, or the ground.
    static string Touch(string what, int n)
    {
        Bird bird = Runtime.Live<Bird>().FirstOrDefault();
        if (bird == null) return "no dragon";
        Vector3 at = bird.transform.position;
        // The column nearest the lead by x only.
        Column column = Runtime.Live<Column>().OrderBy(c => Math.Abs(c.transform.position.x - at.x)).First();
        // "pass" uses the column's own trigger, "hit" its first shown Dead half (Top, made first),
        // and "ground" the first shown Scenery object (Ground1).
        Collider2D other = what == "pass" ? column.GetComponent<Collider2D>()
            : what == "hit" ? column.gameObject.GetComponentsInChildren<Collider2D>().First(c => c.tag == "Dead")
            : GameObject.FindGameObjectWithTag("Scenery").GetComponent<Collider2D>();
        // Only y changes, putting the lead at the gap's height; followers are children, so they
        // move with it.
        if (what == "pass") bird.transform.position = new Vector3(at.x, column.transform.position.y);
        GameObject dragon = n == 0 ? bird.gameObject : bird.Dragon[n - 1];
        // Runtime.Touch refuses a disabled or hidden collider, such as a hidden follower or a half
        // disabled by an earlier hit.
        return Runtime.Touch(dragon.GetComponent<Collider2D>(), other) ? "" : "no contact";
    }

    /// <summary>
    /// 1.5 gives "1.50".
    /// </summary>
    static string F(float value) => value.ToString("0.00", CultureInfo.InvariantCulture);

    // What a player would see and hear.
    static string Show()
    {
        StringBuilder s = new StringBuilder();
        s.AppendLine("scene " + SceneManager.GetActiveScene().name + ", time scale " + F(Time.timeScale));
        Transform canvas = Runtime.objects.First(o => o.name == "Canvas").transform;
        // Only the canvas's direct children that are shown, such as MainMenu in Menu.
        s.AppendLine("shown: " + string.Join(", ", Runtime.objects.Where(o => o.activeInHierarchy && o.transform.parent == canvas).Select(o => o.name)));
        MenuUI menu = Runtime.Live<MenuUI>().FirstOrDefault();
        GameUI ui = Runtime.Live<GameUI>().FirstOrDefault();
        // Menu has a MenuUI and BearGame a GameUI, and whichever exists supplies the record
        // labels.
        List<Text> names = menu?.recordsName ?? ui.recordsName, points = menu?.recordsPoints ?? ui.recordsPoints;
        // Record labels are left out here and printed as pairs below.
        foreach (Text text in Runtime.Live<Text>().Where(t => t.text != "" && !names.Contains(t) && !points.Contains(t)))
            s.AppendLine(text.gameObject.name + ": " + text.text);
        if (names[0].gameObject.activeInHierarchy)
            s.AppendLine("records: " + string.Join(", ", names.Select((t, i) => (i + 1) + ". " + t.text + " " + points[i].text)));
        if (menu != null)
            s.AppendLine("difficulty buttons: " + string.Join(", ", menu.difButtons.Select(b => b.gameObject.name + (b.color.r == 1 ? " white" : " grey"))));
        else
            ShowGame(s, ui);
        s.Append("sounds just played: " + (Runtime.played.Count == 0 ? "none" : string.Join(", ", Runtime.played)));
        // Clearing makes each show list only the sounds since the previous one.
        Runtime.played.Clear();
        return s.ToString();
    }

    static void ShowGame(StringBuilder s, GameUI ui)
    {
        // "off" when the life itself is hidden, "flashing" while its Animation plays, "on"
        // otherwise.
        s.AppendLine("lives: " + string.Join(", ", ui.Lives.Select((l, i) => (i + 1) + (!l.activeSelf ? " off" : l.GetComponent<Animation>().isPlaying ? " flashing" : " on"))));
        Bird bird = ui.player;
        if (bird == null)
            s.AppendLine("dragons: none");
        else
        {
            // Fire reads "falling" once the first fire's gravity scale is above 0; Scenes builds
            // it at 0, "held".
            s.AppendLine("dragons: lead at y " + F(bird.transform.position.y) + ", velocity " + F(bird.rb2d.velocity.y) + (bird.isDead ? ", dead" : "")
                + "; followers: " + string.Join(" ", bird.Dragon.Where(d => d.activeSelf).Select(d => d.name))
                + "; walking: " + string.Join(" ", bird.Dragon2.Where(d => d.activeSelf).Select(d => d.name + (d.GetComponent<Animation>().isPlaying ? " (growing)" : "")))
                + "; fire " + (bird.go[0].GetComponent<Rigidbody2D>().gravityScale > 0 ? "falling" : "held"));
        }
        foreach (Column column in Runtime.Live<Column>())
        {
            // Top is made before Bottom, so the built gap is 5 − (−5) = 10; "hit" appears when
            // either half's collider is disabled.
            Collider2D[] halves = column.gameObject.GetComponentsInChildren<Collider2D>().Where(c => c.tag == "Dead").ToArray();
            s.AppendLine(column.gameObject.name + " at (" + F(column.transform.position.x) + ", " + F(column.transform.position.y) + "), gap "
                + F(halves[0].transform.localPosition.y - halves[1].transform.localPosition.y) + (halves.All(h => h.enabled) ? "" : ", hit"));
        }
        // The x of each shown ground piece.
        s.AppendLine("ground at x " + string.Join(", ", Runtime.Live<RepeatingBackground>().Select(g => F(g.transform.position.x))));
        Color c = Runtime.Live<ColorChange>().First().sprite.color;
        s.AppendLine("star colour " + F(c.r) + " " + F(c.g) + " " + F(c.b) + " " + F(c.a) + ", moon turned " + F(Runtime.Live<Rotate>().First().transform.eulerAngles.z));
        // Each sound is reported as on or off by whether its AudioSource is enabled.
        s.AppendLine("sound: music " + (ui.cam.GetComponent<AudioSource>().enabled ? "on" : "off")
            + (bird == null ? "" : ", dragon " + (bird.GetComponent<AudioSource>().enabled ? "on" : "off")));
    }
}
