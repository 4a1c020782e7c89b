using System;
using UnityEngine;
using Random = UnityEngine.Random;

// A menu system for the game

public class MainMenu : MonoBehaviour
{
    private delegate void GUIMethod();

    public Texture2D campaignButton;
    public Texture2D retroButton;
    public Texture2D startButton;
    public Texture2D optionButton;
    public Texture2D exitButton;
    public Texture2D backButton;

    public Texture2D calibrateButton;
    public Texture2D calibrateSlider;
    public Texture2D calibrateAdjust;

    public Texture2D speedButton;
    public Texture2D speedSlider;
    public Texture2D speedAdjust;


    public Texture2D retroScreen;
    public Texture2D newScreen;


    public GUISkin mySkin;
    public GUISkin mySkinLarge;

    public Transform levelMasterPrefab;
    public GUITexture levelLoading;
    public GameObject myMusic;

    private GUIMethod currentGUIMethod;

    private float _paddleSpeedLow = 100.0f;
    private float _paddleSpeedHigh = 300.0f;
    private float _paddleDeadLow = -0.04f;
    private float _paddleDeadHigh = 0.04f;
    private float _speedSliderValue = 0;
    private float _calibrateSliderValue = 0;

    private int _selGrid = 50;

    private int _levelsCompleted;
    private int _retrosCompleted;


    /// <summary>
    /// Only spawn a LevelMaster when no object tagged "LevelMaster" exists, so at most one is
    /// created by this menu.
    /// </summary>
    private void Awake()
    {
        GameObject levelMaster = GameObject.FindGameObjectWithTag("LevelMaster");

        if (levelMaster == null)
        {
            Instantiate(levelMasterPrefab, Vector3.zero, Quaternion.identity);
        }
    }

    private void Start()
    {
        // Paddle pauses by setting timeScale to 0, so reset it here or the menu and any scene
        // loaded from it would stay frozen.
        Time.timeScale = 1.0f;
        currentGUIMethod = MenuMain;

        _levelsCompleted = PlayerPrefs.GetInt("levelsCompleted");

        // Level 1 of each set must always be unlocked, so a missing or zero value is raised to 1
        // and saved.
        if (_levelsCompleted < 1)
        {
            _levelsCompleted = 1;
            PlayerPrefs.SetInt("levelsCompleted", _levelsCompleted);
        }

        _retrosCompleted = PlayerPrefs.GetInt("retrosCompleted");

        if (_retrosCompleted < 1)
        {
            _retrosCompleted = 1;
            PlayerPrefs.SetInt("retrosCompleted", _retrosCompleted);
        }

        _speedSliderValue = PlayerPrefs.GetFloat("paddleSpeed");

        // Speed outside 100..300 falls back to the midpoint: (300 - 100) * 0.5 + 100 = 200.
        if (_speedSliderValue < _paddleSpeedLow || _speedSliderValue > _paddleSpeedHigh)
        {
            _speedSliderValue = ((_paddleSpeedHigh - _paddleSpeedLow)*0.5f) + _paddleSpeedLow;
            PlayerPrefs.SetFloat("paddleSpeed", _speedSliderValue);
        }

        _calibrateSliderValue = PlayerPrefs.GetFloat("paddleDeadZone");

        if (_calibrateSliderValue < _paddleDeadLow || _calibrateSliderValue > _paddleDeadHigh)
        {
            _calibrateSliderValue = 0;
            PlayerPrefs.SetFloat("paddleDeadZone", _calibrateSliderValue);
        }

        Instantiate(myMusic, Vector3.zero, Quaternion.identity);
    }


    /// <summary>
    /// Buttons sit in a 200-wide group offset by -100 so they centre horizontally; rows are 60 high
    /// with a 5-pixel gap.
    /// </summary>
    private void MenuMain()
    {
        GUI.BeginGroup(new Rect(Screen.width * 0.5f - 100.0f, Screen.height * 0.5f - 50.0f, 200, 200));

        if (GUI.Button(new Rect(0, 0, 200, 60), startButton))
        {
            // access the interactions of the level select menu
            currentGUIMethod = MenuStart;
        }

        if (GUI.Button(new Rect(0, 65, 200, 60), optionButton))
        {
            // access the interactions the optoions menu
            currentGUIMethod = MenuOptions;
        }

        if (GUI.Button(new Rect(0, 130, 200, 60), exitButton))
        {
            // close the app
            Application.Quit();
        }

        // Escape (the Android back key) quits only from this top-level menu.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.Quit();
        }

        GUI.EndGroup();
    }



#region STARTMENU

    private void MenuStart()
    {
        GUI.BeginGroup(new Rect(Screen.width * 0.5f - 180, Screen.height * 0.5f - 75, 425, 300));

        if (GUI.Button(new Rect(0, 0, 200, 150), newScreen))
        {
            // all the new levels
            currentGUIMethod = ReduxMenuList;
        }

        if (GUI.Button(new Rect(210, 0, 200, 150), retroScreen))
        {
            // all the old levels
            currentGUIMethod = RetroMenuList;
        }

        if (GUI.Button(new Rect(110, 160, 200, 60), backButton))
        {
            // setup amd return to the base menu
            currentGUIMethod = MenuMain;
        }
            
        GUI.EndGroup();
    }

    // a list of levels for the selectiongrid to run through
    private void RetroMenuList()
    {
        // Reset every GUI pass to an index past the 20 buttons so nothing shows as selected and
        // only a click in this pass picks a level.
        _selGrid = 50;

        GUI.BeginGroup(new Rect(Screen.width * 0.5f - 180, Screen.height * 0.5f - 150, 350, 400));

        GUI.skin = mySkinLarge;
        
        string[] myButtons = new string[20];
        
        // Completed levels show their number, locked ones show "?".
        for (int i=0;i<20;i++)
        {
            if (i < _retrosCompleted)
            {
                myButtons[i] = "" + (i+1);
            }else{
                myButtons[i] = "?";
            }
        }


        // get which levels been selected from which level is selected
        _selGrid = GUI.SelectionGrid(new Rect(0, 0, 350, 225),
            _selGrid, myButtons, 5);


        // load the scene with the correct GUI graphics
        if (_selGrid + 2 <= _retrosCompleted + 1)
        {
            myMusic = null;
            myMusic = new GameObject();
                // alter music settings
            LevelMaster.isRetro = true;
            // alert the master object of what level is coming up and what level we are on
            LevelMaster.nextLevel = _selGrid + 24;
            LevelMaster.currLevel = _selGrid + 1;
            Instantiate(levelLoading, new Vector3(0.5f, 0.5f, 1), Quaternion.identity);

            if (_selGrid == 0)
            {
                Application.LoadLevel(23);
            }
            else
            {
                Application.LoadLevel(_selGrid + 24);
            }

            // Disabling stops OnGUI, so the load is not started again on later GUI passes.
            enabled = false;
        }
        

        // Restore the normal skin before the back button, since the grid used the large one.
        GUI.skin = mySkin;

        if (GUI.Button(new Rect(80, 250, 200, 60), backButton))
        {
            currentGUIMethod = MenuStart;
        }

        GUI.EndGroup();
    }

    // a list of levels for the selectiongrid to run through
    private void ReduxMenuList()
    {
        // Same reset as the retro list: nothing is selected unless clicked in this pass.
        _selGrid = 50;

        GUI.BeginGroup(new Rect(Screen.width * 0.5f - 180, Screen.height * 0.5f - 150, 350, 400));

        GUI.skin = mySkinLarge;
        
        string[] myButtons = new string[20];
        
        for (int i=0;i<20;i++)
        {
            if (i < _levelsCompleted)
            {
                myButtons[i] = "" + (i+1);
            }else{
                myButtons[i] = "?";
            }
        }


        // get which levels been selected from which level is selected
        _selGrid = GUI.SelectionGrid(new Rect(0, 0, 350, 225),
            _selGrid, myButtons, 5);


        // load the scene with the correct GUI graphics
        if (_selGrid + 2 <= _levelsCompleted + 1)
        {
            myMusic = null;
            myMusic = new GameObject();
            // alter music settings
            LevelMaster.isRetro = false;
            // alert the master object of what level is coming up and what level we are on
            LevelMaster.nextLevel = _selGrid + 2;
            LevelMaster.currLevel = _selGrid + 1;
            Instantiate(levelLoading, new Vector3(0.5f, 0.5f, 1), Quaternion.identity);

            if (_selGrid == 0)
            {
                Application.LoadLevel(1);
            }
            else
            {
                Application.LoadLevel(_selGrid + 2);
            }

            // Stops OnGUI so the level load is not requested again.
            enabled = false;
        }

        GUI.skin = mySkin;

        if (GUI.Button(new Rect(80, 250, 200, 60), backButton))
        {
            currentGUIMethod = MenuStart;
        }

        GUI.EndGroup();
    }

#endregion
    


#region OPTIONSMENU

    private void MenuOptions()
    {
        GUI.BeginGroup(new Rect(Screen.width * 0.5f - 100.0f, Screen.height * 0.5f - 50.0f, 200, 200));


        if (GUI.Button(new Rect(0, 0, 200, 60), speedButton))
        {
            // to alter paddle speed
            currentGUIMethod = MenuSpeed;
        }

        if (GUI.Button(new Rect(0, 65, 200, 60), calibrateButton))
        {
            // calibration and what not
            currentGUIMethod = MenuCalibrate;
        }

        if (GUI.Button(new Rect(0, 130, 200, 60), backButton))
        {
            // reset back to the main menu
            currentGUIMethod = MenuMain;
        }

        GUI.EndGroup();
    }

    // paddle speed upadte
    private void MenuSpeed()
    {
        GUI.BeginGroup(new Rect(Screen.width*0.5f - (300 * 0.5f), Screen.height*0.5f - 50f, 300, 300));

        GUI.Label(new Rect(0, 0, 300, 40), speedAdjust);
        GUI.Label(new Rect(0, 45, 300, 40), speedSlider);
        // Slider keeps the speed within 100..300; it is saved only when Back is pressed.
        _speedSliderValue = GUI.HorizontalSlider(new Rect(0, 45, 300, 30), _speedSliderValue,
            _paddleSpeedLow, _paddleSpeedHigh);

        if (GUI.Button(new Rect(50, 130, 200, 60), backButton))
        {
            // store a value in a playerpref
            PlayerPrefs.SetFloat("paddleSpeed", _speedSliderValue);
            currentGUIMethod = MenuOptions;
        }

        GUI.EndGroup();
    }

    // User set dead zone, as in effect how tilted the phone must be before the paddle moves
    private void MenuCalibrate()
    {
        GUI.BeginGroup(new Rect(Screen.width*0.5f - (300 * 0.5f), Screen.height*0.5f - 50f, 300, 300));

        GUI.Label(new Rect(0, 0, 300, 40), calibrateAdjust);
        GUI.Label(new Rect(0, 45, 300, 40), calibrateSlider);
        _calibrateSliderValue = GUI.HorizontalSlider(new Rect(0, 45, 300, 30), _calibrateSliderValue,
            _paddleDeadLow, _paddleDeadHigh);

        if (GUI.Button(new Rect(50, 130, 200, 60), backButton))
        {
            // store a value int he playerpref
            PlayerPrefs.SetFloat("paddleDeadZone", _calibrateSliderValue);
            currentGUIMethod = MenuOptions;
        }

        GUI.EndGroup();
    }

#endregion


    public void OnGUI()
    {
        // display the menu setup in the above methods

        GUI.skin = mySkin;

        // Label is drawn under every menu screen, centred near the bottom edge.
        GUI.Label(new Rect(Screen.width * 0.5f - 50, Screen.height - 20, 150, 30), "by Pixelwright");

        // Delegate set by the button handlers picks which screen draws; Start sets it before the
        // first OnGUI.
        currentGUIMethod();
    }
}
