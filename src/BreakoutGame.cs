/*
 * Runs one level through the singleton SP that balls and blocks call into. It counts breakable
 * blocks at load, adds score per hit, decides win or loss, and draws the score bar and the lost,
 * pause and won panels. Start reads the level number and retro mode from LevelMaster. Per-level
 * high scores are kept both in LevelMaster's arrays and in PlayerPrefs. Awake must run before any
 * ball or block calls in, since SP is set there.
 */
using UnityEngine;

/// <summary>
/// OnGUI draws a panel for each state except playing.
/// </summary>
public enum BreakoutGameState { playing, won, lost, pause }

public class BreakoutGame : MonoBehaviour
{
    public static BreakoutGame SP;

    public GUISkin mySkin;
    public Transform ballPrefab;
    public Transform largeBall;
    public Transform ballSocket;
    public Transform deadBall;
    public Texture2D btnRetry;
    public Texture2D btnNext;
    public Texture2D btnMain;
    public Texture2D btnExit;
    public Texture2D gamePause;
    public GUITexture levelLoading;

    /// <summary>
    /// totalBlocks and blocksHit count only Pickup and Points blocks; when blocksHit reaches the
    /// total, the level is won.
    /// </summary>
    private int totalBlocks;
    private int blocksHit;
    private int currentLevel;
    private bool _isRetro;
    /// <summary>
    /// Set to true once the score beats the stored best, and it stays true while the won panel
    /// keeps redrawing.
    /// </summary>
    private bool _newHighScore;
    private int _levelsCompleted;
    private int _retrosCompleted;

    public bool isCrushPower;
    public int gameScore;
    public BreakoutGameState gameState;

    public AudioClip audioPower;
    public AudioClip audioExplosion;



    void Awake()
    {
        SP = this;
        blocksHit = 0;
        gameScore = 0;
        gameState = BreakoutGameState.playing;
        // Counted in Awake, before any block can be destroyed. Crush and Xball blocks are not
        // counted, so breaking them never wins the level.
        totalBlocks = GameObject.FindGameObjectsWithTag("Pickup").Length + GameObject.FindGameObjectsWithTag("Points").Length; // I need this to start as soon as scene loads
        // Resets the time scale to normal each time the scene loads.
        Time.timeScale = 1;
    }


    void Start()
    {
        // currentLevel is treated as 1-based: the score arrays below are indexed with currentLevel
        // - 1, so level 1 uses slot 0.
        currentLevel = LevelMaster.currLevel;
        _isRetro = LevelMaster.isRetro;
        _levelsCompleted = PlayerPrefs.GetInt("levelsCompleted");
        _retrosCompleted = PlayerPrefs.GetInt("retrosCompleted");
    }

    public void SpawnBall()
    {
        // Replaces the deadBall placeholder with a live ball at ballSocket.
        Destroy(deadBall.gameObject);
        Instantiate(ballPrefab, ballSocket.position, Quaternion.identity);
    }


    public void PlayAudioPower()
    {
        audio.PlayOneShot(audioPower);
    }

    /// <summary>
    /// Makes every Pickup and Points collider a trigger, so the ball passes through and reaches
    /// Block.OnTriggerEnter. It also swaps each Player-tagged object for largeBall at the same
    /// position.
    /// </summary>
    public void CrushPowerToggle()
    {
        //crushEnabled
        isCrushPower = true;

        GameObject[] objs;
        int i;

        objs = GameObject.FindGameObjectsWithTag("Pickup");
        for (i = 0; i < objs.Length; ++i)
            objs[i].collider.isTrigger = isCrushPower;

        objs = GameObject.FindGameObjectsWithTag("Points");
        for (i = 0; i < objs.Length; ++i)
            objs[i].collider.isTrigger = isCrushPower;

        objs = GameObject.FindGameObjectsWithTag("Player");
        for (i = 0; i < objs.Length; ++i)
        {
            Instantiate(largeBall, objs[i].transform.position, Quaternion.identity);
            Destroy(objs[i].gameObject);
        }
    }

    public void PowerUpScore()
    {
        // A power-up scores 15, against 5 for a block in HitBlock.
        gameScore += 15;
    }


    void OnGUI()
    {
        GUI.skin = mySkin;
        // The level and score labels are drawn in every state, including after a win or loss.
        GUI.Label(new Rect(70, 20, 200, 60), "LEVEL:  " + currentLevel);
        GUI.Label(new Rect(Screen.width - 190, 20, 200, 60), "SCORE:  " + gameScore);

        if (gameState == BreakoutGameState.lost)
        {
            GUI.BeginGroup(new Rect(Screen.width * 0.5f - 100, Screen.height * 0.5f - 150, 300, 200));
            if (_isRetro)
            {
                GUI.Label(new Rect(0, 0, 300, 30), "High Score:  " + LevelMaster.retroScores[currentLevel - 1]);
            }
            else
            {
                GUI.Label(new Rect(0, 0, 300, 30), "High Score:  " + LevelMaster.reduxScores[currentLevel - 1]);
            }
            if (GUI.Button(new Rect(0, 30, 200, 60), btnRetry))
            {
                // Reloading the current scene restarts the level, and Awake resets the score and
                // counters.
                Application.LoadLevel(Application.loadedLevel);
            }
            if (GUI.Button(new Rect(0, 105, 200, 60), btnMain))
            {
                // Shows the loading image at the viewport centre, then returns to scene 0.
                // Disabling this component stops further OnGUI calls.
                Instantiate(levelLoading, new Vector3(0.5f, 0.5f, 1.0f), Quaternion.identity);
                Application.LoadLevel(0);
                this.enabled = false;
            }
            GUI.EndGroup();

        }
        else if (gameState == BreakoutGameState.pause)
        {
            GUI.BeginGroup(new Rect(Screen.width * 0.5f - 100, Screen.height * 0.5f - 150, 300, 300));
            if (_isRetro)
            {
                GUI.Label(new Rect(0, 0, 300, 30), "High Score:  " + LevelMaster.retroScores[currentLevel - 1]);
            }
            else
            {
                GUI.Label(new Rect(0, 0, 300, 30), "High Score:  " + LevelMaster.reduxScores[currentLevel - 1]);
            }
            GUI.Label(new Rect(0, 30, 200, 80), gamePause);
            if (GUI.Button(new Rect(0, 85, 200, 60), btnRetry))
            {
                Application.LoadLevel(Application.loadedLevel);
            }
            if (GUI.Button(new Rect(0, 160, 200, 60), btnMain))
            {
                Instantiate(levelLoading, new Vector3(0.5f, 0.5f, 1.0f), Quaternion.identity);
                Application.LoadLevel(0);
                this.enabled = false;
            }
            GUI.EndGroup();

        }

        else if (gameState == BreakoutGameState.won)
        {
            //This is only when you actually finish all of the blocks and WIN! Just thought I should mention it ;)
            GUI.BeginGroup(new Rect(Screen.width * 0.5f - 100, Screen.height * 0.5f - 150, 300, 200));

            if (_isRetro)
            {
                // Records the next level as unlocked if it goes beyond the saved progress. OnGUI
                // runs several times per frame, so this write repeats while the panel is shown.
                if ((currentLevel + 1) > _retrosCompleted)
                {
                    PlayerPrefs.SetInt("retrosCompleted", currentLevel + 1);
                }

                // Example: with a best of 40 and a score of 55 the flag is set, and the array and
                // PlayerPrefs then hold 55. Later redraws keep the New High Score label because
                // the flag stays set.
                if (gameScore > LevelMaster.retroScores[currentLevel - 1])
                {
                    _newHighScore = true;
                }
                if (_newHighScore)
                {
                    LevelMaster.retroScores[currentLevel - 1] = gameScore;
                    PlayerPrefs.SetInt("retroScore" + currentLevel.ToString(), gameScore);
                    GUI.Label(new Rect(0, 0, 300, 30), "New High Score:  " + LevelMaster.retroScores[currentLevel - 1]);
                }
                else
                {
                    GUI.Label(new Rect(0, 0, 300, 30), "High Score:  " + LevelMaster.retroScores[currentLevel - 1]);
                }

            }
            else
            {
                if ((currentLevel + 1) > _levelsCompleted)
                {
                    PlayerPrefs.SetInt("levelsCompleted", currentLevel + 1);
                }

                if (gameScore > LevelMaster.reduxScores[currentLevel - 1])
                {
                    _newHighScore = true;
                }
                if (_newHighScore)
                {
                    LevelMaster.reduxScores[currentLevel - 1] = gameScore;
                    PlayerPrefs.SetInt("reduxScore" + currentLevel.ToString(), gameScore);
                    GUI.Label(new Rect(0, 0, 300, 30), "New High Score:  " + LevelMaster.reduxScores[currentLevel - 1]);
                }
                else
                {
                    GUI.Label(new Rect(0, 0, 300, 30), "High Score:  " + LevelMaster.reduxScores[currentLevel - 1]);
                }

            }

            // Next advances both LevelMaster counters and loads the scene whose build index is the
            // new nextLevel, so level scenes must follow each other in build order.
            if (GUI.Button(new Rect(0, 65, 200, 60), btnNext))
            {
                Instantiate(levelLoading, new Vector3(0.5f, 0.5f, 1.0f), Quaternion.identity);

                if (_isRetro)
                {
                    if (_newHighScore)
                    {
                        LevelMaster.retroScores[currentLevel - 1] = gameScore;
                        PlayerPrefs.SetInt("retroScore" + currentLevel.ToString(), gameScore);
                    }

                    LevelMaster.nextLevel += 1; //visual level
                    LevelMaster.currLevel += 1; // the total (not) adjusted level number

                    Application.LoadLevel(LevelMaster.nextLevel);
                }
                else
                {
                    if (_newHighScore)
                    {
                        LevelMaster.reduxScores[currentLevel - 1] = gameScore;
                        PlayerPrefs.SetInt("reduxScore" + currentLevel.ToString(), gameScore);
                    }

                    LevelMaster.nextLevel += 1; //visual level
                    LevelMaster.currLevel += 1; // the total (not) adjusted level number

                    Application.LoadLevel(LevelMaster.nextLevel);
                }

                this.enabled = false;
            }
            // Retry saves a new best first, then reloads this scene.
            if (GUI.Button(new Rect(0, 135, 200, 60), btnRetry))
            {
                if (_isRetro)
                {
                    if (_newHighScore)
                    {
                        LevelMaster.retroScores[currentLevel - 1] = gameScore;
                        PlayerPrefs.SetInt("retroScore" + currentLevel.ToString(), gameScore);
                    }
                }
                else
                {
                    if (_newHighScore)
                    {
                        LevelMaster.reduxScores[currentLevel - 1] = gameScore;
                        PlayerPrefs.SetInt("reduxScore" + currentLevel.ToString(), gameScore);
                    }
                }

                Application.LoadLevel(Application.loadedLevel);
            }
            GUI.EndGroup();

        }
    }


    public void HitBlock()
    {
        blocksHit += 1;
        gameScore += 5;

        // With totalBlocks at 0 the first hit already wins; otherwise the last counted block calls
        // WonGame.
        if (blocksHit >= totalBlocks)
        {
            WonGame();
        }
    }


    public void WonGame()
    {
        // Balls are cleared first, so none of them can later report a loss and switch the state to
        // lost.
        DestroyBalls();
        audio.PlayOneShot(audioExplosion);
        gameState = BreakoutGameState.won;

    }


    public void LostBall()
    {
        // A count of 1 or less ends the game. The ball reporting the loss calls this before it
        // destroys itself.
        int balls = GameObject.FindGameObjectsWithTag("Player").Length;
        if (balls <= 1)
        {
            SetGameOver();
        }
    }

    public void SetGameOver()
    {
        DestroyBalls();
        gameState = BreakoutGameState.lost;
    }

    private void DestroyBalls()
    {

        GameObject[] objs;
        int i;

        // Removes every Player-tagged and PowerPoints-tagged object when the level ends.
        objs = GameObject.FindGameObjectsWithTag("Player");
        for (i = 0; i < objs.Length; ++i)
            Destroy(objs[i]);

        objs = GameObject.FindGameObjectsWithTag("PowerPoints");
        for (i = 0; i < objs.Length; ++i)
            Destroy(objs[i]);
    }

}
