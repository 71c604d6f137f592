using System;
using UnityEngine;

/// <summary>
/// Persistent holder of the story levels' data, in level order.
/// </summary>
public class LevelsLoader : MonoBehaviour
{
	[Serializable]
	public class LevelAsset
	{
		public TextAsset levelData;
	}

	[Serializable]
	public class LevelsAsset
	{
		public LevelAsset[] levels;
	}

	public static LevelsLoader instance;

	public LevelsAsset levelsAsset;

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
}
