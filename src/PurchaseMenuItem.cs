using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row of the market: the offer's title, description, price and icon, and its buy button.
/// </summary>
public class PurchaseMenuItem : MonoBehaviour
{
	public Text Title;
	public Text Description;
	public Text Cost;
	public Image Icon;

	private string purchaseId;

	public void setParameters(Purchase purchase)
	{
		purchaseId = purchase.purchaseId;
		Title.text = purchase.name;
		Description.text = purchase.description;
		Cost.text = purchase.curency == Purchase.Curencies.Dollar ? "$" + purchase.cost : purchase.cost + " GC";
		Icon.sprite = purchase.icon;
	}

	/// <summary>
	/// Buys through the store; with too few golden coins a dialog says so instead.
	/// </summary>
	public void OnBuyButton()
	{
		MusicPlayer.PlayButton();
		try
		{
			StoreInventory.BuyItem(purchaseId);
		}
		catch (InsufficientFundsException)
		{
			DialogBoxManager.Instance.createDialogBox("Attention!", "You do not have enough golden coins to buy " + Title.text + "!", null, () =>
			{
				DialogBoxManager.Instance.destroyDialogBox();
			}, null, null);
		}
	}
}
