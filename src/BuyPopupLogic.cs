using UnityEngine;
using Soomla.Store;

/// <summary>
/// Coin packs of the store; a pack's button asks the market to buy it. The coins arrive through
/// Player.onCurrencyBalanceChanged once the market has been paid.
/// </summary>
public class BuyPopupLogic : MonoBehaviour
{
    public UIButton[] buttonPacks;
    public UILabel[] labelPacks;

    public void OnPackClicked()
    {
        GUISoundPool.instance.PlayClick();
        var pack = new IAPAssets().GetCurrencyPacks()[System.Array.IndexOf(buttonPacks, UIButton.current)];
        StoreInventory.BuyItem(pack.purchase.marketItem.productId);
    }

    public void OnCloseClicked()
    {
        GUISoundPool.instance.PlayClick();
        Hide();
    }

    public void Hide()
    {
        NGUITools.SetActive(gameObject, false);
    }

    public void Show()
    {
        NGUITools.SetActive(gameObject, true);
        Player.GA.LogScreen("Buy Popup");
    }

    void Awake()
    {
        var packs = new IAPAssets().GetCurrencyPacks();
        for (var i = 0; i < packs.Length; i++)
        {
            labelPacks[i].text = string.Format("{0}: {1} coins for ${2}", packs[i].name, packs[i].amount, packs[i].purchase.marketItem.price);
        }
    }
}
