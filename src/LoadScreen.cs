using UnityEngine;

public class LoadScreen : MonoBehaviour 
{
	private bool  _isRetro;
	/// <summary>
	/// The label rounds with "f0", so it shows 21 at start and counts down.
	/// </summary>
	private float _waitTime = 21.0f;

	public GUISkin mySkin;
	public GUITexture levelLoading;


	void Start () 
	{
		_isRetro = LevelMaster.isRetro;
		// Every run started from this screen begins at level 1.
		LevelMaster.currLevel = 1;

	}

	// Update is called once per frame
	void Update () 
	{
		//go through all the touches
		for(int i = 0; i < Input.touchCount; ++i)
		{
			// set our touches to allow us to process positions and deltaPositions
			Touch touch = Input.GetTouch(i);
			
			if(touch.phase == TouchPhase.Began)
			{
				// create level screen
				Instantiate(levelLoading, new Vector3(0.5f, 0.5f, 1), Quaternion.identity);		
				
				// Retro mode starts at scene 24 and modern at scene 2; nextLevel is set to the
				// same index that is loaded.
				if(_isRetro)
				{
					LevelMaster.nextLevel = 24;
					Application.LoadLevel(24);
					
				}
				else {
					LevelMaster.nextLevel = 2;
					Application.LoadLevel(2);
				}

			}
		}

		if(_waitTime <= 0) {
			// create level screen
			Instantiate(levelLoading, new Vector3(0.5f, 0.5f, 1), Quaternion.identity);
			
			if(_isRetro)
			{
				LevelMaster.nextLevel = 24;
				Application.LoadLevel(24);
				
			}
			else {
				LevelMaster.nextLevel = 2;
				Application.LoadLevel(2);
			}
		}
		else {
			_waitTime -= Time.deltaTime;
		}
	}

	void OnGUI() {
		
		GUI.skin = mySkin;

		GUI.Label(new Rect(Screen.width/2 - 5, 20, 50, 50), _waitTime.ToString("f0"));

		// Display 'touch screen to skip' text
		GUI.Label(new Rect(Screen.width/2 - 150, Screen.height - 40, 400, 50), "Touch screen to continue");
	}
}
