/*
 * Drives the shop page through unpaid, paid and restored store answers and checks the unlock flag,
 * its stored copy and the buy button. It also checks the buy offer that takes over the start of
 * level 16.
 */
using UnityEngine;
using Xunit;

public class BuyTests : GameTest
{
    PurchaseGUIController shop;

    /// <summary>
    /// Builds a Menu scene holding a PurchaseGUIController wired to its roots, buy button and text,
    /// boots into it and checks the idle page: button shown, progress page hidden.
    /// </summary>
    void ShopPage()
    {
        Engine.AddScene("Menu", () =>
        {
            shop = new GameObject("Shop").AddComponent<PurchaseGUIController>();
            shop.guiRoot = new GameObject("Buy");
            shop.purchaseInProgressRoot = new GameObject("InProgress");
            shop.removeAllLevelsBuyButton = Make("BuyButton", Vector3.zero, parent: shop.guiRoot);
            shop.textObj = Make("BuyText", Vector3.zero, parent: shop.guiRoot);
        });
        Boot();
        Assert.True(shop.removeAllLevelsBuyButton.active);
        Assert.False(shop.purchaseInProgressRoot.active);
    }

    [Fact]
    public void TheStoreAnswersUnpaidSoTheBuyButtonComesBackAndLevelsStayLocked()
    {
        ShopPage();
        shop.UnlockGame();
        Assert.False(shop.removeAllLevelsBuyButton.active);
        // The buy button hides at once, but the progress page and the hidden buy root show only
        // after the next frame.
        Engine.Step();
        Assert.True(shop.purchaseInProgressRoot.active);
        Assert.False(shop.guiRoot.active);

        // The store's answer arrives within 0.1 s; unpaid, it puts the shop back on its idle page.
        Engine.Run(0.1f);
        Assert.False(shop.purchaseInProgressRoot.active);
        Assert.True(shop.removeAllLevelsBuyButton.active);
        Assert.False(GameManager.allLevelsUnlocked);

        shop.RestorePurchases();
        Engine.Step();
        Assert.True(shop.purchaseInProgressRoot.active);
        Engine.Run(0.1f);
        Assert.False(GameManager.allLevelsUnlocked);
        // The stored flag stays 0 as well, so a later run would still be locked.
        Assert.Equal(0, PlayerPrefs.GetInt("allLevelsUnlocked", 0));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void APaidAnswerUnlocksAllLevelsForGood()
    {
        ShopPage();
        AppStore.MarkPaid(Flags.iap_allLevels);
        shop.UnlockGame();
        Engine.Run(0.1f);
        Assert.True(GameManager.allLevelsUnlocked);
        Assert.False(shop.removeAllLevelsBuyButton.active);

        // The static is forced back to false before booting, so the unlock can only come from
        // storage.
        NewRun();
        GameManager.allLevelsUnlocked = false;
        Boot();
        Assert.True(GameManager.allLevelsUnlocked);
        Assert.False(shop.removeAllLevelsBuyButton.active);
    }

    [Fact]
    public void ARestoredPurchaseUnlocksAllLevels()
    {
        ShopPage();
        AppStore.MarkPaid(Flags.iap_allLevels);
        shop.RestorePurchases();
        Engine.Run(0.1f);
        Assert.True(GameManager.allLevelsUnlocked);
    }

    [Fact]
    public void OnLevelSixteenTheBuyOfferReplacesTheLevelStart()
    {
        BuyControl offer = null;
        PlayLevel(16, () =>
        {
            LevelParts();
            Princess(new Vector3(1.2f, 1.2f, 0f));
            offer = Make("BuyOffer", new Vector3(-4.5f, 0f, -3f)).AddComponent<BuyControl>();
        });
        // Within 1.6 s the offer's text shows, the offer slides to x 3.6 and the UI buttons drop
        // to y -8.
        Engine.Run(1.6f);
        Assert.StartsWith("Thank you for playing", Hud.gameTxt.text);
        Assert.Equal(3.6f, offer.transform.position.x);
        Assert.Equal(-8f, GameObject.Find("UI-Buttons").transform.position.y, 3);
        Engine.Run(5f);
        Assert.Equal(299f, Game.totalTime);
    }
}
