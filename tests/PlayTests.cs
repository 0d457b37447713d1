/*
 * Checks first and later launches, the round start and the player's own play by reading state
 * after Launch or after a set number of 1/30 s frames. Saves made in one scene are read back
 * through a fresh Launch, which keeps PlayerPrefs. Movement and eating are measured from position
 * and health before and after those frames.
 */
using UnityEngine;
using Xunit;

// The launch, a round's start, the player's own play and the quests.
public class PlayTests : SceneTest {
    [Fact]
    public void FirstLaunchWritesDefaultsSetsRoundUpAndShowsMainMenu() {
        Assert.Equal(1, PlayerPrefs.GetInt("FirstStart"));
        Assert.Equal(1, PlayerPrefs.GetInt("Kit_BoughtBody1"));
        Assert.True(logic.objMainMenu.activeSelf);
        Assert.False(logic.objGamePlay.activeSelf);
        Assert.Equal(GameLogic.INTERFACE_MAIN_MENU, logic.getGameStatus());
        Assert.Equal("Player", logic.txtPlayerNickName.text);
        Assert.Same(scene.sound.audioBackMenu, scene.sound.sourceBackground.clip);
        Assert.Same(scene.menuInterface.sprSoundOn, scene.menuInterface.imgSoundSpr.sprite);
        Assert.All(logic.objPoolEat, food => Assert.NotNull(food.GetComponent<SpriteRenderer>().sprite));
        Assert.All(scene.bots, bot => Assert.NotEqual("", bot.txtBarName.text));
        // The first five bots start at levels 1, 1, 2, 25 and 25, which the next test expects
        // again at the round start.
        Assert.Equal(new[] { 1, 1, 2, 25, 25 }, System.Array.ConvertAll(scene.bots, bot => bot.botLevel)[0..5]);
        Assert.All(logic.objPoolQuestFirstPoint, point => Assert.True(point.gameObject.activeSelf));
        Assert.False(player.trsQuestArrow.gameObject.activeSelf);
        Assert.Equal(0, scene.achievements.trsMenuContent.childCount);
    }

    [Fact]
    public void LaterLaunchKeepsTheSave() {
        // pKitBody is set on the player only, yet it comes back after the relaunch. Level 3
        // follows two speed upgrades, just as one damage upgrade gives level 2 in the shop tests.
        logic.setPlayerImprove(GameLogic.IMPROVE_SPEED, 2);
        player.pKitBody = 3;
        logic.setPlayerExp(500);
        PlayerPrefs.SetString("Data_Name", "Bob");
        logic.givePlayerAchievement(Achievements.ACHIEV_COLLECTOR, Achievements.ACHIEV_REVIEW);

        Launch();

        Assert.Equal(500, player.pExp);
        Assert.Equal(2, player.pImprSpeed);
        Assert.Equal(3, player.plLevel);
        Assert.Equal(3, player.pKitBody);
        Assert.Equal("Bob", logic.txtPlayerNickName.text);
        Assert.Equal("Collector(Clone)", scene.achievements.trsMenuContent.GetChild(0).name);
    }

    [Fact]
    public void StartingARoundSetsPlayerAndBotsUp() {
        player.pImprHealth = 2;
        for(int round = 0; round < 5; round++) {
            // Each of five rounds starts with the player where a round might have ended, and every
            // bot must spawn at least enemyDistanceSpawn away.
            player.playerTransform.position = new Vector3(20, 20, 0); // where the last round ended
            scene.menuInterface.butStartGame();
            Assert.All(scene.bots, bot => Assert.True(Vector3.Distance(bot.transform.position, player.playerTransform.position) >= All_Variables.enemyDistanceSpawn));
        }

        Assert.True(logic.objGameInterface.activeSelf);
        Assert.Equal(GameLogic.INTERFACE_GAME, logic.getGameStatus());
        Assert.Same(scene.sound.audioBackGame, scene.sound.sourceBackground.clip);
        // Two health upgrades raise the 100 seen in other tests to 120, and a full bar has offset
        // 0.
        Assert.Equal(120, player.pHealth);
        Assert.Equal(120, player.pMaxHealth);
        Near(0, scene.gameInterface.trsHPBarUnderPlayer.offsetMax.x);
        Assert.Equal(1, scene.bots[0].botLevel);
        Assert.Equal(1, scene.bots[1].botLevel);
        Assert.Equal(2, scene.bots[2].botLevel);
        foreach(EnemyController bot in new[] { scene.bots[3], scene.bots[4] }) {
            Assert.Equal(25, bot.botLevel);
            // The two level-25 bots carry kit 3 in all three slots and a smaller multiply than the
            // level-1 first bot.
            Assert.Equal(new[] { 3, 3, 3 }, new[] { bot.enemyKitDamage, bot.enemyKitBody, bot.enemyKitSpeed });
            Assert.True(bot.multiply < scene.bots[0].multiply);
        }
        Assert.Equal(1, player.objTmpSpeedAvailable.fillAmount);
        Assert.True(scene.gameInterface.btnTempSpeed.interactable);
    }

    [Fact]
    public void PlayerSteersTowardPointerAndMovesLikeBots() {
        StartRoundWith();
        player.pImprSpeed = 5;
        // With speed upgrade 5 and the pointer right of centre, oldAngleRoatate stays 0. Ten
        // frames then move the player 10 × 4.5 × 0.01 = 0.45 units along x, with no drift in y.
        EngineHost.Touch(1280, 360); // right of the screen's centre
        Frames(1);
        Vector3 start = player.playerTransform.position;
        Frames(10);

        Assert.Equal(0, player.oldAngleRoatate);
        Near(10 * (4 + 0.5f) * 0.01f, player.playerTransform.position.x - start.x);
        Near(0, player.playerTransform.position.y - start.y);
        Assert.Equal(1, scene.anim.playerAnimator.GetInteger("isMoved"));

        EngineHost.Release();
        Frames(1);
        // Releasing the pointer leaves the angle where it was.
        Assert.Equal(0, player.oldAngleRoatate);
    }

    [Fact]
    public void PlayerEatsFoodAndRobotRemains() {
        StartRoundWith();
        player.pHealth = 50;
        GameObject food = logic.objPoolEat[0], remains = logic.objPoolMonsterEat[0];
        food.SetActive(true);
        // Food under the player gives 5 health and 3 points and moves at least 0.8 away rather
        // than hiding. Remains give 10 and 10 and are hidden. Each counts once in PlayerPrefs.
        food.transform.position = player.playerTransform.position;
        Frames(1);

        Assert.Equal(55, player.pHealth);
        Assert.Equal(3, player.pExp);
        Assert.True(Vector3.Distance(food.transform.position, player.playerTransform.position) > 0.8f);
        Assert.Equal(1, PlayerPrefs.GetInt("Temp_EatFoods"));

        remains.SetActive(true);
        remains.transform.position = player.playerTransform.position;
        Frames(1);

        Assert.False(remains.activeSelf);
        Assert.Equal(65, player.pHealth);
        Assert.Equal(13, player.pExp);
        Assert.Equal(1, PlayerPrefs.GetInt("Temp_EatMonsters"));
    }

    [Fact]
    public void EatingCountsGiveCollectorAndRobotEater() {
        StartRoundWith();
        // The food count is one short of its goal and the robot count two short. One frame of
        // eating both gives Collector and resets its count, while the robot count only reaches its
        // goal minus one.
        PlayerPrefs.SetInt("Temp_EatFoods", All_Variables.achiev_NeedEatFood - 1);
        PlayerPrefs.SetInt("Temp_EatMonsters", All_Variables.achiev_NeedEatBot - 2);
        logic.objPoolEat[0].SetActive(true);
        logic.objPoolEat[0].transform.position = player.playerTransform.position;
        logic.objPoolMonsterEat[0].SetActive(true);
        logic.objPoolMonsterEat[0].transform.position = player.playerTransform.position;
        Frames(1);

        Assert.Equal(Achievements.ACHIEV_NOT_REVIEW, logic.isPlayerHasAchievement(Achievements.ACHIEV_COLLECTOR));
        Assert.Equal(0, PlayerPrefs.GetInt("Temp_EatFoods"));
        Assert.Equal(0, logic.isPlayerHasAchievement(Achievements.ACHIEV_ROBOEATER));
        Assert.Equal(All_Variables.achiev_NeedEatBot - 1, PlayerPrefs.GetInt("Temp_EatMonsters"));
    }

    [Fact]
    public void TemporarySpeedBoostsThenRecharges() {
        StartRoundWith();
        // An immobilizing time, as after a quest, so that the player's boost is measured alone.
        logic.tempImmobilizeBot = 1000;
        Click(player.butTempSpeed);
        Assert.Equal(0, player.objTmpSpeedAvailable.fillAmount);
        Assert.False(scene.gameInterface.btnTempSpeed.interactable);

        float y = player.playerTransform.position.y;
        // A boosted frame moves 0.08 units, twice the 0.04 of a frame six seconds later.
        Frames(1);
        Near(0.08f, player.playerTransform.position.y - y);

        Seconds(6);
        y = player.playerTransform.position.y;
        Frames(1);
        Near(0.04f, player.playerTransform.position.y - y);

        // The charge is about half full some 26 s (783 frames) after use. A click then does
        // nothing, and 20 s later the charge is full and the button returns.
        Seconds(20);
        Near(0.5f, player.objTmpSpeedAvailable.fillAmount, 0.01f);
        Click(player.butTempSpeed); // not charged: nothing happens
        Assert.False(scene.gameInterface.btnTempSpeed.interactable);
        Seconds(20);
        Assert.Equal(1, player.objTmpSpeedAvailable.fillAmount);
        Assert.True(scene.gameInterface.btnTempSpeed.interactable);
    }

    [Fact]
    public void QuestRewardsPointsPutsBotsToSleepAndComesBack() {
        StartRoundWith(scene.bots[0]);
        Transform first = logic.objPoolQuestFirstPoint[1], quest = logic.objPoolQuestPoints[1];
        // Touching first point 1 sets questPointID to 2, shows quest point 1, hides every first
        // point and turns on the arrow.
        first.position = player.playerTransform.position;
        Frames(2);

        Assert.Equal(2, player.questPointID);
        Assert.True(quest.gameObject.activeSelf);
        Assert.All(logic.objPoolQuestFirstPoint, point => Assert.False(point.gameObject.activeSelf));
        Assert.True(player.trsQuestArrow.gameObject.activeSelf);
        // In the arrow's own space the quest lies at x 0 with positive y, so the arrow's local +y
        // points at it.
        Vector3 toQuest = player.trsQuestArrow.InverseTransformPoint(quest.position);
        Near(0, toQuest.x);
        Assert.True(toQuest.y > 0);

        // Reaching the quest gives 100 points, sets the bots' immobilizing time to questImmobBot
        // and clears the quest and arrow.
        quest.position = player.playerTransform.position;
        Frames(1);
        Assert.Equal(100, player.pExp);
        Assert.Equal(All_Variables.questImmobBot, logic.tempImmobilizeBot);
        Assert.False(quest.gameObject.activeSelf);
        Assert.False(player.trsQuestArrow.gameObject.activeSelf);
        Assert.Equal(0, player.questPointID);

        EnemyController bot = scene.bots[0];
        Frames(1);
        Vector3 asleep = bot.transform.position;
        // For ten seconds the bot shows its sleep effect and does not move.
        Seconds(10);
        Assert.True(bot.prtlSleep.activeSelf);
        Assert.Equal(asleep, bot.transform.position);

        logic.tempImmobilizeBot = 10000; // keeps the player alive till the quest comes back
        // The first points return between 3571 and 3631 frames after the quest was reached, about
        // 119 to 121 s.
        Seconds(109);
        Assert.False(first.gameObject.activeSelf);
        Seconds(2);
        Assert.All(logic.objPoolQuestFirstPoint, point => Assert.True(point.gameObject.activeSelf));
    }
}
