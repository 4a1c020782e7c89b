using UnityEngine;

    public class LevelMaster : MonoBehaviour 
    {
        public static int currLevel;
    	public static LevelMaster LM; 
        public static bool isRetro;
    	public static int nextLevel = 0;
    	public static int[] reduxScores;
    	public static int[] retroScores;

    	void Awake()
    	{
    		// Index i holds level i+1, so level 1 reads key "reduxScore1"; a missing key reads as
    		// 0.
    		reduxScores = new int[20]; // 20 levels
    		retroScores = new int[20];

    		// for each of the levels
    		for(int i=0; i<20; i++) {
    			// load the high scores for each level from the phone
    			reduxScores[i] = PlayerPrefs.GetInt("reduxScore" + (i+1).ToString());
    			retroScores[i] = PlayerPrefs.GetInt("retroScore" + (i+1).ToString());
        	}
            // Keeps this object, with its loaded scores, alive across scene loads.
            DontDestroyOnLoad(this.transform.gameObject);
        }


        void OnApplicationQuit()
	    {
	    	LM = null;
		}

    }
