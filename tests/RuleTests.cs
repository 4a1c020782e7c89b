using System.Linq;
using UnityEngine;
using Xunit;
using static JobTests;

// The rules the jobs rest on.
public class RuleTests
{
    /// <summary>
    /// The retro set (610 320) in place of redux (400 320).
    /// </summary>
    private const string RetroLevel1 = "frames 1;click 480 300;frames 1;click 610 320;frames 1;click 335 198;frames 1;touch;frames 1;";

    [Fact]
    public void StoredOptionsOutOfRangeFallBackAndInRangeStay()
    {
        // Out-of-range values fall back, with 500 going to 200 and 0.5 going to 0.
        string output = Run("frames 1;print", "0", PrefsFile("paddleSpeed float 500;paddleDeadZone float 0.5"));
        Assert.Contains("pref paddleSpeed float 200", output);
        // The line break keeps 0 from matching a longer value.
        Assert.Contains("pref paddleDeadZone float 0\n", output);
        output = Run("frames 1;print", "0", PrefsFile("paddleSpeed float 120;paddleDeadZone float -0.03"));
        Assert.Contains("pref paddleSpeed float 120", output);
        Assert.Contains("pref paddleDeadZone float -0.03", output);
    }

    [Fact]
    public void BallSpeedIsHeldBetween45And50()
    {
        Run(ReduxLevel1 + Launch);
        Rigidbody ball = Find("Ball(Clone)").rigidbody;
        // 100 is cut to 50. The magnitude √2 ≈ 1.41 is raised to 45.
        ball.velocity = new Vector3(0, 0, 100);
        Player.Frame();
        Assert.Equal(50, ball.velocity.magnitude, 3);
        ball.velocity = new Vector3(1, 0, 1);
        Player.Frame();
        Assert.Equal(45, ball.velocity.magnitude, 3);
    }

    [Fact]
    public void PaddleIsHeldWithin14AndIsFasterInRetroAndOffsetByTheDeadZone()
    {
        // Full tilt for 20 frames would move 20 × 0.02 × 200 = 80, which is held at 14.
        Run(ReduxLevel1 + "tilt 0 -1 0;frames 20");
        Assert.Equal(14, Find("Paddle").transform.position.x);
        Run(ReduxLevel1 + "tilt 0 1 0;frames 20");
        Assert.Equal(-14, Find("Paddle").transform.position.x);
        Run(RetroLevel1 + "tilt 0 -0.25 0;frames 2");
        // Retro speed 240: 2 × 0.02 × 0.25 × 240 = 2.4.
        Assert.Equal(2 * 0.02f * 0.25f * 240, Find("Paddle").transform.position.x, 3);
        Run(ReduxLevel1 + "frames 2", "0", PrefsFile("paddleDeadZone float 0.04"));
        // With no tilt, the dead zone alone moves the paddle: -2 × 0.02 × 0.04 × 200 = -0.32.
        Assert.Equal(-2 * 0.02f * 0.04f * 200, Find("Paddle").transform.position.x, 3);
    }

    [Fact]
    public void OnlyTheLastBallEndsTheLevel()
    {
        Run(ReduxLevel1 + Launch + "hit Ball(Clone) Xball;frames 1");
        GameObject[] balls = GameObject.FindGameObjectsWithTag("Player");
        // z = 5 is out of play. The other ball moves sideways to stay in.
        balls[0].transform.position = new Vector3(0, 1, 5);
        balls[1].rigidbody.velocity = new Vector3(50, 0, 0);
        Player.Frame();
        Assert.Equal(BreakoutGameState.playing, BreakoutGame.SP.gameState);
        balls[1].transform.position = new Vector3(0, 1, 5);
        Player.Frame();
        Assert.Equal(BreakoutGameState.lost, BreakoutGame.SP.gameState);
    }

    [Fact]
    public void HighScoreIsSavedOnlyWhenBeatenUnderTheKeysOfItsSet()
    {
        // The stored 100 beats 15 and stays, but the level still unlocks.
        string output = Run(ReduxLevel1 + Launch + WinLevel + "print", "0", PrefsFile("reduxScore1 int 100"));
        Assert.Contains("Label \"High Score:  100\"", output);
        Assert.Contains("pref reduxScore1 int 100", output);
        Assert.Contains("pref levelsCompleted int 2", output);

        // Retro results go under retro keys and leave the redux keys alone.
        output = Run(RetroLevel1 + Launch + WinLevel + "print", "0", PrefsFile("reduxScore1 int 100"));
        Assert.Contains("Label \"New High Score:  15\"", output);
        Assert.Contains("pref retroScore1 int 15", output);
        Assert.Contains("pref retrosCompleted int 2", output);
        Assert.Contains("pref levelsCompleted int 1", output);
        Assert.Contains("pref reduxScore1 int 100", output);
    }

    [Fact]
    public void HighScoreListsHoldTopXRecordsBestFirst()
    {
        const string easyScores = "frames 1;click 300 60;frames 2;click 300 30;frames 2;click 500 60;frames 2;"
            + "type 100 60 PlayerBHard;frames 1;type 400 60 250;frames 1;click 500 60;frames 2;";
        // Setting top X to 1 (470 110) keeps only the best record.
        string output = Run(easyScores + "click 50 110;frames 2;print;type 470 110 1;frames 1;click 50 110;frames 2;print", "46");
        string[] screens = output.Split("level 46");
        Assert.Matches("1\t\tPlayerBHard\t\t1\t\t250[^\n]*\n\\s*\t\t2\t\tPlayerAEasy\t\t1\t\t100", screens[1]);
        Assert.Contains("PlayerBHard\t\t1\t\t250", screens[2]);
        Assert.DoesNotContain("PlayerAEasy\t\t", screens[2]);
    }

    [Fact]
    public void HighscoreToolsHashAndParseRecords()
    {
        // The digest comes back as lowercase hex.
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", HighscoreTools.Md5Sum("abc"));
        // A record has five fields: position, name, score, date and mode. The incomplete trailing
        // record is dropped.
        var scores = HighscoreTools.getDataScoreTransform("1;Ann;300;2026-01-02;1;2;Bob;120;2026-01-03;2;3;Cy", 5);
        Assert.Equal(2, scores.Count);
        Assert.Equal(2, scores[1].position);
        Assert.Equal("Bob", scores[1].pseudoname);
        Assert.Equal(120, scores[1].score);
        Assert.Equal("2026-01-03", scores[1].date);
        Assert.Equal("2", scores[1].mode);
    }
}
