// The engine's host: builds the level, runs the frames, and turns typed commands into input and contacts.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Play
{
    /// <summary>
    /// Loads the level, prints its first status, then runs each input line as a command and prints
    /// the result until input ends.
    /// </summary>
    static void Main()
    {
        Load();
        Console.WriteLine(Status());
        for (string line; (line = Console.ReadLine()) != null;) Console.WriteLine(Command(line));
    }

    /// <summary>
    /// Registers Level as scene 0 and loads it, which empties the scene and builds it again; the
    /// Frame after that gives each placed object its Start and first Update before any command
    /// runs.
    /// </summary>
    public static void Load()
    {
        SceneManager.scenes[0] = Level;
        SceneManager.LoadScene(0);
        GameObject.Frame();
    }

    /// <summary>
    /// The object is not placed, so it stays out of the scene until Place is called on it or on an
    /// ancestor.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged", params Type[] components)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.SetParent(parent, false);
        g.transform.localPosition = new Vector3(x, y, z);
        foreach (var c in components) g.AddComponent(c);
        return g;
    }

    /// <summary>
    /// Every object already has a Transform, so asking for one returns it instead of adding a
    /// second.
    /// </summary>
    static T Child<T>(Component parent, string name, float y = 0, float z = 0) where T : Component
    {
        var g = Make(name, parent.transform, 0, y, z);
        return g.GetComponent<T>() ?? g.AddComponent<T>();
    }

    // Scene 0, with the values that the inspector would hold.
    static void Level()
    {
        var manager = Make("Manager", components: typeof(managerRoot)).GetComponent<managerRoot>();
        manager.maxTotal = 10;
        manager.rootLimit = 5;
        manager.rootValue = Child<Text>(manager, "roots");
        manager.crownValue = Child<Text>(manager, "crowns");
        manager.evilValue = Child<Text>(manager, "evil");

        // Never placed: this root, the bullet and the land pieces stay out of the scene and are
        // only referenced by fields.
        var root = Make("root", components: new[] { typeof(Collider), typeof(rootspawn) }).GetComponent<rootspawn>();
        root.rootHP = 2;
        root.OBJprefab = root.gameObject;
        root.point = Child<Transform>(root, "tip", 1);
        root.sfx = Child<AudioSource>(root, "grow");

        var player = Make("Player", null, 0, 0, 0, "Player", typeof(CharacterController), typeof(SC_FPSController), typeof(killer)).GetComponent<SC_FPSController>();
        // The MainCamera tag is what Camera.main looks for.
        player.playerCamera = Child<Camera>(player, "Camera", 1.6f);
        player.playerCamera.gameObject.tag = "MainCamera";
        player.playerOBJ = player.playerCamera.transform;
        // spawnPoint hangs one unit ahead under the camera, so it follows the camera's pitch;
        // spawnRootPoint hangs two units ahead under the body.
        player.spawnPoint = Child<Transform>(player.playerCamera, "spawnPoint", 0, 1);
        player.spawnRootPoint = Child<Transform>(player, "spawnRootPoint", 0, 2);
        player.sfx = Child<AudioSource>(player, "shot");
        player.sfx_jump = Child<AudioSource>(player, "jump");
        player.bulletOBJ = Make("bullet", null, 0, 0, 0, "bullet", typeof(Rigidbody), typeof(Collider), typeof(bullet));
        player.rootOBJ = root.gameObject;

        var land = Make("Land", components: typeof(landSpawn)).GetComponent<landSpawn>();
        land.maxLand = 20;
        land.myObjects = new[] { Make("land"), Make("land") };

        var crown = Make("crown", null, 0, 9, 10, "Untagged", typeof(Collider), typeof(rot), typeof(crownSpawn)).GetComponent<crownSpawn>();
        crown.GetComponent<rot>().speed = 90;
        crown.crown = crown.gameObject;
        crown.sfx = Child<AudioSource>(crown, "ding");

        var item = Make("rootItem", null, 5, 9, 10, "Untagged", typeof(Collider), typeof(rot), typeof(rootItem)).GetComponent<rootItem>();
        item.GetComponent<rot>().speed = 90;
        item.item = item.gameObject;
        item.sfx = Child<AudioSource>(item, "pickup");

        // The enemy's OBJprefab is itself; Instantiate points a copy's references to its own parts
        // at the copy.
        var evil = Make("evilroot", null, 0, 0, 20, "enemy", typeof(Rigidbody), typeof(Collider), typeof(Animator), typeof(evilrootspawn)).GetComponent<evilrootspawn>();
        evil.anim = evil.GetComponent<Animator>();
        evil.rootMax = 3;
        evil.rootTime = 2;
        evil.rootHP = 3;
        evil.OBJprefab = evil.gameObject;
        evil.point = Child<Transform>(evil, "tip", 1);
        evil.sfx = Child<AudioSource>(evil, "spread");
        evil.sfx_hit = Child<AudioSource>(evil, "hit");
        evil.sfx_death = Child<AudioSource>(evil, "death");

        var killer = Make("killer", null, 0, -20, 0, "killer", typeof(Collider));
        // Place also places children such as the HUD texts and sounds; killer is a GameObject
        // rather than a component, so it is placed apart.
        foreach (var g in new Component[] { manager, player, land, crown, item, evil }) g.gameObject.Place();
        killer.Place();
    }

    static void Frames(int count)
    {
        // Input is held for all frames of one command and cleared only after, so walk 1 0 60
        // pushes forward for 60 frames and the next command starts from no input.
        for (int i = 0; i < count; i++) GameObject.Frame();
        Input.down.Clear();
        Input.axes.Clear();
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
    static string Numbers(Vector3 v) => string.Format(CultureInfo.InvariantCulture, "{0:F1} {1:F1} {2:F1}", v.x, v.y, v.z);
    /// <summary>
    /// Place appends, so the last root-level match is the most recently placed copy; null when
    /// there is none.
    /// </summary>
    static GameObject Newest(string name) => GameObject.scene.LastOrDefault(g => g.transform.parent == null && g.name == name);

    // Runs one typed command and returns the line to print.
    public static string Command(string line)
    {
        // The two added spaces give w at least three entries, so jump splits into jump and two
        // empty strings and w[1] and w[2] can always be read.
        var w = (line.Trim() + "  ").Split(' ');
        var target = Newest(w[1]);
        var shot = Newest("bullet");
        var player = Newest("Player");
        var frames = 1;
        // hit, touch and where need their target, and hit also needs a bullet; hit crown with no
        // bullet returns no bullet here and runs no frame.
        if (w[0] is "hit" or "touch" or "where" && (target == null || w[0] == "hit" && shot == null))
            return "no " + (target == null ? w[1] : "bullet") + " here";
        switch (w[0])
        {
            case "run":
                Input.down.Add(KeyCode.LeftShift);
                goto case "walk";
            case "walk":
                Input.axes["Vertical"] = Number(w[1]);
                Input.axes["Horizontal"] = Number(w[2]);
                frames = (int)Number(w[3]);
                break;
            case "look":
                Input.axes["Mouse X"] = Number(w[1]);
                Input.axes["Mouse Y"] = Number(w[2]);
                break;
            case "jump":
                Input.down.Add("Jump");
                break;
            case "fire":
            case "plant":
                // Button 0 fires and 1 plants; like look, the press lasts the one default frame.
                Input.down.Add(w[0] == "fire" ? 0 : 1);
                break;
            case "wait":
                // Seconds become frames at 60 per second, rounded: 0.15 gives 9 and 0.02 gives 1.
                frames = (int)Math.Round(Number(w[1]) * 60);
                break;
            case "hit":
                // The bullet is told of the contact first, then the target, each given the other's
                // object.
                shot.SendMessage("OnCollisionEnter", new Collision { gameObject = target });
                target.SendMessage("OnCollisionEnter", new Collision { gameObject = shot });
                break;
            case "touch":
                // The target gets the player's CharacterController as the collider that entered
                // it, then the player gets the hit on the target.
                target.SendMessage("OnTriggerEnter", player.GetComponent<CharacterController>());
                player.SendMessage("OnControllerColliderHit", new ControllerColliderHit { gameObject = target });
                break;
            case "where":
                // Like an unknown command, where returns without running a frame.
                return $"{w[1]} {Numbers(target.transform.position)} facing {Numbers(target.transform.forward)}";
            default:
                return "unknown command: " + line;
        }
        Frames(frames);
        return Status();
    }

    public static string Status()
    {
        var m = GameObject.FindObjectOfType<managerRoot>();
        // Root-level objects are counted by name in ordinal order, so capitals come first: Land,
        // Manager, Player, then crown.
        var counts = GameObject.scene.Where(g => g.transform.parent == null).GroupBy(g => g.name).OrderBy(g => g.Key, StringComparer.Ordinal);
        return $"roots {m.rootValue.text} crowns {m.crownValue.text} evil {m.evilValue.text} | player {Numbers(Newest("Player").transform.position)} | "
            + string.Join(" ", counts.Select(g => g.Key + " " + g.Count()));
    }
}
