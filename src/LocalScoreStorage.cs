using System.Linq;
using UnityEngine;

/// <summary>
/// The player's own results of the mode that ModMenu.prefix names, kept in PlayerPrefs and listed
/// best first in the score server's line format.
/// </summary>
public static class LocalScoreStorage
{
	public class ScoreRecord
	{
		public string name;
		public int score;

		public ScoreRecord(string name, int score)
		{
			this.name = name;
			this.score = score;
		}
	}

	static string Key
	{
		get { return ModMenu.prefix + "_local_scores"; }
	}

	public static void AddScore(ScoreRecord record)
	{
		PlayerPrefs.SetString(Key, PlayerPrefs.GetString(Key) + record.score + "\t" + record.name + "\n");
	}

	public static string GetLocalTable()
	{
		var records = PlayerPrefs.GetString(Key).Split('\n').Where(line => line != string.Empty)
			.Select(line => line.Split(new[] { '\t' }, 2)).OrderByDescending(record => int.Parse(record[0]));
		return string.Join("\n", records.Select((record, i) => (i + 1) + ". " + record[1] + "  -  " + record[0]));
	}
}
