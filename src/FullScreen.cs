using UnityEngine;
using System.Collections;

public class FullScreen : MonoBehaviour {

	public static FullScreen Instance;
	private string interstitialContent;
	public int[] sceneToShow = new int[1];
	
	
	public float intersitialUpdateTime = 3;
	public int NumberOfAttemtsToLoad = 3;
	
	
	private void Awake(){
		if(FullScreen.Instance != null){
			DestroyImmediate(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		Instance = this;
	}

	
	
	// Use this for initialization
	void Start () {
		if(sceneToShow != null && sceneToShow.Length > 0 &&
			arayContains(sceneToShow, Application.loadedLevel)){
			StartCoroutine(FullScreenUpdateCoroutine());
		}
	}
	
	private void OnLevelWasLoaded(int i) {
		if (sceneToShow != null && sceneToShow.Length > 0 &&
		    arayContains(sceneToShow, i)) {
			StartCoroutine(FullScreenUpdateCoroutine());
				
		}
	}

	public static void ShowAD(){
		if (FullScreen.Instance == null) {
			return;
		}
		// Stops any running attempt so only one fetch loop runs.
		FullScreen.Instance.StopAllCoroutines ();
		FullScreen.Instance.StartCoroutine (FullScreen.Instance.FullScreenUpdateCoroutine ());

	}
	
	
	private IEnumerator FullScreenUpdateCoroutine(){
		// This makes up to NumberOfAttemtsToLoad fetches, each followed by intersitialUpdateTime
		// seconds. With the defaults of 3 and 3, giving up takes about 9 seconds.
		int attempts = NumberOfAttemtsToLoad;
		ADVT.BannerParamsWraper bpw = ADVT.Instance.CreateFullScreenParams ();
		// Content left from an earlier run skips fetching and is shown at once.
		while (string.IsNullOrEmpty(interstitialContent) && attempts > 0) {
				attempts--;
				interstitialContent = ADVT.Instance.GetIntegstitialContent (bpw);
				bpw.Incr ();
				yield return new WaitForSeconds (intersitialUpdateTime);
		}
		
		if (string.IsNullOrEmpty (interstitialContent)) {
			yield break;	
		}
		ADVT.Instance.ShowFullScreenStatic (interstitialContent);
		// Cleared after showing so the next run fetches fresh content.
		interstitialContent = null;

	}
	
	private bool arayContains(int[] a, int b){
		foreach(int c in a){
			if(c == b){
				return true;
			}
		}
		return false;
	}



}
