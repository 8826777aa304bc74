/*
 * Builds a small game scene in code, then reads standard input line by line until it ends. Each
 * command sets input, changes the player's colour, places a pooled apple, restarts, or runs frames
 * and prints a text picture of the scene. Load must run first, because it fills the static player,
 * controller and pointer fields that Run and Screen read. Screen empties the shared list of played
 * sounds, so each printout names only the sounds played since the one before.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the editor's part: builds the game scene in code, feeds typed input to the stand-in
/// engine and prints what the screen would show.
/// </summary>
public static class Program
{
    /// <summary>
    /// Set by Load. Before that, any command that reads them throws NullReferenceException, which
    /// Run reports as an unknown command.
    /// </summary>
    public static Player player;
    public static GameController controller;
    public static GameObject pointer;

    static void Main(string[] args)
    {
        Load(args.Length > 0 ? args[0] : "Game");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// The constructor adds the object to Frames.objects. A new object is already active, so
    /// SetActive only acts for active false, stopping it; behaviours wake on the next frame.
    /// </summary>
    static GameObject Make(string name, string tag = "Untagged", bool active = true)
    {
        var go = new GameObject(name) { tag = tag };
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Builds the scene as the editor's scene file would hold it, with the given scene name.
    /// </summary>
    public static void Load(string sceneName)
    {
        // Clearing the object list, clock, input and sounds makes a repeated Load start again at
        // frame 0.
        Frames.Clear();
        SceneManager.activeSceneName = sceneName;
        Make("Main Camera", "MainCamera").AddComponent<Camera>();

        // Templates stay inactive and pools hand out copies of them. Copies share public fields,
        // so every shot copy holds this one array of seven clips, in the order of the Colors
        // fields.
        var shot = Make("Shot", "Shot", false);
        shot.AddComponent<SpriteRenderer>();
        shot.AddComponent<AudioSource>();
        shot.AddComponent<Rigidbody2D>();
        shot.AddComponent<Collider2D>().radius = 0.1f;
        shot.AddComponent<Shot>().shots = new[] { "red", "orange", "yellow", "green", "blue", "indaco", "purple" }
            .Select(c => Clip("shot_" + c)).ToArray();

        var rainbow = Make("Rainbow", "Rainbow", false);
        // Triggers fire when two centres are closer than the sum of their radii, so this blast
        // reaches an apple of the default 0.5 at up to 2.5 units.
        rainbow.AddComponent<Collider2D>().radius = 2f;
        rainbow.AddComponent<Rainbow>();

        var apple = Make("SmallApple", "Enemy", false);
        apple.AddComponent<SpriteRenderer>();
        apple.AddComponent<AudioSource>();
        // SetTrigger("Death") on this Animator sends Deactivate to the apple one frame later.
        apple.AddComponent<Animator>().events["Death"] = "Deactivate";
        apple.AddComponent<EnemyMovement>();
        apple.AddComponent<CapsuleCollider2D>();
        apple.AddComponent<SmallApple>().hits = new[] { Clip("apple_hit_1"), Clip("apple_hit_2") };
        ObjectPoolingManager.Instance.CreatePool(apple, 5, 10);

        var bar = Make("PointsBar", "PointsBar");
        bar.AddComponent<Text>().text = "0000";
        var points = bar.AddComponent<UpdatePointsBar>();
        bar.AddComponent<ChargeGranade>();
        // Tag search skips inactive objects, so the controller and the points bar hold this menu
        // directly.
        var deathMenu = Make("DeathMenu", active: false);
        points.deathText = deathMenu.AddComponent<Text>();
        points.deathText.text = "0000";

        var body = Make("Player", "Player");
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<Animator>().events["Death"] = "StartDeathMenu";
        body.AddComponent<SpriteRenderer>();
        body.AddComponent<AudioSource>();
        body.AddComponent<Collider2D>();
        player = body.AddComponent<Player>();
        // Screen counts the active ones as the lives left.
        player.lives_images = new[] { Make("Life1"), Make("Life2"), Make("Life3") };
        player.hit = Clip("player_hit");
        player.death_jingle = Clip("death_jingle");
        player.shot = shot;
        player.rainbow = rainbow;
        player.currentColor = Colors.RED;

        // GameController.Awake reads player.shot and player.rainbow to make their pools. Awake
        // runs only once frames start, after all of this wiring is done.
        controller = Make("GameController").AddComponent<GameController>();
        controller.player = player;
        controller.pointsBar = points;
        controller.deathMenu = deathMenu;
        player.gc = controller;

        pointer = Make("ScrollWheel");
        var wheel = pointer.AddComponent<ScrollWheel>();
        wheel.gc = controller;
        wheel.player = player;
        wheel.camera = Camera.main;

        var music = Make("SoundManager");
        music.AddComponent<AudioSource>();
        var sounds = music.AddComponent<SoundManager>();
        sounds.menu_bg = Clip("menu_bg");
        sounds.game_bg = Clip("game_bg");
    }

    /// <summary>
    /// Carries out one typed command; '#' starts a comment.
    /// </summary>
    public static void Run(string line)
    {
        // Text after the first '#' is dropped and runs of spaces collapse, so "wait 0.5 # settle"
        // gives ["wait", "0.5"]. A blank or comment-only line gives an empty array and reaches
        // case null.
        string[] w = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            // A missing word throws IndexOutOfRangeException, a bad number FormatException and an
            // unknown colour NullReferenceException. All of these are SystemException and print
            // the same message. Exceptions thrown by scripts during frames are caught in Frames
            // instead.
            switch (w.FirstOrDefault())
            {
                case null: break;
                // Axes stay set until changed. A press or wheel step is cleared at the end of the
                // next frame, so it needs a following wait to count.
                case "axis": Input.axes[w[1]] = float.Parse(w[2]); break;
                case "mouse": Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0); break;
                case "press": Input.buttonsDown.Add(w[1]); break;
                case "wheel": Input.axes["Mouse ScrollWheel"] = float.Parse(w[1]); break;
                case "color": player.currentColor = ColorNamed(w[1]); break;
                case "apple": Spawn(ColorNamed(w[1]), float.Parse(w[2]), float.Parse(w[3])); break;
                // Runs round(seconds / 0.02) frames, so 0.5 gives 25.
                case "wait": Frames.Run(float.Parse(w[1])); Console.WriteLine(Screen()); break;
                case "restart": controller.Restart(); break;
                default: throw new FormatException();
            }
        }
        catch (SystemException)
        {
            Console.WriteLine("unknown command: " + line);
        }
    }

    /// <summary>
    /// The name must match a field exactly: "RED" works, while "red" finds no field and unboxing
    /// the null throws.
    /// </summary>
    static Vector3 ColorNamed(string name) => (Vector3)typeof(Colors).GetField(name).GetValue(null);

    static string ColorName(GameObject go)
    {
        Color c = go.GetComponent<SpriteRenderer>().color;
        // Gives null, printed as nothing, when the sprite colour equals none of the fields.
        return typeof(Colors).GetFields().FirstOrDefault(f => (Vector3)f.GetValue(null) == new Vector3(c.r, c.g, c.b))?.Name;
    }

    static void Spawn(Vector3 color, float x, float y)
    {
        // Null once every pooled apple is in use and the pool can't grow.
        GameObject apple = ObjectPoolingManager.Instance.GetObject("SmallApple");
        if (apple == null)
        {
            Console.WriteLine("no apple left in the pool");
            return;
        }
        apple.transform.position = new Vector3(x, y, 0);
        apple.GetComponent<SmallApple>().SetColor(color);
    }

    /// <summary>
    /// The status line, each active shot, blast and apple, and the sounds played since the last one.
    /// </summary>
    public static string Screen()
    {
        var bar = GameObject.FindGameObjectWithTag("PointsBar");
        var menu = controller.deathMenu;
        string screen = $"t={Time.time:F2} player={player.transform.position} lives={player.lives_images.Count(l => l.activeSelf)}"
            + $" visible={player.GetComponent<SpriteRenderer>().enabled} walking={player.GetComponent<Animator>().GetBool("is_walking")}"
            + $" dead={player.dead} paused={controller.paused} points={bar.GetComponent<Text>().text} death_text={menu.GetComponent<Text>().text}"
            + $" charged={bar.GetComponent<ChargeGranade>().ready} death_menu={menu.activeSelf} pointer_y={pointer.transform.position.y:F2}";
        // Templates are inactive and so never listed; lines follow the order of Frames.objects.
        foreach (var go in Frames.objects.Where(o => o.activeSelf))
        {
            if (go.tag == "Shot") screen += $"\n  shot {ColorName(go)} at {go.transform.position}";
            if (go.tag == "Rainbow") screen += $"\n  rainbow at {go.transform.position}";
            if (go.tag == "Enemy") screen += $"\n  apple {ColorName(go)} at {go.transform.position}";
        }
        if (AudioSource.played.Count > 0) screen += "\n  sounds: " + string.Join(", ", AudioSource.played);
        AudioSource.played.Clear();
        return screen;
    }
}
