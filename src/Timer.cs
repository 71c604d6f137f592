using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The seconds left in the round, shown on the Text beside it.
/// </summary>
public class Timer : MonoBehaviour
{
	public int secondsLeft = 100;

	void Update()
	{
		GetComponent<Text>().text = secondsLeft.ToString();
	}

	public void addTime(int seconds)
	{
		secondsLeft += seconds;
	}
}
