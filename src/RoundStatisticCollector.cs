using UnityEngine;

/// <summary>
/// Round statistics kept in PlayerPrefs.
/// </summary>
public static class RoundStatisticCollector
{
	public static class StoredData
	{
		public static int PlayedGames
		{
			get { return PlayerPrefs.GetInt("played_games", 0); }
			set { PlayerPrefs.SetInt("played_games", value); }
		}
	}
}
