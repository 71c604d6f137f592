/*
 * Connects the three in-game bonus buttons to store balances. Each frame it writes each bonus's
 * balance onto its button, and it blinks the Hummer and free-move buttons while their mode is
 * active on GameField. Pressing a button with a zero balance opens the market. Otherwise one item
 * is taken from the store inventory and its effect applied: extra turns or time through Counter
 * and Timer, or a mode flag on GameField. The use is then reported to GemsAchivmentsSingleton.
 * Store calls are wrapped, so failures become a balance of 0 or a refused take.
 */
using System.Collections;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;

public class InAppManager : MonoBehaviour
{
    /// <summary>
    /// Awake sets this to the latest instance, without checking for an existing one.
    /// </summary>
    public static InAppManager Instance;
    private float aspectRatio;

    public Button prolongate;
    public Button Hummer;
    public Button freeMove;

    private bool tickFlag;

    private void Start()
    {
        StartCoroutine(tickTimer());
    }

    private void Update()
    {
        InAppActivationIndicator();
        SetItemsCounts();
    }

    private void SetItemsCounts()
    {
        // Each button needs a child object named Text; Transform.Find returns null when it is
        // missing.
        prolongate.transform.Find("Text").GetComponent<Text>().text = getNumberOfItem(GemsAssets.Bonus1ItemId).ToString();
        Hummer.transform.Find("Text").GetComponent<Text>().text = getNumberOfItem(GemsAssets.Bonus2ItemId).ToString();
        freeMove.transform.Find("Text").GetComponent<Text>().text = getNumberOfItem(GemsAssets.Bonus3ItemId).ToString();
    }

    private void InAppActivationIndicator()
    {
        if (GameField.instance.freeMove)
        {
            // tickFlag flips every 0.25 seconds, so an active mode blinks between gray and white
            // twice a second.
            freeMove.GetComponent<Image>().color = tickFlag ? Color.gray : Color.white;
        }
        else
        {
            freeMove.GetComponent<Image>().color = Color.white;
        }
		if (GameField.instance.destroyAnyCristal)
        {
            Hummer.GetComponent<Image>().color = tickFlag ? Color.gray : Color.white;
        }
        else
        {
            Hummer.GetComponent<Image>().color = Color.white;
        }
    }

    private void Awake()
    {
        Instance = this;
    }

    public void OnProlongateButton()
    {
        MusicPlayer.PlayButton();
        if (getNumberOfItem(GemsAssets.Bonus1ItemId) > 0)
        {
            if (TakeItem(GemsAssets.Bonus1ItemId))
            {
                // Turns are added in classic mode, or in a story level whose counter restriction
                // is enabled. In every other case time is added.
                if (GameState.curState == GameState.States.CLASSIC || (GameField.instance.story == true && LevelConstructor.instance.curLevel.restrictions.counter.enabled == true))
                {
                    addMoreTurns();
                }
                else
                {
                    addMoreTime();
                }
                GemsAchivmentsSingleton.Instance.OnBonuseUsed(GemsAssets.Bonus1ItemId);
                prolongate.GetComponentInChildren<Text>().text = getNumberOfItem(GemsAssets.Bonus1ItemId).ToString();
            }
        }
        else
        {
            Market.Instance.ShowMarket();
        }
    }

    public void OnHummerButton()
    {
        if (getNumberOfItem(GemsAssets.Bonus2ItemId) > 0)
        {
			// The mode flag is checked first, so pressing again while Hummer is already active
			// spends nothing; the && skips TakeItem in that case.
			if (!GameField.instance.destroyAnyCristal && TakeItem(GemsAssets.Bonus2ItemId))
            {
				GameField.instance.destroyAnyCristal = true;
                GemsAchivmentsSingleton.Instance.OnBonuseUsed(GemsAssets.Bonus2ItemId);
                Hummer.GetComponentInChildren<Text>().text = (getNumberOfItem(GemsAssets.Bonus2ItemId) - 1).ToString();
            }
        }
        else
        {
            Market.Instance.ShowMarket();
        }
    }

    public void OnFreeMoveButton()
    {
        if (getNumberOfItem(GemsAssets.Bonus3ItemId) > 0)
        {
			if (!GameField.instance.freeMove && TakeItem(GemsAssets.Bonus3ItemId))
            {
				GameField.instance.freeMove = true;
                GemsAchivmentsSingleton.Instance.OnBonuseUsed(GemsAssets.Bonus3ItemId);
                freeMove.GetComponentInChildren<Text>().text = (getNumberOfItem(GemsAssets.Bonus3ItemId) - 1).ToString();

            }
        }
        else
        {
            Market.Instance.ShowMarket();
        }
    }

    private IEnumerator tickTimer()
    {
        while (true)
        {
            tickFlag = !tickFlag;
            yield return new WaitForSeconds(0.25f);
        }
    }

    /// <summary>
    /// Takes and applies a time extension without OnProlongateButton's balance check or market
    /// fallback. If the take fails, nothing happens.
    /// </summary>
    public void UseTimeBonus()
    {
        if (TakeItem(GemsAssets.Bonus1ItemId))
        {
            addMoreTime();
            GemsAchivmentsSingleton.Instance.OnBonuseUsed(GemsAssets.Bonus1ItemId);
        }
    }

    public void UseTurnBonus()
    {
        if (TakeItem(GemsAssets.Bonus1ItemId))
        {
            addMoreTurns();
            GemsAchivmentsSingleton.Instance.OnBonuseUsed(GemsAssets.Bonus1ItemId);
        }
    }

    private void addMoreTurns()
    {
        // Counter and Timer are found by type on each use. The amounts are 10 turns or 30 seconds.
        FindObjectOfType<Counter>().addTurns(10);

    }

    private void addMoreTime()
    {
        FindObjectOfType<Timer>().addTime(30);
    }

    /// <summary>
    /// Any exception from the store is logged and reported as a balance of 0, which makes the
    /// buttons open the market.
    /// </summary>
    public int getNumberOfItem(string id)
    {
        try
        {
            return StoreInventory.GetItemBalance(id);
        }
        catch (System.Exception e)
        {
            Debug.LogException(e);
            return 0;
        }
    }

	/// <summary>
	/// Returns true only if TakeItem finished without throwing. Any exception becomes false, so
	/// callers skip the effect.
	/// </summary>
	private bool TakeItem(string itemId)
    {
        try
        {
            StoreInventory.TakeItem(itemId, 1);
            return true;
        }
        catch
        {
            Debug.Log("Can't take item");
            return false;
        }
    }
}
