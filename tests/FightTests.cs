/*
 * Drives bots, fights and the player's death by putting actors at fixed spots, stepping frames and
 * reading health, headings, pools and achievements. Contact tests disable both controllers so that
 * only the collision rules act. The others disable just the player, so the bots' own choices show.
 */
using UnityEngine;
using Xunit;

// The bots, the fights and the player's death.
public class FightTests : SceneTest {
    EnemyController bot { get { return scene.bots[0]; } }

    /// <summary>
    /// The tests treat angle 0 as facing +y, 180 as -y and 270 as +x.
    /// </summary>
    static void Place(Component obj, float x, float y, float angle) {
        obj.transform.position = new Vector3(x, y, 0);
        obj.transform.rotation = Quaternion.Euler(0, 0, angle);
    }

    [Fact]
    public void BotSeeksNearestFoodPreferringRemainsAndEatsIt() {
        StartRoundWith(bot);
        player.enabled = false;
        Place(bot, 10, 10, 0);
        bot.enemyHealth = 50;
        // Food lies 3 units to the right and remains 5 units up. Since 5 is under twice 3, the bot
        // should head up, with direction.y near 1, after one frame.
        GameObject food = logic.objPoolEat[0], remains = logic.objPoolMonsterEat[0];
        food.SetActive(true);
        food.transform.position = new Vector3(13, 10, 0);
        remains.SetActive(true);
        remains.transform.position = new Vector3(10, 15, 0); // farther, but less than twice as far
        Frames(1);
        Near(1, bot.direction.y);

        // Eating the remains takes its health from 50 to 60, after which it turns toward the food
        // on the right.
        Seconds(5);
        Assert.False(remains.activeSelf);
        Assert.Equal(60, bot.enemyHealth);
        Assert.True(bot.direction.x > 0.5f);
    }

    [Fact]
    public void BotChasesWeakerAndFleesStrongerPlayer() {
        StartRoundWith(scene.bots[1]);
        player.enabled = false;
        player.plLevel = 10;
        // Fleeing shows as a -y heading here, and the stronger bot placed 1.5 up chases with a -y
        // heading too.
        Place(scene.bots[1], 0, -3, 0);
        scene.bots[1].botLevel = 1;
        Seconds(1.1f);
        Near(-1, scene.bots[1].direction.y);   // flees

        scene.bots[1].gameObject.SetActive(false);
        bot.gameObject.SetActive(true);
        Place(bot, 0, 1.5f, 0); // a stronger bot sees less far
        bot.botLevel = 30;
        Seconds(1.1f);
        Near(-1, bot.direction.y);             // chases
    }

    [Fact]
    public void BotTurnsFromTheLevelBorderTowardFood() {
        StartRoundWith(bot);
        player.enabled = false;
        // The bot faces +x at x 24, and the far food is alone during the first frame. The near one
        // at x 5 appears later, yet the bot holds its heading for ten frames, then turns back
        // within a second without passing x 25.
        Place(bot, 24, 0, 270);
        GameObject far = logic.objPoolEat[0], near = logic.objPoolEat[1];
        far.SetActive(true);
        far.transform.position = new Vector3(45, 0, 0);
        Frames(1);
        near.SetActive(true);
        near.transform.position = new Vector3(5, 0, 0);
        Frames(10);
        Assert.Equal(1, bot.direction.x);      // still on its way out

        Seconds(1);
        Near(-1, bot.direction.x);
        Assert.True(bot.transform.position.x < 25);
    }

    [Fact]
    public void BotsPlayRandomSoundsOnlyWithSoundOn() {
        // A new save starts with sound on, so this first click turns it off. 21 s is 630 frames.
        Click(scene.menuInterface.changeSoundSettings);
        StartRoundWith(bot);
        logic.tempImmobilizeBot = 0;
        Seconds(21);
        Assert.Null(bot.audioSound.clip);

        Click(scene.menuInterface.changeSoundSettings);
        Seconds(21);
        Assert.Contains(bot.audioSound.clip, scene.sound.audioRandMonster);
    }

    [Fact]
    public void HeadOnContactHurtsBothAndHealthBarsFollow() {
        StartRoundWith(bot);
        bot.enabled = player.enabled = false;
        Place(player.bodyTransform, 0, 0, 0);
        Place(bot, 0, 0.9f, 180);
        float botHealth = bot.enemyHealth = 90;
        Frames(20);

        // Twenty frames of contact cost each side exactly one hit. The player's bar moves by the
        // damage because its max health is 100. The bot's bar maps health onto -100 to 0, so
        // health 150 of 200 would give -100 + 75 = -25.
        Assert.Equal(botHealth - All_Variables.standartPlayerDamage, bot.enemyHealth);
        Assert.Equal(100 - All_Variables.standartDamage, player.pHealth);
        Near(-All_Variables.standartDamage, scene.gameInterface.trsHPBarUnderPlayer.offsetMax.x);
        Near(-100 + 100f / bot.enemyMaxHealth * bot.enemyHealth, bot.trsHealthBar.offsetMax.x);
    }

    [Fact]
    public void ContactFromBehindHurtsOnlyTheOneHit() {
        StartRoundWith(bot);
        bot.enabled = player.enabled = false;
        Place(player.bodyTransform, 0, 0, 0);
        Place(bot, 0, -0.9f, 0); // the bot rams the player's back
        bot.enemyHealth = 90;
        Frames(20);
        Assert.Equal(90, bot.enemyHealth);
        Assert.Equal(100 - All_Variables.standartDamage, player.pHealth);

        // Placed 0.9 ahead of wherever the player now stands, so only the bot loses health and the
        // player keeps its earlier loss.
        Place(bot, 0, player.playerTransform.position.y + 0.9f, 0); // the player rams the bot's back
        Frames(20);
        Assert.Equal(90 - All_Variables.standartPlayerDamage, bot.enemyHealth);
        Assert.Equal(100 - All_Variables.standartDamage, player.pHealth);
    }

    [Fact]
    public void HeadOnBotsHurtEachOther() {
        EnemyController other = scene.bots[1];
        StartRoundWith(bot, other);
        Place(bot, 20, 20, 0);
        Place(other, 20, 21.5f, 180);
        bot.enemyHealth = other.enemyHealth = 90;
        Seconds(3);

        Assert.True(bot.enemyHealth < 90);
        Assert.True(other.enemyHealth < 90);
    }

    [Fact]
    public void DeadBotLeavesRemainsAndRespawnsAwayFromPlayer() {
        StartRoundWith(bot);
        Place(bot, 3, 3, 0);
        // A third argument of 1 counts the kill as the player's and -1 does not, as the next test
        // shows.
        logic.setEnemyHealth(bot, 0, 1);

        Assert.True(logic.objPoolMonsterEat[0].activeSelf);
        // The remains take the death spot at z 0.1. The bot respawns at least enemyDistanceSpawn
        // from the player with at least half its max health.
        Assert.Equal(new Vector3(3, 3, 0.1f), logic.objPoolMonsterEat[0].transform.position);
        Assert.True(Vector3.Distance(bot.transform.position, player.playerTransform.position) >= All_Variables.enemyDistanceSpawn);
        Assert.True(bot.enemyHealth >= bot.enemyMaxHealth / 2);
    }

    [Fact]
    public void TenthKillInARoundGivesRobocrusher() {
        StartRoundWith(bot);
        for(int kill = 1; kill <= 10; kill++) {
            // The achievement reads 0 before each of the ten player kills and NOT_REVIEW only
            // after the tenth. The other bot's deaths between them count for nothing.
            Assert.Equal(0, logic.isPlayerHasAchievement(Achievements.ACHIEV_ROBOCRUSHER));
            logic.setEnemyHealth(bot, 0, 1);
            logic.setEnemyHealth(scene.bots[1], 0, -1); // not the player's kill
        }
        Assert.Equal(Achievements.ACHIEV_NOT_REVIEW, logic.isPlayerHasAchievement(Achievements.ACHIEV_ROBOCRUSHER));
    }

    [Fact]
    public void HealthIsCappedAtMaxAndAFullOneIsNotRaised() {
        StartRoundWith(bot);
        logic.setPlayerHealth(150);
        Assert.Equal(100, player.pHealth);
        logic.setPlayerHealth(80);
        Assert.Equal(80, player.pHealth);

        logic.setEnemyHealth(bot, bot.enemyMaxHealth + 50);
        Assert.Equal(bot.enemyMaxHealth, bot.enemyHealth);
        // Health already over the max is left alone by a larger request rather than lowered to the
        // max.
        bot.enemyHealth = bot.enemyMaxHealth + 5; // over the max already: not raised further
        logic.setEnemyHealth(bot, bot.enemyMaxHealth + 20);
        Assert.Equal(bot.enemyMaxHealth + 5, bot.enemyHealth);
    }

    [Fact]
    public void BotLevelsFollowThePlayerAndStayAtLeastOne() {
        // The base constructor seeds the random state with 7, so these 600 draws repeat on every
        // run.
        StartRoundWith();
        for(int i = 0; i < 300; i++)
            Assert.InRange(logic.generLevelDistrib(1), 1, 6);
        for(int i = 0; i < 300; i++)
            Assert.InRange(logic.generLevelDistrib(20), 15, 25);
    }

    [Fact]
    public void DeathShowsEndRoundWithUnseenAchievementThenMenuShowsNext() {
        // Two unseen achievements exist before the round. Death shows the lowest one and marks it
        // reviewed, and the main menu then shows the other.
        logic.givePlayerAchievement(Achievements.ACHIEV_ROBOCRUSHER, Achievements.ACHIEV_NOT_REVIEW);
        logic.givePlayerAchievement(Achievements.ACHIEV_TRENDYROBOT, Achievements.ACHIEV_NOT_REVIEW);
        Click(scene.menuInterface.butStartGame);
        logic.setPlayerHealth(0);

        Assert.Equal(GameLogic.INTERFACE_END_GAME, logic.getGameStatus());
        Assert.True(logic.objEndGameMenu.activeSelf);
        Assert.True(scene.achievements.objAchievGameSubMenu.activeSelf);
        Assert.Equal("Robocrusher(Clone)", scene.achievements.trsEndRoundContent.GetChild(0).name);
        Assert.Equal(Achievements.ACHIEV_REVIEW, logic.isPlayerHasAchievement(Achievements.ACHIEV_ROBOCRUSHER));
        Assert.Equal(2, scene.anim.playerAnimator.GetInteger("isMoved"));

        Click(scene.menuInterface.butBackToMenu);
        Assert.True(logic.objMainMenu.activeSelf);
        Assert.True(scene.achievements.objAchievMenuSubMenu.activeSelf);
        Assert.Equal("Trendy Robot(Clone)", scene.achievements.trsMainMenuContent.GetChild(0).name);
    }
}
