using System;
using UnityEngine;

/// <summary>
/// Persistent watcher of the device's back key (escape), which closes the end-of-round screen.
/// </summary>
public class BackButtonHelper : MonoBehaviour
{
	public static event Action OnEndGameCloseButton;

	private static BackButtonHelper Instance;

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

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && OnEndGameCloseButton != null)
		{
			OnEndGameCloseButton();
		}
	}
}
