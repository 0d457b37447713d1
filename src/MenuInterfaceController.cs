using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuInterfaceController : MonoBehaviour {
    public GameObject subMenuAgainGame;

    [Space(10)] public Text inptInputName;

    [Space(10)] // Кнопка переключится между звуком и без
    public Sprite sprSoundOn;
    public Sprite sprSoundOff;
    public Image imgSoundSpr; // Обновить спрайт после нажатия

// ******************[ EVENTS MB FUNC ]******************* //
	void Start () {
        updateSoundSprite();
        subMenuAgainGame.SetActive(false);
	}

// ******************[ INTERFACE FUNC ]******************* //
    public void inputSetName() {
        for(int i = 0; i < inptInputName.text.Length; i++) {
            // Очистить всю кировалицу
            if((inptInputName.text[i] >= 'А' && inptInputName.text[i] <= 'Я') ||
               (inptInputName.text[i] >= 'а' && inptInputName.text[i] <= 'я')) {
               GameLogic.LinkOnObj.txtPlayerNickNameField.text = inptInputName.text.Remove(i, 1);
               i--; // следующая буква сдвинулась на место удалённой
            }
        }

        PlayerPrefs.SetString("Data_Name", inptInputName.text); // Записываем имя, отображается с обратной стороны
        GameLogic.LinkOnObj.updateNickName(); // Обновить информацию об имени игрока
    }

// x x x
    public void inputChangeSymbol() {
        if(inptInputName.text.Length > 0) {
            char lastSymbol = inptInputName.text[inptInputName.text.Length - 1];

            // Очистить всю кировалицу
            if((lastSymbol >= 'А' && lastSymbol <= 'Я') ||
               (lastSymbol >= 'а' && lastSymbol <= 'я')) {
               GameLogic.LinkOnObj.txtPlayerNickNameField.text = inptInputName.text.Remove(inptInputName.text.Length - 1, 1);
            }
        }
    }

//***************** [ GAME & MENU ] ******************** //
    public void butAgainGame() {
        subMenuAgainGame.SetActive(true);//включаем вопрос про начало игры
        GameLogic.LinkOnObj.menuMonsterController.objUIMonster.SetActive(false); //выключаем монстра, чтобы вопрос выглядел отчётливо
    }

// x x x
    public void butStartGame() {
        // Включаем интерфейс с самой игрой //
            GameLogic.LinkOnObj.showInterface(GameLogic.INTERFACE_GAME); // Отображение какие интерфейсы отображать 
            GameLogic.LinkOnObj.setGameStatus(GameLogic.INTERFACE_GAME);
        // End Отключаем меню, показываем саму игру //

        GameLogic.LinkOnObj.startNewGame();
    }

// x x x
    public void butBackToMenu() {
        SoundManager.LinkOnObj.playButtonClick();
        
        GameLogic.LinkOnObj.setGameStatus(GameLogic.INTERFACE_MAIN_MENU);
        GameLogic.LinkOnObj.showInterface(GameLogic.INTERFACE_MAIN_MENU);
    }

// x x x
    public void changeSoundSettings() {
        if(PlayerPrefs.GetInt("Settings_Sound") == 1)
            PlayerPrefs.SetInt("Settings_Sound", 0);
        else
            PlayerPrefs.SetInt("Settings_Sound", 1);
        updateSoundSprite();
    }

// x x x
    public void updateSoundSprite() {
        if(PlayerPrefs.GetInt("Settings_Sound") == 1) {
            imgSoundSpr.sprite = sprSoundOn;
            SoundManager.LinkOnObj.onSound();
        }
        else {
            imgSoundSpr.sprite = sprSoundOff;
            SoundManager.LinkOnObj.offSound();
        }
    }

// ******************[ ADS ]******************* //
    public void newAgainGameOk() {
        if(Application.isEditor)
            adsAgainGameShowed();
        else
            AdsManager.Instance.ShowRewardedVideo(adsAgainGameShowed);
    }

// x x x
    public void newAgainGameCancel() {
        GameLogic.LinkOnObj.menuMonsterController.objUIMonster.SetActive(true);
        subMenuAgainGame.SetActive(false);
    }

// x x x
    public void adsAgainGameShowed() {
        // Очистить все, и создать новые данные //
            GameLogic.LinkOnObj.removePlayerData(); // Удалить все данные
            GameLogic.LinkOnObj.loadPlayerData(); // Вернуть по новой данные
        // End Очистить все, и создать новые данные //

        GameLogic.LinkOnObj.shopController.updateInterfaceElement(); // Обновить интерфейс магазина
        newAgainGameCancel();
    }
}
