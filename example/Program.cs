// The engine's part: builds the game's scenes in code from its real scripts, runs the frames on
// the stand-in in stubs/UnityEngine, feeds them the input typed a line at a time and prints what
// a player would see after each line.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

Scenes.Register();
Scenes.Start(args.Length > 0 ? args[0] : "Menu");
Console.WriteLine(Scenes.Show());
for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
{
    Scenes.Step(line);
    Console.WriteLine(Scenes.Show());
}

public static class Scenes
{
    static int sounds;

    public static void Register()
    {
        Engine.Register("Menu", Menu);
        Engine.Register("Level", Level);
        Engine.Register("Sandbox", Sandbox);
    }

    /// <summary>Loads a scene and shows its first frame, with no key held.</summary>
    public static void Start(string scene)
    {
        Engine.Load(scene);
        Step("");
    }

    /// <summary>
    /// One line of input: an optional count of frames of [length] s, then the keys held, `click X Y`
    /// or `press Start|Exit`. The keys are pressed on the first frame and held through the rest.
    /// </summary>
    public static void Step(string line, float length = 0.02f)
    {
        List<string> words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
        int frames = 1;
        if (words.Count > 0 && int.TryParse(words[0], out int count))
        {
            frames = count;
            words.RemoveAt(0);
        }
        int click = words.IndexOf("click");
        if (click >= 0)
        {
            Input.mousePosition = new Vector3(float.Parse(words[click + 1]), float.Parse(words[click + 2]));
            words[click] = "mouse0";
            words.RemoveRange(click + 1, 2);
        }
        if (words.FirstOrDefault() == "press")
        {
            MenuScript menu = All<MenuScript>().First();
            (words[1] == "Start" ? menu.startButton : menu.exitButton).onClick.Invoke();
            words.Clear();
        }
        Input.Press(words);
        string scene = Engine.scene;
        for (int i = 0; i < frames; i++)
            Engine.Frame(length);
        // A scene that loaded shows its first frame, as Start does.
        if (Engine.scene != scene)
            Engine.Frame(length);
    }

    public static string Show()
    {
        var seen = new List<string> { Engine.scene };
        if (All<MenuScript>().FirstOrDefault() is MenuScript menu)
            seen.Add($"\"{menu.startText.text.Replace("\n", " ")}\" (size {menu.startText.fontSize})");
        foreach (CharMove sub in All<CharMove>())
            seen.Add($"sub {At(sub)} health {sub.health} icons {All<Image>().Count()} ammo {sub.ammo} {sub.GetComponent<Renderer>().material.name}{(sub.pinging ? " pinging" : "")}");
        foreach (EnemyMove creature in All<EnemyMove>())
            seen.Add($"{creature.gameObject.name} {At(creature)} health {creature.health} {creature.GetComponent<Renderer>().material.name}");
        foreach (ConstantCompanion companion in All<ConstantCompanion>())
            seen.Add($"companion {At(companion)}");
        foreach (PlayerMove sub in All<PlayerMove>())
            seen.Add($"sub {At(sub)} pingLoc {At(sub.pingLoc)}{(sub.pinging ? " pinging" : "")}");
        if (Engine.scene != "Menu")
            seen.Add($"pings {All<pingscript>().Count()} torpedoes [{string.Join(" ", All<TorpedoScript>().Select(At))}]");
        if (Engine.sounds > sounds)
            seen.Add("sound");
        if (Engine.quit)
            seen.Add("quit");
        sounds = Engine.sounds;
        return string.Join(" | ", seen);
    }

    static IEnumerable<T> All<T>() => Engine.Objects.Select(o => o.GetComponent<T>()).Where(c => c != null);

    static string At(Component part) => At(part.transform.position);

    static string At(Vector3 spot) => $"({spot.x:0.##}, {spot.z:0.##})";

    static Material Art(string name) => new Material { name = name };

    static GameObject Place(string name, string tag, float x, float z, Transform parent = null)
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.position = new Vector3(x, 0, z);
        if (parent != null)
            made.transform.SetParent(parent);
        return made;
    }

    static Collider Body(GameObject owner, float radius, bool isTrigger)
    {
        Collider body = owner.AddComponent<Collider>();
        body.radius = radius;
        body.isTrigger = isTrigger;
        return body;
    }

    static GameObject Ping()
    {
        GameObject ping = Engine.Prefab(Place("Ping", "Ping", 0, 0));
        Body(ping, 0.5f, true);
        ping.AddComponent<pingscript>();
        return ping;
    }

    static void Menu()
    {
        Transform canvas = new GameObject("Canvas").AddComponent<Canvas>().transform;
        MenuScript menu = new GameObject("Menu").AddComponent<MenuScript>();
        menu.gameObject.AddComponent<AudioSource>();
        menu.startMenu = canvas.GetComponent<Canvas>();
        menu.startText = Place("Title", "Untagged", 0, 0, canvas).AddComponent<Text>();
        menu.startText.text = "Dark water.\nStart or Exit?";
        menu.startButton = Place("Start", "Untagged", 0, 0, canvas).AddComponent<Button>();
        menu.exitButton = Place("Exit", "Untagged", 0, 0, canvas).AddComponent<Button>();
        menu.startScene = "Level";
    }

    static void Level()
    {
        Transform canvas = new GameObject("Canvas").AddComponent<Canvas>().transform;
        Place("Ammo", "Untagged", 0, 0, canvas).AddComponent<Text>().text = "3";
        for (int i = 0; i < 3; i++)
            Place("Health", "Untagged", 0, 0, canvas).AddComponent<Image>();

        GameObject ping = Ping();
        GameObject torpedo = Engine.Prefab(Place("Torpedo", "Untagged", 0, 0));
        TorpedoScript torpedoScript = torpedo.AddComponent<TorpedoScript>();
        torpedoScript.controller = torpedo.AddComponent<CharacterController>();
        torpedoScript.speed = 50;
        torpedoScript.maxTime = 1;
        GameObject companion = Engine.Prefab(Place("Companion", "Untagged", 0, 0));
        ConstantCompanion stalker = companion.AddComponent<ConstantCompanion>();
        stalker.StalkingDistance = 200;
        stalker.PingPenelty = 50;
        stalker.deathScene = "Menu";

        GameObject sub = Place("Sub", "Player", -360, 0);
        CharMove move = sub.AddComponent<CharMove>();
        move.controller = sub.AddComponent<CharacterController>();
        sub.AddComponent<Renderer>().material = move.fine = Art("Fine");
        move.takingDamage = Art("TakingDamage");
        move.Speed = 100;
        move.health = 3;
        move.ammo = 3;
        move.maxPingTimer = 3;
        move.takingDamageEffectMaxTime = 0.5f;
        move.nextScene = move.deathScene = "Menu";
        move.PingInstance = ping;
        move.torpedo = torpedo;
        sub.AddComponent<CompanionMaker>().ConstantCompanion = companion;

        Creature("Hunter", -20, 20, sub);
        Creature("Reaver", 20, -20, sub).Reaver = true;
        EnemyMove angler = Creature("Angler", -30, -30, sub);
        angler.Angler = true;
        Angler lure = angler.gameObject.AddComponent<Angler>();
        lure.PingInstance = ping;

        Body(Place("Rock", "Untagged", -360, 5), 2, false);
        Body(Place("Exit", "Finish", 45, 0), 3, true);
    }

    static EnemyMove Creature(string name, float x, float z, GameObject sub)
    {
        GameObject body = Place(name, "Enemy", x, z);
        Body(body, 1, true);
        body.AddComponent<NavMeshAgent>();
        EnemyMove creature = body.AddComponent<EnemyMove>();
        creature.isParticleSystem = name == "Reaver";
        (creature.isParticleSystem ? body.AddComponent<ParticleSystemRenderer>() : body.AddComponent<Renderer>()).material = creature.NotHit = Art("NotHit");
        creature.Hit = Art("Hit");
        creature.player = sub;
        creature.health = 2;
        creature.maxHitTime = 1;
        return creature;
    }

    static void Sandbox()
    {
        GameObject sub = Place("Sub", "Player", 0, 0);
        sub.AddComponent<CharacterController>();
        sub.AddComponent<PlayerMove>();
        sub.AddComponent<pingMaker>().PingInstance = Ping();
        Body(Place("Buoy", "Untagged", 10, 0), 1, true).gameObject.AddComponent<PingReciever>();
    }
}
