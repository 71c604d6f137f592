/*
 * Level select button that shows its number, hides stars beyond the earned count, and passes
 * levelIndex to the callback when pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeveButton : MonoBehaviour {

	public delegate void LeveButtonCallback(int i);

	public int levelIndex;
	public GameObject[] stars;
	public LeveButtonCallback callback;

	public void OnBuutonPressed() {
		MusicPlayer.PlayButton();
		callback(levelIndex);
	}

	public void setLevelNumber(int i){
		GetComponent<RectTransform>().Find("Text").GetComponent<Text>().text = i.ToString();
	}

	public void setStarCount(int i) {
		// Stars from index i upward are hidden, so i = 1 leaves only the first star. Arrays that
		// are not exactly three long are left alone.
		if (stars != null && stars.Length == 3) {
			for (int t = i; t < stars.Length; t++) {
				stars[t].SetActive(false);
			}
		}
	}
}
