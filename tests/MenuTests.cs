/*
 * Covers menu actions by calling the handlers the buttons use and reading widgets, PlayerPrefs, a
 * written file and the captured console. The achievement sub-menu and the reset both advance one
 * step per Click. The nickname is filtered both while typing and on saving.
 */
using System.Globalization;
using System.IO;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

// Achievements, nickname, sound, reset, skins, the editor's menu item and the purchase wrapper.
public class MenuTests : SceneTest {
    MenuInterfaceController menu { get { return scene.menuInterface; } }

    [Fact]
    public void AchievementsAreListedAndEachIsShownOnceLowestFirst() {
        // Each close of the sub-menu puts up the next unseen achievement, lowest number first, and
        // saves it as reviewed. When none are left it closes, plays the click sound, and the
        // search returns -1.
        logic.givePlayerAchievement(Achievements.ACHIEV_ROBOEATER, Achievements.ACHIEV_NOT_REVIEW);
        logic.givePlayerAchievement(Achievements.ACHIEV_ROBOCRUSHER, Achievements.ACHIEV_NOT_REVIEW);
        Click(() => logic.showInterface(GameLogic.INTERFACE_ACHIEVEMENT));
        Assert.True(logic.objAchievementInterface.activeSelf);
        Assert.Equal(2, scene.achievements.trsMenuContent.childCount);

        Click(scene.achievements.closeAchievementGameSubMenu);
        Assert.True(scene.achievements.objAchievMenuSubMenu.activeSelf);
        Assert.Equal("Robocrusher(Clone)", scene.achievements.trsMainMenuContent.GetChild(0).name);
        Assert.Equal(Achievements.ACHIEV_REVIEW, PlayerPrefs.GetInt("Achiev_1"));

        Click(scene.achievements.closeAchievementGameSubMenu);
        Assert.Equal("Robot Eater(Clone)", scene.achievements.trsMainMenuContent.GetChild(0).name);
        Assert.Equal(1, scene.achievements.trsMainMenuContent.childCount);

        Click(scene.achievements.closeAchievementGameSubMenu);
        Assert.False(scene.achievements.objAchievMenuSubMenu.activeSelf);
        Assert.Same(scene.sound.audioButtonClick, scene.sound.sourceSound.clip);
        Assert.Equal(-1, scene.achievements.findNotViewAchievement());
    }

    [Fact]
    public void NicknameDropsCyrillicLetters() {
        // Appending one character at a time and calling inputChangeSymbol after each drops the
        // Cyrillic letters as they arrive, so only Bob remains.
        foreach(char symbol in "ЖукBob") {
            scene.nameField.text += symbol;
            menu.inputChangeSymbol();
        }
        Assert.Equal("Bob", scene.nameField.text);
        Click(menu.inputSetName);
        Assert.Equal("Bob", PlayerPrefs.GetString("Data_Name"));
        Assert.Equal("Bob", logic.txtPlayerNickName.text);

        // Text set without the typing handler is filtered on saving instead, and an empty field
        // shows the default Player.
        scene.nameField.text = "ЖЖaяb"; // pasted at once
        Click(menu.inputSetName);
        Assert.Equal("ab", PlayerPrefs.GetString("Data_Name"));

        scene.nameField.text = "";
        Click(menu.inputSetName);
        Assert.Equal("Player", logic.txtPlayerNickName.text);
    }

    [Fact]
    public void SoundSettingTogglesSpriteAndMutesBothSources() {
        // A new save starts with sound on, so the first click saves 0, shows the off sprite and
        // mutes both sources. The second click restores all three.
        Click(menu.changeSoundSettings);
        Assert.Equal(0, PlayerPrefs.GetInt("Settings_Sound"));
        Assert.Same(menu.sprSoundOff, menu.imgSoundSpr.sprite);
        Assert.True(scene.sound.sourceSound.mute && scene.sound.sourceBackground.mute);

        Click(menu.changeSoundSettings);
        Assert.Equal(1, PlayerPrefs.GetInt("Settings_Sound"));
        Assert.Same(menu.sprSoundOn, menu.imgSoundSpr.sprite);
        Assert.False(scene.sound.sourceSound.mute || scene.sound.sourceBackground.mute);
    }

    [Fact]
    public void ResetAsksThenWipesTheSaveAfterAVideo() {
        // Saved first, so the wipe shows in PlayerPrefs as well as on the player.
        logic.setPlayerExp(700);
        logic.setPlayerImprove(GameLogic.IMPROVE_SPEED, 3);
        logic.savePlayerData();
        Click(menu.butAgainGame);
        Assert.True(menu.subMenuAgainGame.activeSelf);
        // The confirmation hides the menu monster's UI until it is answered, and cancel keeps the
        // points.
        Assert.False(scene.menuMonster.objUIMonster.activeSelf);
        Click(menu.newAgainGameCancel);
        Assert.False(menu.subMenuAgainGame.activeSelf);
        Assert.Equal(700, player.pExp);

        Click(menu.butAgainGame);
        // Accepting shows a rewarded video, then zeroes points and upgrades in memory and in
        // PlayerPrefs, while the first damage kit stays owned.
        Click(menu.newAgainGameOk);
        Assert.Contains("[ad] AppLovin rewarded video shown", output.ToString());
        Assert.Equal(0, player.pExp);
        Assert.Equal(0, player.pImprSpeed);
        Assert.Equal(0, PlayerPrefs.GetInt("Impro_Speed"));
        Assert.Equal(1, PlayerPrefs.GetInt("Kit_BoughtDamage1"));
        Assert.False(menu.subMenuAgainGame.activeSelf);
        Assert.True(scene.menuMonster.objUIMonster.activeSelf);
    }

    [Fact]
    public void SkinsPutEachKitsSpritesOnItsParts() {
        EnemyController bot = scene.bots[5];
        // The last three arguments are 1-based damage, body and speed kits, and the tail follows
        // the speed kit. So 3, 2, 1 gives damage [2], body [1], speed and tail [0], and 1, 3, 2
        // gives body [2] and tail [1].
        scene.skins.changeSkin(bot.gameObject, 0, 0, 0, 3, 2, 1);
        Assert.Same(scene.skins.sprKitDamage[2], bot.sprDamage.sprite);
        Assert.Same(scene.skins.sprKitBody[1], bot.sprBody.sprite);
        Assert.Same(scene.skins.sprKitSpeedTop[0], bot.sprLeftSpeedTop.sprite);
        Assert.Same(scene.skins.sprKitSpeedTop[0], bot.sprRightSpeedTop.sprite);
        Assert.Same(scene.skins.sprKitSpeedBottom[0], bot.sprLeftSpeedBottom.sprite);
        Assert.Same(scene.skins.sprKitSpeedBottom[0], bot.sprRightSpeedBottom.sprite);
        Assert.Same(scene.skins.sprKitTail[0], bot.sprTail.sprite);

        scene.skins.changeSkin(logic.objMenuMonster, 0, 0, 0, 1, 3, 2);
        Assert.Same(scene.skins.sprKitBody[2], scene.menuMonster.sprBody.sprite);
        Assert.Same(scene.skins.sprKitTail[1], scene.menuMonster.sprTail.sprite);
    }

    [Fact]
    public void GetPosAppendsThePartsPositionsToTheFile() {
        // Deleted first so that the two appended blocks can be counted.
        File.Delete("BotSpritePosition.txt");
        scene.editorGetPos.tail.localPosition = new Vector3(0.5f, -1.25f, 0);
        scene.editorGetPos.getPosition();
        CultureInfo culture = CultureInfo.CurrentCulture, commaCulture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        // Under a culture with decimal commas the numbers are still written as 0.5f and -1.25f, so
        // both blocks match.
        commaCulture.NumberFormat.NumberDecimalSeparator = ","; // a machine that writes decimal commas
        CultureInfo.CurrentCulture = commaCulture;
        try { scene.editorGetPos.getPosition(); } finally { CultureInfo.CurrentCulture = culture; }

        string text = File.ReadAllText("BotSpritePosition.txt");
        Assert.Equal(2, text.Split("GetPosition ").Length - 1);
        // Each block ends with the tail line and a blank line, and the damage part at the origin
        // is written with zSpeedPos.
        Assert.Equal(2, text.Split("objSprTail.gameObject.transform.localPosition = new Vector3(0.5f,-1.25f,zPos);\n\n").Length - 1);
        Assert.Contains("objSprDamage.gameObject.transform.localPosition = new Vector3(0f,0f,zSpeedPos);\n", text);
    }

    [Fact]
    public void PurchaseWrapperForwardsToTheJavaObjectAndHoldsNoPurchase() {
        // Reading ProductId and recording a resolution both become method calls on the wrapped
        // Java object, which show up in the captured console.
        ICustomInAppPurchase purchase = new GoogleMobileAds.Android.CustomInAppPurchase(new AndroidJavaObject("com.game.Purchase"));
        Assert.Equal("", purchase.ProductId);
        purchase.RecordResolution(PurchaseResolutionType.Cancelled);
        Assert.Contains("AndroidJavaObject com.game.Purchase.getProductId()", output.ToString());
        Assert.Contains("AndroidJavaObject com.game.Purchase.recordResolution(2)", output.ToString());
    }
}
