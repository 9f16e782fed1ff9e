// The Unity player's part, and no more: builds the game's scenes in code from its scripts (art is blank placeholders),
// then plays one frame per line of standard input and prints what the scripts changed. Nothing is simulated beyond that.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Name of the scene built last; the tests read it to see which scene a frame ended in.
    /// </summary>
    public static string scene;
    static int frame;
    /// <summary>
    /// Time not yet spent in 0.02 s physics steps, carried between frames: dt=0.01 runs no step and
    /// leaves 0.01, so a following dt=0.04 makes 0.05 and runs two steps.
    /// </summary>
    static float physicsTime;
    /// <summary>
    /// Contact pairs from the last physics step, each as two names sorted ordinally and joined by
    /// '+'.
    /// </summary>
    static HashSet<string> touching = new HashSet<string>();
    /// <summary>
    /// Last line printed for each object, so Print writes only objects whose state changed.
    /// </summary>
    static readonly Dictionary<GameObject, string> shown = new Dictionary<GameObject, string>();

    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Load("0");
        for (string line; (line = Console.ReadLine()) != null;) Frame(line);
    }

    /// <summary>
    /// Returns the earliest object of that name, so a kept object wins over a newer one of the same
    /// name; an unknown name throws.
    /// </summary>
    public static GameObject Find(string name) { return GameObject.all.First(g => g.name == name); }

    public static void Load(string name)
    {
        // Forgets old contacts and printed lines too, so no exit message goes to a removed object
        // and the new scene prints in full.
        GameObject.all.RemoveAll(g => !g.kept);
        touching.Clear();
        shown.Clear();
        physicsTime = 0;
        // RemoveAll keeps the order and new objects are appended, so everything past this count
        // was made by this load.
        int before = GameObject.all.Count;
        scene = name;
        if (name == "0")
        {
            var music = Make("Music", 0, 0);
            music.AddComponent<AudioSource>();
            Make("Splash", 0, 0).AddComponent<splashController>().portaAudio = music;
        }
        else if (name == "1")
        {
            Player("Player1", "Player", -2, p => p.AddComponent<Player1Controller>());
            Player("Player2", "Player2", 2, p => p.AddComponent<Player2Controller>());
            var box = Make("Box", 4, 0);
            box.tag = "Cubo";
            box.AddComponent<SpriteRenderer>();
            box.AddComponent<Collider2D>();
            var boxController = box.AddComponent<BoxController>();
            // Names the sprites box0, box1 and so on, which is how the output and the tests read
            // the box state.
            boxController.contadorMax = boxController.sprites.Length;
            for (int i = 0; i < boxController.contadorMax; i++) boxController.sprites[i] = new Sprite { name = "box" + i };
            var ladder = Make("Ladder", -4, 0);
            ladder.AddComponent<Ladder>();
            ladder.AddComponent<Collider2D>();
            var train = Make("Train", 12, 0);
            train.AddComponent<TrainController>().speed = 5;
            train.AddComponent<Collider2D>();
            var timeLine = Make("TimeLine", 0, 0).AddComponent<TimeLineController>();
            timeLine.train = train;
            var label = Make("Label", 0, 5).AddComponent<labelScript>();
            label.textObject = label.gameObject.AddComponent<Text>();
            label.timeLineController = timeLine;
        }
        else Make("GameOver", 0, 0).AddComponent<GameOverController>();
        var created = GameObject.all.Skip(before).ToList();
        // Awake reaches every new object before any Start; kept objects get neither again.
        foreach (var g in created) g.SendMessage("Awake");
        foreach (var g in created) g.SendMessage("Start");
        Console.WriteLine("scene " + name);
        Print();
    }

    static GameObject Make(string name, float x, float y)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector2(x, y);
        return g;
    }

    static void Player(string name, string tag, float x, Func<GameObject, Component> controller)
    {
        // The player stands at y 1 over its own ground at y 0 on layer 8, and its feet sit on the
        // ground's position, so a circle check from the feet with mask 1 << 8 = 256 finds that
        // ground.
        var p = Make(name, x, 1);
        p.tag = tag;
        p.AddComponent<Rigidbody2D>();
        p.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        p.AddComponent<Animator>();
        p.AddComponent<AudioSource>();
        p.AddComponent<Collider2D>();
        var ground = Make("Ground", x, 0);
        ground.layer = 8;
        ground.AddComponent<Collider2D>();
        // dynamic sets the fields by name because the two controller classes share no type that
        // declares them; a missing field throws at run time.
        dynamic c = controller(p);
        c.maxSpeed = 5f;
        c.jumpPower = 8f;
        c.fixAmount = 5;
        c.Walk = new AudioClip { name = "walk" };
        c.Fix = new AudioClip { name = "fix" };
        c.Damage = new AudioClip { name = "damage" };
        c.Climb = new AudioClip { name = "climb" };
        c.groundLayer = new LayerMask { value = 1 << ground.layer };
        c.groundCheck = Make(name + "Feet", x, 0).transform;
    }

    // One frame: a physics step with the contacts for each 0.02 s of it, then every object's Update, then the scene asked for is loaded.
    public static void Frame(string line)
    {
        Console.WriteLine($"frame {++frame}: {line}");
        // Axes and keys last one frame, so a held input must be repeated on every line.
        Input.axes.Clear();
        Input.keys.Clear();
        Time.deltaTime = 0.02f;
        var now = new HashSet<string>();
        // Each item is dt=seconds, an axis as name=value, a contact as names joined by '+', or
        // else a key pressed this frame; "Player1+Box,Vertical=1" gives the pair Box+Player1 and
        // one axis.
        foreach (var item in line.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
        {
            var pair = item.Split('=');
            if (pair.Length == 2 && pair[0] == "dt") Time.deltaTime = float.Parse(pair[1], CultureInfo.InvariantCulture);
            else if (pair.Length == 2) Input.axes[pair[0]] = float.Parse(pair[1], CultureInfo.InvariantCulture);
            else if (item.Contains('+')) now.Add(string.Join("+", item.Split('+').Order(StringComparer.Ordinal)));
            else Input.keys.Add(item);
        }
        for (physicsTime += Time.deltaTime; physicsTime >= 0.02f; physicsTime -= 0.02f)
        {
            // Only the first step of a frame can see new or lost pairs, since touching then equals
            // now and later steps send only the stay message; enter gets a Collision2D, stay and
            // exit the other collider.
            foreach (var pair in now.Except(touching)) Contact(pair, "OnCollisionEnter2D", (other, own) => new Collision2D { collider = other, otherCollider = own });
            foreach (var pair in now) Contact(pair, "OnTriggerStay2D", (other, own) => other);
            foreach (var pair in touching.Except(now)) Contact(pair, "OnTriggerExit2D", (other, own) => other);
            touching = now;
        }
        // A copy, so objects made during Update do not break the loop.
        foreach (var g in GameObject.all.ToList()) g.SendMessage("Update");
        var requested = SceneManager.requested;
        // Cleared before loading, so a scene asked for in the new scene's Awake or Start waits for
        // the end of the next frame.
        SceneManager.requested = null;
        if (requested != null) Load(requested);
        else Print();
    }

    static void Contact(string pair, string message, Func<Collider2D, Collider2D, object> argument)
    {
        // both[0] is the name that sorts first; each side gets the other's collider.
        var both = pair.Split('+').Select(name => Find(name).GetComponent<Collider2D>()).ToArray();
        both[0].gameObject.SendMessage(message, argument(both[1], both[0]));
        both[1].gameObject.SendMessage(message, argument(both[0], both[1]));
    }

    static void Print()
    {
        foreach (var g in GameObject.all)
        {
            var s = $"{g.name} at {Show(g.transform.position)}";
            var body = g.GetComponent<Rigidbody2D>();
            if (body != null) s += $" v={Show(body.velocity)} gravity={body.gravityScale}";
            var renderer = g.GetComponent<SpriteRenderer>();
            if (renderer != null) s += $" sprite={renderer.sprite?.name}{(renderer.flipX ? " flipX" : "")}";
            var animator = g.GetComponent<Animator>();
            if (animator != null) s += string.Concat(animator.parameters.Select(p => $" {p.Key}={p.Value}"));
            var text = g.GetComponent<Text>();
            if (text != null) s += $" text={text.text}";
            if (shown.TryGetValue(g, out var last) && last == s) continue;
            shown[g] = s;
            Console.WriteLine("  " + s);
        }
    }

    /// <summary>
    /// At most two decimals and no trailing zeros: 9.5 shows as 9.5, 1/3 as 0.33.
    /// </summary>
    static string Show(Vector2 v) { return $"({v.x:0.##},{v.y:0.##})"; }
}
