// Example host: does the Unity engine's part on the stand-in in stubs/UnityEngine. It builds scene
// 0, "Match", as its Unity scene holds it, and plays it from typed keys.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

/// <summary>
/// The match scene, in world units with y up; the fields hold the current build's objects.
/// </summary>
public static class Match
{
    /// <summary>
    /// Length of every stepped frame in seconds, so one second of play is 50 frames.
    /// </summary>
    public const float Frame = 0.02f;

    static readonly Color blue = new Color(0.2f, 0.4f, 1), yellow = new Color(1, 0.85f, 0.1f);

    /// <summary>
    /// Set by Build each time the scene is built; Status reads their positions.
    /// </summary>
    public static Player down, top;

    public static HP hp;

    public static void Load()
    {
        SceneManager.AddScene("Match", Build);
        // LoadScene first takes every object out of play and then runs Build; index 0 is this
        // scene only while it is the first one added, as it is when Main calls Load once.
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Steps frames of Frame seconds for that long, or until the game quits.
    /// </summary>
    public static void Play(float seconds)
    {
        // The frame count is seconds / Frame rounded to the nearest whole number, so 1 second runs
        // 50 frames and 0.01 seconds, half a frame, rounds to none.
        for (int i = 0; i < Math.Round(seconds / Frame) && !Application.hasQuit; i++)
        {
            Engine.Step(Frame);
        }
    }

    public static string Status()
    {
        // Down's win object is checked first, so if both are active the line reports Down.
        string win = hp.uiDownWin.activeSelf ? "Down" : hp.uiTopWin.activeSelf ? "Top" : "-";
        // bar is the down bar's x scale, which Bar starts at 4; bullets counts only Bullet
        // components in play, so the prefabs that MakeAsset kept out of play are never counted.
        return string.Format(CultureInfo.InvariantCulture, "t={0:0.00} bar={1:0.00} down=({2:0.00},{3:0.00}) ammo={4} top=({5:0.00},{6:0.00}) ammo={7} bullets={8} win={9}",
            Time.time, hp.downHp.localScale.x, down.transform.position.x, down.transform.position.y, Player.currentBulletCountDown,
            top.transform.position.x, top.transform.position.y, Player.currentBulletCountTop, UnityEngine.Object.FindObjectsOfType<Bullet>().Length, win);
    }

    static void Build()
    {
        Box("Wall", "Wall", new Vector3(-5.5f, 0), 0, 0.2f, 14);
        Box("Wall", "Wall", new Vector3(5.5f, 0), 0, 0.2f, 14);
        // The keys go in the order Up, Down, Left, Right, Shoot, which MakePlayer reads as keys[0]
        // to keys[4]; this player's area corners span y -5 to -2.
        down = MakePlayer(Player.PlayerID.Blue, "PlayerDown", -4, 0, new[] { KeyCode.W, KeyCode.S, KeyCode.A, KeyCode.D, KeyCode.Space },
            new Vector3(-4.5f, -5), new Vector3(4.5f, -2), blue, Player.ColorID.Blue);
        // Turned 180 degrees to face the down player, with its area at y 2 to 5.
        top = MakePlayer(Player.PlayerID.yellow, "PlayerTop", 4, 180, new[] { KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.Return },
            new Vector3(-4.5f, 2), new Vector3(4.5f, 5), yellow, Player.ColorID.yellow);
        // Each region sits at y -5.6 or 5.6, beyond the player on its side at y -4 or 4.
        Region(Player.ColorID.Blue, -5.6f);
        Region(Player.ColorID.yellow, 5.6f);

        // The left deflector gets a Rotate component; the right one is turned by RandomRotation
        // whenever its Timer fires.
        Box("Deflector", "Wall", new Vector3(-3, 0), 0, 0.2f, 1.5f).AddComponent<Rotate>();
        GameObject deflector = Box("Deflector", "Wall", new Vector3(3, 0), 0, 0.2f, 1.5f);
        Timer timer = deflector.AddComponent<Timer>();
        // The Timer's event is made here, and RandomRotation's Doit on the same object is added as
        // its listener.
        timer.Action = new UnityEvent();
        timer.Action.AddListener(deflector.AddComponent<RandomRotation>().Doit);

        // Status reads the bars and win objects set on this HP.
        hp = new GameObject("HP").AddComponent<HP>();
        hp.downHp = Bar("DownHp");
        hp.topHp = Bar("TopHp");
        hp.uiDownWin = new GameObject("DownWin");
        hp.uiDownWin.SetActive(false);
        hp.uiTopWin = new GameObject("TopWin");
        hp.uiTopWin.SetActive(false);
        hp.ready = new GameObject("Ready").AddComponent<Animator>();
        Control control = new GameObject("Control").AddComponent<Control>();
        control.playerDown = down;
        control.playerTop = top;
        new GameObject("Camera").AddComponent<CameraFixed>();
    }

    /// <summary>
    /// z 0 stands the box upright, z 90 lays it down.
    /// </summary>
    static GameObject Box(string name, string tag, Vector3 position, float z, float width, float height)
    {
        // The box's collider extents use its rotation at each physics check, so z 90 with width
        // 0.2 and height 7.4 gives half-sizes of 3.7 across and 0.1 up.
        GameObject box = new GameObject(name);
        box.tag = tag;
        box.transform.position = position;
        box.transform.rotation = Quaternion.Euler(0, 0, z);
        box.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return box;
    }

    static Player MakePlayer(Player.PlayerID id, string tag, float y, float z, KeyCode[] keys, Vector3 areaL, Vector3 areaR, Color color, Player.ColorID colorID)
    {
        // The tag doubles as the object's name; the player box is 1 wide and 0.5 tall.
        Player player = Box(tag, tag, new Vector3(0, y), z, 1, 0.5f).AddComponent<Player>();
        player.playerId = id;
        player.Up = keys[0];
        player.Down = keys[1];
        player.Left = keys[2];
        player.Right = keys[3];
        player.Shoot = keys[4];
        // The area points are top-level objects rather than children, so they stay where they are
        // placed while the player moves.
        player.areaL = new GameObject("AreaL").transform;
        player.areaL.position = areaL;
        player.areaR = new GameObject("AreaR").transform;
        player.areaR.position = areaR;
        player.cover = player.gameObject.AddComponent<SpriteRenderer>();
        player.playerColor = color;
        // Indexed by the bullet count, 0 to 5.
        player.sprBulletCount = Enumerable.Range(0, 6).Select(i => Child("Indicator", player.transform).AddComponent<SpriteRenderer>()).ToArray();
        // Child starts at the world origin and SetParent keeps that place, so the next line must
        // set the local offset.
        player.shooter = Child("Shooter", player.transform).AddComponent<Shooter>();
        // The offset turns with the parent, so on the top player at y 4 turned 180 degrees the
        // shooter ends up at world y 3.4.
        player.shooter.transform.localPosition = new Vector3(0, 0.6f);
        player.shooter.transform.localRotation = Quaternion.identity;
        player.shooter.preBullet = BulletPrefab(colorID);
        return player;
    }

    static GameObject Child(string name, Transform parent)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent);
        return child;
    }

    static Rigidbody2D BulletPrefab(Player.ColorID colorID)
    {
        // The prefab is built as a plain box at the origin, then kept out of play by MakeAsset
        // below.
        GameObject prefab = Box("Bullet", "Untagged", new Vector3(), 0, 0.2f, 0.2f);
        prefab.AddComponent<TrailRenderer>();
        Bullet bullet = prefab.AddComponent<Bullet>();
        bullet.colorID = colorID;
        bullet.speed = 10;
        bullet.downColorStart = blue;
        // The end colours keep the player's hue with alpha 0.
        bullet.downColorEnd = new Color(blue.r, blue.g, blue.b, 0);
        bullet.topColorStart = yellow;
        bullet.topColorEnd = new Color(yellow.r, yellow.g, yellow.b, 0);
        // MakeAsset only takes the object out of play, so the Rigidbody2D added after it is still
        // copied by Instantiate, while the prefab itself never moves or collides.
        Engine.MakeAsset(prefab);
        return prefab.AddComponent<Rigidbody2D>();
    }

    /// <summary>
    /// Lying bars behind a player: the long one bounces and recolours, the last one removes.
    /// </summary>
    static void Region(Player.ColorID colorID, float y)
    {
        MainFireObject region = new GameObject("Region").AddComponent<MainFireObject>();
        region.colorID = colorID;
        // Lying at z 90, the long bar spans x -5.5 to 1.9 and the short one x 2.0 to 5.5, leaving
        // a 0.1 gap between them.
        Box("Bar", "Untagged", new Vector3(-1.8f, y), 90, 0.2f, 7.4f).transform.SetParent(region.transform);
        Box("Bar", "Untagged", new Vector3(3.75f, y), 90, 0.2f, 3.5f).transform.SetParent(region.transform);
        // What the editor's context menu made of the children.
        region.gameObject.SendMessage("Reset");
    }

    static Transform Bar(string name)
    {
        Transform bar = new GameObject(name).transform;
        bar.localScale = new Vector3(4, 0.3f, 1);
        return bar;
    }
}

public static class Program
{
    /// <summary>
    /// Each input line, `seconds [KeyCode ...]`, holds those keys for that long; a status line
    /// follows.
    /// </summary>
    public static void Main()
    {
        Match.Load();
        string line;
        // The run ends when the game quits or input runs out.
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            // Repeated spaces give no empty words, and a blank line is skipped without stepping
            // any frame.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            // The keys replace the previously held set, so a line with only seconds releases every
            // key; Enum.Parse is case-sensitive and throws on a name that is not a KeyCode.
            Input.Hold(words.Skip(1).Select(Enum.Parse<KeyCode>).ToArray());
            // Held keys take effect at the first frame stepped here, and a key not held on the
            // previous line counts as pressed only in that frame; float.Parse throws on a first
            // word that is not a number.
            Match.Play(float.Parse(words[0], CultureInfo.InvariantCulture));
            Console.WriteLine(Match.Status());
        }
    }
}
