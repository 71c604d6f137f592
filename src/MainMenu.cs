/*
 * Main menu screen: on start it shows a banner unless the no-ads item is owned. Each button plays
 * the click sound, stores the chosen mode in GameState where one applies, and loads the next
 * scene, mostly behind the loading screen.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

	private PlayerState ps;
	public static Ads.WebBasedAdsServer _webBasedAdsServer;

	// Use this for initialization
	void Start () {
		Debug.Log ("ADS PURCHASES = " + AdsStatusChecker.isNoAdsPurchased);
		if(!AdsStatusChecker.isNoAdsPurchased)
		{
			// The static ad server is created only once, so later visits to this menu reuse it and
			// only show the banner again.
			if(_webBasedAdsServer == null)
			{
				_webBasedAdsServer = new Ads.WebBasedAdsServer("marbles", "http://203.0.113.10:8080/ad-server/android", 30000);
			}
			_webBasedAdsServer.ShowBanner();
		}

		GameState.curState = GameState.States.BEGIN;
		ps = FindObjectOfType (typeof(PlayerState)) as PlayerState;
	}

	public void OnClassicButton()
	{
		MusicPlayer.PlayButton();
		GameState.curState = GameState.States.CLASSIC;
		LoadingScreen.Instance.ShowLoadingScreen();
        Application.LoadLevel("modMenu");
	}

	public void OnSurvivalButton()
	{
		MusicPlayer.PlayButton();
		GameState.curState = GameState.States.SURVIVAL;
		LoadingScreen.Instance.ShowLoadingScreen();
        Application.LoadLevel("modMenu");
	}

	public void OnHelpButton()
	{
		MusicPlayer.PlayButton();
		LoadingScreen.Instance.ShowLoadingScreen();
        Application.LoadLevel("howToPlay");
	}

	public void OnAchievmentsButton()
	{
		MusicPlayer.PlayButton();
		LoadingScreen.Instance.ShowLoadingScreen();
        Application.LoadLevel("achivments");
	}

	public void OnPurchasesButton()
	{
		MusicPlayer.PlayButton();

		
		// Opens the purchases menu in place rather than loading a scene; Market keeps itself alive
		// across scenes, so its Instance is reachable here.
		Market.Instance.pm.Show(false);


	}

	public void OnStoryButton()
	{
		MusicPlayer.PlayButton();
		LoadingScreen.Instance.ShowLoadingScreen();
		Application.LoadLevel("levelsMenu");
	}

	public void OnStatButton()
	{
		MusicPlayer.PlayButton();
		Application.LoadLevel("StatisticsScene");
	}

}
