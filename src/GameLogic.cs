/*
 * Central game controller. It loads and saves the player's progress in PlayerPrefs, rebuilds a
 * round by repositioning pooled food, enemies and quest markers, and switches which UI panels and
 * world objects are active. Start runs four steps in order: a first-launch reset, loading the
 * save, round setup and showing the main menu. Other scripts reach the single instance through
 * LinkOnObj. Player and enemy stats live on PlayerController and EnemyController; the accessors
 * here pick fields by the IMPROVE_* type codes, clamp health to the maximum and trigger death at
 * zero. Achievement progress is kept as PlayerPrefs counters, which startNewGame clears.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameLogic : MonoBehaviour {
    /// <summary>
    /// Pooled food objects. startNewGame moves every entry to a random spot and gives it a random
    /// sprite from sprEat.
    /// </summary>
    [Header("Link on Object")] public GameObject[] objPoolEat;
    /// <summary>
    /// Pool used by spawnMonsterEat, which activates the first inactive entry. startNewGame
    /// deactivates them all. When every entry is active, a new request places nothing.
    /// </summary>
    public GameObject[] objPoolMonsterEat;
    /// <summary>
    /// Each entry needs an EnemyController, because spawnEnemy fetches one with GetComponent.
    /// spawnEnemy leaves inactive entries untouched.
    /// </summary>
    public GameObject[] objPoolEnemy;
    /// <summary>
    /// spawnQuestPoint(0) places indices 0 to 2 of objPoolQuestFirstPoint, so that pool needs at
    /// least three entries. objPoolQuestPoints is indexed by quest ID minus one.
    /// </summary>
    public Transform[] objPoolQuestFirstPoint, objPoolQuestPoints;

    /// <summary>
    /// Must not be empty, since spawnEat draws an index in the range 0 to Length minus one.
    /// </summary>
    [Header("Link on Sprite")] public Sprite[] sprEat;

    [Header("Link On Interface")] public GameObject objMainMenu;
    public GameObject objEndGameMenu, objGameInterface, objAchievementInterface;

    [Header("Link on component")] public PlayerController plController;
    public GameInterfaceController InterfController;
    public SkinController SkinController;
    public ShopController shopController;
    public MenuMonsterController menuMonsterController;

    [Header("Other")] public GameObject objMenuMonster, objGamePlay;

    /// <summary>
    /// Both nickname fields are filled by updateNickName from the stored "Data_Name" value.
    /// </summary>
    [Space(10)] public Text txtPlayerNickName;
    public InputField txtPlayerNickNameField;

    /// <summary>
    /// Update lowers this each frame by the elapsed time and holds it at zero once it drops below.
    /// </summary>
    public float tempImmobilizeBot;  // если больше 0 - врагу запрещено брать новый квест, можно будет только сбросить старый

// Interface menu
    public static int INTERFACE_MAIN_MENU = 1;  //стартовое меню
    /// <summary>
    /// These IDs serve both as showInterface arguments and as gameStatus values. Passing any other
    /// ID to showInterface leaves every managed panel hidden.
    /// </summary>
    public static int INTERFACE_GAME = 2;       //вывод непосредственно игры
    public static int INTERFACE_END_GAME = 3;   //конец игры
    public static int INTERFACE_CONSTRUCTOR = 4; //меню улучшений игрока
    public static int INTERFACE_ACHIEVEMENT = 5; //достижения
// Type improvement
public static int IMPROVE_DAMAGE = 1;
/// <summary>
/// Type codes shared by the player and enemy improve and kit accessors. With an unknown code, the
/// getters return -1 and the setters change nothing.
/// </summary>
public static int IMPROVE_HEALTH = 2;
public static int IMPROVE_SPEED  = 3;

// Объекту назначаем имя врагов
string[] enemyNames = {
    "DarK_Knigt", "NeZoX", "Cr1stal", "Fluffy", "AnGeL", "3Jlou_4uTep", "KiSS_Ka", "Player", "KoTuk", "CJIoHuK",
    "DoNaT1k", "LIJyXeP", "JoKeR99", "3aHo3a15", "ShOoTeR", "W1zarD", "Vitaminka", "Nessa78", "CmeTanKa", "Good_Joker", "ZikZak",
    "Lemon4ik", "MANDARIN12", "-k0FFe-", "Cherry", "RedHulk", "Fantasy", "SmoKKeR",
    "MaxTheGamer", "KyKyPy3a", "assassin13", "N0len99", "Ezios", "FireBOY", "VeroN",
    "Dorki", "Gabby", "Essence", "Mr.Negotive", "Aie02", "JxBadMooD", "Sparkles",
    "WildHare", "Kitty", "YAMAHA", "HowlClaw", "Iguana", "KoTuk", "SLooPook", "Cobra_on", "KiberTron",
    "HITM@N", "LAS|SA", "Forever", "Big Boss", "Komap", "MoDiE", "Mr_Dugles", "6landinka", "Dark_Reaper",
    "6am6y4a", "bomj", "Daisy", "H2SO4", "The_ZOOM11", "johnny28", "Sting", "Bandz", "Brayn",
    "denGTAden", "Ambitrion", "Waver", "Dustup", "HoursTillDawn", "Howdown", "N.E.O.N", "Struck",
    "Dru", "SkOrPiOnUs", "He4ayHo"
};

// Распределение уровней
int[] lvlDistrib = {5, 20, 22, 7, 4, 3}; // Распределение уровня 0, 1, 2, 3, 4, 5 по 60%

/// <summary>
/// Holds the last value passed to setGameStatus. It is 0 until the first call, and showInterface
/// relies on that to skip the achievement check at launch.
/// </summary>
int gameStatus;
/// <summary>
/// Number of bots spawned in the current round. startNewGame resets it to 0 and increments it after
/// each spawnEnemy; generLevelDistrib and spawnEnemy read it to give the opening bots fixed levels
/// and speed.
/// </summary>
int botCount;   //считаем ботов, для того чтобы первые два бота точно были лохами

/// <summary>
/// Assigned in Awake, so other scripts can use it from their Start. Any later instance overwrites
/// it.
/// </summary>
public static GameLogic LinkOnObj { get; private set; }

// ******************[ EVENTS MB FUNC ]******************* //

    void Awake() {
        LinkOnObj = this;
    }
    	
// x x x
    void Start() {
        // PlayerPrefs.GetInt returns 0 for a missing key. On a fresh install the flag is therefore
        // not 1, and removePlayerData writes the default save, including this flag.
        if(PlayerPrefs.GetInt("FirstStart") != 1)
            removePlayerData();

        // Loading must come before startNewGame, because round setup reads improvement and kit
        // levels for max health, skin and enemy levels.
        loadPlayerData();
        startNewGame();
        updateNickName();
                
        // showInterface runs while gameStatus is still 0, so the unseen-achievement check in the
        // main-menu branch is skipped on launch. The status is recorded only afterwards.
        showInterface(INTERFACE_MAIN_MENU);
        setGameStatus(INTERFACE_MAIN_MENU);
    }

// x x x
    void Update() {
        // A value that overshoots below zero is set to zero on the next frame, so it can sit
        // slightly negative for one frame.
        if(tempImmobilizeBot > 0)
            tempImmobilizeBot -= Time.deltaTime;
        else if(tempImmobilizeBot < 0)
            tempImmobilizeBot = 0;
    }
	
// ******************[ SHOW INTERFACE ]******************* //

    public void showInterface(int interfaceID) {
        // Every managed object is switched off first, so each branch below only enables what its
        // own screen needs.
        objGamePlay.SetActive(false);
        objMainMenu.SetActive(false);
        objEndGameMenu.SetActive(false);
        objGameInterface.SetActive(false);
        menuMonsterController.objUIMonster.SetActive(false);
        plController.objParticleWater.gameObject.SetActive(false);
        shopController.gameObject.SetActive(false);
        objAchievementInterface.SetActive(false);

        if(interfaceID == INTERFACE_MAIN_MENU) { //ставим главное меню
            updatePlayerSkin();
            objMainMenu.SetActive(true);
            menuMonsterController.objUIMonster.SetActive(true);
            SoundManager.LinkOnObj.playMenuMusic();

            // Просматриваем установленные достижения если таковы есть //
            if(getGameStatus() > 0) {
                // A positive ID from findNotViewAchievement opens that achievement's preview.
                // Otherwise the achievement submenu is hidden and a click sound plays.
                int tmpViewAchievment = Achievements.LinkOnObj.findNotViewAchievement();
                if(tmpViewAchievment > 0) {
                    Achievements.LinkOnObj.showAchievementPreview(tmpViewAchievment);
                } else {
                    Achievements.LinkOnObj.objAchievMenuSubMenu.SetActive(false);
                    SoundManager.LinkOnObj.playButtonClick();
                }
            }
        }
        else if(interfaceID == INTERFACE_GAME) { //ставим отображение игры
            // Turns the player's physics body back on after the end-game branch froze it.
            plController.rBody.simulated = true;
            objGameInterface.SetActive(true);
            objGamePlay.SetActive(true);
            plController.objParticleWater.gameObject.SetActive(true);
            SoundManager.LinkOnObj.playGameMusic();
        }
        else if(interfaceID == INTERFACE_END_GAME) { //ставим конец игры
            // Freezes the player's physics while the end screen is shown over the still-visible
            // playfield and game interface.
            plController.rBody.simulated = false;
            objGamePlay.SetActive(true);
            objGameInterface.SetActive(true);
            objEndGameMenu.SetActive(true);
            // Stops new water particles from being emitted while the end screen is up.
            plController.objParticleWater.enableEmission = false;
        }
        else if(interfaceID == INTERFACE_CONSTRUCTOR) { //ставим редактор
            menuMonsterController.objUIMonster.SetActive(true);
            objMainMenu.SetActive(true);
            shopController.gameObject.SetActive(true);

            shopController.updateInterfaceElement();
            shopController.OnShopMenuShow();
        }
        else if(interfaceID == INTERFACE_ACHIEVEMENT) { //ставим список достижений
            menuMonsterController.objUIMonster.SetActive(true);
            objMainMenu.SetActive(true);
            objAchievementInterface.SetActive(true);
        }
    }
	
// ******************[ SPAWN EAT ]******************* //
    
    public void spawnEat(GameObject gObject) {
        // x and y are each drawn between -widthWorldField/2 and heightWorldField/2, with z fixed
        // at 0.1. For example, width and height of 100 give a range of -50 to 50 on both axes.
        gObject.transform.localPosition = new Vector3(Random.Range(-(float)(All_Variables.widthWorldField / 2), (float)(All_Variables.heightWorldField / 2)),
                                                      Random.Range(-(float)(All_Variables.widthWorldField / 2), (float)(All_Variables.heightWorldField / 2)), 0.1f);
        // Random.Range with int arguments excludes the upper bound, so every index of sprEat can
        // be picked.
        gObject.GetComponent<SpriteRenderer>().sprite = sprEat[Random.Range(0, sprEat.Length)];
    }

    public void spawnMonsterEat(GameObject objMonster) {
        // Linear scan for the first inactive pooled object; each call places at most one.
        for (int i = 0; i < objPoolMonsterEat.Length; i++) {
            if(!objPoolMonsterEat[i].activeSelf) {
                // Copies the monster's x and y and uses the same 0.1 depth as food.
                objPoolMonsterEat[i].transform.localPosition = new Vector3(objMonster.transform.position.x,
                                                                           objMonster.transform.position.y,
                                                                           0.1f);
                objPoolMonsterEat[i].SetActive(true);
                break;
            }
        }
    }
	
// ******************[ SPAWN ENEMY ]******************* //
    
    public void spawnEnemy(GameObject gObject, int type = 0) { //0 - default, 1 - random parameter
        // An inactive object gets no new position and no onEnemySpawn call, yet startNewGame still
        // counts it in botCount.
        if(!gObject.activeSelf)
            return;

        Vector3 tmpVector;
        int spawnTries = 0;
        // Rerolls until the spot is at least enemyDistanceSpawn from the player. On the eleventh
        // attempt, when spawnTries equals 10, it tries (widthWorldField, widthWorldField, 0)
        // instead; if that is also too close, random rerolls continue.
        do {
            tmpVector = new Vector3(Random.Range(-(float)(All_Variables.widthWorldField / 2), (float)(All_Variables.heightWorldField / 2)),
                                    Random.Range(-(float)(All_Variables.widthWorldField / 2), (float)(All_Variables.heightWorldField / 2)), 0);
            if(spawnTries == 10)
                tmpVector = new Vector3(All_Variables.widthWorldField, All_Variables.widthWorldField, 0);
            spawnTries++;
        } while(Vector3.Distance(tmpVector, LinkOnObj.plController.playerTransform.position) < All_Variables.enemyDistanceSpawn);
            //если хотим что-бы бот не родился в каком то клевом месте, то даем ему спавн в другом случайном месте
        gObject.transform.localPosition = tmpVector;

        EnemyController tmpEnController = gObject.GetComponent<EnemyController>();

        // Type 1 assigns a random name and a generated level. Type 0 keeps the enemy's current
        // name, level and multiply.
        if(type == 1) {
            // Names are drawn independently and the list holds a repeated entry, so two bots can
            // share a name.
            int randomNameID = Random.Range(0, enemyNames.Length);
            tmpEnController.txtBarName.text = enemyNames[randomNameID];

            // Uses the player level that countedPlayerLevel computed beforehand.
            tmpEnController.botLevel = generLevelDistrib(plController.plLevel);

            // если бот четвертый или пятый, то ему добавляем больший множитель скорости, чтобы было комфорно играть
            if(botCount > 2 && botCount <= 4)
                tmpEnController.multiply = 0.008f;
        }

        // During startNewGame the count passed here is read before the increment, so the first
        // enemy receives 0 and the count matches its pool index.
        tmpEnController.onEnemySpawn(botCount);
    }
	
//***************** [ PLAYER ] ******************** //
    
    public void setPlayerHealth(float newHealth) {
        // Healing is ignored while health is already at or above max. This early return also skips
        // the health-bar update and the death check. Example: max 100, current 100, newHealth 110
        // returns here.
        if(newHealth > getPlayerHealth() && getPlayerHealth() >= getPlayerMaxHealth())
            return;

        // Caps at the max: with current 80, max 100 and newHealth 130, health becomes 100. Lower
        // values pass through unchanged, including negatives.
        if(newHealth < getPlayerMaxHealth()) {
            plController.pHealth = newHealth;
        } else {
            plController.pHealth = getPlayerMaxHealth();
        }
        
        InterfController.updateHealthBar();

        // Any value at or below 0 calls OnPlayerDeath, and it does so again on every later call
        // that leaves health there.
        if(plController.pHealth <= 0)
            plController.OnPlayerDeath();
    }

    public void setPlayerMaxHealth(float maxHp) {
        // Only stores the max; current health is not capped until the next setPlayerHealth.
        plController.pMaxHealth = maxHp;
    }

    public float getPlayerHealth() {
        return plController.pHealth;
    }

    public float getPlayerMaxHealth() {
        return plController.pMaxHealth;
    }

    public int getPlayerLevel() {
        return plController.plLevel;
    }

    public void countedPlayerLevel() {
        // Level is the sum of the three improvement levels plus one. For example, damage 2, health
        // 1 and speed 0 give level 4. setPlayerImprove does not recompute it.
        plController.plLevel = (getPlayerImprove(IMPROVE_DAMAGE) + getPlayerImprove(IMPROVE_HEALTH) +
                                getPlayerImprove(IMPROVE_SPEED) + 1);
    }

// x x x
    public int getPlayerExp() {
        return plController.pExp;
    }

// x x x
    public void addPlayerExp(int addExp) {
        // Every experience change saves the whole player record to PlayerPrefs and refreshes the
        // shop display.
        plController.pExp += addExp;
        savePlayerData();

        shopController.updateInterfaceElement();
    }
    
// x x x
    public void setPlayerExp(int newExp) {
        // Same saving and shop refresh as addPlayerExp, but replaces the value instead of adding
        // to it.
        plController.pExp = newExp;
        savePlayerData();

        shopController.updateInterfaceElement();
    }

// x x x
    public void setPlayerImprove(int imType, int imLvl) { //1 - урон, 2 - тело, 3 - скорость
        // Negative levels are rejected and an unknown type changes nothing. Neither path saves nor
        // recomputes the player level.
        if(imLvl < 0)
            return;

        if(imType == IMPROVE_DAMAGE)
            plController.pImprDamage = imLvl;
        else if(imType == IMPROVE_HEALTH)
            plController.pImprHealth = imLvl;
        else if(imType == IMPROVE_SPEED)
            plController.pImprSpeed = imLvl;
    }

// x x x
    public int getPlayerKit(int kitType) {
        if(kitType == IMPROVE_DAMAGE)
            return plController.pKitDamage;
        else if(kitType == IMPROVE_HEALTH)
            return plController.pKitBody;
        else if(kitType == IMPROVE_SPEED)
            return plController.pKitSpeed;
        else
            return -1; //if error
    }

// x x x
    public int getPlayerImprove(int imType) { //1 - урон, 2 - тело, 3 - скорость
        if(imType == IMPROVE_DAMAGE)
            return plController.pImprDamage;
        else if(imType == IMPROVE_HEALTH)
            return plController.pImprHealth;
        else if(imType == IMPROVE_SPEED)
            return plController.pImprSpeed;
        else
            return -1; //if error
    }

//***************** [ ENEMY ] ******************** //
    
    public void setEnemyHealth(EnemyController enController, float newHealth, int whoDamage = -1) {
        // Same rule as setPlayerHealth: healing an enemy already at or above max returns before
        // the bar update and the death check.
        if(newHealth > getEnemyHealth(enController) && getEnemyHealth(enController) >= getEnemyMaxHealth(enController))
            return;

        if(newHealth < getEnemyMaxHealth(enController))
            enController.enemyHealth = newHealth;
        else
            enController.enemyHealth = getEnemyMaxHealth(enController);
        
        InterfController.updateHealthBar(enController);

        if(enController.enemyHealth <= 0) {
            // onEnemyDeath handles the enemy itself; whoDamage only decides whether the player
            // gets achievement credit.
            enController.onEnemyDeath(enController.gameObject);

            // Only whoDamage 1 counts toward the kill achievement; the default -1 gives no credit.
            if(whoDamage == 1) { //игрок убил бота
                // The kill counter persists in PlayerPrefs. Reaching achiev_NeedKillBot grants the
                // achievement and deletes the key, so counting restarts from 0.
                PlayerPrefs.SetInt("Temp_KillBots", PlayerPrefs.GetInt("Temp_KillBots") + 1);
                if(PlayerPrefs.GetInt("Temp_KillBots") >= All_Variables.achiev_NeedKillBot) {
                    givePlayerAchievement(Achievements.ACHIEV_ROBOCRUSHER, Achievements.ACHIEV_NOT_REVIEW);
                    PlayerPrefs.DeleteKey("Temp_KillBots");
                }
            }
        }
    }

    public void setEnemyMaxHealth(EnemyController enController, float newMaxHp) {
        // Only stores the max; current enemy health is capped on the next setEnemyHealth.
        enController.enemyMaxHealth = newMaxHp;
    }

    public float getEnemyHealth(EnemyController enController) {
        return enController.enemyHealth;
    }

    public float getEnemyMaxHealth(EnemyController enController) {
        return enController.enemyMaxHealth;
    }

    public int getEnemyLevel(EnemyController enController) {
        return enController.botLevel;
    }

// x x x
    public void setEnemyImprove(EnemyController enController, int imType, int imLvl) { //1 - урон, 2 - тело, 3 - скорость
        // Negative levels are ignored, as in setPlayerImprove.
        if(imLvl < 0)
            return;

        if(imType == IMPROVE_DAMAGE)
            enController.enemyImprDamage = imLvl;
        else if(imType == IMPROVE_HEALTH)
            enController.enemyImprHealth = imLvl;
        else if(imType == IMPROVE_SPEED)
            enController.enemyImprSpeed = imLvl;
    }

// x x x
    public void setEnemyKit(EnemyController enController, int kitType, int kitLvl) { //1 - урон, 2 - тело, 3 - скорость
        // Only kit levels 1 to 3 are accepted; any other value leaves the kit unchanged.
        if(kitLvl < 1 || kitLvl > 3)
            return;

        if(kitType == IMPROVE_DAMAGE)
            enController.enemyKitDamage = kitLvl;
        else if(kitType == IMPROVE_HEALTH)
            enController.enemyKitBody = kitLvl;
        else if(kitType == IMPROVE_SPEED)
            enController.enemyKitSpeed = kitLvl;
    }

// x x x
    public int getEnemyImprove(EnemyController enController, int imType) { //1 - урон, 2 - тело, 3 - скорость
        if(imType == IMPROVE_DAMAGE)
            return enController.enemyImprDamage;
        else if(imType == IMPROVE_HEALTH)
            return enController.enemyImprHealth;
        else if(imType == IMPROVE_SPEED) 
            return enController.enemyImprSpeed;
        else
            return -1; //if error
    }

// x x x
    public int getEnemyKit(EnemyController enController, int kitType) { //1 - урон, 2 - тело, 3 - скорость
        if(kitType == IMPROVE_DAMAGE)
            return enController.enemyKitDamage;
        else if(kitType == IMPROVE_HEALTH)
            return enController.enemyKitBody;
        else if(kitType == IMPROVE_SPEED)
            return enController.enemyKitSpeed;
        else
            return -1; //if error
    }

// x x x
    public int generLevelDistrib(int playerLevel) { //Получить новое распределение уровня для бота
        // Первого и втрого бота создаём абсолютно лохом
        if(botCount <= 1)
            return 1;
        else if(botCount <= 2)
            return 2;
        else if(botCount <= 4)
            return 25;

        // ----- //
        int monsterLvl = Random.Range(0, 61);
        // Before any roll, bots 0 and 1 get level 1, bot 2 gets level 2 and bots 3 and 4 get level
        // 25. Only later bots use the random offset from the player level below.
        int finalLvl = 0;

        // The lvlDistrib entries sum to 61, matching the roll of 0 to 60. Cumulative bounds of 5,
        // 25, 47, 54, 58 and 61 give offsets 0, ±1, ±2, ±3, ±4 and ±5.
        if(monsterLvl <= lvlDistrib[0]) {
            finalLvl = 0;
        } else if(monsterLvl <= lvlDistrib[0] + lvlDistrib[1]) {
            // For offsets 1 to 3, a second roll of 0 to 9 picks the negative sign on 0 to 7, so
            // 80% of those bots are below the player.
            finalLvl = Random.Range(0,10) <= 7 ? -1 : 1;
        } else if(monsterLvl <= lvlDistrib[0] + lvlDistrib[1] + lvlDistrib[2]) {
            finalLvl = Random.Range(0,10) <= 7 ? -2 : 2;
        } else if(monsterLvl <= lvlDistrib[0] + lvlDistrib[1] + lvlDistrib[2] + lvlDistrib[3]) {
            finalLvl = Random.Range(0,10) <= 7 ? -3 : 3;
        } else if(monsterLvl <= lvlDistrib[0] + lvlDistrib[1] + lvlDistrib[2] + lvlDistrib[3] + lvlDistrib[4]) {
            // For offsets 4 and 5, rolls 5 to 9 give the positive sign, an even split.
            finalLvl = Random.Range(0,10) >= 5 ? 4 : -4;
        } else if(monsterLvl <= lvlDistrib[0] + lvlDistrib[1] + lvlDistrib[2] + lvlDistrib[3] + lvlDistrib[4] + lvlDistrib[5]) {
            finalLvl = Random.Range(0,10) >= 5 ? 5 : -5;
        }

        // Example: player level 3 and roll 30 land in the ±2 bucket; sign roll 6 gives -2, so the
        // final level is 1. Player level 1 with -3 gives -2, which is raised to 1.
        finalLvl += playerLevel; //У каждого бота идет зависимость от уровня игрока
        if(finalLvl < 1) //Минимальный уровень - 1
            finalLvl = 1;
        return finalLvl;
    }

// x x x
    public void setGameStatus(int status) {
        gameStatus = status;
    }

// x x x
    public int getGameStatus() {
        return gameStatus;
    }

//***************** [ START NEW GAME ] ******************** //
    public void startNewGame() {   
        // Reset before spawning so that generLevelDistrib and spawnEnemy see the opening bot
        // numbers 0, 1, 2 and so on.
        botCount = 0; // Начинам новый счет ботов
        // Computed before enemies spawn because generLevelDistrib offsets from plLevel.
        countedPlayerLevel(); // Подсчет уровня
        // The player is moved to the origin before enemies are placed, because spawnEnemy measures
        // spawn distance from this position.
        plController.playerTransform.position = new Vector3(0, 0, 0); //задаем ему позицию
        //***************** [ ИНИЦИАЛИЗАЦИЯ ПУЛОВ ] ******************** //
            for(int i = 0; i < objPoolEat.Length; i++) //запускаем пул еды
                spawnEat(objPoolEat[i]);

            // botCount rises even when spawnEnemy skips an inactive object.
            for(int i = 0; i < objPoolEnemy.Length; i++) { //запускаем пул врагов
                spawnEnemy(objPoolEnemy[i], 1);
                botCount++;
            }

            // All leftover monster food from the previous round is hidden.
            for(int i = 0; i < objPoolMonsterEat.Length; i++) //обнуляем пул проедаемого монстра
                objPoolMonsterEat[i].SetActive(false);
        //***************************************************************//

        // Создаем нового игрока //
            setPlayerMaxHealth(All_Variables.standartMaxHp + (getPlayerImprove(IMPROVE_HEALTH) * All_Variables.improHealthCoef));
            // Max health is standartMaxHp plus the health improvement times improHealthCoef. Here
            // newHealth equals that max, so the healing early return cannot fire and current
            // health is always set to the new max.
            setPlayerHealth(getPlayerMaxHealth());
            // The player's sprites follow the current improvement and kit levels.
            SkinController.changeSkin(plController.gameObject, getPlayerImprove(IMPROVE_DAMAGE), getPlayerImprove(IMPROVE_HEALTH),
                                      getPlayerImprove(IMPROVE_SPEED), getPlayerKit(IMPROVE_DAMAGE), getPlayerKit(IMPROVE_HEALTH), getPlayerKit(IMPROVE_SPEED)); // ставим другие спрайты //
            plController.oldAngleRoatate = 90; // устанавливаем значение старого поворота в центр
                                                 // (автоматически примет направление как бы смотрит игрок
            // Сброс заряда временной скорости
            plController.objTmpSpeedAvailable.fillAmount = 1; // Сбрасываем заполнение спрайта
            // Together with a fill of 1, this makes the temporary speed boost usable at round
            // start.
            InterfController.btnTempSpeed.interactable = true; // Включаем возможность использовать
        // End Создаем нового игрока //

        //спавним первый квест
        spawnQuestPoint(0);

        //сброс достижений
        PlayerPrefs.DeleteKey("Temp_KillBots");
        // The food and monster counters are cleared along with the kill counter, so progress
        // toward those achievements does not carry into a new round.
        PlayerPrefs.DeleteKey("Temp_EatFoods");
        PlayerPrefs.DeleteKey("Temp_EatMonsters");
        // End сброс достижений //
    }

// ***************** [ SAVE LOAD PLAYER ]********************** //
    public void removePlayerData() {
        // DeleteAll wipes every key, including achievements, the nickname and the sound setting,
        // before the defaults below are written.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("Settings_Sound", 1);
        PlayerPrefs.SetInt("Impro_Damage", 0);
        PlayerPrefs.SetInt("Impro_Health", 0);
        PlayerPrefs.SetInt("Impro_Speed", 0);
        // Each kit starts at level 1, with tier 1 marked bought and tiers 2 and 3 not.
        PlayerPrefs.SetInt("Kit_Damage", 1);
        PlayerPrefs.SetInt("Kit_Body", 1);
        PlayerPrefs.SetInt("Kit_Speed", 1);
        PlayerPrefs.SetInt("Kit_BoughtDamage1", 1);
        PlayerPrefs.SetInt("Kit_BoughtDamage2", 0);
        PlayerPrefs.SetInt("Kit_BoughtDamage3", 0);
        PlayerPrefs.SetInt("Kit_BoughtBody1", 1);
        PlayerPrefs.SetInt("Kit_BoughtBody2", 0);
        PlayerPrefs.SetInt("Kit_BoughtBody3", 0);
        PlayerPrefs.SetInt("Kit_BoughtSpeed1", 1);
        PlayerPrefs.SetInt("Kit_BoughtSpeed2", 0);
        PlayerPrefs.SetInt("Kit_BoughtSpeed3", 0);
        // Experience starts at All_Variables.startValueExp.
        PlayerPrefs.SetInt("Data_Exp", All_Variables.startValueExp);
        // Start checks this flag to decide whether the default save must be written.
        PlayerPrefs.SetInt("FirstStart", 1);
    }

    public void loadPlayerData() {
        plController.pImprDamage = PlayerPrefs.GetInt("Impro_Damage");
        plController.pImprHealth = PlayerPrefs.GetInt("Impro_Health");
        plController.pImprSpeed = PlayerPrefs.GetInt("Impro_Speed");

        plController.pKitDamage = PlayerPrefs.GetInt("Kit_Damage");
        plController.pKitBody = PlayerPrefs.GetInt("Kit_Body");
        plController.pKitSpeed = PlayerPrefs.GetInt("Kit_Speed");

        // Bought flags use keys suffixed 1 to 3 for array indices 0 to 2. Any stored value other
        // than 1 reads as not bought.
        for(int i = 0; i < 3; i++) {
            plController.pBoughtSpeed[i]  = (PlayerPrefs.GetInt("Kit_BoughtSpeed"  + (i+1))==1) ? true : false;
            plController.pBoughtBody[i]   = (PlayerPrefs.GetInt("Kit_BoughtBody"   + (i+1))==1) ? true : false;
            plController.pBoughtDamage[i] = (PlayerPrefs.GetInt("Kit_BoughtDamage" + (i+1))==1) ? true : false;

        }

        plController.pExp = PlayerPrefs.GetInt("Data_Exp");

        // The level is not stored; it is derived from the loaded improvements.
        countedPlayerLevel();
    }

    public void savePlayerData() {
        // Mirrors loadPlayerData. The "Body" kit key is written from the IMPROVE_HEALTH kit.
        PlayerPrefs.SetInt("Impro_Damage", getPlayerImprove(IMPROVE_DAMAGE));
        PlayerPrefs.SetInt("Impro_Health", getPlayerImprove(IMPROVE_HEALTH));
        PlayerPrefs.SetInt("Impro_Speed", getPlayerImprove(IMPROVE_SPEED));

        PlayerPrefs.SetInt("Kit_Damage", getPlayerKit(IMPROVE_DAMAGE));
        PlayerPrefs.SetInt("Kit_Body", getPlayerKit(IMPROVE_HEALTH));
        PlayerPrefs.SetInt("Kit_Speed", getPlayerKit(IMPROVE_SPEED));

        for(int i = 0; i < 3; i++) {
            PlayerPrefs.SetInt("Kit_BoughtDamage" + (i+1), plController.pBoughtDamage[i] ? 1 : 0);
            PlayerPrefs.SetInt("Kit_BoughtBody"   + (i+1), plController.pBoughtBody[i  ] ? 1 : 0);
            PlayerPrefs.SetInt("Kit_BoughtSpeed"  + (i+1), plController.pBoughtSpeed[i ] ? 1 : 0);
        }

        PlayerPrefs.SetInt("Data_Exp", getPlayerExp());
    }

    public void givePlayerAchievement(int achievID, int type) {
        // Only the two achievement types are stored; any other value is ignored.
        if(type != Achievements.ACHIEV_NOT_REVIEW && type != Achievements.ACHIEV_REVIEW)
            return;

        // A stored value above ACHIEV_NOT_REVIEW leaves the record unchanged.
        if(isPlayerHasAchievement(achievID) > Achievements.ACHIEV_NOT_REVIEW)
            return;

        // A stored 0, the PlayerPrefs default, means never granted. Only that first grant adds the
        // achievement to the list and plays the sound; later accepted calls just overwrite the
        // stored type.
        if(isPlayerHasAchievement(achievID) == 0) {
            Achievements.LinkOnObj.addAchievement(achievID);
            SoundManager.LinkOnObj.playQuestCompleted();
        }

        PlayerPrefs.SetInt("Achiev_" + achievID, type); // различные типы достижений
    }

    public int isPlayerHasAchievement(int achievID) {
        // Returns 0 for an achievement that was never granted.
        return PlayerPrefs.GetInt("Achiev_" + achievID); // различные типы достижений
    }

// x x x
    public void updateNickName() {
        // With an empty stored name, the label shows "Player", while the input field receives the
        // stored string as is, empty included.
        if(PlayerPrefs.GetString("Data_Name").Length > 0) 
            txtPlayerNickName.text = PlayerPrefs.GetString("Data_Name");
        else
            txtPlayerNickName.text = "Player";

        txtPlayerNickNameField.text = PlayerPrefs.GetString("Data_Name");
    }

// x x x
    public void updatePlayerSkin() {
        //шкурка игрока на стартовом меню
        SkinController.changeSkin(plController.gameObject, getPlayerImprove(IMPROVE_DAMAGE), getPlayerImprove(IMPROVE_HEALTH),
                                  getPlayerImprove(IMPROVE_SPEED), getPlayerKit(IMPROVE_DAMAGE), getPlayerKit(IMPROVE_HEALTH), getPlayerKit(IMPROVE_SPEED));

        // The menu monster gets the same skin as the in-game player, so both reflect the current
        // improvements and kits.
        SkinController.changeSkin(objMenuMonster, getPlayerImprove(IMPROVE_DAMAGE), getPlayerImprove(IMPROVE_HEALTH),
                                  getPlayerImprove(IMPROVE_SPEED), getPlayerKit(IMPROVE_DAMAGE), getPlayerKit(IMPROVE_HEALTH), getPlayerKit(IMPROVE_SPEED));
    }

// x x x
    public void spawnQuestPoint(int pointID) {
        if(pointID < 0)
            return; //если значение меньше 0 значит ошибка

        //если квест всех перьвый, то спавним зону
        for(int i = 0; i < objPoolQuestPoints.Length; i++)
            objPoolQuestPoints[i].gameObject.SetActive(false); //выключаем все возможные квесты

        // All quest markers are hidden first. pointID 0 starts the chain with three first-point
        // markers at random spots and no arrow.
        if(pointID == 0) {
            plController.questPointID = 0; //это нужно для навигации по стрелочке
            plController.trsQuestArrow.gameObject.SetActive(false); //пока выключим стрелочку

            for(int i = 0; i < 3; i++) {
                objPoolQuestFirstPoint[i].position = new Vector3(Random.Range(-(float)(All_Variables.widthWorldField / 2), (float)(All_Variables.heightWorldField / 2)),
                                                                 Random.Range(-(float)(All_Variables.widthWorldField / 2), (float)(All_Variables.heightWorldField / 2)),
                                                                 0.1f); //спавним куда-то
                objPoolQuestFirstPoint[i].gameObject.SetActive(true); //включаем выбранный
            }
        } else {
            // Any other ID shows the arrow, hides the first-point markers and places only
            // objPoolQuestPoints[pointID - 1]. ID 1 uses index 0, and the ID must not exceed the
            // pool length.
            plController.trsQuestArrow.gameObject.SetActive(true); //включаем стрелочку

            for(int i = 0; i < (objPoolQuestFirstPoint.Length); i++) 
                objPoolQuestFirstPoint[i].gameObject.SetActive(false);

            objPoolQuestPoints[pointID - 1].position = new Vector3(Random.Range(-(float)(All_Variables.widthWorldField / 2), (float)(All_Variables.heightWorldField / 2)),
                                                                   Random.Range(-(float)(All_Variables.widthWorldField / 2), (float)(All_Variables.heightWorldField / 2)),
                                                                   0.1f); //спавним куда-то
            objPoolQuestPoints[pointID - 1].gameObject.SetActive(true); //включаем выбранный
        }
    }
}
