using System.Collections;
using UnityEngine;

/// <summary>
/// Persistent check of this build's version against the latest one, fetched from the score server
/// at start. latestVer stays 0 when the server cannot be reached.
/// </summary>
public class NewVersionChecker : MonoBehaviour
{
	public static NewVersionChecker Instance;

	public int curentVersion = 1;
	public string versionUrl;
	[HideInInspector]
	public int latestVer;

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

	void Start()
	{
		StartCoroutine(CheckVersion());
	}

	IEnumerator CheckVersion()
	{
		WWW www = new WWW(versionUrl);
		yield return www;
		int.TryParse(www.text, out latestVer);
	}
}
