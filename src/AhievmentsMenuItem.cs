/*
 * Shows one achievement as a menu entry: its name, its description, and LOCKED or SHARE status.
 * Its price is looked up in the Soomla store by the achievement id. SetParams must run before
 * OnClick, because it sets both the achievement and the cost. Clicking a locked item opens a
 * confirmation dialog. Confirming closes that dialog and checks the bonus-points balance against
 * the cost, then either buys the item or opens a second dialog that can lead to the store.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;
using System;

public class AhievmentsMenuItem : MonoBehaviour
{
    GemsAchivment achivment;
    public Text name;
    public Text description;
    public Text locked;
    private string achievmentStatusText;

    public string lockedSearchKey;
    public string unlockedSearchKey;

    /// <summary>
    /// Price cached by SetParams and reused by both dialogs.
    /// </summary>
    int cost;

    public void SetParams(GemsAchivment achivment)
    {
        this.achivment = achivment;

        name.text = achivment.achivmentName;
        description.text = achivment.description;
        cost = GetPrice(achivment.id.ToString());
        changeLockedText();
    }
    // Use this for initialization
    void Start()
    {
    }

    void changeLockedText()
    {
        achievmentStatusText = achivment.isLocked ? "LOCKED" : "SHARE";
        locked.text = achievmentStatusText;
    }

    int GetPrice(String itemId)
    {
        int price = 0;
        PurchasableVirtualItem good = (PurchasableVirtualItem)StoreInfo.GetItemByItemId(itemId);
        // This is an exact type match. Every other purchase type takes the market branch.
        if (good.PurchaseType.GetType() == typeof(PurchaseWithVirtualItem))
        {
            PurchaseWithVirtualItem type = (PurchaseWithVirtualItem)good.PurchaseType;
            price = type.Amount;
        }
        else
        {
            PurchaseWithMarket type = (PurchaseWithMarket)good.PurchaseType;
            // The market price is cast to int, so a price of 2.99 becomes 2.
            price = (int)type.MarketItem.Price;
        }
        return price;
    }

    void buildDialog()
    {
        string prompt = "This achievement is still locked! \n You can unlock it by paying " + cost + " golden coins";
        DialogBoxManager.Instance.createDialogBox("Attention!", prompt, null, new ButtonAction.DialogBoxButtonAction(() =>
        {
            DialogBoxManager.Instance.destroyDialogBox();
        }), "UNLOCK FOR GC", new ButtonAction.DialogBoxButtonAction(() =>
        {
             // The confirmation dialog is removed before buying, so the insufficient-funds dialog
             // can take its place.
             Destroy(DialogBoxManager.Instance.DialogBox);
            buyAchievment();
        }));
    }

    void buyAchievment()
    {
        // The cost is compared with the balance of the bonus-points item. For example, with a cost
        // of 50 and a balance of 50, the purchase goes ahead.
        if (cost <= StoreInventory.GetItemBalance(GemsAssets.BonusPointsItemId))
        {
            StoreInventory.BuyItem(achivment.id.ToString());
            // The unlock is recorded on the shared achievement object and the label changes to
            // SHARE. A later click then does nothing.
            achivment.isLocked = false;
            changeLockedText();
        }
        else
        {
            String letter = "Unfortunately, you do not have enough golden coins to unlock this achievement! \nCollect more GCs or take advantage of our offer to buy Golden Pack in our store";
            DialogBoxManager.Instance.createDialogBox("Attention!", letter, null, new ButtonAction.DialogBoxButtonAction(() =>
            {
                Destroy(DialogBoxManager.Instance.DialogBox);
            }),
            "Open Store", new ButtonAction.DialogBoxButtonAction(() =>
            {
                // This depends on AchievmentsMenu.Instance being set, which happens while that
                // menu is alive.
                AchievmentsMenu.Instance.Blender.SetActive(false);
                Destroy(DialogBoxManager.Instance.DialogBox);
                Market.Instance.pm.Show(false);
            }));
        }
    }

    public void OnClick()
    {
        if (achivment.isLocked)
            buildDialog();
    }
}
