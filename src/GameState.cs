/// <summary>
/// The mode the game is in. curState and _curState are one value.
/// </summary>
public static class GameState
{
	public enum States
	{
		BEGIN,
		CLASSIC,
		SURVIVAL,
		STORY,
		END_CLAS,
		END_SURV
	}

	public static States _curState = States.BEGIN;

	public static States curState
	{
		get { return _curState; }
		set { _curState = value; }
	}
}
