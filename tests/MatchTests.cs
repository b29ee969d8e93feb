/*
 * Plays whole matches on the example's scene. Each test resets the engine and loads the scene. It
 * then holds keys for stretches of time and checks the players, the bullets, the health bars and
 * the round's UI. Players' static bullet counts are read and set directly to set up cases.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The tests share the engine's and the game's statics: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The match's jobs (JOBS.md 1 to 5), played on the example's scene with held keys and frames.
/// </summary>
public class MatchTests
{
    public MatchTests()
    {
        Engine.Reset();
        // Builds the scene again for each test, so positions, bars and counts start from the
        // scene's values.
        Match.Load();
    }

    static void Play(float seconds, params KeyCode[] keys)
    {
        Input.Hold(keys);
        Match.Play(seconds);
    }

    static Rigidbody2D[] Bullets()
    {
        // Every Rigidbody2D found is counted as a bullet.
        return Object.FindObjectsOfType<Rigidbody2D>();
    }

    /// <summary>
    /// Within one frame's step of (x, y): a move is checked before it is made.
    /// </summary>
    static void AssertAt(float x, float y, Player player)
    {
        Assert.InRange(player.transform.position.x, x - 0.11f, x + 0.11f);
        Assert.InRange(player.transform.position.y, y - 0.11f, y + 0.11f);
    }

    [Fact]
    public void HeldKeysMovePlayersInsideTheirAreasTheSameWayOnScreenAfterTheReady()
    {
        Play(2.4f, KeyCode.A, KeyCode.W, KeyCode.LeftArrow, KeyCode.UpArrow);
        // After 2.4 s, held keys have not moved the players from their start points.
        Assert.Equal(new Vector3(0, -4), Match.down.transform.position);
        Assert.Equal(new Vector3(0, 4), Match.top.transform.position);
        Play(1.3f, KeyCode.A, KeyCode.W, KeyCode.LeftArrow, KeyCode.UpArrow);
        // Both players end at x = -4.5. The down player stops at y = -2 and the top player at y =
        // 5, so the same keys move both up the screen.
        AssertAt(-4.5f, -2, Match.down);
        AssertAt(-4.5f, 5, Match.top);
        Play(2, KeyCode.D, KeyCode.S, KeyCode.RightArrow, KeyCode.DownArrow);
        // The opposite keys reach the other limits: x = 4.5, with y = -5 and y = 2.
        AssertAt(4.5f, -5, Match.down);
        AssertAt(4.5f, 2, Match.top);
    }

    [Fact]
    public void ShootSpendsABulletAlongTheShootersFacingAndNoneWhenEmpty()
    {
        Play(2.4f, KeyCode.Space);
        Assert.Empty(Bullets());
        Play(0.2f);
        Play(Match.Frame, KeyCode.Space, KeyCode.Return);
        // Each key shoots once, taking the count from 5 to 4.
        Assert.Equal(4, Player.currentBulletCountDown);
        Assert.Equal(4, Player.currentBulletCountTop);
        Assert.False(Match.down.sprBulletCount[5].enabled);
        Assert.True(Match.down.sprBulletCount[4].enabled);
        // Ordered by colour, the down player's bullet comes first: it starts at the shooter and
        // moves up at 10, while the top player's moves straight down.
        Rigidbody2D[] shots = Bullets().OrderBy(b => b.GetComponent<Bullet>().colorID).ToArray();
        Assert.Equal(Match.down.shooter.transform.position, shots[0].transform.position);
        Assert.Equal(10, shots[0].velocity.y, 3);
        Assert.Equal(-10, shots[1].velocity.y, 3);
        Assert.Equal(0, shots[1].velocity.x, 3);

        Play(Match.Frame);
        Player.currentBulletCountDown = 0;
        Play(Match.Frame, KeyCode.Space);
        // With the count at 0, Space adds no bullet.
        Assert.Equal(2, Bullets().Length);
    }

    [Fact]
    public void RefillGivesOneBulletEveryHalfSecondUpToFiveAndEscapeQuits()
    {
        Play(0.1f);
        Player.currentBulletCountDown = 2;
        Match.down.sprBulletCount[3].enabled = false;
        // Waits at most 30 frames for the refill to raise the count of 2, which puts the test in
        // step with the refill.
        for (int i = 0; i < 30 && Player.currentBulletCountDown == 2; i++)
        {
            Play(Match.Frame);
        }
        Assert.Equal(3, Player.currentBulletCountDown);
        Assert.True(Match.down.sprBulletCount[3].enabled);
        Play(0.48f);
        Assert.Equal(3, Player.currentBulletCountDown);
        // 0.48 s after a refill nothing is added; 0.04 s more passes the half second.
        Play(0.04f);
        Assert.Equal(4, Player.currentBulletCountDown);
        Play(1.5f);
        // 1.5 s would add three, but the count stops at 5.
        Assert.Equal(5, Player.currentBulletCountDown);

        Assert.False(Application.hasQuit);
        Play(Match.Frame, KeyCode.Escape);
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void BulletsBounceRecolourVanishOrHitByWhatTheyMeet()
    {
        Play(2.6f);
        // Off the left wall at 60 degrees: the heading mirrored, the speed kept.
        Match.down.shooter.transform.localRotation = Quaternion.Euler(0, 0, 60);
        Play(Match.Frame, KeyCode.Space);
        Rigidbody2D shot = Bullets().Single();
        Vector2 before = shot.velocity;
        Play(0.7f);
        // 300 is -60 taken into the 0 to 360 range.
        Assert.Equal(300, shot.transform.rotation.eulerAngles.z, 2);
        Assert.Equal(-before.x, shot.velocity.x, 3);
        Assert.Equal(before.y, shot.velocity.y, 3);
        // Removed, so that Single finds only the next shot.
        Object.Destroy(shot.gameObject);

        // Off the blue Fire bar a yellow bullet turns back blue, then hits the top player.
        Play(0.3f, KeyCode.LeftArrow);
        Play(Match.Frame, KeyCode.Return);
        shot = Bullets().Single();
        Play(1);
        Assert.Equal(Player.ColorID.Blue, shot.GetComponent<Bullet>().colorID);
        Assert.Equal(10, shot.velocity.y, 3);
        // After a second the bullet is blue and heading up, with no hit yet.
        Assert.Equal(4, Match.hp.downHp.localScale.x, 3);
        Play(1);
        Assert.False(shot);
        // The hit on the top player raises downHp by 0.4.
        Assert.Equal(4.4f, Match.hp.downHp.localScale.x, 3);

        // The Destroy bar removes it.
        Play(1.4f, KeyCode.RightArrow);
        Play(Match.Frame, KeyCode.Return);
        shot = Bullets().Single();
        Play(1);
        Assert.False(shot);

        // A bullet of the player's own colour passes through.
        Match.down.shooter.transform.localRotation = Quaternion.Euler(0, 0, 180);
        // At 180 degrees the down player fires towards itself; the shot passes below it.
        Play(Match.Frame, KeyCode.Space);
        shot = Bullets().Single();
        Play(0.1f);
        Assert.True(shot.transform.position.y < Match.down.transform.position.y);
        Assert.True(shot);
        Assert.Equal(4.4f, Match.hp.downHp.localScale.x, 3);
    }

    [Fact]
    public void HitsTakeTheBarToAnEndAndTheSceneRestartsThreeSecondsAfterTheWin()
    {
        Play(0.9f);
        // The ready trigger is set between 0.9 s and 1.1 s.
        Assert.Null(Match.hp.ready.trigger);
        Play(0.2f);
        Assert.Equal("start", Match.hp.ready.trigger);
        Play(1.5f);
        // Ten top shots, each a frame plus 0.48 s apart, so the half-second refill keeps bullets
        // coming.
        for (int i = 0; i < 10; i++)
        {
            Play(Match.Frame, KeyCode.Return);
            Play(0.48f);
        }
        Play(0.5f);
        HP round = Match.hp;
        // The top player has won: only its banner shows and both bars are at 0.
        Assert.True(round.uiTopWin.activeSelf);
        Assert.False(round.uiDownWin.activeSelf);
        Assert.Equal(0, round.downHp.localScale.x, 3);
        Assert.Equal(0, round.topHp.localScale.x, 3);

        Play(2.5f);
        Assert.Same(round, Match.hp);
        // The count is set to 0 so the restart can be seen putting it back to 5.
        Player.currentBulletCountDown = 0;
        Play(0.6f);
        // The restart comes between 2.5 s and 3.1 s after the win, with a new HP and fresh bars.
        Assert.NotSame(round, Match.hp);
        Assert.False(Match.hp.uiTopWin.activeSelf);
        Assert.Equal(4, Match.hp.downHp.localScale.x, 3);
        Assert.Equal(5, Player.currentBulletCountDown);
    }
}
