using UnityEngine;

/// <summary>
/// The playing field's state that the boosters, the round-end offer and the hint read. Its child
/// objects are its rows, each holding that row's gems.
/// </summary>
public class GameField : MonoBehaviour
{
	public enum State
	{
		idle,
		frozen
	}

	public static GameField instance;

	public bool freeMove;
	public bool destroyAnyCristal;
	public bool story;

	private State state = State.idle;

	void Awake()
	{
		instance = this;
	}

	public State GetState()
	{
		return state;
	}

	/// <summary>
	/// A frozen field takes no play. Unfreezing makes it idle again and starts a new hint timer.
	/// </summary>
	public void FreezeGame(bool freeze)
	{
		state = freeze ? State.frozen : State.idle;
		if (!freeze)
		{
			gameObject.AddComponent<MarkTimer>().gf = this;
		}
	}

	public void MarkRandomLine()
	{
		Transform row = transform.GetChild(Random.Range(0, transform.childCount));
		foreach (Transform gem in row)
		{
			gem.gameObject.AddComponent<Mark>().gf = this;
		}
	}
}
