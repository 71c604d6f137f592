/*
 * Runs a swipe-driven help slideshow. Swipes and buttons both start the ChangeSlide coroutine,
 * which slides Board out of view, swaps the active child of Container, then slides Board back in
 * from the opposite side. Moving before the first slide or past the last one loads the main menu
 * instead. The isChangingSlide flag stops a second swipe or tap from starting an overlapping
 * animation.
 */
using UnityEngine;
using System.Collections;

public class HelpMenu : MonoBehaviour {

	bool isChangingSlide = false;

	public GameObject Board;
	public GameObject Container;

	public int curActiveSlide = 0;

	// Use this for initialization
	void Start () {
		// Assigning here replaces any listener already set on the shared SwipeController. A left
		// swipe goes back and a right swipe goes forward.
		SwipeController.instance.listner = (SwipeController.SwipeDirection direction) => {
			if(direction == SwipeController.SwipeDirection.Left) {
				OnBackButton();
			} else if(direction == SwipeController.SwipeDirection.Right) {
				OnNextButton();
			}
		};
	}
	
	// Update is called once per frame
	void Update () {
	}

	void ReturnFromThisScene()
	{
		MusicPlayer.PlayButton();
		LoadingScreen.Instance.ShowLoadingScreen();
		Application.LoadLevel("mainMenu");
	}

	void switchSlide(ModMenu.Direction dir)
	{
		// Bounds check by direction: going left from slide 0, or right from the last child, leaves
		// the scene instead of indexing out of range.
		if(dir == ModMenu.Direction.Left ? curActiveSlide - 1 < 0
		   : curActiveSlide + 1 >= Container.transform.childCount) {
			ReturnFromThisScene();
		} else {
			// Only one slide is active at a time, so the old one is hidden before the index moves.
			Container.transform.GetChild(curActiveSlide).gameObject.SetActive(false);
			if(dir == ModMenu.Direction.Right) {
				curActiveSlide++;
			} else {
				curActiveSlide--;
			}
			Container.transform.GetChild(curActiveSlide).gameObject.SetActive(true);
		}
	}
	
	IEnumerator ChangeSlide(ModMenu.Direction dir) {
		
		if(isChangingSlide) {
			yield break;
		}
		
		isChangingSlide = true;
		
		// The travel distance is twice the board width, and speed covers three such widths per
		// second, so each half of the animation takes about a third of a second.
		var width = Board.GetComponent<RectTransform>().rect.width * 2;
		float speed  = width * 3f;
		
		var startPos = Board.GetComponent<RectTransform>().position;
		// The direction enum, cast to int, scales the x offset, so its value decides which side
		// the board leaves by.
		var endPosition = Board.GetComponent<RectTransform>().position + ((int)dir) * width * new Vector3(1, 0, 0);
		
		// Positions are compared after rounding, so the loop ends once x rounds to the target.
		// MoveTowards does not overshoot, so the target is reached.
		while(Mathf.Round(Board.GetComponent<RectTransform>().position.x) != Mathf.Round(endPosition.x)) {
			Board.GetComponent<RectTransform>().position = Vector3.MoveTowards(Board.GetComponent<RectTransform>().position, endPosition, speed * Time.deltaTime);
			yield return new WaitForEndOfFrame();
		}
		
		switchSlide(dir);
		
		// The board jumps to the mirror position on the other side of its start, so the new slide
		// enters from the side opposite the one the old slide left by.
		Board.GetComponent<RectTransform>().position = startPos - ((int)dir) * width * new Vector3(1, 0, 0);
		
		while(Mathf.Round(Board.GetComponent<RectTransform>().position.x) != Mathf.Round(startPos.x)) {
			Board.GetComponent<RectTransform>().position = Vector3.MoveTowards(Board.GetComponent<RectTransform>().position, startPos, speed * Time.deltaTime);
			yield return new WaitForEndOfFrame();
		}
		
		// Cleared only after the board is back at its start, which lets ChangeSlide accept new
		// requests again.
		isChangingSlide = false;
	}

	public void OnNextButton() {
		StartCoroutine(ChangeSlide(ModMenu.Direction.Right));
		// The button sound plays on every request, even one that ChangeSlide ignores while an
		// animation is running.
		MusicPlayer.PlayButton();
	}
	
	public void OnBackButton() {
		StartCoroutine(ChangeSlide(ModMenu.Direction.Left));
		MusicPlayer.PlayButton();
	}
	
	public void OnExitButton() {
		ReturnFromThisScene();
	}
}
