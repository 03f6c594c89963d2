/*
 * Checks buying and restoring the full_ver product through the driver's billing output. An unpaid
 * buy shows a loading window and then a failure window. A restore with nothing owned still shows
 * the success window but leaves Sick_FullVersion at 0. Once the product is marked owned, buying or
 * restoring sets the pref, removes both purchase buttons from settings and opens the 50-question
 * test.
 */
using UnityEngine;
using Xunit;

public class PurchaseTests
{
    [Fact]
    public void UnpaidBuyFailsAndRestoreFindsNothing()
    {
        using var play = Play.InMenu();
        // The half-second wait catches the loading window before the result arrives.
        var buy = play.Run("click Btn_Settings", "wait 7", "click Btn_Buy", "wait 0.5");
        Assert.Contains("billing: purchase full_ver", buy);
        Assert.NotNull(Object.FindObjectOfType(typeof(PurchaseLoading)));
        Assert.Contains("label WinPurchaseFailed(Clone): 購入できませんでした", play.Run("wait 2", "look"));
        Assert.Null(Object.FindObjectOfType(typeof(PurchaseLoading)));
        play.Run("click Btn_PurchaseOK", "wait 4");
        Assert.Null(Object.FindObjectOfType(typeof(Settings)));
        Assert.Null(Object.FindObjectOfType(typeof(WinPurchase)));

        var restore = play.Run("click Btn_Settings", "wait 7", "click Btn_Restore", "wait 2", "look");
        Assert.Contains("billing: queryInventory full_ver", restore);
        Assert.Contains("label WinPurchaseSuccessed(Clone): 購入しました", restore);
        // The success window is shown, yet the pref stays 0 because nothing was owned.
        Assert.Equal(0, play.Pref("Sick_FullVersion"));

        play.Run("click Btn_PurchaseOK", "wait 4", "click Arrow_Right", "wait 3", "click Btn_Start", "wait 2");
        Assert.NotNull(GameObject.Find("LifePurchasePage(Clone)"));
        // A failed buy from the life page closes that page after OK.
        play.Run("click Btn_LifeBuy", "wait 2");
        Assert.NotNull(Object.FindObjectOfType(typeof(WinPurchase)));
        play.Run("click Btn_PurchaseOK", "wait 3");
        Assert.Null(GameObject.Find("LifePurchasePage(Clone)"));
        Assert.Contains("sprite Btn_Start: main_startBtn_3", play.Run("click Arrow_Right", "wait 3", "look"));
        Assert.False(play.Errors);
    }

    [Fact]
    public void BoughtFullVersionUnlocksSettingsAndTheAncestryTest()
    {
        using var play = Play.InMenu();
        // Marks the product as owned before the buy, so the purchase succeeds.
        Prime31.GoogleIAB.MarkBoughtForTest("full_ver");
        play.Run("click Btn_Settings", "wait 7", "click Btn_Buy", "wait 2");
        Assert.Equal(1, play.Pref("Sick_FullVersion"));
        Assert.Contains("label WinPurchaseSuccessed(Clone): 購入しました", play.Look());
        play.Run("click Btn_PurchaseOK", "wait 4", "click Btn_Settings", "wait 7");
        Assert.Null(GameObject.Find("Btn_Buy"));
        Assert.Null(GameObject.Find("Btn_Restore"));
        // With the purchase buttons gone, buttongroup0 sits 145 units up.
        Assert.Equal(Vector3.up * 145f, GameObject.Find("buttongroup0").transform.localPosition);

        play.Run("click Btn_SettingsBack", "wait 4", "click Arrow_Left", "wait 3");
        play.StartTest();
        // With the full version, this selection starts a 50-question test.
        Assert.Contains("label progress: 0/50", play.Run("click Btn_Menu", "wait 1", "look"));

        // A second driver checks that a restore on its own also unlocks.
        using var restore = Play.InMenu();
        Prime31.GoogleIAB.MarkBoughtForTest("full_ver");
        restore.Run("click Btn_Settings", "wait 7", "click Btn_Restore", "wait 2");
        Assert.Equal(1, restore.Pref("Sick_FullVersion"));
        Assert.Null(GameObject.Find("Btn_Buy"));
        Assert.False(play.Errors || restore.Errors);
    }
}
