using UnityEngine;

/// <summary>
/// Levels menu: a numbered button for each level opened so far, with its saved stars. A button
/// loads its level and opens the level's description.
/// </summary>
public class LevelsMenu : MonoBehaviour
{
	public GameObject levelButtonPrefab;
	public RectTransform layout;

	void Start()
	{
		int count = Mathf.Min(LevelProgress.lastLevelOpened + 1, LevelsLoader.instance.levelsAsset.levels.Length);
		for (int i = 0; i < count; i++)
		{
			GameObject button = (GameObject)Instantiate(levelButtonPrefab);
			button.GetComponent<RectTransform>().SetParent(layout, false);
			LeveButton leveButton = button.GetComponent<LeveButton>();
			leveButton.levelIndex = i;
			leveButton.setLevelNumber(i + 1);
			leveButton.setStarCount(LevelProgress.getStarCountForLevel(i));
			leveButton.callback = OnLevelSelected;
		}
	}

	void OnLevelSelected(int i)
	{
		LevelConstructor.instance.LoadLevel(LevelsLoader.instance.levelsAsset.levels[i].levelData.text, i);
		LoadingScreen.Instance.ShowLoadingScreen();
		Application.LoadLevel("levelDescription");
	}

	public void OnBackButton()
	{
		MusicPlayer.PlayBackButtonSound();
		LoadingScreen.Instance.ShowLoadingScreen();
		Application.LoadLevel("mainMenu");
	}
}
