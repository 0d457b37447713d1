/*
 * The game's scene, built in code as the Unity editor would have saved it: every object and
 * serialized reference that the scripts use. Missing art and sound are blank placeholders (named
 * sprites, clips that only have a length).
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the references to the components built in code so that Program can send events to them and
/// read back what they show. BuildObjects, BuildPlayField, BuildInterface and BuildShop fill the
/// fields in that order.
/// </summary>
public class GameScene {
    /// <summary>
    /// BotCount sizes both the bots array and gameLogic.objPoolEnemy, so bots[i] and
    /// objPoolEnemy[i] are the same robot.
    /// </summary>
    public const int FoodCount = 40, RemainsCount = 5, BotCount = 10;

    public GameLogic gameLogic;
    public PlayerController player;
    public EnemyController[] bots = new EnemyController[BotCount];
    public GameInterfaceController gameInterface;
    public MenuInterfaceController menuInterface;
    public ShopController shop;
    public Achievements achievements;
    public SoundManager sound;
    public SkinController skins;
    public AnimController anim;
    public AdsManager ads;
    public MenuMonsterController menuMonster;
    public ForEditorGetPos editorGetPos;
    public InputField nameField;

    // The scene's behaviours, in the order they were added (which is the order they start in).
    public readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

    // Clears the previous scene, if any, and builds a new one; its Starts run in the first frame.
    public static GameScene Build() {
        EngineHost.Clear();
        GameScene scene = new GameScene();
        scene.BuildObjects();
        return scene;
    }

    /// <summary>
    /// Records only MonoBehaviour components in behaviours, and Program.Invoke searches that list
    /// by type name with FirstOrDefault. So the first component of a type is the one reached: the
    /// ten bots are added as Bot0 to Bot9, so an EnemyController command goes to Bot0.
    /// </summary>
    T Add<T>(GameObject obj) where T : Component, new() {
        T component = obj.AddComponent<T>();
        if(component is MonoBehaviour)
            behaviours.Add(component as MonoBehaviour);
        return component;
    }

    /// <summary>
    /// Every object gets a RectTransform, is parented, tagged and placed at local (x, y, 0). The
    /// active flag is applied last. The defaults are active, Untagged and at the parent's origin.
    /// </summary>
    static GameObject Obj(string name, Transform parent, bool active = true, string tag = "Untagged", float x = 0, float y = 0) {
        GameObject obj = new GameObject(name, typeof(RectTransform));
        obj.tag = tag;
        obj.transform.SetParent(parent);
        obj.transform.localPosition = new Vector3(x, y, 0);
        obj.SetActive(active);
        return obj;
    }

    /// <summary>
    /// Same as Obj with the default tag and position, then Add, so a widget that is a MonoBehaviour
    /// also lands in behaviours.
    /// </summary>
    T Widget<T>(string name, Transform parent, bool active = true) where T : Component, new() {
        return Add<T>(Obj(name, parent, active));
    }

    /// <summary>
    /// Returns three sprites named name + 1..3 + suffix, e.g. Sprites("DamageKit", "Off") gives
    /// DamageKit1Off, DamageKit2Off and DamageKit3Off. SkinController indexes these arrays with kit
    /// - 1, so kits 1 to 3 map to entries 0 to 2.
    /// </summary>
    static Sprite[] Sprites(string name, string suffix = "") {
        return new[] { new Sprite(name + "1" + suffix), new Sprite(name + "2" + suffix), new Sprite(name + "3" + suffix) };
    }

    /// <summary>
    /// Pickups and quest points are built as triggers so that PlayerController.OnTriggerEnter2D
    /// sees them. Robots and borders are built as solid colliders.
    /// </summary>
    static T Collider<T>(GameObject obj, bool isTrigger) where T : Collider2D, new() {
        T collider = obj.AddComponent<T>();
        collider.isTrigger = isTrigger;
        return collider;
    }

    /// <summary>
    /// The components on Logic must exist before BuildPlayField and BuildInterface run, because
    /// those methods write into gameLogic, menuInterface, achievements and skins. Pool and Border
    /// also depend on gameLogic.objGamePlay, which BuildPlayField sets first.
    /// </summary>
    void BuildObjects() {
        GameObject logic = Obj("Logic", null);
        gameLogic = Add<GameLogic>(logic);
        // The same SkinController is reachable both as scene.skins and as
        // gameLogic.SkinController.
        skins = gameLogic.SkinController = Add<SkinController>(logic);
        sound = Add<SoundManager>(logic);
        anim = Add<AnimController>(logic);
        menuInterface = Add<MenuInterfaceController>(logic);
        achievements = Add<Achievements>(logic);
        // AdsManager sits on its own root object, and its three ids are set right after the
        // component is added.
        ads = Add<AdsManager>(Obj("Main Camera", null));
        ads.AdMobBannerIdANDROID = "banner";
        ads.AdMobInterstitialIdANDROID = "interstitial";
        ads.UnityAdsIdANDROID = "unity-ads";

        // Art and sound
        gameLogic.sprEat = Sprites("Food");
        skins.sprKitDamage = Sprites("Damage");
        skins.sprKitBody = Sprites("Body");
        skins.sprKitSpeedTop = Sprites("SpeedTop");
        skins.sprKitSpeedBottom = Sprites("SpeedBottom");
        skins.sprKitTail = Sprites("Tail");
        sound.audioBackGame = new AudioClip("GameMusic", 60);
        sound.audioBackMenu = new AudioClip("MenuMusic", 60);
        sound.audioEat = new AudioClip("Eat", 0.3f);
        sound.audioButtonClick = new AudioClip("Click", 0.2f);
        sound.audioShopBuy = new AudioClip("ShopBuy", 0.5f);
        sound.audioQuestCompleted = new AudioClip("QuestCompleted", 1);
        sound.audioMonsterAttack = new[] { new AudioClip("Attack1", 0.5f), new AudioClip("Attack2", 0.7f) };
        sound.audioRandMonster = new[] { new AudioClip("Bot1", 1), new AudioClip("Bot2", 1.5f) };
        // The two sources are children of Logic: one is for background music and one for short
        // effects.
        sound.sourceBackground = Add<AudioSource>(Obj("MusicSource", logic.transform));
        sound.sourceSound = Add<AudioSource>(Obj("SoundSource", logic.transform));

        // BuildPlayField has to come first, because BuildInterface writes
        // player.objTmpSpeedAvailable and so needs the player.
        BuildPlayField();
        BuildInterface();
    }

    void BuildPlayField() {
        // Describe adds position, heading and quest details only while this root is active in the
        // hierarchy.
        GameObject gamePlay = Obj("GamePlay", null);
        gameLogic.objGamePlay = gamePlay;

        // The player
        GameObject objPlayer = Obj("Player", gamePlay.transform, true, "Player");
        // The player's root object and its Body child are separate. PlayerController moves the
        // root through rBody and turns only bodyTransform. QuestArrow is a sibling of Body, so the
        // arrow does not inherit the body's rotation.
        player = gameLogic.plController = Add<PlayerController>(objPlayer);
        player.rBody = objPlayer.AddComponent<Rigidbody2D>();
        Collider<CircleCollider2D>(objPlayer, false);
        anim.playerAnimator = objPlayer.AddComponent<Animator>();
        player.playerTransform = objPlayer.transform;
        player.bodyTransform = Obj("Body", objPlayer.transform).transform;
        // Parts returns renderers in a fixed order: 0 Damage, 1 Body, 2 LeftSpeedTop, 3
        // LeftSpeedBottom, 4 RightSpeedTop, 5 RightSpeedBottom, 6 Tail. The assignments here rely
        // on that order.
        SpriteRenderer[] parts = Parts(player.bodyTransform);
        player.sprDamage = parts[0]; player.sprBody = parts[1]; player.sprLeftSpeedTop = parts[2]; player.sprLeftSpeedBottom = parts[3];
        player.sprRightSpeedTop = parts[4]; player.sprRightSpeedBottom = parts[5]; player.sprTail = parts[6];
        player.objParticleWater = Obj("Water", objPlayer.transform).AddComponent<ParticleSystem>();
        player.trsQuestArrow = Obj("QuestArrow", objPlayer.transform).transform;

        // The bots
        gameLogic.objPoolEnemy = new GameObject[BotCount];
        // Unlike the player, a bot's bodyTransform is its own transform, so its parts are direct
        // children of the bot object. Its Sleep object starts inactive.
        for(int i = 0; i < BotCount; i++) {
            GameObject objBot = Obj("Bot" + i, gamePlay.transform, true, "Enemy");
            EnemyController bot = bots[i] = Add<EnemyController>(objBot);
            gameLogic.objPoolEnemy[i] = objBot;
            bot.thisController = bot;
            bot.rBody = objBot.AddComponent<Rigidbody2D>();
            Collider<CircleCollider2D>(objBot, false);
            objBot.AddComponent<Animator>();
            bot.audioSound = objBot.AddComponent<AudioSource>();
            bot.bodyTransform = objBot.transform;
            parts = Parts(objBot.transform);
            bot.sprDamage = parts[0]; bot.sprBody = parts[1]; bot.sprLeftSpeedTop = parts[2]; bot.sprLeftSpeedBottom = parts[3];
            bot.sprRightSpeedTop = parts[4]; bot.sprRightSpeedBottom = parts[5]; bot.sprTail = parts[6];
            bot.prtlSleep = Obj("Sleep", objBot.transform, false);
            bot.trsHealthBar = (RectTransform)Obj("HealthBar", objBot.transform).transform;
            bot.txtBarName = Widget<Text>("Name", objBot.transform);
        }
        // Attached to Bot0 after all bots are built, and pointed at Bot0's part transforms, so it
        // comes after every EnemyController in behaviours.
        editorGetPos = Add<ForEditorGetPos>(bots[0].gameObject);
        editorGetPos.Damage = bots[0].sprDamage.transform;
        editorGetPos.leftSpeedTop = bots[0].sprLeftSpeedTop.transform;
        editorGetPos.leftSpeedBottom = bots[0].sprLeftSpeedBottom.transform;
        editorGetPos.rightSpeedTop = bots[0].sprRightSpeedTop.transform;
        editorGetPos.rightSpeedBottom = bots[0].sprRightSpeedBottom.transform;
        editorGetPos.tail = bots[0].sprTail.transform;

        // Food, robots' remains and quest points
        gameLogic.objPoolEat = Pool("Food", "Food", FoodCount, 0.3f);
        // Remains are tagged FoodMonster, which PlayerController handles separately from Food.
        gameLogic.objPoolMonsterEat = Pool("Remains", "FoodMonster", RemainsCount, 0.4f);
        // Quest points are left Untagged so they miss both food branches of OnTriggerEnter2D,
        // which compares trigger.transform against these arrays instead. Touching first point i
        // sets questPointID to i + 1, which then selects objPoolQuestPoints[i]. Both pools hold
        // three, so every first point has a partner.
        gameLogic.objPoolQuestFirstPoint = Array.ConvertAll(Pool("QuestFirstPoint", "Untagged", 3, 0.5f), obj => obj.transform);
        gameLogic.objPoolQuestPoints = Array.ConvertAll(Pool("QuestPoint", "Untagged", 3, 0.5f), obj => obj.transform);

        // The level's border, at the edge of the field
        float half = All_Variables.widthWorldField / 2f + 0.5f, length = All_Variables.widthWorldField + 2;
        Border("BorderLeft", -half, 0, 1, length);
        Border("BorderRight", half, 0, 1, length);
        Border("BorderBottom", 0, -half, length, 1);
        Border("BorderTop", 0, half, length, 1);
    }

    /// <summary>
    /// Each part gets its own child object named after the part, carrying one SpriteRenderer.
    /// </summary>
    static SpriteRenderer[] Parts(Transform body) {
        string[] names = { "Damage", "Body", "LeftSpeedTop", "LeftSpeedBottom", "RightSpeedTop", "RightSpeedBottom", "Tail" };
        return Array.ConvertAll(names, name => Obj(name, body).AddComponent<SpriteRenderer>());
    }

    /// <summary>
    /// Objects are named name + index under GamePlay, and all start active. Each carries a
    /// SpriteRenderer and a trigger circle of the given radius.
    /// </summary>
    GameObject[] Pool(string name, string tag, int count, float radius) {
        GameObject[] pool = new GameObject[count];
        for(int i = 0; i < count; i++) {
            pool[i] = Obj(name + i, gameLogic.objGamePlay.transform, true, tag);
            pool[i].AddComponent<SpriteRenderer>();
            Collider<CircleCollider2D>(pool[i], true).radius = radius;
        }
        return pool;
    }

    /// <summary>
    /// A solid box tagged LevelBorder, placed through Obj's x and y and sized width by height.
    /// </summary>
    void Border(string name, float x, float y, float width, float height) {
        Collider<BoxCollider2D>(Obj(name, gameLogic.objGamePlay.transform, true, "LevelBorder", x, y), false).size = new Vector2(width, height);
    }

    /// <summary>
    /// Each screen is a child of Canvas. Describe names a screen only while its object is active in
    /// the hierarchy.
    /// </summary>
    void BuildInterface() {
        Transform canvas = Obj("Canvas", null).transform;

        // Main menu, with the nickname, the sound button, the reset question and the shop
        GameObject mainMenu = gameLogic.objMainMenu = Obj("MainMenu", canvas);
        gameLogic.txtPlayerNickName = Widget<Text>("NickName", mainMenu.transform);
        // This one InputField is stored in both the scene and gameLogic. Its text component is
        // also menuInterface.inptInputName, and Program's type command appends to its text one
        // character at a time.
        nameField = gameLogic.txtPlayerNickNameField = Widget<InputField>("NameField", mainMenu.transform);
        nameField.textComponent = menuInterface.inptInputName = Widget<Text>("NameText", nameField.transform);
        menuInterface.imgSoundSpr = Widget<Image>("SoundButton", mainMenu.transform);
        menuInterface.sprSoundOn = new Sprite("SoundOn");
        menuInterface.sprSoundOff = new Sprite("SoundOff");
        // Created active under MainMenu, so Describe lists it whenever both it and MainMenu are
        // active.
        menuInterface.subMenuAgainGame = Obj("AgainGameQuestion", mainMenu.transform);
        // The popup starts inactive. Describe reports the name of Content's last child only while
        // the popup shows and Content has children.
        achievements.objAchievMenuSubMenu = Obj("AchievMenuPopup", mainMenu.transform, false);
        achievements.trsMainMenuContent = Obj("Content", achievements.objAchievMenuSubMenu.transform).transform;
        BuildShop(mainMenu.transform);

        GameObject objMonster = gameLogic.objMenuMonster = Obj("MenuMonster", canvas);
        menuMonster = gameLogic.menuMonsterController = Add<MenuMonsterController>(objMonster);
        menuMonster.objUIMonster = objMonster;
        SpriteRenderer[] parts = Parts(objMonster.transform);
        menuMonster.sprDamage = parts[0]; menuMonster.sprBody = parts[1]; menuMonster.sprLeftSpeedTop = parts[2]; menuMonster.sprLeftSpeedBottom = parts[3];
        menuMonster.sprRightSpeedTop = parts[4]; menuMonster.sprRightSpeedBottom = parts[5]; menuMonster.sprTail = parts[6];

        // The round's interface
        GameObject gameUI = gameLogic.objGameInterface = Obj("GameInterface", canvas);
        gameInterface = gameLogic.InterfController = Add<GameInterfaceController>(gameUI);
        gameInterface.objTextGameEnd = Obj("TextGameEnd", gameUI.transform);
        gameInterface.trsHPBarUnderPlayer = (RectTransform)Obj("HealthBar", gameUI.transform).transform;
        gameInterface.btnTempSpeed = Widget<Button>("TempSpeedButton", gameUI.transform);
        // The charge image is a child of the speed button. PlayerController refills its
        // fillAmount, and Describe prints it.
        player.objTmpSpeedAvailable = Widget<Image>("TempSpeedCharge", gameInterface.btnTempSpeed.transform);
        // Depends on BuildShop having run above, because shop is assigned there.
        shop.txtGameExp = Widget<Text>("Points", gameUI.transform);

        // End of the round, with its achievement popup
        gameLogic.objEndGameMenu = Obj("EndGameMenu", canvas);
        achievements.objAchievGameSubMenu = Obj("AchievGamePopup", gameLogic.objEndGameMenu.transform);
        achievements.trsEndRoundContent = Obj("Content", achievements.objAchievGameSubMenu.transform).transform;

        // The achievements' list
        gameLogic.objAchievementInterface = Obj("AchievementInterface", canvas);
        achievements.trsMenuContent = Obj("List", gameLogic.objAchievementInterface.transform).transform;
        // Each of the four names becomes a parentless object at the same index in listAchiev.
        achievements.listAchiev = new GameObject[Achievements.achievementCount];
        string[] names = { "Robocrusher", "Collector", "Trendy Robot", "Robot Eater" };
        for(int i = 0; i < names.Length; i++)
            achievements.listAchiev[i] = new GameObject(names[i]);
    }

    void BuildShop(Transform mainMenu) {
        // The shop panel starts inactive under the main menu. Its ConfirmDialog is created active,
        // so Describe prints the dialog only while the panel is shown. Kit views come as an active
        // set and an Off set of three, and imgKitView is ordered damage, body, speed.
        GameObject panel = Obj("Shop", mainMenu, false);
        shop = gameLogic.shopController = Add<ShopController>(panel);
        shop.subConfirmMenuBuy = Obj("ConfirmDialog", panel.transform);
        shop.subConfirmHeader = Widget<Text>("Header", shop.subConfirmMenuBuy.transform);
        shop.subConfirmText = Widget<Text>("Text", shop.subConfirmMenuBuy.transform);
        shop.subConfirmCost = Widget<Text>("Cost", shop.subConfirmMenuBuy.transform);
        shop.subConfirmImage = Widget<Image>("Image", shop.subConfirmMenuBuy.transform);
        shop.txtPlayerLevel = Widget<Text>("Level", panel.transform);
        shop.txtPlayerExp = Widget<Text>("Points", panel.transform);
        shop.txtImproDamage = Widget<Text>("ImproDamage", panel.transform);
        shop.txtImproHealth = Widget<Text>("ImproHealth", panel.transform);
        shop.txtImproSpeed = Widget<Text>("ImproSpeed", panel.transform);
        shop.imgButDamage = Widget<Image>("ButDamage", panel.transform);
        shop.imgButHealth = Widget<Image>("ButHealth", panel.transform);
        shop.imgButSpeed = Widget<Image>("ButSpeed", panel.transform);
        shop.sprButActivePlus = new Sprite("PlusActive");
        shop.sprButInActivePlus = new Sprite("PlusInactive");
        shop.sprKitDamageView = Sprites("DamageKit");
        shop.sprKitDamageViewInActive = Sprites("DamageKit", "Off");
        shop.sprKitBodyView = Sprites("BodyKit");
        shop.sprKitBodyViewInActive = Sprites("BodyKit", "Off");
        shop.sprKitSpeedView = Sprites("SpeedKit");
        shop.sprKitSpeedViewInActive = Sprites("SpeedKit", "Off");
        shop.imgKitView = new[] { Widget<Image>("KitDamage", panel.transform), Widget<Image>("KitBody", panel.transform), Widget<Image>("KitSpeed", panel.transform) };
    }
}
