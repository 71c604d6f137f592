/*
 * Keeps one persistent holder of the story level across scene loads; later copies destroy
 * themselves in Awake. LoadLevel parses a level's JSON into curLevel and records its index.
 * loadGameScene then sets story mode, shows the loading overlay and loads StoryGameScene, where
 * the board reads curLevel's counter restriction.
 */
using System;
using UnityEngine;

/// <summary>
/// Persistent holder of the story level in play: parses the level's JSON and starts its round.
/// </summary>
public class LevelConstructor : MonoBehaviour
{
	[Serializable]
	public class ScoreTargets
	{
		public int bronze;
		public int silver;
		public int gold;
	}

	[Serializable]
	public class Targets
	{
		public ScoreTargets score;
	}

	[Serializable]
	public class CounterRestriction
	{
		public bool enabled;
	}

	[Serializable]
	public class Restrictions
	{
		public CounterRestriction counter;
	}

	[Serializable]
	public class Level
	{
		public Targets targets;
		public Restrictions restrictions;
	}

	public static LevelConstructor instance;

	public int curLevelIndex;
	public Level curLevel;

	void Awake()
	{
		if (instance != null)
		{
			DestroyImmediate(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		instance = this;
	}

	public void LoadLevel(string levelData, int index)
	{
		// FromJson builds a new Level, so nothing from the previous level carries over.
		curLevel = JsonUtility.FromJson<Level>(levelData);
		curLevelIndex = index;
	}

	public void loadGameScene()
	{
		GameState.curState = GameState.States.STORY;
		LoadingScreen.Instance.ShowLoadingScreen();
		Application.LoadLevel("StoryGameScene");
	}
}
