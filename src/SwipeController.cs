using UnityEngine;

/// <summary>
/// Persistent swipe detector: a horizontal drag of at least minSwipeDistance pixels calls the
/// current listener with the way the finger moved.
/// </summary>
public class SwipeController : MonoBehaviour
{
	public enum SwipeDirection
	{
		Left,
		Right
	}

	public delegate void SwipeListener(SwipeDirection direction);

	public static SwipeController instance;

	public SwipeListener listner;
	public float minSwipeDistance = 50f;

	private Vector3 startPosition;

	void Awake()
	{
		if (instance != null)
		{
			DestroyImmediate(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		instance = this;
	}

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			startPosition = Input.mousePosition;
		}
		if (Input.GetMouseButtonUp(0) && listner != null)
		{
			float distance = Input.mousePosition.x - startPosition.x;
			if (Mathf.Abs(distance) >= minSwipeDistance)
			{
				listner(distance < 0 ? SwipeDirection.Left : SwipeDirection.Right);
			}
		}
	}
}
