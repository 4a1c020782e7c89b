using UnityEngine;

public class EndGameRedux : MonoBehaviour 
{
	private float _waitTime 		= 5.0f; 		// Wait 5 secs before can skip level
	private bool  _canSkip 			= false;		// Can user skip level?
	private bool  _canPlayAudio;    				// for looping audio

	public GUITexture levelLoading;			// Load Screen / Main Menu
	public GUIText youWin;					// For showing you win image

	public GUISkin mySkin;



	void Start() 
	{
		_canPlayAudio = true;
		// initially place youwin text on screen
		youWin.transform.position = new Vector3(0.33f, 0.6f, 1);
	}
	
	void Update() 
	{
		// Countdown before user can skip screen
		if(_waitTime <= 0) {
			_canSkip = true;
		}
		else {
			// count down from 5 secs
			_waitTime -= Time.deltaTime;
		}

		// Music starts once the timer has fallen to 4, about one second in; clearing _canPlayAudio
		// keeps Play from restarting the track every frame.
		if(_waitTime <= 4.0f && _canPlayAudio) {
			//start victory music playing
			audio.loop = true;
			audio.Play();
			_canPlayAudio = false;
		}

		if(_canSkip) {
			//go through all the touches
			for(int i = 0; i < Input.touchCount; ++i)
			{
				// set our touches to allow us to process positions and deltaPositions
				Touch touch = Input.GetTouch(i);

				// Only a touch that begins after skipping is unlocked counts, so a finger already
				// held down does not skip.
				if(touch.phase == TouchPhase.Began)
				{
					// Move youWin gui text off screen
					youWin.transform.position = new Vector3(5,0.6f,1);
					// load level screen texture to screen
					levelLoading.transform.position = new Vector3(0.5f, 0.5f, 1);
					// load main menu
					Application.LoadLevel(0);

				}


			}//end for

		}
	}


	void OnGUI()
	{
		if(_canSkip)
		{
			GUI.skin = mySkin;
			// Display 'touch screen to skip' text
			GUI.Label(new Rect(Screen.width/2 - 150, Screen.height - 40, 400, 50), "Touch screen to skip");
		}
	}

}
