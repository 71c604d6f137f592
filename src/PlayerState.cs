using UnityEngine;

/// <summary>
/// Persistent player data: the round's points and targets, the login and the results that the end
/// of round wrote.
/// </summary>
public class PlayerState : MonoBehaviour
{
	public static PlayerState Instance;

	public int points;
	public int pointsBuffer;
	public int collectedItems;
	public int collectedItemsTotal;
	public int frozenCellsDestroyed;
	public int frozenCellsTotal;
	public bool isLogedIn;
	public string playerName = string.Empty;
	// -1 until EndGameMenu writes a result for the mode.
	public int highScoreClassic = -1;
	public int highScoreSurviaval = -1;

	/// <summary>
	/// The result EndGameMenu.CheackHS last wrote for the current mode, -1 when none.
	/// </summary>
	public int lastResult
	{
		get
		{
			bool classic = GameState.curState == GameState.States.CLASSIC || GameState.curState == GameState.States.END_CLAS;
			return classic ? highScoreClassic : highScoreSurviaval;
		}
	}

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
}
