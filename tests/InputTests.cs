/*
 * Sends screen input through GameRun, as taps on UI paths and drags given by start and end points,
 * and checks how the store list, the scope's zoom slider and a sprite animation respond.
 */
using UnityEngine;
using Xunit;

// What a finger does in the start program: a tap on a list item chooses it, a drag on the scope's slider zooms.
public class InputTests
{
    /// <summary>
    /// Path prefix for the weapon detail screen of the store.
    /// </summary>
    const string Shop = "UI Root/ShopWeapon/";

    [Fact]
    public void ATappedWeaponOfTheStoreListShowsDownloadsAndIsBought()
    {
        using CdnServer cdn = GameRun.Cdn();
        // The save starts with 6000 coins.
        GameRun.Menu(("coins_one", 6000));
        GameRun.Run("click UI Root/MainMenu/Shop", "click UI Root/Shop/Rifles", "click " + Shop + "List/Grid/WeaponItem1");
        // The chosen item shows damage 140 and prices of 5000 coins or 50 gems.
        Assert.Equal(("140", "5000", "50"), (GameRun.Text(Shop + "Gun/Damage"), GameRun.Text(Shop + "Prices/Coins/Value"), GameRun.Text(Shop + "Prices/Gems/Value")));
        // Buying waits until the download indicator is hidden.
        Assert.True(GameRun.Until(() => !GameRun.Find<UIShopWeaponShowMenu>().DownLoadObejct.activeSelf));
        GameRun.Run("click " + Shop + "Prices/Coins", "click " + Shop + "BuyOrUse");
        // 6000 - 5000 = 1000 coins left, and the weapon's state reads 1.
        Assert.Equal((1L, 1000), (PlayerDataManager.GetWeaponState("Rifile_2_B"), PlayerDataManager.GetCurrentCoinsOne()));
    }

    [Fact]
    public void ADragDownTheScopesSliderZoomsIn()
    {
        GameRun.Level("Advanced_Bounty_1");
        GameRun.Run("click UI Root(Clone)/Play/Scope", "wait 0.5");
        Camera view = PlayerCamera.Instance.GetComponent<Camera>();
        // The field of view at 1.0X zoom is the baseline for the zoom check.
        float wide = view.fieldOfView;
        Assert.Equal("1.0X", GameRun.Text("UI Root(Clone)/Sight/Slider/Label"));
        GameRun.Run("drag 688 324 688 180");
        Assert.Equal("3.5X", GameRun.Text("UI Root(Clone)/Sight/Slider/Label"));
        Assert.InRange(view.fieldOfView, wide / 3.6f, wide / 3.4f); // the view narrows to about a 3.5th
        GameRun.Run("drag 688 200 688 220"); // grabbed above its centre
        UISightSlider slider = GameRun.Find<UISightSlider>();
        // Setting Value directly reads back the same value to three decimals.
        slider.Value = 0.25f;
        Assert.Equal(0.25f, slider.Value, 3);
    }

    [Fact]
    public void ASpriteAnimationStartsAfterItsStartDelay()
    {
        GameRun.Menu();
        GameObject go = new GameObject("Anim");
        UISprite sprite = go.AddComponent<UISprite>();
        sprite.atlas = new GameObject("Atlas").AddComponent<UIAtlas>();
        sprite.atlas.GetSprite("f1");
        sprite.atlas.GetSprite("f2");
        UISpriteAnimationFixed anim = go.AddComponent<UISpriteAnimationFixed>();
        // The 0.5 s start delay is the timing under test.
        anim.cycleDelay = 2f;
        anim.startDelay = 0.5f;
        // At 0.4 s the start delay has not passed, so no frame has been assigned yet.
        GameRun.Run("wait 0.4");
        Assert.Equal("", sprite.spriteName);
        GameRun.Run("wait 0.3"); // both frames shown by 0.7 s
        Assert.Equal("f2", sprite.spriteName);
    }
}
