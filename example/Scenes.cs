// The start's scenes, in place of the engine's scene files: "Menu" (build index 0) and "BearGame"
// (build index 1) are built in code from src/'s classes, each public field that a script uses
// wired as a scene would. No art: plain objects.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The build index is the order of registration: Menu is 0, the index that Begin loads, and
    /// BearGame is 1.
    /// </summary>
    public static void Register()
    {
        SceneManager.AddScene("Menu", BuildMenu);
        SceneManager.AddScene("BearGame", BuildGame);
    }

    /// <summary>
    /// A GameObject joins Runtime.objects when it is constructed, so a built object needs no
    /// further registration; by default it is shown and Untagged.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool active = true, string tag = "Untagged")
    {
        GameObject o = new GameObject(name) { tag = tag };
        o.transform.parent = parent;
        o.SetActive(active);
        return o;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Numbered from 1: Labels("Name", 3, p) gives Name1, Name2 and Name3.
    /// </summary>
    static List<Text> Labels(string name, int count, Transform parent) =>
        Enumerable.Range(1, count).Select(i => Label(name + i, parent)).ToList();

    /// <summary>
    /// MenuUI sits on the Canvas; of its panels only MainMenu is shown at first.
    /// </summary>
    static void BuildMenu()
    {
        Transform canvas = Make("Canvas").transform;
        MenuUI menu = canvas.gameObject.AddComponent<MenuUI>();
        Transform options = Make("Options", canvas, false).transform;
        Transform records = Make("Records", canvas, false).transform;
        menu.allUI = new List<GameObject> { Make("MainMenu", canvas), options.gameObject, records.gameObject };
        menu.controlInfo = Label("ControlInfo", options);
        menu.controlName = new List<string> { "клик", "мышь вверх-вниз", "мышь влево-вправо", "клавиша" };
        menu.difInfo = Label("DifInfo", options);
        menu.difNames = new List<string> { "Обычная", "Сложная" };
        menu.autorsWindow = Make("Authors", canvas, false);
        // Fifteen name rows and fifteen point rows, which Show pairs by index.
        menu.recordsName = Labels("Name", 15, records);
        menu.recordsPoints = Labels("Points", 15, records);
        // The Normal and Hard images start white, as Image's default colour.
        menu.difButtons = new List<Image> { Make("Normal", records).AddComponent<Image>(), Make("Hard", records).AddComponent<Image>() };
        // The record lists start empty rather than null.
        menu.recordName = new List<string>();
        menu.recordScore = new List<int>();
    }

    static void BuildGame()
    {
        // The dragon comes first, so that Bird.Start reads the menu's control type before
        // GameUI.Start sets it.
        GameObject dragon = Make("Dragon", tag: "Player");
        // At half gravity the lead's falling speed grows by 9.81 × 0.5 ≈ 4.9 units a second.
        dragon.AddComponent<Rigidbody2D>().gravityScale = 0.5f;
        dragon.AddComponent<AudioSource>();
        // These colliders are triggers; contacts reach them only through Runtime.Touch.
        dragon.AddComponent<PolygonCollider2D>().isTrigger = true;
        Bird bird = dragon.AddComponent<Bird>();
        bird.upForce = 1;
        bird.rb = new Rigidbody2D[0];
        bird.clip = new[] { new AudioClip { name = "Pickup" }, new AudioClip { name = "Hit" } };
        bird.Dragon = new GameObject[4];
        bird.Dragon2 = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            bird.Dragon[i] = Make("Follower" + (i + 1), dragon.transform, false);
            // Followers trail the lead 1.2 units apart: Follower1 at x −1.2, Follower4 at −4.8.
            // They start hidden, as do the walkers.
            bird.Dragon[i].transform.localPosition = new Vector3(-1.2f * (i + 1), 0);
            bird.Dragon[i].AddComponent<PolygonCollider2D>().isTrigger = true;
            // Each follower's Dragon script points back at the lead.
            bird.Dragon[i].AddComponent<Dragon>().Drag = dragon;
            bird.Dragon2[i] = Make("Walker" + (i + 1), dragon.transform, false);
            // The walker's Animation is what Show reports as "growing".
            bird.Dragon2[i].AddComponent<Animation>();
        }
        bird.go = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            bird.go[i] = Make("Fire" + (i + 1), dragon.transform);
            // Zero gravity makes Show report the fire as "held".
            bird.go[i].AddComponent<Rigidbody2D>().gravityScale = 0;
        }

        GameObject control = Make("GameControl");
        GameControl game = control.AddComponent<GameControl>();
        ColumnPool pool = control.AddComponent<ColumnPool>();
        pool.columns = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            GameObject column = pool.columns[i] = Make("Column" + (i + 1));
            // The pooled columns wait far off at (−15, −25) until they are placed.
            column.transform.position = new Vector3(-15, -25);
            column.AddComponent<Rigidbody2D>().gravityScale = 0;
            // The column's own trigger is the gap that "pass" touches.
            column.AddComponent<BoxCollider2D>().isTrigger = true;
            column.AddComponent<Column>();
            column.AddComponent<ScrollingObject>();
            // Top at local y 5 and Bottom at −5.
            Transform top = Half("Top", column, 5), bottom = Half("Bottom", column, -5);
            // Only Column2 and Column4 get a ColumnMove, with min −1 and max 3.
            if (i % 2 == 1)
            {
                ColumnMove move = column.AddComponent<ColumnMove>();
                move.min = -1;
                move.max = 3;
                move.columnUp = top;
                move.columnDown = bottom;
            }
        }

        for (int i = 0; i < 2; i++)
        {
            GameObject ground = Make("Ground" + (i + 1), tag: "Scenery");
            // Two pieces, each 20 units wide, at x 0 and 20, both at y −4.5; the Scenery tag is
            // what "ground" looks for.
            ground.transform.position = new Vector3(20 * i, -4.5f);
            ground.AddComponent<Rigidbody2D>().gravityScale = 0;
            ground.AddComponent<BoxCollider2D>().size = new Vector2(20, 1);
            ground.AddComponent<ScrollingObject>();
            ground.AddComponent<RepeatingBackground>();
        }

        GameObject star = Make("Star");
        // ColorChange gets a SpriteRenderer on its own object, which starts white.
        star.AddComponent<ColorChange>().sprite = star.AddComponent<SpriteRenderer>();
        Make("Moon").AddComponent<Rotate>().right = true;
        GameObject cam = Make("Main Camera");
        // The music source is on the camera, which Show reads through ui.cam.
        cam.AddComponent<AudioSource>().clip = new AudioClip { name = "Music" };

        Transform canvas = Make("Canvas").transform;
        GameUI ui = canvas.gameObject.AddComponent<GameUI>();
        // GameControl and GameUI hold references to each other.
        game.ui = ui;
        game.scoreText = Label("Score", canvas);
        ui.game = game;
        ui.player = bird;
        ui.cam = cam;
        ui.Lives = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            ui.Lives[i] = Make("Life" + (i + 1), canvas);
            ui.Lives[i].AddComponent<Image>();
            ui.Lives[i].AddComponent<Animation>();
        }
        ui.on = Button("SoundOn", canvas);
        ui.off = Button("SoundOff", canvas);
        ui.pause = Button("PauseButton", canvas);
        // PauseButton, PauseMenu and Info each get a ClickBT; only PauseButton is shown at first.
        ui.pause.AddComponent<ClickBT>();
        ui.pauseMenu = Make("PauseMenu", canvas, false);
        ui.pauseMenu.AddComponent<ClickBT>();
        ui.Info = Make("Info", canvas, false);
        ui.Info.AddComponent<ClickBT>();
        Text hint = Label("HelpHint", canvas, "Click or press a key to fly");
        // Twenty-nine strings, one for each SystemLanguage value before Unknown, which is value
        // 29.
        hint.gameObject.AddComponent<Language>().LG = Enumerable.Range(0, 29).Select(i => "help hint, language slot " + i).ToArray();
        ui.helpTextObj = hint.gameObject;
        ui.recordUI = Make("RecordTable", canvas, false);
        // Ten rows here, against fifteen in Menu.
        ui.recordsName = Labels("Name", 10, ui.recordUI.transform);
        ui.recordsPoints = Labels("Points", 10, ui.recordUI.transform);
        ui.newRecordUI = Make("NewRecord", canvas, false);
        ui.inputName = Make("NameInput", ui.newRecordUI.transform).AddComponent<InputField>();
        ui.EndScore = Label("EndScore", ui.newRecordUI.transform);
        ui.recordName = new List<string>();
        ui.recordScore = new List<int>();
        // Bird.ui is a private [SerializeField], which a scene file sets.
        typeof(Bird).GetField("ui", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(bird, ui);
    }

    static Transform Half(string name, GameObject column, float y)
    {
        // The Dead tag is what the "hit" command and Show's gap search look for.
        GameObject half = Make(name, column.transform, tag: "Dead");
        half.transform.localPosition = new Vector3(0, y);
        half.AddComponent<BoxCollider2D>().isTrigger = true;
        return half.transform;
    }

    static GameObject Button(string name, Transform parent)
    {
        GameObject button = Make(name, parent);
        button.AddComponent<Button>();
        return button;
    }
}
