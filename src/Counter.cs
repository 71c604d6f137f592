using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The turns left in the round, shown on the Text beside it.
/// </summary>
public class Counter : MonoBehaviour
{
	public int turnsLeft = 30;

	void Update()
	{
		GetComponent<Text>().text = turnsLeft.ToString();
	}

	public void addTurns(int turns)
	{
		turnsLeft += turns;
	}
}
