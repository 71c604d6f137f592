/*
 * Mode menu shown before a game. It requests server highscores for the mode stored in GameState,
 * keeps a local table as well, and lets the player swipe or tap to slide between the global and
 * personal tables. Scores arrive through a callback that stores a receiver, and Update polls that
 * receiver every frame. The play button first shows a help page unless help for that mode was
 * hidden, a choice remembered in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class ModMenu : MonoBehaviour 
{
	
	public enum Tables
	{
		ONLINE,
		OFLINE
	}
	
	public Text indicatorText;
	public Text scoreTable;
	public RectTransform scoreBoard;

	public string GetHighscoreUrlClassic;
	public string GetHighscoreUrlSurvival;

	private string scores;
	
	private Highscore.InforReciver res;
	
	public int limit = 10;
	
	public static string prefix;
	public static string prefixBuffer;

	public GameObject ScoreContainer;
	public GameObject HelpContainer;

	public LocalizedText HelpTitle;
	private bool isGameNeedStarted;


    private string localScores;

	private Rect offlineIndicatorRect;
	private Rect onlineIndicatorRect;
	private Rect OfflineFieldRect;
	private Rect OnlineFieldRect;
	private Rect offlineScoresRect;
	private Rect onlineScoresRect;

	public Tables curTable;
	
	/// <summary>
	/// Each mode has its own PlayerPrefs key, and any state other than CLASSIC or SURVIVAL uses a
	/// shared key. A missing key reads as 0, so help is shown until it is hidden.
	/// </summary>
	private bool isHelpHide
	{
		get 
        {
            switch (GameState.curState)
            {
                case GameState.States.CLASSIC:
                    return GetHelpStatus("hide_help_classic");
                   
                case GameState.States.SURVIVAL:
                    return GetHelpStatus("hide_help_survival");
                   
                default:
                    return GetHelpStatus("hide_help");
                   
            }
        }

		set 
        {
            switch (GameState.curState)
            {
                case GameState.States.CLASSIC:
                    SetHelpStatus("hide_help_classic", value);
					break;

                case GameState.States.SURVIVAL:
                    SetHelpStatus("hide_help_survival", value);
					break;

                default:
                    SetHelpStatus("hide_help", value);
					break;

            }
		}
	}

	private bool GetHelpStatus(string id)
	{
		return PlayerPrefs.GetInt(id, 0) == 0 ? false : true;
	}

	private void SetHelpStatus(string id, bool status)
	{
		PlayerPrefs.SetInt(id, status ? 1 : 0);
	}
	
	void Start () 
    {
		isGameNeedStarted = false;
		// Swipes call the same handlers as the arrow buttons, so they share the isChangingTable
		// guard.
		SwipeController.instance.listner = (direction) => 
		{
			if(direction == SwipeController.SwipeDirection.Left)
			{
				OnSwitchTableButtonLeft();
			}
			else if(direction == SwipeController.SwipeDirection.Right)
			{
				OnSwitchTableButtonRight();
			}
		};

		Highscore highscores = new Highscore(this);
		// prefix and prefixBuffer are static, so they keep the chosen mode's names after this
		// scene unloads. For any other state no request is sent, and both keep their earlier
		// values.
		switch (GameState.curState) 
		{
			case GameState.States.CLASSIC:
				highscores.GetScore(GetHighscoreUrlClassic, limit, new Highscore.GetCurrentScores(OnGetScoresCompleted));
				prefix = "classic";
			prefixBuffer = "classicbuffer";
			HelpTitle.text = "Get maximum score for 30 turns!";
			break;
		case GameState.States.SURVIVAL:
			highscores.GetScore(GetHighscoreUrlSurvival, limit, new Highscore.GetCurrentScores(OnGetScoresCompleted));
			prefix = "survival";
			prefixBuffer = "survivalbuffer";
			HelpTitle.text = "Get maximum score for 100 seconds!";
			break;
		}

		curTable = Tables.ONLINE;
        localScores = LocalScoreStorage.GetLocalTable();
	}
	
	void OnGetScoresCompleted(Highscore.InforReciver receiver) 
    {
		res = receiver;
	}
	
	void Update () 
    {
		
		// Neither table is drawn until the callback has delivered a receiver; after that,
		// CheckResult runs again every frame.
		if(res != null)
		{
			scores = res.CheckResult();
			if(curTable == Tables.ONLINE)
			{
				DrawOnlineScoreTable();
			}
			else
			{
				DrawOflineScoreTable();
			}
		}

	}

	void DrawOflineScoreTable()
	{
		scoreTable.text = localScores;
		indicatorText.text = "personal results";
	}

	void DrawOnlineScoreTable()
	{
		// A null result is shown as loading and an empty string as a connection failure;
		// CheckResult overwrites these texts on the next frame.
		if(scores == null)
		{
			scores = "loading score table...";
                         
		}
			else if(scores == string.Empty)
		{
					scores = "scores are not loaded... \nplease, check your internet connection";
		}
		scoreTable.text = scores;
		indicatorText.text = "global results";
	}

	/// <summary>
	/// The values are signs for the x offset: Left moves the board towards positive x, Right
	/// towards negative x.
	/// </summary>
	public enum Direction
	{
		Left = 1,
		Right = -1
	}
	
	bool isChangingTable = false;
	
	/// <summary>
	/// Slides the board out by twice its width, flips curTable, jumps the board to the mirrored
	/// spot on the other side and slides it back to its start. For example, a board 300 wide
	/// travels 600 at 1800 per second, about a third of a second for each half. Each loop ends when
	/// the rounded x values match.
	/// </summary>
	IEnumerator ChangeTable(Direction dir)
	{
		isChangingTable = true;
		
		float width = scoreBoard.GetComponent<RectTransform>().rect.width * 2f;
		float speed = width * 3f;
		
		
		Vector3 startPos = scoreBoard.GetComponent<RectTransform>().position;
		Vector3 endPosition = startPos + (int)dir * width * new Vector3(1f,0f,0f);
		
		while(Mathf.Round(scoreBoard.GetComponent<RectTransform>().position.x) != Mathf.Round(endPosition.x) )
		{
			scoreBoard.GetComponent<RectTransform>().position = Vector3.MoveTowards(scoreBoard.GetComponent<RectTransform>().position,endPosition,speed * Time.deltaTime);
			yield return new WaitForEndOfFrame ();
		}
		
		if(curTable == Tables.OFLINE)
			curTable = Tables.ONLINE;
		else
			curTable = Tables.OFLINE;
		
		
		// The table is switched while the board is displaced, so Update draws the new table before
		// the board slides back in.
		scoreBoard.GetComponent<RectTransform>().position = startPos - (int)dir * width * new Vector3(1f,0f,0f);
		
		while(Mathf.Round(scoreBoard.GetComponent<RectTransform>().position.x) != Mathf.Round(startPos.x) )
		{
			scoreBoard.GetComponent<RectTransform>().position = Vector3.MoveTowards(scoreBoard.GetComponent<RectTransform>().position,startPos,speed * Time.deltaTime);
			yield return new WaitForEndOfFrame ();
		}
		
		isChangingTable = false;
	}
	
	public void OnSwitchTableButtonRight()
	{
		MusicPlayer.PlayButton();
		if(!isChangingTable)
		{
			StartCoroutine(ChangeTable(Direction.Right));
		}
	}

	public void OnSwitchTableButtonLeft()
	{
		MusicPlayer.PlayButton();
		if(!isChangingTable)
		{
			StartCoroutine(ChangeTable(Direction.Left));
		}
	}

	public void OnPlayButton()
	{
		MusicPlayer.PlayButton();
        // With help not hidden, the first press shows the help page and sets isGameNeedStarted, so
        // the second press loads the game.
        if (isHelpHide || isGameNeedStarted)
        {
			LoadingScreen.Instance.ShowLoadingScreen();
			Application.LoadLevel("gameScene");
		}
		else
		{
			ScoreContainer.SetActive(false);
			HelpContainer.SetActive(true);
			isGameNeedStarted = true;
		}
	}
	
	static ButtonAction.DialogBoxButtonAction dq;

	public void OnHideHelpButton()
	{
        // Only the HIDE HELP button saves the choice for the current mode; Close just dismisses
        // the dialog and leaves the help page open.
        DialogBoxManager.Instance.createDialogBox("Attention!", "Would you like to hide this help? \n This page will not be appeared next time!", "Close", delegate()
                                                  {
            DialogBoxManager.Instance.destroyDialogBox();
        }, "HIDE HELP", delegate()
              {
            DialogBoxManager.Instance.destroyDialogBox();
					ScoreContainer.SetActive(true);
					HelpContainer.SetActive(false);
            isHelpHide = true;
				});
	
	}
	
	
	public void OnBackButton()
	{
		MusicPlayer.PlayButton();
		LoadingScreen.Instance.ShowLoadingScreen();
		Application.LoadLevel("mainMenu");
		
	}


}
