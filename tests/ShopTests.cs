/*
 * Drives the shop through its confirm dialog. A buy or kit call fills the dialog, and
 * confirmMenuAccept then acts on whatever it holds: spending points, equipping and saving, or
 * showing a rewarded video when points are short. OpenShop sets the points and opens the shop in
 * one Click.
 */
using System;
using UnityEngine;
using Xunit;

// Upgrades, kits, and the ad offer when points are short.
public class ShopTests : SceneTest {
    ShopController shop { get { return scene.shop; } }

    void OpenShop(int points) {
        logic.setPlayerExp(points);
        Click(() => logic.showInterface(GameLogic.INTERFACE_CONSTRUCTOR));
    }

    /// <summary>
    /// Unix seconds in UTC, the same scale as the saved Ads_LimitUnixTime.
    /// </summary>
    static int Now() { return (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds; }

    [Fact]
    public void UpgradeCostsByLevelRaisesItAndSaves() {
        OpenShop(1000);
        Assert.True(shop.gameObject.activeSelf);
        Click(() => shop.buyImpro(GameLogic.IMPROVE_DAMAGE));
        Assert.True(shop.subConfirmMenuBuy.activeSelf);
        Assert.Equal("Cost of improvement:", shop.subConfirmHeader.text);
        // The first damage upgrade costs 100 and the second 120. Accepting spends the points,
        // raises the upgrade and the player level, and saves both.
        Assert.Equal("100", shop.subConfirmCost.text);

        Click(shop.confirmMenuAccept);
        Assert.False(shop.subConfirmMenuBuy.activeSelf);
        Assert.Equal(900, player.pExp);
        Assert.Equal(1, player.pImprDamage);
        Assert.Equal(2, player.plLevel);
        Assert.Equal(1, PlayerPrefs.GetInt("Impro_Damage"));
        Assert.Equal(900, PlayerPrefs.GetInt("Data_Exp"));

        Click(() => shop.buyImpro(GameLogic.IMPROVE_DAMAGE));
        Assert.Equal("120", shop.subConfirmCost.text);
    }

    [Fact]
    public void CancelChangesNothingAndALaterAcceptAppliesNothing() {
        OpenShop(1000);
        Click(() => shop.buyImpro(GameLogic.IMPROVE_HEALTH));
        Click(shop.confirmMenuCancel);
        Assert.False(shop.subConfirmMenuBuy.activeSelf);
        Assert.True(logic.menuMonsterController.objUIMonster.activeSelf);

        // With the dialog cancelled, a later accept finds nothing to apply.
        Click(shop.confirmMenuAccept);
        Assert.Equal(1000, player.pExp);
        Assert.Equal(0, player.pImprHealth);
    }

    [Fact]
    public void UnownedKitIsBoughtThenEquippedAndSaved() {
        OpenShop(5000);
        // Switching up shows kit 2's Off sprite while kit 1 stays equipped. Buying kit 2 for 1000
        // equips and saves it and dresses both robots. Switching to an owned kit equips it at
        // once.
        Click(() => shop.switchKitUp(GameLogic.IMPROVE_DAMAGE));
        Assert.Equal("DamageKit2Off", shop.imgKitView[0].sprite.name);
        Assert.Equal(1, player.pKitDamage);

        Click(() => shop.changeKit(GameLogic.IMPROVE_DAMAGE));
        Assert.Equal("Cost of a new weapon:", shop.subConfirmHeader.text);
        Assert.Equal("1000", shop.subConfirmCost.text);

        Click(shop.confirmMenuAccept);
        Assert.Equal(4000, player.pExp);
        Assert.True(player.pBoughtDamage[1]);
        Assert.Equal(2, player.pKitDamage);
        Assert.Equal(1, PlayerPrefs.GetInt("Kit_BoughtDamage2"));
        Assert.Equal(2, PlayerPrefs.GetInt("Kit_Damage"));
        Assert.Same(scene.skins.sprKitDamage[1], player.sprDamage.sprite);
        Assert.Same(scene.skins.sprKitDamage[1], scene.menuMonster.sprDamage.sprite);
        Assert.Equal("DamageKit2", shop.imgKitView[0].sprite.name);

        Click(() => shop.switchKitDown(GameLogic.IMPROVE_DAMAGE)); // an owned variant is equipped
        Assert.Equal(1, player.pKitDamage);
    }

    [Fact]
    public void SwitchingWrapsAroundAndIgnoresUnknownSlots() {
        OpenShop(0);
        // Down from kit 1 wraps to 3, and up from 3 wraps to 1. The values 0 and 4 name no slot
        // and change no view.
        Click(() => shop.switchKitDown(GameLogic.IMPROVE_SPEED));
        Assert.Equal("SpeedKit3Off", shop.imgKitView[2].sprite.name);
        Click(() => shop.switchKitUp(GameLogic.IMPROVE_SPEED));
        Assert.Equal("SpeedKit1", shop.imgKitView[2].sprite.name);

        Click(() => shop.switchKitUp(0));
        Click(() => shop.switchKitDown(4));
        Assert.Equal(new[] { "DamageKit1", "BodyKit1", "SpeedKit1" }, Array.ConvertAll(shop.imgKitView, image => image.sprite.name));
    }

    [Fact]
    public void OwningAllNineKitsGivesTrendyRobot() {
        for(int i = 0; i < 3; i++)
            player.pBoughtBody[i] = player.pBoughtSpeed[i] = player.pBoughtDamage[i] = true;
        // All nine kits but damage kit 3 are owned. Switching down wraps to it, and buying it
        // gives Trendy Robot.
        player.pBoughtDamage[2] = false; // all but the third damage kit
        OpenShop(5000);
        Click(() => shop.switchKitDown(GameLogic.IMPROVE_DAMAGE));
        Click(() => shop.changeKit(GameLogic.IMPROVE_DAMAGE));
        Assert.Equal(0, logic.isPlayerHasAchievement(Achievements.ACHIEV_TRENDYROBOT));

        Click(shop.confirmMenuAccept);
        Assert.Equal(3, player.pKitDamage);
        Assert.Equal(Achievements.ACHIEV_NOT_REVIEW, logic.isPlayerHasAchievement(Achievements.ACHIEV_TRENDYROBOT));
    }

    [Fact]
    public void ShortOfPointsOffersARewardedVideoThatGrantsPoints() {
        OpenShop(0);
        // With no points the dialog offers 1000 for a video. Accepting shows it, grants the points
        // without buying, and saves the time, after which the offer drops to 10.
        Click(() => shop.buyImpro(GameLogic.IMPROVE_SPEED));
        Assert.Equal("Not enough. You need:", shop.subConfirmHeader.text);
        Assert.Equal("100", shop.subConfirmCost.text);
        Assert.Contains(">1000 points<", shop.subConfirmText.text);

        Click(shop.confirmMenuAccept);
        Assert.Contains("[ad] AppLovin rewarded video shown", output.ToString());
        Assert.Equal(1000, player.pExp);
        Assert.Equal(0, player.pImprSpeed);
        Assert.InRange(PlayerPrefs.GetInt("Ads_LimitUnixTime"), Now() - 5, Now());

        logic.setPlayerExp(0);
        Click(() => shop.buyImpro(GameLogic.IMPROVE_DAMAGE));
        Assert.Contains(">10 points<", shop.subConfirmText.text);
    }

    [Fact]
    public void AdRewardGrowsWithTimeUpToItsCap() {
        OpenShop(0);
        // Pairs of seconds since the last video and the offer shown: 100 gives 40, 590 gives 950,
        // and 700 gives the 1000 cap.
        foreach(int[] elapsedAndReward in new[] { new[] { 100, 40 }, new[] { 590, 950 }, new[] { 700, 1000 } }) {
            PlayerPrefs.SetInt("Ads_LimitUnixTime", Now() - elapsedAndReward[0]);
            Click(() => shop.buyImpro(GameLogic.IMPROVE_DAMAGE));
            Assert.Contains(">" + elapsedAndReward[1] + " points<", shop.subConfirmText.text);
        }
    }

    [Fact]
    public void EveryThirdPurchaseShowsAnInterstitial() {
        OpenShop(10000);
        // No interstitial shows for the first two purchases. The third shows one and resets the
        // saved count to 0.
        for(int purchase = 1; purchase <= 3; purchase++) {
            Assert.DoesNotContain("interstitial shown", output.ToString());
            Click(() => shop.buyImpro(GameLogic.IMPROVE_DAMAGE));
            Click(shop.confirmMenuAccept);
        }
        Assert.Contains("[ad] AppLovin interstitial shown", output.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("Data_AdsBuyShowCount"));
    }
}
