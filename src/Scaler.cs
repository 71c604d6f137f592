using UnityEngine;

/// <summary>
/// Scales rectangles and font sizes laid out for the reference resolution to the screen's.
/// </summary>
public class Scaler
{
	public static readonly Scaler Instance = new Scaler();

	public float referenceWidth = 320f;
	public float referenceHeight = 480f;

	public Rect ScaleRect(Rect rect)
	{
		float scaleX = Screen.width / referenceWidth;
		float scaleY = Screen.height / referenceHeight;
		return new Rect(rect.x * scaleX, rect.y * scaleY, rect.width * scaleX, rect.height * scaleY);
	}

	public GUIStyle ScaleStyle(GUIStyle style)
	{
		GUIStyle scaled = new GUIStyle(style);
		scaled.fontSize = Mathf.RoundToInt(style.fontSize * Screen.height / referenceHeight);
		return scaled;
	}
}
