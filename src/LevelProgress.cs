using System;
using UnityEngine;

/// <summary>
/// Story progress kept in PlayerPrefs: each level's record, stars and completion, the current level
/// and the furthest level opened. Level 0 is open from the start; a level is locked while it lies
/// past the furthest one opened.
/// </summary>
public static class LevelProgress
{
	public static int getRcordForLevel(int level)
	{
		return PlayerPrefs.GetInt("level_record_" + level, 0);
	}

	public static void setRecordForLevel(int level, int record)
	{
		PlayerPrefs.SetInt("level_record_" + level, record);
	}

	public static int getStarCountForLevel(int level)
	{
		return PlayerPrefs.GetInt("level_stars_" + level, 0);
	}

	public static void setStarCountForLevel(int level, int stars)
	{
		PlayerPrefs.SetInt("level_stars_" + level, stars);
	}

	public static bool IsLevelCompleted(int level)
	{
		return PlayerPrefs.GetInt("level_completed_" + level, 0) == 1;
	}

	public static void UpdateLevelCompleted(int level)
	{
		PlayerPrefs.SetInt("level_completed_" + level, 1);
	}

	public static int currentLevelIndex
	{
		get { return PlayerPrefs.GetInt("current_level", 0); }
		set { PlayerPrefs.SetInt("current_level", value); }
	}

	public static int lastLevelOpened
	{
		get { return PlayerPrefs.GetInt("last_level_opened", 0); }
		set { PlayerPrefs.SetInt("last_level_opened", value); }
	}

	public static bool isCurrentLevelLocked
	{
		get { return currentLevelIndex > lastLevelOpened; }
		set { lastLevelOpened = value ? Math.Min(lastLevelOpened, currentLevelIndex - 1) : Math.Max(lastLevelOpened, currentLevelIndex); }
	}
}
