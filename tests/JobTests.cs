using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job, fed as command lines through the start's own command reader.
public class JobTests
{
    /// <summary>
    /// Opens redux level 1 from the main menu: the start button, then the redux set, then the first
    /// grid cell, then a touch on the load screen. Scene 1 is that load screen and scene 2 the
    /// first redux level.
    /// </summary>
    public const string ReduxLevel1 = "frames 1;click 480 300;frames 1;click 400 320;frames 1;click 335 198;frames 1;touch;frames 1;";
    /// <summary>
    /// The 40 frames come before the touch because a touch only 10 frames into a level launches no
    /// ball.
    /// </summary>
    public const string Launch = "frames 40;touch;frames 1;";
    /// <summary>
    /// Clearing these three blocks wins the level. For a fresh player the score comes to 15.
    /// </summary>
    public const string WinLevel = "hit Ball(Clone) Pickup1;hit Ball(Clone) Pickup2;hit Ball(Clone) Points1;frames 1;";

    /// <summary>
    /// The command reader takes one command per line, so ';' becomes a line break. The first arg is
    /// the scene to start in and the second is a prefs file.
    /// </summary>
    public static string Run(string commands, params string[] args)
    {
        StringWriter output = new StringWriter();
        Program.Run(new StringReader(commands.Replace(';', '\n')), output, args);
        return output.ToString();
    }

    /// <summary>
    /// Each ';'-separated entry is a "key type value" line.
    /// </summary>
    public static string PrefsFile(string lines)
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, lines.Replace(';', '\n'));
        return path;
    }

    /// <summary>
    /// Returns null when no live object has the name, so a destroyed object reads as null.
    /// </summary>
    public static GameObject Find(string name) { return Player.Live().FirstOrDefault(o => o.name == name); }

    [Fact]
    public void MainMenuMakesDefaultsListsLevelsLoadsAndQuits()
    {
        // Two prints show level 0 and the third does not, because Escape quits first.
        string output = Run("frames 1;click 480 300;frames 1;click 400 320;frames 1;frames 1;print;click 480 450;frames 1;click 510 435;frames 1;frames 1;print;key Escape;frames 1;print");
        Assert.Contains("sound myMusic (loop)", output);
        Assert.Contains("object LevelMaster(Clone) [LevelMaster]", output);
        Assert.Contains("pref levelsCompleted int 1", output);
        Assert.Contains("pref paddleSpeed float 200", output);
        Assert.Contains("Grid \"1\" at 300,170", output);
        Assert.Contains("Grid \"?\" at 370,170", output);
        // The last menu screen printed shows the start button again.
        Assert.Contains("Button \"startButton\"", output.Substring(output.LastIndexOf("level 0")));
        Assert.Equal(2, output.Split("level 0").Length - 1); // Escape quit before the last print

        // With no touch the run stays on the load screen, scene 1.
        Run(ReduxLevel1.Replace("touch;frames 1;", "print"));
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(1, LevelMaster.currLevel);
        // The retro set (610 320) leads to load screen 23 rather than 1.
        Run("frames 1;click 480 300;frames 1;click 610 320;frames 1;click 405 198;frames 1;click 335 198;frames 1");
        Assert.Equal(23, Application.loadedLevel);
        Assert.True(LevelMaster.isRetro);
    }

    [Fact]
    public void OptionsSaveSpeedAndCalibrationOnBack()
    {
        // Each change is made and then saved with Back (480 430): speed goes 200 to 150, and the
        // dead zone is set to -0.04.
        string output = Run("frames 1;click 480 365;frames 1;click 480 300;frames 1;click 405 330;frames 1;click 480 430;frames 1;"
            + "click 480 365;frames 1;click 330 330;frames 1;click 480 430;frames 1;print");
        Assert.Contains("pref paddleSpeed float 150", output);
        Assert.Contains("pref paddleDeadZone float -0.04", output);
    }

    [Fact]
    public void LevelMasterLoadsSavedScoresOnceAndKeepsThem()
    {
        string prefs = PrefsFile("reduxScore3 int 40;retroScore20 int 7");
        // Pause, then Main Menu (480 360), then a return to scene 0. This checks that the menu
        // makes no second LevelMaster.
        Run(ReduxLevel1 + "frames 1;key Escape;frames 1;click 480 360;frames 2", "0", prefs);
        Assert.Equal(0, Application.loadedLevel);
        Assert.Single(GameObject.FindGameObjectsWithTag("LevelMaster"));
        // Score arrays are indexed by level minus one, so reduxScore3 lands in [2].
        Assert.Equal(40, LevelMaster.reduxScores[2]);
        Assert.Equal(7, LevelMaster.retroScores[19]);
    }

    [Fact]
    public void LoadScreenCountsDownThenLoadsTheFirstLevelOrAtOnceOnTouch()
    {
        // The load screen reads this static, so it is set directly here.
        LevelMaster.isRetro = false;
        // It counts down from 21 seconds. At 0.02 s a frame that is 1050 frames, so 1044 frames
        // are still short and 1055 load scene 2.
        Assert.Contains("Label \"21\"", Run("frames 1;print;frames 1044", "1"));
        Assert.Equal(1, Application.loadedLevel);
        Run("frames 1055", "1");
        Assert.Equal(2, Application.loadedLevel);

        LevelMaster.isRetro = true;
        // A touch skips the countdown at once, and the retro load screen 23 leads to 24.
        Run("frames 1;touch;frames 1", "23");
        Assert.Equal(24, Application.loadedLevel);
        Assert.Equal(24, LevelMaster.nextLevel);
    }

    [Fact]
    public void PlayingLaunchesSteersAndScoresBlocks()
    {
        Run(ReduxLevel1 + "frames 10;touch;frames 1");
        Assert.Null(Find("Ball(Clone)")); // too soon after the level starts
        string output = Run(ReduxLevel1 + Launch + "tilt 0 -0.25 0;frames 2;hit Ball(Clone) Pickup1;frames 1;print");
        GameObject ball = Find("Ball(Clone)");
        Assert.Null(Find("DeadBall"));
        Assert.InRange(ball.rigidbody.velocity.magnitude, 44.99f, 50.01f);
        Assert.Equal(1, ball.transform.position.y);
        // Three frames of steering at tilt 0.25 and speed 200 give 3 × 0.02 × 0.25 × 200 = 3.
        Assert.Equal(3 * 0.02f * 0.25f * 200, Find("Paddle").transform.position.x, 3);
        Assert.Contains("Label \"LEVEL:  1\"", output);
        Assert.Contains("Label \"SCORE:  5\"", output);
        Assert.Null(Find("Pickup1"));
    }

    [Fact]
    public void PowerBlocksReleaseABallDropPointsAndCrush()
    {
        // Xball adds a second ball. Points1 drops a PowerPoints that travels down toward the
        // paddle.
        Run(ReduxLevel1 + Launch + "hit Ball(Clone) Xball;hit Ball(Clone) Points1;frames 1");
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Player").Length);
        GameObject power = Find("PowerPoints(Clone)");
        Assert.True(power.transform.position.z < 70);
        Player.Hit(power, Find("Paddle"));
        Player.Frame();
        // Catching the drop with the paddle gives 20.
        Assert.Equal(20, BreakoutGame.SP.gameScore);
        Assert.False((bool)power);

        Run(ReduxLevel1 + Launch + "hit Ball(Clone) Points1;frames 1");
        Assert.NotEqual(Color.blue, Find("PowerPoints(Clone)").renderer.material.color);
        // Moving sideways keeps the ball from being lost while the drop falls.
        Find("Ball(Clone)").rigidbody.velocity = new Vector3(50, 0, 0); // kept in play
        for (int i = 0; i < 250; i++) Player.Frame();
        Assert.Equal(BreakoutGameState.playing, BreakoutGame.SP.gameState);
        Assert.Null(Find("PowerPoints(Clone)")); // missed, so gone below z = 9

        // Crush swaps the ball for a LargeBall and turns blocks into triggers.
        Run(ReduxLevel1 + Launch + "hit Ball(Clone) Crush;frames 1;print");
        Assert.True(BreakoutGame.SP.isCrushPower);
        Assert.True(Find("Pickup1").collider.isTrigger);
        Assert.Null(Find("Ball(Clone)"));
        // The large ball passes through Pickup1 and still scores its 5.
        Run(ReduxLevel1 + Launch + "hit Ball(Clone) Crush;frames 1;hit LargeBall(Clone) Pickup1;frames 1");
        Assert.Null(Find("Pickup1"));
        Assert.NotNull(Find("LargeBall(Clone)"));
        Assert.Equal(5, BreakoutGame.SP.gameScore);
    }

    [Fact]
    public void LosingTheLastBallShowsHighScoreRetryAndMainMenu()
    {
        // 200 frames with no hit loses the only ball. Retry (480 230) reloads scene 2.
        string output = Run(ReduxLevel1 + Launch + "frames 200;print;click 480 230;frames 1");
        Assert.Contains("Label \"High Score:  0\" at 380,170", output);
        Assert.Equal(2, Application.loadedLevel);
        Run(ReduxLevel1 + Launch + "frames 200;click 480 305;frames 1");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void EscapePausesAndResumesMoreThanOnce()
    {
        string output = Run(ReduxLevel1 + Launch + "key Escape;frames 1;print");
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Label \"gamePause\"", output);
        Vector3 held = Find("Ball(Clone)").transform.position;
        Player.Frame();
        Assert.Equal(held, Find("Ball(Clone)").transform.position);
        // Four presses make two pause and resume rounds, ending in play at normal speed.
        Run(ReduxLevel1 + Launch + "key Escape;frames 1;key Escape;frames 1;key Escape;frames 1;key Escape;frames 1");
        Assert.Equal(BreakoutGameState.playing, BreakoutGame.SP.gameState);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void WinningSavesTheHighScoreUnlocksAndLoadsTheNextLevel()
    {
        // Next Level (480 265) goes from scene 2 to scene 3 and shows LEVEL 2.
        string output = Run(ReduxLevel1 + Launch + WinLevel + "print;click 480 265;frames 1;frames 1;print");
        Assert.Contains("Label \"New High Score:  15\"", output);
        Assert.Contains("pref levelsCompleted int 2", output);
        Assert.Contains("pref reduxScore1 int 15", output);
        Assert.Equal(3, Application.loadedLevel);
        Assert.Contains("Label \"LEVEL:  2\"", output);

        string prefs = PrefsFile("levelsCompleted int 20");
        // With twenty levels unlocked, this cell's level is won straight into scene 22.
        Run("frames 1;click 480 300;frames 1;click 400 320;frames 1;click 615 367;frames 1;" + Launch + WinLevel + "click 480 265;frames 1", "0", prefs);
        Assert.Equal(22, Application.loadedLevel);
    }

    [Fact]
    public void EndingsPlayTheirSoundsAndSkipOnlyAfterTheirWait()
    {
        // Scene 22 starts its music only after about 50 frames. The touch at frame 51 is ignored,
        // so all three prints still show scene 22.
        string[] screens = Run("frames 49;print;frames 2;print;touch;frames 1;print;frames 200;touch;frames 1", "22").Split("level 22");
        Assert.DoesNotContain("music", screens[1]);
        Assert.Contains("sound music (loop)", screens[2]);
        Assert.Equal(4, screens.Length); // the early touch did not skip
        Assert.Equal(0, Application.loadedLevel);

        // Scene 44 plays its win sound first and its music only later. The skip prompt shows after
        // the music.
        screens = Run("frames 51;print;frames 351;print;touch;frames 1;frames 110;print;touch;frames 1", "44").Split("level 44");
        Assert.Contains("sound audioRetroWin", screens[1]);
        Assert.DoesNotContain("Music", screens[1]);
        Assert.Contains("sound audioRetroMusic (loop)", screens[2]);
        Assert.Contains("Touch screen to skip", screens[3]);
        Assert.Equal(0, Application.loadedLevel);

        Run("frames 1", "44");
        Vector3 fireWorks = Find("FireWorks").transform.position;
        // The fireworks hold still for 99 frames and move somewhere in the next 1000.
        for (int i = 0; i < 99; i++) Player.Frame();
        Assert.Equal(fireWorks, Find("FireWorks").transform.position);
        for (int i = 0; i < 1000; i++) Player.Frame();
        Assert.NotEqual(fireWorks, Find("FireWorks").transform.position);
    }

    [Fact]
    public void CreditsRiseAndWrap()
    {
        // After 50 frames Credit3 has risen to -0.1. After 101 frames Credit1 has wrapped back to
        // about -1.
        Run("frames 50", "45");
        Assert.Equal(-0.1f, Find("Credit3").transform.position.y, 3);
        Run("frames 101", "45");
        Assert.InRange(Find("Credit1").transform.position.y, -1, -0.99f);
    }

    [Fact]
    public void SceneMotionAndGenericBlocks()
    {
        // The extra 25 frames let the movers, spinner and camera move before the checks.
        string output = Run(ReduxLevel1 + "frames 25;" + Launch + "hit Ball(Clone) Generic;frames 1;print");
        Assert.Equal(0, BreakoutGame.SP.gameScore);
        Assert.Null(Find("Generic"));
        Assert.Contains("object Explosion(Clone)", output);
        Assert.InRange(Find("Mover").transform.position.x, 0.01f, 8);
        Assert.InRange(Find("MoverUp").transform.position.z, 0.01f, 4);
        Assert.NotEqual(0, Find("Spinner").transform.rotation.eulerAngles.y);
        Assert.NotEqual(Color.white, Find("Xball").renderer.material.color);
        Assert.NotEqual(Color.white, Find("Crush").renderer.material.color);
        Assert.True(Find("Camera").transform.rotation.eulerAngles.x > 0);
        Assert.True(Find("FollowCamera").transform.position.y < 5);
        Assert.True(Find("Explosion(Clone)").transform.position.y < 1);
    }

    [Fact]
    public void MeshMergerMergesTheBorderIntoOneSkinnedMesh()
    {
        string output = Run(ReduxLevel1 + "frames 1;print");
        // Two quads merge to 8 vertices, 4 triangles and 2 bones. The child renderers are hidden.
        Assert.Contains("object Border [Untagged] at (0.00, 0.00, 0.00) turned (0.00, 0.00, 0.00) colour RGBA(1.000, 1.000, 1.000, 1.000) skinned: 8 vertices, 4 triangles, 2 bones", output);
        Assert.Contains("hidden", output.Split('\n').First(l => l.Contains("object BorderLeft")));
        // The second quad's indices are shifted by the first quad's 4 vertices.
        Assert.Equal(new[] { 0, 1, 2, 0, 2, 3, 4, 5, 6, 4, 6, 7 }, Find("Border").GetComponent<SkinnedMeshRenderer>().sharedMesh.triangles);

        Run(ReduxLevel1);
        GameObject border = Find("Border");
        ((MeshFilter)border.AddComponent(typeof(MeshFilter))).mesh = new Mesh();
        Material material = ((MeshRenderer)border.AddComponent(typeof(MeshRenderer))).material = new Material();
        Player.Frame();
        Assert.Same(material, border.GetComponent<SkinnedMeshRenderer>().material);
    }

    [Fact]
    public void HighScoreScreenCreatesPlayersSendsScoresAndListsRanks()
    {
        // Creates two players, then sends 120 and 80 for one and 300 for the other, each with its
        // own mode.
        const string send = "frames 1;click 300 60;frames 2;click 300 30;frames 2;type 400 60 120;frames 1;click 500 60;frames 2;"
            + "type 400 30 300;frames 1;click 500 30;frames 2;type 400 60 80;frames 1;click 500 60;frames 2;";
        // Each list button is followed by a print, so each screen piece shows one list.
        string output = Run(send + "click 50 110;frames 2;print;click 50 135;frames 2;print;click 650 30;frames 2;print;click 850 60;frames 2;print", "46");
        string[] screens = output.Split("level 46");
        Assert.Contains("\t\t1\t\tPlayerAEasy\t\t1\t\t120\t\t", screens[1]);
        Assert.Contains("\t\t1\t\tPlayerAEasy\t\t1\t\t80\t\t", screens[2]);
        Assert.Contains("\t\t1\t\tPlayerBHard\t\t2\t\t300\t\t", screens[3]);
        Assert.Contains("\t\t1\t\tPlayerAEasy\t\t1\t\t80\t\t", screens[4]);

        // A name typed without creating the player does not show up in the list.
        output = Run("frames 1;type 100 60 Ghost;frames 1;type 400 60 999;frames 1;click 500 60;frames 2;click 50 110;frames 2;print", "46");
        Assert.DoesNotContain("Ghost", output.Split("TextArea")[1]);
    }
}
