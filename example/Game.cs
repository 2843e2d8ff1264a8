// The engine's part: builds the scenes and runs frames on typed commands.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Runs the game from console text and prints what is live after each command. Game.Start registers
// the scene names and Build as the engine's builder before loading, so every later load, including
// ones SceneManager queues during a frame, is rebuilt by Build. Run turns a command into input
// state, an optional click and a number of frames, and Build creates and wires each scene's
// objects.
Game.Start("Load");
// Starting from an empty line prints the first scene before any input. The loop ends at end of
// input, when ReadLine gives null, or once Application.quit is set.
for (string line = ""; line != null && !Application.quit; line = Console.ReadLine())
{
    if (line != "") Game.Run(line);
    // Each active object gives one label, checked in this order: a button as [name] or [name
    // locked], an image as its alpha, or name and position for an object with a Collider or
    // Destroy. Anything else becomes null and is dropped below.
    var seen = Engine.objects.Where(g => g.activeInHierarchy).Select(g =>
        g.GetComponent<Button>() is Button b ? $"[{g.name}{(b.interactable ? "" : " locked")}]"
        : g.GetComponent<Image>() is Image i ? $"fade {i.color.a:0.00}"
        : g.components.Any(c => c is Collider or Destroy) ? $"{g.name} {g.transform.position}" : null);
    Console.WriteLine(Engine.scene + ": " + string.Join(", ", seen.Where(s => s != null)));
}
Console.WriteLine(Application.quit ? "quit" : "end of input");

public static class Game
{
    public static void Start(string scene)
    {
        // The order serves as build indices: Load is 0, Level1 is 1 and Level2 is 2. Both curlevel
        // and the level buttons rely on it.
        Engine.scenes = new[] { "Load", "Level1", "Level2" };
        Engine.build = Build;
        Engine.Load(scene);
    }

    // frames N [H V] | key Return | click NAME
    public static void Run(string line)
    {
        string[] w = line.Split(' ');
        // Missing axes reset to 0, so key and click commands, and frames without axes, run with no
        // movement. For example, "frames 30 1 0" holds horizontal at 1 for 30 frames.
        Input.horizontal = w.Length > 2 ? float.Parse(w[2]) : 0;
        Input.vertical = w.Length > 3 ? float.Parse(w[3]) : 0;
        // Engine.Frame clears the key after one frame, so a press is seen for that frame only.
        if (w[0] == "key") Input.down = Enum.Parse<KeyCode>(w[1]);
        if (w[0] == "click") Find(w[1])?.GetComponent<Button>()?.Click();
        for (int n = w[0] == "frames" ? int.Parse(w[1]) : 1; n > 0; n--) Engine.Frame();
    }

    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

    static void Build(string scene)
    {
        Add<MusicControler>("music", 0, 0, "music");
        var fader = Add<SceneFader>("fader");
        fader.img = fader.gameObject.AddComponent<Image>();
        fader.curve = new AnimationCurve { shape = t => Math.Clamp(t, 0, 1) };
        // Made as a prefab, so it stays out of Engine.objects. Only copies made by
        // Object.Instantiate are run, printed or found.
        var particle = new GameObject("particle", true);
        particle.AddComponent<Destroy>().lifetime = 0.5f;
        if (scene == "Load")
        {
            var ball = Add<MenuBackgroundControler>("ball");
            ball.gameObject.AddComponent<Collider>();
            ball.EnemyPoints = new[] { Add<Transform>("point", -4), Add<Transform>("point", 4) };
            ball.speed = 2;
            ball.deathpartic = particle;
            Enemy(0, -4, 0, 4, 2);
            Button("quit", null, Add<ChangeScene>("quitter").exittodesc);
            Add<LevelSelector>("selector").buttons = Engine.scenes.Skip(1).Select(level => Button(level, null, () => fader.FadeTo(level))).ToArray();
            return;
        }
        Engine.floor = p => p.x > -4 && p.x < 4 && p.z > -2 && p.z < 10;
        var end = Add<Transform>("end");
        end.gameObject.SetActive(false);
        var player = Add<PlayerControler>("player", 0, 0, "Player");
        player.gameObject.AddComponent<Rigidbody>();
        player.gameObject.AddComponent<Collider>();
        player.speed = 10;
        player.maxdestroyhight = 5;
        player.deathpartic = particle;
        player.endcanvas = end;
        player.curlevel = Array.IndexOf(Engine.scenes, scene);
        Add<CameraControler>("camera", 0, -6).player = player.gameObject;
        Enemy(-3, 4, 3, 4, 3);
        var goal = Add<TriggerManager>("goal", 0, 8, "Goal");
        goal.gameObject.AddComponent<Collider>().isTrigger = true;
        goal.canvas = end;
        Button("close", end, goal.close);
        Button("mainmenu", end, goal.mainmenu);
        var pause = Add<PauseMenu>("pausemenu");
        pause.menucanvas = Add<Transform>("pause");
        pause.menucanvas.gameObject.SetActive(false);
        Button("pause", null, pause.openmenu);
        Button("resume", pause.menucanvas, pause.closemenu);
        Button("menu", pause.menucanvas, pause.returntomenu);
    }

    // A new object at (x, 0, z) with a T, or its transform.
    static T Add<T>(string name, float x = 0, float z = 0, string tag = "Untagged") where T : Component, new()
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector3(x, 0, z);
        // Reuses an existing component of type T, so Add<Transform> returns the transform every
        // GameObject already has instead of adding a second one.
        return g.GetComponent<T>() ?? g.AddComponent<T>();
    }

    static void Enemy(float x1, float z1, float x2, float z2, float speed)
    {
        var enemy = Add<EnemyControl>("enemy", 0, 0, "Enemy");
        enemy.gameObject.AddComponent<Collider>();
        enemy.EnemyPoints = new[] { Add<Transform>("point", x1, z1), Add<Transform>("point", x2, z2) };
        enemy.speed = speed;
    }

    static Button Button(string name, Transform canvas, Action onClick)
    {
        var button = Add<Button>(name);
        button.transform.parent = canvas;
        button.onClick = onClick;
        return button;
    }
}
