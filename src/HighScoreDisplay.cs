/*
 * Draws a test panel for an iXHighScoreBinding on every OnGUI pass, with an easy row and a hard
 * row that each create a player, post a score and ask for global and actual ranks. Score and rank
 * requests pass mode "1" or "2", and refresh buttons copy the TOPX field into hs.iMaxTOP before
 * starting a top-list request. Every request runs as a coroutine on this behaviour. Each pass also
 * parses hs.sResultPostReturn into Score records and lists them in a scrolling text area.
 */
using UnityEngine;

public class HighScoreDisplay : MonoBehaviour
{
	public GUISkin MySkin;
	private iXHighScoreBinding hs;
	private string stringScores;
	private string innertext;
	
	public int x = 20;
	public int y = 140;
	public int width = 460;
	public int height = 200;
	
	public int xPF = 20;
	public int yPF = 50;
	public int widthPF = 200;
	public int heightPF = 20 ;
	
	public int xPH = 20;
	public int yPH = 20;
	public int widthPH = 200;
	public int heightPH = 20 ;
	
	public int xRef = 20;
    public int yRef = 100;
	public int widthRef = 170;
	public int heightRef = 20 ;
	
	/// <summary>
	/// Kept as a field because GUI.BeginScrollView returns the new offset each pass; without
	/// storing it the view would snap back to the top.
	/// </summary>
	public Vector2 scrollPosition = Vector2.zero;
	
	
	/// <summary>
	/// The text fields' contents live in these fields: GUI.TextField returns the edited text,
	/// capped at 25 characters, and OnGUI writes it back here.
	/// </summary>
	string stringToEditEasy ="PlayerAEasy";
	string stringToEditHard ="PlayerBHard";
	string stringToEditTOP ="10";
	string stringToEditScoreEasy ="100";
	string stringToEditScoreHard ="50";
	
	void Awake()
	{
		
	}
	// Use this for initialization
	void Start()
	{
		// Looks up the binding once; every button and the result list below go through this
		// reference.
		hs = (iXHighScoreBinding)FindObjectOfType(typeof(iXHighScoreBinding));
	}

	// Update is called once per frame
	void Update()
	{
	}

	void OnGUI()
	{
		if(MySkin != null)
		{
			// Assigning GUI.skin here styles every control drawn later in this pass.
			GUI.skin = MySkin;
		}
		
		//CREATE PLAYER EASY
		//"PlayerAEasy"
		stringToEditEasy = GUI.TextField(new Rect(xPF, yPF,widthPF,heightPF), stringToEditEasy, 25);
		// Positions chain from the name field: with defaults this button starts at 20+200+10=230,
		// the score field at 230+160+10=400 and the send button at 400+50+10=460.
		if (GUI.Button(new Rect(xPF+widthPF+10, yPF, 160, 20), "Create Player (easy field)")) {
			// Both create buttons pass the same literal extra arguments; only the name differs.
			StartCoroutine(hs.postPlayerName(stringToEditEasy, "idIPhone", "lg", 1));
		}
		
		//PLAYER SCORE 	EASY
		stringToEditScoreEasy = GUI.TextField(new Rect(xPF+widthPF+10+160+10, yPF,50,heightPF), stringToEditScoreEasy, 25);
		if (GUI.Button(new Rect(xPF+widthPF+10+160+10+50+10, yPF, 120, 20), "Send Easy Mode")) {
			// The score goes out as the raw field text with no numeric check here.
			StartCoroutine(hs.postPlayerScore(stringToEditEasy, stringToEditScoreEasy, "1"));
		}
		
		//PLAYER RANK  GLOBAL EASY
		if (GUI.Button(new Rect(xPF+widthPF+10+50+120+20+180, yPF, 160, 20), "Global Easy Rank")) {
			StartCoroutine(hs.getGlobalPlayerRank(stringToEditEasy, "1"));
		}		
		//PLAYER RANK  ACTUAL EASY
		if (GUI.Button(new Rect(xPF+widthPF+10+50+120+20+180+180, yPF, 140, 20), "Actual Easy Rank")) {
			StartCoroutine(hs.getActualPlayerRank(stringToEditEasy, "1"));
		}
		
		
		
		//CREATE PLAYER HARD
		//"PlayerBHard"
		stringToEditHard = GUI.TextField(new Rect(xPH, yPH,widthPH,heightPH), stringToEditHard, 25);
		if (GUI.Button(new Rect(xPH+widthPH+10, yPH, 160, 20), "Create Player (hard field)")) {
			StartCoroutine(hs.postPlayerName(stringToEditHard, "idIPhone", "lg", 1));
		}
		//PLAYER SCORE 	HARD
		stringToEditScoreHard = GUI.TextField(new Rect(xPH+widthPH+10+160+10, yPH, 50, heightPH), stringToEditScoreHard, 25);
		if (GUI.Button(new Rect(xPH+widthPH+10+160+10+50+10, yPH, 120, 20), "Send Hard Mode")) {
			StartCoroutine(hs.postPlayerScore(stringToEditHard, stringToEditScoreHard, "2"));
		}
		
		//PLAYER RANK  GLOBAL HARD		
		if (GUI.Button(new Rect(xPH+widthPH+10+50+120+20+180, yPH, 160, 20), "Global Hard Rank")) {
			StartCoroutine(hs.getGlobalPlayerRank(stringToEditHard, "2"));
		}
		//PLAYER RANK ACTUAL HARD		
		if (GUI.Button(new Rect(xPH+widthPH+10+50+120+20+180+180, yPH, 140, 20), "Actual Hard Rank")) {
			StartCoroutine(hs.getActualPlayerRank(stringToEditHard, "2"));
		}
						
		if (GUI.Button(new Rect(xRef, yRef, widthRef, heightRef), "Refresh Global Easy")) {
			// Text in the TOPX field that is not an integer keeps the last limit.
			// The limit is set before the request starts so the request reads it.
			if (int.TryParse(stringToEditTOP, out int top)) hs.iMaxTOP = top;
			StartCoroutine(hs.getGlobalTOPX("1"));
		}
		if (GUI.Button(new Rect(xRef+widthRef+20, yRef, widthRef, heightRef), "Refesh Global Hard")) {
			if (int.TryParse(stringToEditTOP, out int top)) hs.iMaxTOP = top;
			StartCoroutine(hs.getGlobalTOPX("2"));
		}
		
		GUI.Label(new Rect(xRef+widthRef+20+widthRef+20, yRef, 50, 20), "TOPX =");
		stringToEditTOP = GUI.TextField(new Rect(xRef+widthRef+20+widthRef+80, yRef, 50,20), stringToEditTOP, 25);
		
		if (GUI.Button(new Rect(xRef, yRef+25, widthRef, heightRef), "Refesh Actual Easy")) {
			if (int.TryParse(stringToEditTOP, out int top)) hs.iMaxTOP = top;
			StartCoroutine(hs.getActualTOPX("1"));
		}
		if (GUI.Button(new Rect(xRef+widthRef+20, yRef+25, widthRef, heightRef), "Refesh Actual Hard")) {
			if (int.TryParse(stringToEditTOP, out int top)) hs.iMaxTOP = top;
			StartCoroutine(hs.getActualTOPX("2"));
		}
		
		// Make a Scrollview Box
		scrollPosition = GUI.BeginScrollView(new Rect(x, y, width, height), scrollPosition,new Rect(0, 0, width-20,  height*(20)));
		
		// Re-parsed on every GUI event from whatever text the binding last stored, five fields per
		// record.
		System.Collections.Generic.List<Score> myScoreList = HighscoreTools.getDataScoreTransform(hs.sResultPostReturn, 5);
		
		innertext = string.Empty;
		foreach(Score entry in myScoreList)
		{
			// Columns show position, name, mode, score and date, unlike the
			// position;name;score;date;mode order of the source text.
			innertext += "\t\t" + entry.position.ToString() +"\t\t" + entry.pseudoname.ToString()+"\t\t" + entry.mode.ToString()+"\t\t" + entry.score.ToString()+"\t\t" + entry.date.ToString() +"\n";
		}
		// Text typed into the area is lost, since innertext is rebuilt from the list on the next
		// pass.
		innertext =  GUI.TextArea(new Rect( 5, 5, width-20, height*(20)), innertext);
		
		// End the ScrollView
		GUI.EndScrollView();
	}
}
