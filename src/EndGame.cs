/*
 * Runs the win screen on a timeline that counts down from ten seconds. Meanwhile a fireworks
 * effect moves to a random spot every two seconds.
 */
using UnityEngine;

/*
 * Jumps to the main menu when the screen is touched and autoplays some music.
 */
public class EndGame : MonoBehaviour {

    public GUITexture levelLoading;
    public GUIText youWin;
    public GUISkin mySkin;
    public Transform fireWorks;
    public AudioClip audioRetroWin;
    public AudioClip audioRetroMusic;
    float posX;
    float posZ;
    float _waitTime = 10.0f;
    float _fireWorksTime = 0.0f;
    bool _canSkip;
    bool _canPlayAudio;
    bool _canPlayMusic;

	// Use this for initialization
	void Start () {
        

        // Each sound flag lets its clip start once, as the countdown passes its mark.
        _canPlayAudio = true;
        _canPlayMusic = true;

        youWin.transform.position = new Vector3(0.23f, 0.6f, 1.0f);
	}


    void FixedUpdate()
    {
        if (_fireWorksTime <= 0.0f)
        {
            // Integer Random.Range excludes the upper bound, so x falls in -40 to 39 and z in -3
            // to 41.
            posX = Random.Range(-40, 40);
            posZ = Random.Range(-3, 42);
            fireWorks.position = new Vector3(posX, 1.0f, posZ);

            _fireWorksTime = 2;
        }
        else
        {
            _fireWorksTime -= Time.deltaTime;
        }
    }
	
	// Update is called once per frame
	void Update () {
        // The win clip starts after one second, the looping music after eight, and skipping is
        // allowed once ten seconds have passed.
        if (_waitTime <= 0.0f)
        {
            _canSkip = true;
        }
        else
        {
            _waitTime -= Time.deltaTime;
        }

        if (_waitTime <= 9 && _canPlayAudio)
        {
            audio.PlayOneShot(audioRetroWin);
            _canPlayAudio = false;
        }
        if (_waitTime <= 2 && _canPlayMusic)
        {
            audio.loop = true;
            audio.clip = audioRetroMusic;
            audio.Play();
            _canPlayMusic = false;
        }

        
        if(_canSkip)
        {
          for (int i = 0; i < Input.touchCount; i++)
          {
             if (Input.GetTouch(i).phase == TouchPhase.Began)
             {
                 // Moves the text out of view and the loading image to the screen centre before
                 // loading scene 0.
                 youWin.transform.position = new Vector3(3.0f, 0.6f, 1.0f);
                   levelLoading.transform.position = new Vector3(0.5f, 0.5f, 1.0f);
                   Application.LoadLevel(0);
             }
          }
        }
        
	}

	void  OnGUI ()
    {
        // The hint appears only once skipping is allowed.
        if (_canSkip)
        {
            GUI.skin = mySkin;
            GUI.Label(new Rect(Screen.width / 2 - 150, Screen.height - 40, 400, 50), "Touch screen to skip");
        }
    }
}
