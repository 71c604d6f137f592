// Stand-in for the match-3 board that the scripts lack (swaps, matches, turns, the round's end). It
// does the board's part through the game's own calls when the user types score, break, offer or
// end; it matches no gems.
using UnityEngine;

public class Board : MonoBehaviour
{
    /// <summary>The round starts with the field's frozen cells still to break.</summary>
    void Start()
    {
        PlayerState.Instance.frozenCellsTotal = FindObjectsOfType<IceCell>().Length;
        PlayerState.Instance.frozenCellsDestroyed = 0;
    }

    /// <summary>One turn that scores the points; it spends an armed hammer or free move. A frozen field takes no turn.</summary>
    public void Turn(int points)
    {
        if (GameField.instance.GetState() == GameField.State.frozen) return;
        FluryMeneger.getInstance().TurnWasMade();
        PlayerState.Instance.points += points;
        GameField.instance.destroyAnyCristal = false;
        GameField.instance.freeMove = false;
    }

    /// <summary>A match breaks a frozen cell; false when none is left.</summary>
    public bool BreakFrozenCell()
    {
        IceCell cell = FindObjectOfType<IceCell>();
        if (cell == null) return false;
        cell.DeleteCell();
        PlayerState.Instance.frozenCellsDestroyed++;
        return true;
    }

    /// <summary>Few turns or seconds are left: seconds in survival and in story levels without a turn counter.</summary>
    public void OfferMore()
    {
        bool turns = GameState.curState == GameState.States.CLASSIC
            || (GameField.instance.story && LevelConstructor.instance.curLevel.restrictions.counter.enabled);
        DialogManager.Instance.showDialog(!turns);
    }

    public void EndRound()
    {
        if (GameState.curState == GameState.States.STORY) FluryMeneger.getInstance().LogLevelResultsToFlurry(PlayerState.Instance);
        else GameState.curState = GameState.curState == GameState.States.CLASSIC ? GameState.States.END_CLAS : GameState.States.END_SURV;
        Application.LoadLevel("endGameScene");
    }
}
