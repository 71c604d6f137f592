using UnityEngine;

/// <summary>
/// Persistent loading overlay: shown before a scene change, hidden once the next scene has loaded.
/// </summary>
public class LoadingScreen : MonoBehaviour
{
	public static LoadingScreen Instance;

	public GameObject overlay;

	void Awake()
	{
		if (Instance != null)
		{
			DestroyImmediate(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		Instance = this;
	}

	public void ShowLoadingScreen()
	{
		overlay.SetActive(true);
	}

	void OnLevelWasLoaded(int level)
	{
		overlay.SetActive(false);
	}
}
