/*
 * Posts a player's score to a web endpoint and fetches a score table. Each request runs as a
 * coroutine on the MonoBehaviour given to the constructor. Each kind of request has its own
 * started flag, so a second PostScore or GetScore call made while the same kind is in flight is
 * ignored. Results come back through callbacks: the post callback takes no arguments, while the
 * get callback receives an InforReciver. Its CheckResult reads the response text, checks for a
 * marker string and highlights the current player's line.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Highscore 
{
	private MonoBehaviour parent;
	bool isPostScoreCorutineStarted = false;
	bool isGetScoreCorutineStarted = false;
	
	public delegate void OnRequestCompleted();
	/// <summary>
	/// PostScore replaces this callback rather than adding to it, but only when a non-null callback
	/// is passed. With a null argument the previous callback stays and is called again.
	/// </summary>
	public OnRequestCompleted OnRequestCompletedCallback = null;
	
	public delegate void GetCurrentScores(Highscore.InforReciver recevier);
	public GetCurrentScores GetCurrentScoresCallback = null;

	public Highscore(MonoBehaviour parent){
		this.parent = parent;
	}

	IEnumerator PostScoreCorutine (string name, int score, string PostScoreUrl, string secretKey) 
	{
		isPostScoreCorutineStarted = true;
		// Create a form object for sending high score data to the server
		WWWForm form = new WWWForm ();
		// The name of the player submitting the scores
		form.AddField ("name", name);
		// The score
		form.AddField ("score", score);

		form.AddField("key", secretKey);
		// Both requests send the current version from NewVersionChecker along with their other
		// fields.
		form.AddField ("ver", NewVersionChecker.Instance.curentVersion);
		// Create a download object
		WWW www = new WWW (PostScoreUrl, form);

		// Wait until the download is done
		yield return www;
		// The flag is cleared before the callback, so the callback can start another post.
		isPostScoreCorutineStarted = false;
		if (OnRequestCompletedCallback != null) {
			OnRequestCompletedCallback();
		}
	}
	
	IEnumerator GetScoreCorutine (string GetHighscoreUrl, int getLimitScore) 
	{
		isGetScoreCorutineStarted = true;
		WWWForm form = new WWWForm ();
		form.AddField ("limit", getLimitScore);
		form.AddField ("ver", NewVersionChecker.Instance.curentVersion);
		WWW www = new WWW (GetHighscoreUrl, form);
		yield return www;
		if (GetCurrentScoresCallback != null) {
			// The callback runs before the flag is cleared, so a GetScore call made from inside it
			// is ignored.
			GetCurrentScoresCallback(new ScoreGetter(www));
		}
		isGetScoreCorutineStarted = false;
	}
	
	class ScoreGetter:InforReciver
	{
		
		string str;
		WWW www;
		public ScoreGetter(WWW www){
			this.www = www;
		}
		
		/// <summary>
		/// Three outcomes: null while the request is not done; an empty string when there is no
		/// text or the marker string is absent; otherwise the text with the marker removed and the
		/// current player's score marked. Callers can tell not ready (null) apart from no data
		/// (empty).
		/// </summary>
		public string CheckResult()
		{
			if (www.isDone) {
				string postResult = www.text;
				if (postResult != null) {					
					if(postResult.Contains("MAGICTOKEN_64564564564")){
						postResult = postResult.Replace("MAGICTOKEN_64564564564","");
						return AddCurrentUserScore(postResult);
					}
					else{
						return string.Empty;
					}
				}
				else
					return string.Empty;
			}
			else
				return null;
		}
		
		string AddCurrentUserScore(string s)
		{
			// A lastResult of -1 means there is no score to show, so the table is returned
			// unchanged.
			if (PlayerState.Instance.lastResult != -1) {
				// If the name appears and a line holds both the name and the score, that line is
				// wrapped in red rich-text tags; Replace changes every occurrence of that line's
				// text. If the name appears but no line matches, nothing changes. If the name is
				// absent, a red line such as "16. name  -  1200" is appended.
				if (s.Contains (PlayerState.Instance.playerName)) {
					string addedStr = GetLineWhichContainsSubstring (s, PlayerState.Instance.playerName, PlayerState.Instance.lastResult.ToString ());
					if (addedStr != null) {
						string SubStrReplacement = "<color=red>" + addedStr + "</color>";
						s = s.Replace(addedStr, SubStrReplacement);
					}
				} else {
					s += "\n<color=red>" + "16. " + PlayerState.Instance.playerName + "  -  " + PlayerState.Instance.lastResult + "</color>";
				}
			}
			return s;				
		}
		
		string GetLineWhichContainsSubstring(string source, string name, string score)
		{
			// Matches by substring: the first line containing both the name and the score text
			// wins, so a score of 120 also matches a line showing 1200.
			string[] lines = source.Split('\n');
			foreach(string str in lines){
				if(str.Contains(name) && str.Contains(score)){
					return str;
				}
			}
			return null;
		}
	}

	public void GetScore(string GetHighscoreUrl, int getLimitScore, GetCurrentScores OnGetScoresCompleted){
		// Without a parent there is nothing to run the coroutine on, so the call does nothing.
		if (!isGetScoreCorutineStarted && parent != null) {
			if (OnGetScoresCompleted != null) {
				GetCurrentScoresCallback = null;
				GetCurrentScoresCallback += OnGetScoresCompleted;
			}
			parent.StartCoroutine (GetScoreCorutine (GetHighscoreUrl, getLimitScore));
		}
	}
	
	public void PostScore(string name, int score, string PostScoreUrl, string secretKey, OnRequestCompleted OnPostScoreCompleted){
		if (!isPostScoreCorutineStarted && parent != null) {
			if (OnPostScoreCompleted != null) {
				OnRequestCompletedCallback = null;
				OnRequestCompletedCallback += OnPostScoreCompleted;
			}
			parent.StartCoroutine(PostScoreCorutine(name, score, PostScoreUrl, secretKey));
		}
	}
	
	public interface InforReciver
	{
		string CheckResult();
	}
}
