/*
 * The example: the host's part that Unity plays. It builds the three scenes that Unity would load
 * (0 the menu, 1 the simulation, 2 an empty end scene), wired as the scripts expect, feeds typed
 * input to the stand-in and runs the frames paced to real time. Every decision is the scripts'.
 * Start it in src/, Unity's project folder. Settings: --signs, --farthest, --url ADDRESS.
 * Commands, one a line: start, exit, axis NAME VALUE, key NAME, click X Y, debug, wait SECONDS,
 * show, quit.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ASTERS;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

static class Program
{
    static bool signs, farthest;

    static void Main(string[] args)
    {
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--signs") signs = true;
            else if (args[i] == "--farthest") farthest = true;
            else if (args[i] == "--url" && i + 1 < args.Length)
            {
                Application.platform = RuntimePlatform.WebGLPlayer;
                Application.absoluteURL = args[++i];
            }
        }
        Host.AddScene(Menu);
        Host.AddScene(Simulation);
        Host.AddScene(() => { });
        Host.SceneLoaded += index => Console.WriteLine("Scene " + index + " loaded");
        Host.Load(0);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (word.Length == 0) continue;
            if (word[0] == "quit") break;
            try { Command(word); }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine("Cannot read the command: " + line);
            }
        }
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static void Command(string[] word)
    {
        var menu = UnityEngine.Object.FindObjectsOfType<MainMenu>().FirstOrDefault();
        switch (word[0])
        {
            case "start": if (menu != null) menu.StartSimulation(); else Console.WriteLine("No menu in this scene"); break;
            case "exit": if (menu != null) menu.ExitSimulation(); else Console.WriteLine("No menu in this scene"); break;
            case "axis": Input.SetAxis(word[1], Number(word[2])); break;
            case "key": Input.PressKey(Enum.Parse<KeyCode>(word[1])); break;
            case "click": Input.Click(Number(word[1]), Number(word[2])); break;
            case "debug": if (Logger.Instance != null) Logger.Instance.DEBUG = true; else Console.WriteLine("No Logger in this scene"); break;
            case "wait": Host.Run(Number(word[1]), paced: true); break;
            case "show": Show(); break;
            default: Console.WriteLine("Unknown command: " + word[0]); break;
        }
    }

    static void Show()
    {
        foreach (var g in Host.Live())
        {
            Console.WriteLine(g.name + " [" + g.tag + "] " + g.transform.position + ": "
                + string.Join(", ", g.GetComponents<Component>().Select(c => c.GetType().Name)));
            foreach (var agent in g.GetComponents<NavMeshAgent>())
                Console.WriteLine("    destination: " + agent.destination);
            foreach (var image in g.GetComponents<Image>())
                Console.WriteLine("    sprite: " + (image.sprite == null ? "none" : image.sprite.name));
            foreach (var text in g.GetComponents<TextMeshProUGUI>())
                Console.WriteLine("    text: " + text.text);
        }
    }

    static GameObject Make(string name, float x, float y, float z, string tag = "Untagged", Transform parent = null)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.SetParent(parent);
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    static BoxCollider Box(GameObject g, float x, float y, float z, bool trigger = false, float centerY = 0)
    {
        var box = g.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        box.center = new Vector3(0, centerY, 0);
        box.isTrigger = trigger;
        return box;
    }

    static void Menu()
    {
        var text = Make("Welcome text", 0, 0, 0).AddComponent<TextMeshProUGUI>();
        text.text = "Welcome, participant";
        Make("Main menu", 0, 0, 0).AddComponent<MainMenu>().textBox = text;
    }

    /// <summary>
    /// A corridor of five node triggers along x at z = -12 (Node0 to Node4, ten units each), exits
    /// in the end nodes, desks to the south-east as objectives, civilians spawned to the north (some
    /// far to the north-west) who are still on their way when the alarm sounds at 10 s, the shooter
    /// at the origin between them and the corridor, a wall that hides it from the far ones, the
    /// Player south of node 1, a walker far to the south, signs, and the egress server link. Node
    /// triggers hang above y = 0, so sight lines at floor level pass under them.
    /// </summary>
    static void Simulation()
    {
        Make("Logger", 0, 0, 0).AddComponent<Logger>();
        Box(Make("Floor", 0, -0.5f, 0, "floor"), 80, 1, 120);

        string[] rooms = { "west", "hall", "centre", "lobby", "east" };
        for (int i = 0; i < rooms.Length; i++)
            Box(Make("Node" + i + "_" + rooms[i], -20 + 10 * i, 1.75f, -12, "node"), 10, 2.5f, 10, trigger: true);
        Box(Make("Exit0_west", -20, 0, -12, "exit"), 2, 3, 2, trigger: true);
        Box(Make("Exit4_east", 20, 0, -12, "exit"), 2, 3, 2, trigger: true);

        Box(Make("Wall", -4, 1, 12), 1, 4, 36);

        var objectives = new List<GameObject>();
        foreach (var (name, x, z) in new[] { ("Desk A", 4f, -27f), ("Desk B", 12f, -27f), ("Desk C", 8f, -35f) })
        {
            var desk = Make(name, x, 0.5f, z);
            Box(desk, 4, 1, 4);
            objectives.Add(desk);
        }

        var civilians = Make("Civilians", 0, 0, 0);
        var prefab = Make("Civilian", 0, 0, 0, "civ");
        prefab.SetActive(false);
        prefab.AddComponent<NavMeshAgent>().speed = 2;
        Box(prefab, 1, 2, 1, centerY: 1);
        prefab.AddComponent<Civilian>();
        Make("Model", 0, 0, 0, parent: prefab.transform).AddComponent<Animator>();
        var spawner = Make("Spawner", 0, 0, 0).AddComponent<Spawner>();
        spawner.spawningAreas = new List<BoxCollider> { Box(Make("Area north-west", -6, 20, 17), 10, 1, 6), Box(Make("Area north-east", 6, 20, 17), 10, 1, 6), Box(Make("Area far north-west", -20, 20, 45), 10, 1, 6) };
        spawner.spawningAreasNumberOfSpwans = new List<int> { 6, 6, 4 };
        spawner.civilianPrefabs = new List<GameObject> { prefab };
        spawner.civilianTransformParent = civilians.transform;

        var shooter = Make("shooter", 0, 0, 0, "shooter");
        shooter.AddComponent<NavMeshAgent>().speed = 4;
        shooter.AddComponent<Animator>();
        Box(shooter, 1, 2, 1, centerY: 1);
        shooter.AddComponent<Shooter>();

        var player = Make("Player", -10, 0, -24);
        player.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
        player.AddComponent<ASTERS.Player>();
        player.AddComponent<MovePlayer>();
        Make("Player camera", -10, 1.6f, -24, parent: player.transform).AddComponent<Camera>();

        var walker = Make("Walker", 0, 0, -50);
        var walkerAgent = walker.AddComponent<NavMeshAgent>();
        var controller = walker.AddComponent<PlayerController>();
        controller.agent = walkerAgent;
        controller.cam = Make("Walker camera", 0, 3, -55).AddComponent<Camera>();

        var nodeSystem = Make("Node system", 0, 0, 0).AddComponent<NodeSystem>();
        Sign("Sign1_2_hall", SignController.SignType.HallSign, 1, 2, -10);
        Sign("Sign7_6_door", SignController.SignType.DoorSign, 7, 6, 0);
        Sign("Sign30_31_hall", SignController.SignType.HallSign, 30, 31, 10);
        var tracker = Make("Node3_tracker", 10, 1.75f, -8);
        Box(tracker, 10, 2.5f, 2, trigger: true);
        tracker.AddComponent<SignTracking>();

        var manager = Make("Manager", 0, 0, 0).AddComponent<Manager>();
        manager.shooter = shooter.transform;
        manager.ListOfObjectives = objectives.ToArray();
        manager.nodeSystem = nodeSystem;
        manager.ActivateSignsStript = signs;
        manager.findFarthestExit = farthest;

        Make("Egress test server", 0, 0, 0).AddComponent<TCPTestServer>();
        Make("Egress client", 0, 0, 0).AddComponent<TCPClient>().shooter = shooter.transform;
    }

    static readonly Sprite go = new Sprite { name = "go" }, stop = new Sprite { name = "stop" }, reverse = new Sprite { name = "reverse" };

    static void Sign(string name, SignController.SignType type, int from, int to, float x)
    {
        var sign = Make(name, x, 2.5f, -7);
        foreach (var side in new[] { "front", "back" })
            Make(name + " " + side, x, 2.5f, -7, parent: sign.transform).AddComponent<Canvas>().gameObject.AddComponent<Image>();
        var controller = sign.AddComponent<SignController>();
        controller.signType = type;
        controller.fromInt = from;
        controller.toInt = to;
        controller.goSprite = go;
        controller.stopSprite = stop;
        controller.goSpriteReverse = reverse;
    }
}
