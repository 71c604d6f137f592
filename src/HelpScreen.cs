/*
 * Draws a five-page help screen with immediate-mode GUI. Start scales every rectangle and style
 * once through Scaler. OnGUI then draws the backgrounds, the title, and the picture and labels of
 * the current page, and handles BACK and NEXT. Pages map to fixed indices, so the inspector arrays
 * need at least eight texts and text rects and three pictures and picture rects. Going back from
 * the first page, forward from the last page, or pressing Escape loads scene 0.
 */
using UnityEngine;

public class HelpScreen : MonoBehaviour {

	public int numberOfScreens;
	public string[] texts;
	public Texture2D[] pictures;
	public float[] picturesScale;
	public GUIStyle textStyle;
	public Rect[] textRects;
	public Rect title;
	private Rect currentPictureRect;
	public GUIStyle buttonStyle;
	public Rect buttonBack;
	public Rect buttonNext;
	public Texture2D titlePic;
	public Rect bkgRect;
	public Texture2D helpBkg1;
	public Texture2D helpBkg2;
	public Texture2D helpBkg3;


	private int curentScreen = 0;

	public Rect[] PicRects;


	// Use this for initialization
	void Start () {

		// Rectangles and styles are overwritten with their scaled versions exactly once, so OnGUI
		// always draws with screen-scaled values.
		textStyle = Scaler.Instance.ScaleStyle (textStyle);
		for (int i=0; i<textRects.Length; i++) {
			textRects[i] = Scaler.Instance.ScaleRect(textRects[i]);
		}
		title = Scaler.Instance.ScaleRect(title);
		bkgRect = Scaler.Instance.ScaleRect(bkgRect);
		buttonStyle = Scaler.Instance.ScaleStyle (buttonStyle);
		buttonBack = Scaler.Instance.ScaleRect (buttonBack);
		buttonNext = Scaler.Instance.ScaleRect (buttonNext);

		for (int i=0; i<PicRects.Length; i++) {
			PicRects[i] = Scaler.Instance.ScaleRect(PicRects[i]);
		}
		FluryMeneger.getInstance ().LogEvent ("HelpScreenOpened", false);
	}
	
	void Update () {
	
		if (Input.GetKeyDown (KeyCode.Escape)) {
			LoadingScreen.Instance.ShowLoadingScreen();
			Application.LoadLevel(0);
		}
	}
	
	void OnGUI()
	{
		// The three background textures are drawn into the same rectangle in order, each one over
		// the previous.
		GUI.DrawTexture(bkgRect,helpBkg1);
		GUI.DrawTexture(bkgRect,helpBkg2);
		GUI.DrawTexture(bkgRect,helpBkg3);
		GUI.DrawTexture (title, titlePic);
		// Page layouts are hard-coded: page 0 uses texts 0 and 1, page 1 text 2, page 2 texts 3 to
		// 5, page 3 text 6, and page 4 text 7. Any other value of curentScreen returns before the
		// buttons are drawn.
		switch (curentScreen) {
		case 0:
			GUI.DrawTexture(PicRects[0], pictures[0]);
			GUI.Label(textRects[0],texts[0],textStyle);
			GUI.Label(textRects[1],texts[1],textStyle);
			break;
		case 1:
			GUI.DrawTexture(PicRects[1], pictures[1]);
			GUI.Label(textRects[2],texts[2],textStyle);
			break;
		case 2:
			GUI.Label(textRects[3],texts[3],textStyle);
			GUI.Label(textRects[4],texts[4],textStyle);
			GUI.Label(textRects[5],texts[5],textStyle);
			break;
		case 3:
			GUI.DrawTexture(PicRects[2], pictures[2]);
			GUI.Label(textRects[6],texts[6],textStyle);
			break;
		case 4:
			GUI.Label(textRects[7],texts[7],textStyle);
			break;
		default:
			return;
		}
		if (GUI.Button (buttonBack, "BACK", buttonStyle )) {
			MusicPlayer.PlayButton();
			if(curentScreen == 0){
				LoadingScreen.Instance.ShowLoadingScreen();
				Application.LoadLevel(0);
			}
			else{
				curentScreen --;
			}
		}
		if (GUI.Button (buttonNext, "NEXT", buttonStyle )) {
			MusicPlayer.PlayButton();
			// The last page is numberOfScreens-1. Pressing NEXT there loads scene 0 instead of
			// advancing.
			if(curentScreen == (numberOfScreens-1))
			{
				LoadingScreen.Instance.ShowLoadingScreen();
				Application.LoadLevel(0);
			}
			else{
				curentScreen ++ ;
			}
		}
	}
}
