/*
 * Drives the game through Play.Command, as the console host does, and checks the scene, the
 * manager's counters and the printed sounds and messages. The engine's state is static, and xUnit
 * makes a new instance for each test. The constructor therefore sends all console output to log
 * and reloads the level before each test. Run returns the status of its last command. Said hands
 * over what was printed since its last call and empties the log. All finds root-level objects by
 * name.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests stay in one class.
public class GameTests
{
    readonly StringWriter log = new();

    public GameTests()
    {
        Console.SetOut(log);
        Play.Load();
    }

    /// <summary>
    /// ToArray makes every command run, in order, before the last status is taken.
    /// </summary>
    static string Run(params string[] commands) => commands.Select(Play.Command).ToArray()[^1];
    /// <summary>
    /// Only root-level objects, so children such as a tip or the HUD texts are not counted.
    /// </summary>
    static GameObject[] All(string name) => GameObject.scene.Where(g => g.transform.parent == null && g.name == name).ToArray();
    static managerRoot Manager => GameObject.FindObjectOfType<managerRoot>();
    static Transform Player => All("Player")[0].transform;
    /// <summary>
    /// The bullet template is never placed, so its collider stands for something that is not the
    /// player.
    /// </summary>
    static Collider Bullet => GameObject.FindObjectOfType<SC_FPSController>().bulletOBJ.GetComponent<Collider>();

    string Said()
    {
        var said = log.ToString();
        log.GetStringBuilder().Clear();
        return said;
    }

    /// <summary>
    /// Checks that the single copy moved away from its start and lies inside the given box.
    /// </summary>
    static void Respawned(string name, Vector3 start)
    {
        var p = All(name).Single().transform.position;
        Assert.NotEqual(start, p);
        Assert.InRange(p.x, -64, 63);
        Assert.InRange(p.y, 8, 11);
        Assert.InRange(p.z, -64, 63);
    }

    [Fact]
    public void Move()
    {
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        // The cursor is unlocked first, so the lock seen after loading must come from the first
        // frame's Start.
        Play.Load();
        Assert.Equal((CursorLockMode.Locked, false), (Cursor.lockState, Cursor.visible));
        Run("look 45 0", "walk 1 0 60", "run 0 1 60");
        Assert.Equal(7.5f, Player.position.x, 3);
        Assert.Equal(-11.5f, Player.position.z, 3);
        // Two jumps give one jump sound: split on it, the log falls into two pieces.
        Run("jump", "jump");
        Assert.True(Player.position.y > 0);
        Assert.Equal(2, Said().Split("sound jump").Length);
        // 2 seconds is 120 frames; the controller stops the fall at y = 0.
        Run("wait 2");
        Assert.Equal(0, Player.position.y);
    }

    [Fact]
    public void Look()
    {
        var camera = Camera.main.transform;
        Run("look 45 10");
        Assert.Equal(1, Player.forward.x, 3);
        Assert.Equal(0, Player.forward.y, 3);
        Assert.Equal(0.342f, camera.forward.y, 3);
        Run("look 0 -100");
        Assert.Equal(-0.7071f, camera.forward.y, 3);
    }

    [Fact]
    public void Shoot()
    {
        Run("look 45 0", "fire", "wait 1");
        Assert.Contains("sound shot", Said());
        var shot = All("bullet").Single().transform.position;
        Assert.Equal(21, shot.x, 3);
        Assert.Equal(1.6f, shot.y, 3);
        // 1.1 seconds is 66 frames.
        Run("wait 1.1");
        Assert.Empty(All("bullet"));
        Assert.Null(Bullet.transform.parent);
        Run("fire", "hit crown");
        Assert.Single(All("bullet"));
        Run("hit evilroot");
        Assert.Empty(All("bullet"));
    }

    [Fact]
    public void Plant()
    {
        Run("look 45 0", "plant");
        Assert.Equal(2, All("root").Single().transform.position.x, 3);
        Assert.Equal(4, Manager.rootLimit);
        Manager.rootLimit = 0;
        Run("plant");
        Assert.Single(All("root"));
    }

    [Fact]
    public void Grow()
    {
        // 0.15 seconds is 9 frames.
        Run("plant", "wait 0.15");
        Assert.Equal(2, All("root").Length);
        Run("wait 1");
        Assert.Equal((5, 0), (All("root").Length, Manager.rootLimit));
        // Five pieces means four grow sounds.
        Assert.Equal(5, Said().Split("sound grow").Length);
        // Reloading restores every object; the higher limit lets growth go on longer.
        Play.Load();
        Manager.rootLimit = 50;
        Run("plant", "wait 2");
        Assert.Equal((10, 40), (All("root").Length, Manager.rootLimit));
        Run("fire", "hit root");
        Assert.Equal((10, 41), (All("root").Length, Manager.rootLimit));
        Run("fire", "hit root");
        Assert.Equal((9, 42), (All("root").Length, Manager.rootLimit));
    }

    [Fact]
    public void RootItem()
    {
        Run("fire", "hit rootItem");
        Assert.Contains("sound pickup", Said());
        Assert.Equal(6, Manager.rootLimit);
        Respawned("rootItem", new Vector3(5, 9, 10));
    }

    [Fact]
    public void Crown()
    {
        // A collider other than the player's controller does not count a crown.
        All("crown")[0].SendMessage("OnTriggerEnter", Bullet);
        Assert.Equal(0, Manager.crownCounter);
        Run("touch crown");
        Assert.Contains("sound ding", Said());
        Assert.Equal(1, Manager.crownCounter);
        Respawned("crown", new Vector3(0, 9, 10));
    }

    [Fact]
    public void EvilRoots()
    {
        Run("wait 1.9");
        Assert.Single(All("evilroot"));
        Run("wait 7");
        Assert.Equal(4, All("evilroot").Length);
        Run("touch evilroot");
        Assert.Contains("HIT PLAYER", Said());
        var root = All("evilroot").Last().GetComponent<evilrootspawn>();
        root.gameObject.SendMessage("OnTriggerEnter", Bullet);
        // Exactly one line has been printed since the last Said.
        Assert.Equal((2, "animation rootHit\n"), (root.rootHP, Said()));
        Run("fire", "hit evilroot");
        Assert.Equal(1, root.rootHP);
        Assert.Contains("sound hit\nanimation rootHit", Said());
        // 0.4 seconds is 24 frames; the dead root is still in the scene until 0.1 seconds, or 6
        // frames, later.
        Run("fire", "hit evilroot", "wait 0.4");
        Assert.Equal(1, Manager.evilCounter);
        Assert.Contains("sound death", Said());
        Assert.Equal(4, All("evilroot").Length);
        Run("wait 0.1");
        Assert.Equal(3, All("evilroot").Length);
    }

    [Fact]
    public void Land()
    {
        Run("wait 0.5");
        Assert.Equal(11, All("land").Length);
        Run("wait 2");
        Assert.Equal(21, All("land").Length);
        foreach (var p in All("land").Select(g => g.transform.position))
        {
            Assert.InRange(p.x, -16, 15);
            Assert.Equal(-16, p.y);
            Assert.InRange(p.z, -64, 63);
        }
    }

    [Fact]
    public void Killer()
    {
        Run("walk 1 0 30", "plant", "touch crown", "wait 2.1");
        // The counts follow ordinal order, capitals first.
        Assert.Equal("roots 5 crowns 0 evil 0 | player 0.0 0.0 0.0 | Land 1 Manager 1 Player 1 crown 1 evilroot 1 killer 1 land 1 rootItem 1", Run("touch killer"));
        Assert.Contains("deja la vaina", Said());
    }

    [Fact]
    public void Hud()
    {
        (Manager.rootLimit, Manager.crownCounter, Manager.evilCounter) = (7, 2, 3);
        // 0.02 seconds rounds to one frame, which is enough for the HUD texts to show the new
        // counters.
        Assert.StartsWith("roots 7 crowns 2 evil 3 |", Run("wait 0.02"));
    }

    [Fact]
    public void Spin()
    {
        Run("wait 0.5");
        Assert.Equal(-0.73, All("crown")[0].transform.forward.x, 2);
    }
}
