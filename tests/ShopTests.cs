/*
 * These tests check the Shop scene's script along the same path the player takes. Open clears
 * PlayerPrefs, saves the given keys, builds the scene and runs 1.2 s. Each test then calls public
 * methods or sets fields, and reads the texts, bars, buttons and PlayerPrefs. Saved keys are per
 * spinner index, such as boughtBows2 and stabilisation2, plus idBow, selectedBow and YourMoney. A
 * Scenes.Run(1) after an action lets Update refresh the texts before they are read.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
    static Shop Open(params (string, int)[] prefs) => Play.Scene(Scenes.Shop, prefs);

    [Fact]
    public void Opening_ShowsSavedSpinnerWithPricesAndStability()
    {
        // Spinner 0 is expected to count as owned even with boughtBows0 saved as 0. The bars read
        // in tenths, so level 3 fills 0.3 and spinner 2's cap of 5 fills 0.5.
        var shop = Open(("idBow", 2), ("boughtBows0", 0), ("boughtBows2", 1), ("stabilisation2", 3));

        Assert.Equal(new[] { 2 }, Enumerable.Range(0, 8).Where(i => shop.bows[i].activeSelf));
        Assert.True(shop.boughtBows[0]);
        Assert.Equal(new[] { 0, 300, 600, 1000, 1500, 2500, 4000, 6000 }, shop.bowPrices);
        Assert.Equal(0.3f, shop.barStabilisation.fillAmount, 3);
        Assert.Equal(0.5f, shop.barMaxStab.fillAmount, 3);
        Assert.Equal(0.5f, shop.barNoStab.fillAmount, 3);
        Assert.Equal("SELECTED", shop.btnText.text);
    }

    [Fact]
    public void ChangeBow_WrapsAndSelectsOnlyOwnedSpinners()
    {
        var shop = Open(("boughtBows1", 1));

        // Stepping back from spinner 0 wraps to 7. Since spinner 7 is not owned, idBow stays 0 and
        // the button offers to buy it for 6000.
        shop.ChangeBow(-1);
        Scenes.Run(1);
        Assert.Equal(7, shop.selectedBow);
        Assert.Equal(0, shop.idBow);
        Assert.Equal(("BUY", "6000", true), (shop.btnText.text, shop.PriceT.text, shop.price.activeSelf));
        Assert.Equal(5, shop.stabilisationLevel);

        // The two steps go 7, 0, 1. Spinner 1 is owned, so it becomes the spinner in use and both
        // keys are saved.
        shop.ChangeBow(1);
        shop.ChangeBow(1);
        Scenes.Run(1);
        Assert.Equal(1, shop.idBow);
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("idBow"), PlayerPrefs.GetInt("selectedBow")));
        Assert.Equal("SELECTED", shop.btnText.text);
    }

    [Fact]
    public void Buy_PaysThePriceSavesAndShowsAdsInOrder()
    {
        // Spinner 1 costs 300, leaving 700. Spinner 2 then costs 600, leaving 100, and each
        // purchase shows the ad placement for its turn.
        var shop = Open(("YourMoney", 1000));

        shop.ChangeBow(1);
        var first = Play.Output(shop.Buy);
        Scenes.Run(1);
        Assert.Equal(700, shop.YourMoney);
        Assert.Equal((700, 1, 1), (PlayerPrefs.GetInt("YourMoney"), PlayerPrefs.GetInt("boughtBows1"), PlayerPrefs.GetInt("selectedBow")));
        Assert.Equal("SELECTED", shop.btnText.text);
        Assert.Contains("buyitemFirst", first);

        shop.ChangeBow(1);
        Assert.Contains("buyitemSecond", Play.Output(shop.Buy));
        Assert.Equal(100, PlayerPrefs.GetInt("YourMoney"));
    }

    [Fact]
    public void Buy_WithTooFewCoins_ShowsNoMoneyPanel()
    {
        // With 299 coins, one short of the 300 price, nothing is bought or saved and the no-money
        // panel opens.
        var shop = Open(("YourMoney", 299));

        shop.ChangeBow(1);
        shop.Buy();
        Scenes.Run(1);

        Assert.True(shop.closeNoMoney.activeSelf);
        Assert.False(shop.boughtBows[1]);
        Assert.Equal((299, 0, 0), (PlayerPrefs.GetInt("YourMoney"), PlayerPrefs.GetInt("boughtBows1"), PlayerPrefs.GetInt("selectedBow")));
        Assert.Equal("BUY", shop.btnText.text);
    }

    [Fact]
    public void Buy_OnOwnedSpinner_SelectsIt()
    {
        var shop = Open(("boughtBows1", 1));
        // The spinner is owned but not in use, so the button offers SELECT. Buying then only
        // selects it and disables the button.
        shop.selectedBow = 1;
        Scenes.Run(1);
        Assert.Equal(("SELECT", true), (shop.btnText.text, shop.btnBuy.interactable));

        shop.Buy();
        Scenes.Run(1);
        Assert.Equal(("SELECTED", false), (shop.btnText.text, shop.btnBuy.interactable));
        Assert.Equal(1, PlayerPrefs.GetInt("selectedBow"));
    }

    [Fact]
    public void Upgrade_PaysTheNextLevelsCostAndSavesIt()
    {
        // With 1000 coins, one upgrade is expected to cost 100, save level 2 under stabilisation2
        // and show the next cost of 150.
        var shop = Open(("YourMoney", 1000), ("boughtBows2", 1), ("idBow", 2));

        shop.UpgradeButton();
        Scenes.Run(1);

        Assert.Equal(2, shop.stabilisationLevel);
        Assert.Equal((900, 2), (PlayerPrefs.GetInt("YourMoney"), PlayerPrefs.GetInt("stabilisation2")));
        Assert.Equal("150", shop.stabCost.text);
    }

    [Fact]
    public void Upgrade_IsRefusedWhenUnownedPoorOrCapped()
    {
        var shop = Open(("YourMoney", 1000));
        // Spinner 1 is not owned, so nothing is paid.
        shop.ChangeBow(1);
        shop.UpgradeButton();
        Assert.Equal((1, 1000), (shop.stabilisationLevel, shop.YourMoney));

        shop = Open(("YourMoney", 49));
        // With 49 coins, one below the first cost of 50, the upgrade is refused and the no-money
        // panel opens.
        shop.UpgradeButton();
        Assert.Equal((0, 49), (shop.stabilisationLevel, shop.YourMoney));
        Assert.True(shop.closeNoMoney.activeSelf);

        shop = Open(("YourMoney", 1000), ("stabilisation0", 3));
        // Level 3 is spinner 0's cap, so the upgrade button is hidden.
        shop.UpgradeButton();
        Assert.Equal((3, 1000), (shop.stabilisationLevel, shop.YourMoney));
        Assert.False(shop.btnUpgrade.activeSelf);
    }

    [Fact]
    public void Tabs_ShowOneContainerAtATime()
    {
        var shop = Open();

        // Each tab button turns its own container on and the other off.
        shop.ArrowsContienerOn();
        Assert.Equal((false, true), (shop.BowsContiener.activeSelf, shop.ArrowsContiener.activeSelf));
        shop.BowsContienerOn();
        Assert.Equal((true, false), (shop.BowsContiener.activeSelf, shop.ArrowsContiener.activeSelf));
    }
}
