/*
 * Runs the game's components that work outside a match, one per test: each test builds its
 * GameObjects and components directly, advances time with Match.Play, and makes the pointer,
 * message and method calls itself. The constructor resets the engine so every test starts from an
 * empty scene. Event wires a callback into a UnityEvent field the way a scene would. The
 * assertions then read back state, text, tags, sprites, transforms and PlayerPrefs.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The jobs outside the match (JOBS.md 6 to 14), each started as Unity starts it, the test doing
/// the host's part.
/// </summary>
public class JobTests
{
    public JobTests()
    {
        // xUnit builds a new instance for each test, so this reset runs before every test; without
        // it, objects from an earlier test would still be found.
        Engine.Reset();
    }

    /// <summary>
    /// Wraps one callback, so a test can count how often a component raises the event.
    /// </summary>
    static UnityEvent Event(Action call)
    {
        UnityEvent unityEvent = new UnityEvent();
        unityEvent.AddListener(call);
        return unityEvent;
    }

    /// <summary>
    /// Compares x and y only, to three decimals; z is ignored.
    /// </summary>
    static void AssertNear(float x, float y, Vector3 actual)
    {
        Assert.Equal(x, actual.x, 3);
        Assert.Equal(y, actual.y, 3);
    }

    [Fact]
    public void ScoresShowInThePlayersColourAndTheWinReactivatesThePlayers()
    {
        GameManagerA manager = new GameObject("GameManager").AddComponent<GameManagerA>();
        // With WinScore 2, a player's second point wins.
        manager.WinScore = 2;
        manager.playerScores = Enumerable.Range(0, 2).Select(i => new GameObject("Score").AddComponent<Text>()).ToList();
        // Players are told apart by their renderer colour, blue then yellow, and the score text
        // takes that colour.
        GameResult[] players = new[] { new Color(0, 0, 1), new Color(1, 1, 0) }.Select(color =>
        {
            GameObject player = new GameObject("Player");
            player.AddComponent<SpriteRenderer>().color = color;
            return player.AddComponent<GameResult>();
        }).ToArray();
        // One frame starts the components; IDs follow creation order.
        Match.Play(Match.Frame);
        Assert.Equal(new[] { 0, 1 }, players.Select(p => p.ID));

        players[1].GainScore();
        // Only the scoring player's text is switched on.
        Assert.False(manager.playerScores[0].enabled);
        Assert.True(manager.playerScores[1].enabled);
        Assert.Equal(new Color(1, 1, 0), manager.playerScores[1].color);
        Assert.Equal("Player 1 : 1", manager.playerScores[1].text);

        // Player 0 is switched off, so the win can be seen turning it back on.
        players[0].gameObject.SetActive(false);
        // The win is written to the console, so the output is captured and the old writer put back
        // before the asserts.
        TextWriter output = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        players[1].GainScore();
        Console.SetOut(output);
        Assert.Contains("Player 1 : Win", log.ToString());
        Assert.True(players[0].gameObject.activeSelf);
    }

    [Fact]
    public void UIButtonPressesEveryFrameWhileHeldAndSwapsSprites()
    {
        GameObject gameObject = new GameObject("Button");
        SpriteRenderer renderer = gameObject.AddComponent<SpriteRenderer>();
        UIButton button = gameObject.AddComponent<UIButton>();
        button.normal = new Sprite();
        button.press = new Sprite();
        int down = 0, press = 0, up = 0;
        button.ButtonDown = Event(() => down++);
        button.ButtonPress = Event(() => press++);
        button.ButtonUp = Event(() => up++);
        // The first frame sets the normal sprite.
        Match.Play(Match.Frame);
        Assert.Same(button.normal, renderer.sprite);

        ((IPointerDownHandler)button).OnPointerDown(new PointerEventData());
        // The down call also raises one press, before any frame has run.
        Assert.Equal((1, 1), (down, press));
        // Each held frame adds one press: two frames take the count from 1 to 3.
        Match.Play(2 * Match.Frame);
        Assert.Equal(3, press);
        ((IPointerUpHandler)button).OnPointerUp(new PointerEventData());
        // After the release, two frames add no press, and up has fired once.
        Match.Play(2 * Match.Frame);
        Assert.Equal((1, 3, 1), (down, press, up));

        button.OnButtonPress();
        Assert.Same(button.press, renderer.sprite);
        button.OnButtonNormal();
        Assert.Same(button.normal, renderer.sprite);
    }

    [Fact]
    public void JoystickKnobFollowsThePointerInsideTheCircleAndStaysOnItOutside()
    {
        Joystick joystick = new GameObject("Joystick", typeof(RectTransform)).AddComponent<Joystick>();
        // The rect is centred at (100, 100) and is 200 wide, so the knob's circle has radius 100.
        joystick.rectTransform.localPosition = new Vector3(100, 100);
        joystick.rectTransform.sizeDelta = new Vector2(200, 200);
        joystick.content = (RectTransform)new GameObject("Knob", typeof(RectTransform)).transform;
        // (150, 120) is about 54 from the centre, inside the circle, so the knob goes to the
        // pointer.
        joystick.OnDrag(new PointerEventData { position = new Vector2(150, 120) });
        AssertNear(150, 120, joystick.content.position);
        // (400, 500) is 500 away along (300, 400); scaled to radius 100 this is (60, 80), so the
        // knob goes to (160, 180).
        joystick.OnDrag(new PointerEventData { position = new Vector2(400, 500) });
        AssertNear(160, 180, joystick.content.position);

        // On a canvas whose origin is off the screen's corner the centre is the rect's screen position.
        joystick.transform.SetParent(new GameObject("Canvas").transform);
        joystick.transform.parent.position = new Vector3(50, 50);
        // The parent's offset moves the centre to (150, 150), and (200, 170) is inside the circle.
        joystick.OnDrag(new PointerEventData { position = new Vector2(200, 170) });
        AssertNear(200, 170, joystick.content.position);
        // Again (300, 400) from the centre, so 100 along it gives (210, 230).
        joystick.OnDrag(new PointerEventData { position = new Vector2(450, 550) });
        AssertNear(210, 230, joystick.content.position);
    }

    [Fact]
    public void LoadSceneBuildsTheNamedSceneInPlaceOfTheOldOne()
    {
        Game.ButtonAction action = null;
        GameObject arena = null;
        // Scenes are indexed in the order they are added, so 0 is Menu; each builder keeps what it
        // makes.
        SceneManager.AddScene("Menu", () => action = new GameObject("Button").AddComponent<Game.ButtonAction>());
        SceneManager.AddScene("Arena", () => arena = new GameObject("Arena"));
        SceneManager.LoadScene(0);
        action.LoadScene("Arena");
        // A destroyed object tests false, so the Menu's button went when Arena was built.
        Assert.False(action);
        Assert.True(arena);
    }

    [Fact]
    public void TimerDrivesRandomRotationUntilStoppedAndRotateTurnsEachFrame()
    {
        GameObject deflector = new GameObject("Deflector");
        Timer timer = deflector.AddComponent<Timer>();
        float[] angles = new float[5];
        int calls = 0;
        timer.Action = Event(deflector.AddComponent<RandomRotation>().Doit);
        // This listener records the z angle after each random turn; Math.Min keeps any call after
        // the fifth inside the array.
        timer.Action.AddListener(() => angles[Math.Min(calls++, 4)] = deflector.transform.rotation.eulerAngles.z);
        Rotate rotate = new GameObject("Rotate").AddComponent<Rotate>();
        rotate.speed = 3;

        // The timer fires on the first frame, and Rotate turns 3 degrees a frame.
        Match.Play(Match.Frame);
        Assert.Equal(1, calls);
        Assert.Equal(3, rotate.transform.rotation.eulerAngles.z, 3);
        Match.Play(0.98f);
        Assert.Equal(1, calls);
        Match.Play(Match.Frame);
        Assert.Equal(2, calls);
        // 153 is 3 × 51 frames: the first frame, the 49 frames of 0.98 s, and one more. The second
        // call lands one second after the first.
        Assert.Equal(153, rotate.transform.rotation.eulerAngles.z, 3);
        // Three more seconds give three more calls, five in all.
        Match.Play(3);
        Assert.Equal(5, calls);
        // Euler z runs from 0 to 360, so this keeps every random angle within 75 degrees of
        // upright; differing values show the angle is random.
        Assert.All(angles, z => Assert.True(z <= 75 || z >= 285));
        Assert.True(angles.Distinct().Count() > 1);

        timer.StopTimer();
        Match.Play(2);
        Assert.Equal(5, calls);
    }

    [Fact]
    public void ColourRegionGivesItsChildrenItsColourAndTags()
    {
        MainFireObject region = new GameObject("Region").AddComponent<MainFireObject>();
        region.colorID = Player.ColorID.yellow;
        GameObject[] bars = Enumerable.Range(0, 3).Select(i => new GameObject("Bar")).ToArray();
        foreach (GameObject bar in bars)
        {
            bar.AddComponent<BoxCollider2D>();
            bar.transform.SetParent(region.transform);
        }
        // Sent as the editor sends Reset: the third bar is tagged Destroy and the others Fire, and
        // each gets a FireObject in the region's colour.
        region.gameObject.SendMessage("Reset");
        Assert.Equal(new[] { "Fire", "Fire", "Destroy" }, bars.Select(b => b.tag));
        Assert.All(bars, b => Assert.Equal(Player.ColorID.yellow, b.GetComponent<FireObject>().color));

        region.colorID = Player.ColorID.Blue;
        bars[1].SetActive(false);
        // After the frame, the inactive bar keeps yellow while an active one turns blue.
        Match.Play(Match.Frame);
        Assert.Equal(Player.ColorID.Blue, bars[0].GetComponent<FireObject>().color);
        Assert.Equal(Player.ColorID.yellow, bars[1].GetComponent<FireObject>().color);
    }

    [Fact]
    public void CameraFixedDropsTheStoredScreenKeysOnWake()
    {
        string[] screenKeys = { "Screenmanager Resolution Height", "Screenmanager Resolution Width", "Screenmanager Is Fullscreen mode" };
        // Volume is set too, to show that keys other than the screen ones are kept.
        foreach (string key in screenKeys.Append("Volume"))
        {
            PlayerPrefs.SetInt(key, 1);
        }
        new GameObject("Camera").AddComponent<CameraFixed>();
        // The frame runs the camera's wake.
        Match.Play(Match.Frame);
        Assert.All(screenKeys, key => Assert.False(PlayerPrefs.HasKey(key)));
        Assert.True(PlayerPrefs.HasKey("Volume"));
    }

    [Fact]
    public void AngleConvertsBetweenDirectionsAndRotations()
    {
        Angle angle = new Angle();
        // Degrees from up, turning counter-clockwise: 0 gives (0, 1) and 90 gives (-1, 0).
        AssertNear(0, 1, angle.RotationToVector(0));
        AssertNear(-1, 0, angle.RotationToVector(90));
        // (1, 1) is 45 degrees clockwise of up, so -45, which maps back to (0.7071, 0.7071).
        Assert.Equal(-45, angle.DirectToRotation(1, 1), 3);
        AssertNear(0.7071f, 0.7071f, angle.RotationToVector(-45));
        Assert.Equal(180, angle.DirectToRotation(0, -1), 3);
        Assert.Equal(-90, angle.DirectToRotation(1, 0), 3);
        Assert.Equal(90, angle.DirectToRotation(-1, 0), 3);
        // Unlike RotationToVector, this takes radians measured from the x axis.
        AssertNear(0, 1, angle.RotationToDirect((float)Math.PI / 2));
    }
}
