/*
 * Drives the store panel. It shows either the coin offers or the cash offers depending on
 * Constants.CashSelected, displays the player's balances from PreferenceManager, and starts
 * purchases through InAppHandler's static methods. Balances are refreshed on Start, on every
 * enable, and whenever InAppHandler raises CashPurchased, which this panel listens to only while
 * enabled. Closing deactivates the panel and asks AdManager to show the banner.
 */
using UnityEngine;

public class InAppScreenHandler : MonoBehaviour
{

    public TextMesh coinCurrency;
    public TextMesh cashCurrency;
    public GameObject CoinsPanel;
    public GameObject CashPanel;

    void Start()
    {
        // initialize is guarded by InAppHandler's static flag, so this call does nothing more than
        // log if billing was already set up.
        InAppHandler.initialize();
        reloadCash();
    }

    void OnEnable()
    {
        Debug.Log(Constants.CashSelected);
        // Exactly one of the two panels is active after this branch.
        if (Constants.CashSelected)
        {
            CashPanel.SetActive(true);
            CoinsPanel.SetActive(false);
        }
        else
        {
            CoinsPanel.SetActive(true);
            CashPanel.SetActive(false);
        }
        // Eases the panel to local y 20 over one second each time it opens.
        LeanTween.moveLocalY(gameObject, 20f, 1f).setEase(LeanTweenType.easeOutExpo);
        // Subscribing here and unsubscribing in OnDisable means a hidden panel never refreshes,
        // and reopening does not add a second handler.
        InAppHandler.CashPurchased += onCashPurchased;
        reloadCash();
    }
    void OnDisable()
    {
        InAppHandler.CashPurchased -= onCashPurchased;
    }
    void onCashPurchased(int amount)
    {
        reloadCash();
    }
    void reloadCash()
    {
        // Concatenating with string.Empty converts the numeric balance to text.
        coinCurrency.text = string.Empty + PreferenceManager.getPlayerCoins();
        cashCurrency.text = string.Empty + PreferenceManager.getPlayerCash();
    }
    /// <summary>
    /// Only starts the purchase. The balance changes later, when InAppHandler credits it and raises
    /// CashPurchased, which calls reloadCash. The event reads, for example, "Level3:Store:Coins25".
    /// </summary>
    void Offer1Selected()
    {
        InAppHandler.Purchase_Coins1();
        GA.API.Design.NewEvent("Level"+PreferenceManager.getLevelNumber().ToString()+":Store:Coins25");
    }
    void Offer2Selected()
    {
        InAppHandler.Purchase_Coins2();
        GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":Store:Coins75");
    }
    void Offer3Selected()
    {
        InAppHandler.Purchase_Coins3();
        GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":Store:Coins150");
    }
    void Offer4Selected()
    {
        InAppHandler.Purchase_Coins4();
        GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":Store:Coins275");
    }
    /// <summary>
    /// Buys the fifth coin pack (350 coins), not the fourth.
    /// </summary>
    void Offer4SelectedExtra()
    {
        InAppHandler.Purchase_Coins5();
        GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":Store:Coins350");
    }
    void Offer5Selected()
    {
        InAppHandler.Purchase_Cash1();
        GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":Store:Cash50000");
    }
    void Offer6Selected()
    {
        InAppHandler.Purchase_Cash2();
        GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":Store:Cash150000");
    }
    void Offer7Selected()
    {
        InAppHandler.Purchase_Cash3();
        GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":Store:Cash300000");
    }
    void Offer8Selected()
    {
        InAppHandler.Purchase_Cash4();
        GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":Store:Cash550000");
    }
    /// <summary>
    /// Buys the fifth cash pack (750000 cash).
    /// </summary>
    void Offer8SelectedExtra()
    {
        InAppHandler.Purchase_Cash5();
        GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":Store:Cash750000");
    }
    void removeAdsSelected()
    {
        InAppHandler.Purchase_AdRemoval();
        GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":Store:RemoveAds");
    }
    public void OnClosePressed()
    {
        LeanTween.moveLocalY(gameObject, 500f, 1f).setEase(LeanTweenType.easeOutExpo);
        gameObject.SetActive(false);
        AdManager.ShowAdmobBanner();
    }
}
