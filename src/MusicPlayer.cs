/*
 * Keeps one persistent sound player and plays its five clips through static calls. Awake keeps the
 * first instance across scene loads and destroys later copies. Each static call then plays its
 * clip once on that instance's AudioSource, so it needs an instance that has already awoken.
 */
using UnityEngine;

/// <summary>
/// Persistent sound player: plays the game's sounds through its AudioSource.
/// </summary>
public class MusicPlayer : MonoBehaviour
{
	public static MusicPlayer Instance;

	public AudioClip winSound;
	public AudioClip gameFailedSound;
	public AudioClip buttonSound;
	public AudioClip backButtonSound;
	public AudioClip glassBreakSound;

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

	public static void PlayWinSound()
	{
		Play(Instance.winSound);
	}

	public static void PlayGameFailedSound()
	{
		Play(Instance.gameFailedSound);
	}

	public static void PlayButton()
	{
		Play(Instance.buttonSound);
	}

	public static void PlayBackButtonSound()
	{
		Play(Instance.backButtonSound);
	}

	public static void PlayGlassBreak()
	{
		Play(Instance.glassBreakSound);
	}

	static void Play(AudioClip clip)
	{
		Instance.GetComponent<AudioSource>().PlayOneShot(clip);
	}
}
