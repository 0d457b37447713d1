/*
 * Builds the achievements list at startup and shows newly earned achievements one at a time in a
 * popup. Start adds a prefab for every achievement whose GameLogic status is above zero.
 * showAchievementPreview fills either the main-menu or end-round popup, plays a sound and saves
 * the achievement as reviewed. Closing the popup shows the next achievement still reported as not
 * reviewed, so several new ones appear in sequence.
 */
using UnityEngine;

public class Achievements : MonoBehaviour {

    /// <summary>
    /// Indexed by achievement ID minus one, so element 0 is ID 1; it needs at least
    /// achievementCount entries.
    /// </summary>
    public GameObject[] listAchiev;
    public static Achievements LinkOnObj { get; private set; }
    public static int ACHIEV_ROBOCRUSHER = 1;               // Robocrusher (Break x robots)
    public static int ACHIEV_COLLECTOR = 2;                 // Collector (only x quest tripple)
    public static int ACHIEV_TRENDYROBOT = 3;               // Trendy Robot (Make move 1 color in game 10 000)
    public static int ACHIEV_ROBOEATER = 4;                 // Robot Eater (Eat all robot on left lane 9 times)

    /// <summary>
    /// Status 1 means earned but not yet shown and 2 means shown; Start treats 0 as not earned.
    /// </summary>
    public static int ACHIEV_NOT_REVIEW = 1;
    public static int ACHIEV_REVIEW = 2;

    public static int achievementCount = 4;
    public Transform trsMenuContent;

    [Header("Achiev end round menu")]
    public GameObject objAchievGameSubMenu;
    public GameObject objAchievMenuSubMenu;
    public Transform trsEndRoundContent;
    public Transform trsMainMenuContent;  


    void Awake()
    {
        LinkOnObj = this;
    }

	void Start () {
        for (int x = 1; x <= achievementCount; x++)
        {
            if (GameLogic.LinkOnObj.isPlayerHasAchievement(x) > 0) 
                addAchievement(x);
        }

        objAchievGameSubMenu.SetActive(false);
   	}

    /// <summary>
    /// Adding default achiev in page Achievments (local menu game)
    /// </summary>
    public void addAchievement(int achievID)
    {
        // Guards the listAchiev index below; with a count of 4, ID 5 returns here.
        if (achievID < 1 || achievID > achievementCount)
            return;

        GameObject objAchievPrefab = Instantiate(listAchiev[achievID - 1]);
        objAchievPrefab.transform.SetParent(trsMenuContent);
        objAchievPrefab.transform.localScale = new Vector3(1f, 1f, 1f);

    }

    /// <summary>
    /// View achiev in end round game
    /// </summary>
    public void showAchievementPreview(int achievID)
    {
        if (achievID < 1 || achievID > achievementCount)
            return;

        // Only a status above ACHIEV_NOT_REVIEW stops here, so statuses 0 and 1 both continue.
        if (GameLogic.LinkOnObj.isPlayerHasAchievement(achievID) > ACHIEV_NOT_REVIEW)
            return;

        Transform trsContent;
        if (GameLogic.LinkOnObj.getGameStatus() == GameLogic.INTERFACE_MAIN_MENU)
            trsContent = trsMainMenuContent;
        else
            trsContent = trsEndRoundContent;

        // Clears any earlier preview so the popup holds exactly one achievement.
        foreach (Transform trsNewAchiev in trsContent.transform)
        {
            Destroy(trsNewAchiev.gameObject);
        }

        GameObject objAchievPrefab = Instantiate(listAchiev[achievID - 1]);
        objAchievPrefab.transform.SetParent(trsContent);
        objAchievPrefab.transform.localScale = new Vector3(1f, 1f, 1f);

        if (GameLogic.LinkOnObj.getGameStatus() == GameLogic.INTERFACE_MAIN_MENU)
            objAchievMenuSubMenu.SetActive(true);
        else
            objAchievGameSubMenu.SetActive(true);

        // Sound
        SoundManager.LinkOnObj.playQuestCompleted();

        // Saves the reviewed status under a key such as Achiev_3.
        PlayerPrefs.SetInt("Achiev_" + achievID, Achievements.ACHIEV_REVIEW);
    }

    public void closeAchievementGameSubMenu()
    {
        objAchievGameSubMenu.SetActive(false);
        objAchievMenuSubMenu.SetActive(false);

        // The click sound plays only when no unreviewed achievement remains.
        int achievID = findNotViewAchievement();
        if (achievID != -1)
            showAchievementPreview(achievID);
        else
            SoundManager.LinkOnObj.playButtonClick();
    }

    public int findNotViewAchievement()
    {
        // Scans IDs in ascending order, so the lowest unreviewed ID comes first; -1 means none.
        for (int x = 1; x <= achievementCount; x++)
            if (GameLogic.LinkOnObj.isPlayerHasAchievement(x) == ACHIEV_NOT_REVIEW)
                return x;

        return -1;
    }
}
