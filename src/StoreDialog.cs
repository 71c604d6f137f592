/*
 * Lists the Market object's purchases in a panel, showing either dollar packs or bonus-point
 * items, and keeps a text showing the bonus-point balance while the market is visible. Each show
 * call rebuilds the list, destroying the previous items first.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

public class StoreDialog : MonoBehaviour
{
	[SerializeField] Text Message;

	Purchase[] purchases;
	[SerializeField]public RectTransform layout;
	[SerializeField] GameObject purchasebleItem;

	CanvasGroup MarketCanvasGroup;

	[HideInInspector]public  bool isDollarStoreDialogActive;

	void Start()
	{
		// Update reads this cached group every frame, so Market.Instance must already carry a
		// CanvasGroup here.
		MarketCanvasGroup = Market.Instance.gameObject.GetComponent<CanvasGroup>();
	}

	void DestroyPurchasebleItems()
	{
		foreach (Transform child in layout.transform)
			GameObject.Destroy (child.gameObject);
	}

	public void ShowStoreDialog()
	{
		isDollarStoreDialogActive = false;
		gameObject.SetActive (true);
		CreateStore (false);
		ShowBackToGameButton ();
	}

	void ShowBackToGameButton()
	{

	}

	public void HideStoreDialog()
	{
		isDollarStoreDialogActive = false;
		gameObject.SetActive (false);

	}

	public void ShowDollarStoreDialog()
	{
		gameObject.SetActive (true);
		ShowBackToGameButton ();
		isDollarStoreDialogActive = true;
		CreateStore (true);

	}

	/// <summary>
	/// True lists only Dollar purchases and false only BonusPoint ones, so a purchase in any other
	/// currency is never shown.
	/// </summary>
	void CreateStore(bool needShowCoinsPacks)
	{
		DestroyPurchasebleItems ();
		purchases = Market.Instance.GetComponents<Purchase>();
		for (int i = 0; i < purchases.Length; i++) 
		{
			if (needShowCoinsPacks && purchases[i].curency == Purchase.Curencies.Dollar
				|| !needShowCoinsPacks && purchases[i].curency == Purchase.Curencies.BonusPoint)
			{
				GameObject item = (GameObject)Instantiate (purchasebleItem);
				item.GetComponent<RectTransform> ().SetParent (layout, false);
				item.GetComponent<PurchaseMenuItem> ().setParameters (purchases [i]);
			}
		}
	}

    void Update()
    {
		// The balance is refreshed only while the market canvas is not fully transparent.
		if (MarketCanvasGroup.alpha > 0) {
			UpdateMessage ();
		}
    }

    public void UpdateMessage()
    {
        int coins = StoreInventory.GetItemBalance(GemsAssets.BonusPointsItemId);
        Message.text = coins.ToString();
    }
}
