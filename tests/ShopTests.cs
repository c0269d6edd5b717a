/*
 * Tests the upgrade shop opened from the HUD: each shop test sets the money, starts play and
 * clicks Shop, then buys upgrades. It checks the money taken, the current knife, the sliders, the
 * labels and the HUD count colour.
 */
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    private static string Text(string name) => Find<TextMeshProUGUI>(name).text;

    private static void OpenShop(float money)
    {
        PlayerStats.Instance.Set("Money", money);
        StartPlay();
        Assert.True(Click("Shop"));
    }

    [Fact]
    public void BuyingTheFirstKnifeTakesItsCostAndMakesItCurrent()
    {
        OpenShop(100);
        Assert.Null(GameObject.Find("HUD"));
        Assert.Equal("Steel Knife", Text("Knife Title"));
        Assert.Equal("$50", Text("Knife Cost"));

        // At $100 the $50 Steel Knife is bought, leaving 50; progress becomes 0.5 and the title
        // moves on to Gold Knife.
        Assert.True(Click("Buy Knife"));

        Assert.Equal(50, PlayerStats.Instance.Money);
        Assert.Equal("Steel Knife", PlayerStats.Instance.currentKnife.DisplayName);
        Assert.Equal(0.5f, Find<Slider>("Knife Progress").value);
        Assert.Equal("$50", Text("Balance"));
        Assert.Equal("Gold Knife", Text("Knife Title"));
        Assert.True(Click("Exit"));
        Assert.Null(GameObject.Find("Shop Menu"));
        Assert.Equal("50", Text("Money"));
    }

    [Fact]
    public void WithFundsShortTheBuyButtonIsNotInteractableAndBuysNothing()
    {
        OpenShop(35);

        Assert.False(Find<Button>("Buy Knife").interactable);
        // The button refuses clicks while not interactable, so the direct call below shows the
        // shop itself also refuses the purchase at $35.
        Assert.False(Click("Buy Knife"));
        Assert.True(Find<Button>("Buy Hook").interactable);
        ShopManager.Instance.OnKnifeUpgradeButtonPressed();

        Assert.Equal(35, PlayerStats.Instance.Money);
        Assert.Equal("Rusty Knife", PlayerStats.Instance.currentKnife.DisplayName);
        Assert.Equal(0, ShopManager.Instance.GetKnifeUpgradeProgress());
    }

    [Fact]
    public void AtTheLastLevelTheCostIsEmptyAndTheTitleIsTheLastUpgrade()
    {
        OpenShop(1000);
        // Two rod purchases reach the last level for 160 in all (1000 to 840). There the cost
        // label is empty, the slider is full and the button is off.
        Click("Buy Rod");
        Click("Buy Rod");

        Assert.Equal("", Text("Rod Cost"));
        Assert.Equal("Carbon Rod", Text("Rod Title"));
        Assert.Equal(1, Find<Slider>("Rod Progress").value);
        Assert.False(Find<Button>("Buy Rod").interactable);
        Assert.Equal(840, PlayerStats.Instance.Money);
    }

    [Fact]
    public void HudCountTurnsRedAtTheInventoryMaximum()
    {
        // This is set before StartPlay so the HUD compares against 3; taking one unscaled fish
        // turns the count black again.
        Inventory.maxFishInInventory = 3;
        StartPlay();

        Assert.Equal(Color.red, Find<TextMeshProUGUI>("Fish").color);
        Assert.Equal(Color.black, Find<TextMeshProUGUI>("Scaled").color);
        Inventory.getNextUnScaledFish();
        Host.Frame(1f / 60);
        Assert.Equal(Color.black, Find<TextMeshProUGUI>("Fish").color);
    }
}
