using UnityEngine;

/// <summary>
/// The market's menu: shows the market with its coin-priced goods or its coin packs, and hides it.
/// </summary>
public class PurchasesMenu : MonoBehaviour
{
	public StoreDialog storeDialog;

	public void Show(bool coinPacks)
	{
		Market.Instance.ChangeMarketCanvasGroupActiveState(true);
		if (coinPacks)
		{
			storeDialog.ShowDollarStoreDialog();
		}
		else
		{
			storeDialog.ShowStoreDialog();
		}
	}

	public void Hide()
	{
		Market.Instance.ChangeMarketCanvasGroupActiveState(false);
		storeDialog.HideStoreDialog();
	}
}
