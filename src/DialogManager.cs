/*
 * Offers the player a bonus when a round is about to end. Timed rounds get a time bonus, other
 * rounds get a turns bonus, and players holding no bonus items get a store suggestion instead. The
 * game field is frozen while the dialog is up and resumed by closeDialog, which both Close and the
 * use-bonus buttons run. The store buttons open the market and destroy the dialog without calling
 * FreezeGame(false).
 */
using UnityEngine;




public class DialogManager : MonoBehaviour {

   
    public static DialogManager Instance;

    /// <summary>
    /// In story mode no dialog is needed once points plus buffered points already complete the
    /// level; other modes always show it.
    /// </summary>
    private bool NeedShowDialog
    {
        get
        {
            if (GameState.curState == GameState.States.STORY)
            {
                // A PlayerState must exist in the scene, since its fields are read without a null
                // check.
                PlayerState _playerState = FindObjectOfType(typeof(PlayerState)) as PlayerState;

               return !StarsHelper.isLevelCompleted(_playerState.points + _playerState.pointsBuffer);
            }
            return true;
        }
    }
    void Awake()
    {
        // Each Awake overwrites Instance, so callers reach the DialogManager that woke last.
        Instance = this;
    }

    public void showDialog(bool isTimerEnabled)
    {
        if (NeedShowDialog)
        {
            // The same Bonus1 count decides between use and buy for both timed and turn rounds,
            // and it is shown in the dialog text.
            int currentBonus = InAppManager.Instance.getNumberOfItem(GemsAssets.Bonus1ItemId);
            if (GameField.instance != null)
            {
                // The field is frozen before the dialog is built, so play stops while the player
                // decides.
                GameField.instance.FreezeGame(true);
            }
            if (isTimerEnabled)
            {
                if (currentBonus > 0)
                {
                    SuggestUseTimeBonus(currentBonus);
                }
                else
                {
                    SuggestBuyTimewBonus();
                }
            }
            else
            {
                if (currentBonus > 0)
                {
                    SuggestUseTurnsBonus(currentBonus);
                }
                else
                {
                    SuggestBuyTurnsBonus();
                }
            }
        }
    }
    private void SuggestBuyTurnsBonus()
    {
        DialogBoxManager.Instance.createDialogBox("Attention", "There are just several turns left till the end of the round! \n Unfortunately, you do not have enough bonuses to extend the round, but they are available in our store!",
            "Close", () => { closeDialog(); }
        , "Open Store", () => { Market.Instance.ShowMarket(); DialogBoxManager.Instance.destroyDialogBox(); }
        );

    }

    /// <summary>
    /// DialogBoxManager.destroyDialogBox tears down every DialogBoxController found in the scene,
    /// then the field resumes if one exists.
    /// </summary>
    private void closeDialog()
    {
        DialogBoxManager.Instance.destroyDialogBox();
        if (GameField.instance != null)
        {
            GameField.instance.FreezeGame(false);
        }
    }
    private void SuggestUseTurnsBonus(int bonusCount)
    {
        // The count is concatenated into the message, e.g. 3 gives "You have 3 bonuses".
        DialogBoxManager.Instance.createDialogBox("Attention", "There are just several turns left till the end of the round! \n You have " + bonusCount + " bonuses to extend the round.\n Would you like to use it now?"
         , "Close", () => { closeDialog(); }
                 , "Add More Turns", () => { InAppManager.Instance.UseTurnBonus(); ; closeDialog(); }
         );
    }

    private void SuggestBuyTimewBonus()
    {
        DialogBoxManager.Instance.createDialogBox("Attention", "There are just several seconds left till the end of the round! \n Unfortunately, you do not have enough bonuses to extend the round, but they are available in our store!",
            "Close", () => { closeDialog(); }
        , "Open Store", () => { Market.Instance.ShowMarket(); DialogBoxManager.Instance.destroyDialogBox(); }
        );
    }

    private void SuggestUseTimeBonus(int bonusCount)
    {
        DialogBoxManager.Instance.createDialogBox("Attention", "There are just several seconds left till the end of the round! \n You have " + bonusCount + " bonuses to extend the round.\n Would you like to use it now? "
            , "Close", () => { closeDialog(); }
                    , "Add More Time", () => { InAppManager.Instance.UseTimeBonus(); closeDialog(); }
            );
    }
}
