/*
 * Drives the shop screen: it shows points and upgrade levels, lets the player browse three kit
 * slots of three variants each, and runs one shared confirm dialog for upgrades, kits, or a
 * rewarded ad when points are short. A purchase happens in two steps. buyImpro or buyKit opens the
 * dialog and records the pending choice in the PlayerPrefs keys Shop_BuyId and Shop_BuyType, and
 * confirmMenuAccept later reads them back to apply it. Player data and kit ownership live in
 * GameLogic.LinkOnObj.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ShopController : MonoBehaviour {
	
	public GameObject subConfirmMenuBuy;
	public Text subConfirmHeader;
	public Text subConfirmText;
	public Text subConfirmCost;
	public Image subConfirmImage;
	
	[Space(10)]
	public Text txtPlayerLevel;
	public Text txtPlayerExp;
	
	[Space(10)]
	public Text txtImproDamage;
	public Text txtImproHealth;
	public Text txtImproSpeed;
	
	[Space(5)]
	public Text txtGameExp;

	[Space(10)]
	public Image imgButDamage;
	public Image imgButHealth;
	public Image imgButSpeed;
	
	[Space(5)]
	public Sprite sprButActivePlus;
	public Sprite sprButInActivePlus;
	
	[Header("Kit component")]
	public Sprite[] sprKitDamageView;
	public Sprite[] sprKitDamageViewInActive;
	
	public Sprite[] sprKitBodyView;
	public Sprite[] sprKitBodyViewInActive;
	
	public Sprite[] sprKitSpeedView;
	public Sprite[] sprKitSpeedViewInActive;
	
	public Image[] imgKitView;
	
    /// <summary>
    /// Points the next rewarded ad grants. It is computed in showNoMoneyMenu and read later by
    /// adsRewardExp, so the grant matches the number the dialog showed.
    /// </summary>
    private int rewardForAds;
	
	/// <summary>
	/// Previewed variant index (0 to 2) for each kit slot; slot kitID is stored at kitID-1. It is
	/// seeded from the equipped kits in OnShopMenuShow.
	/// </summary>
	private int[] statusMenuKit = new int[3];	
    private void Start() {
        // Clears a pending purchase left from an earlier session, so an accept cannot apply a
        // stale choice.
        PlayerPrefs.DeleteKey("Shop_BuyId");
        PlayerPrefs.DeleteKey("Shop_BuyType");
        subConfirmMenuBuy.SetActive(false);
		
		OnShopMenuShow();
    }
	
	/// <summary>
	/// Refreshes all shop text and plus-button sprites from GameLogic; it runs when the shop is
	/// shown and after every dialog closes.
	/// </summary>
	public void updateInterfaceElement(){
		txtPlayerLevel.text = "Level: "+GameLogic.LinkOnObj.getPlayerLevel();
		txtPlayerExp.text = ""+GameLogic.LinkOnObj.getPlayerExp();
		
		txtGameExp.text = ""+GameLogic.LinkOnObj.getPlayerExp();
		
		// Stored levels start at 0 and are shown one higher, so level 0 displays as 1.
		txtImproDamage.text = ""+(GameLogic.LinkOnObj.getPlayerImprove(GameLogic.IMPROVE_DAMAGE)+1);
		txtImproHealth.text = ""+(GameLogic.LinkOnObj.getPlayerImprove(GameLogic.IMPROVE_HEALTH)+1);
		txtImproSpeed.text = ""+(GameLogic.LinkOnObj.getPlayerImprove(GameLogic.IMPROVE_SPEED)+1);
		
		imgButDamage.gameObject.SetActive(true);
		imgButHealth.gameObject.SetActive(true);
		imgButSpeed.gameObject.SetActive(true);
		
		// Only the sprite reflects affordability; the buttons stay active, and buyImpro decides
		// what happens when points are short.
		if(GameLogic.LinkOnObj.getPlayerExp() < getCostImpro(GameLogic.IMPROVE_DAMAGE)){
			imgButDamage.sprite = sprButInActivePlus;
		}else{
			imgButDamage.sprite = sprButActivePlus;
		}
		if(GameLogic.LinkOnObj.getPlayerExp() < getCostImpro(GameLogic.IMPROVE_HEALTH)){
			imgButHealth.sprite = sprButInActivePlus;
		}else{
			imgButHealth.sprite = sprButActivePlus;
		}
		if(GameLogic.LinkOnObj.getPlayerExp() < getCostImpro(GameLogic.IMPROVE_SPEED)){
			imgButSpeed.sprite = sprButInActivePlus;
		}else{
			imgButSpeed.sprite = sprButActivePlus;
		}
		if(GameLogic.LinkOnObj.getGameStatus() != GameLogic.INTERFACE_GAME){
			GameLogic.LinkOnObj.updatePlayerSkin();
		}
		
		GameLogic.LinkOnObj.updateNickName();
	}
	
	/// <summary>
	/// When the upgrade is affordable, showConfirmMenu opens the dialog and type 1 is recorded with
	/// the id. Otherwise type 3 is recorded and the ad offer shows the full cost.
	/// </summary>
	public void buyImpro(int improID){
        if (showConfirmMenu(improID)) {
            PlayerPrefs.SetInt("Shop_BuyId", improID);
            PlayerPrefs.SetInt("Shop_BuyType", 1);	
        } else {
            PlayerPrefs.SetInt("Shop_BuyType", 3);
            showNoMoneyMenu(getCostImpro(improID));
        }
	}
	/// <summary>
	/// Same split as buyImpro, priced by the variant the slot is currently previewing; type 2 marks
	/// a kit purchase.
	/// </summary>
	public void buyKit(int kitID){
        if (showConfirmWeaponMenu(kitID)) {
            PlayerPrefs.SetInt("Shop_BuyId", kitID);
            PlayerPrefs.SetInt("Shop_BuyType", 2);	
        } else {
            PlayerPrefs.SetInt("Shop_BuyType", 3);
            showNoMoneyMenu(getCostKit(kitID, statusMenuKit[kitID - 1]));
        }
	}
    /// <summary>
    /// Opens the dialog as an ad offer. The reward is round((10 + (elapsed*0.052)^2) * 0.1) * 10,
    /// where elapsed is the seconds since Ads_LimitUnixTime. At 0 s that gives 10; at 100 s it is
    /// 3.704, rounded to 4, giving 40. Once adsRewardLimitTime minutes have passed, or the formula
    /// goes higher, maxRewardForAds is used.
    /// </summary>
    private void showNoMoneyMenu(int needMoney){
        subConfirmMenuBuy.SetActive(true);
        GameLogic.LinkOnObj.menuMonsterController.objUIMonster.SetActive(false);
        int currentTime = (int)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalSeconds;
        if(PlayerPrefs.GetInt("Ads_LimitUnixTime") + All_Variables.adsRewardLimitTime*60 <= currentTime){
            rewardForAds = All_Variables.maxRewardForAds;
        }else{
            rewardForAds = Mathf.RoundToInt((10+Mathf.Pow((currentTime-PlayerPrefs.GetInt("Ads_LimitUnixTime")) * 0.052f, 2 ))*0.1f)*10;
        }
        if(rewardForAds > All_Variables.maxRewardForAds){
            rewardForAds = All_Variables.maxRewardForAds;
        }

        subConfirmHeader.text = "Not enough. You need:";
        subConfirmText.text = "Do you want view ads and get <color=green>"+rewardForAds+" points</color>?";
		subConfirmCost.text = ""+needMoney;

        subConfirmImage.gameObject.SetActive(true);
    }
    /// <summary>
    /// Returns false without touching the UI when points are short, so the caller can switch to the
    /// ad offer.
    /// </summary>
    public bool showConfirmMenu(int improID){
		if(GameLogic.LinkOnObj.getPlayerExp() < getCostImpro(improID)){
			return false;
		}
		subConfirmMenuBuy.SetActive(true);
        GameLogic.LinkOnObj.menuMonsterController.objUIMonster.SetActive(false);

        subConfirmHeader.text = "Cost of improvement:";
		if(improID == GameLogic.IMPROVE_DAMAGE){
            subConfirmText.text = "Do you really want to improve your <color=green>damage</color>?";
		}else if(improID == GameLogic.IMPROVE_SPEED){
            subConfirmText.text = "Do you really want to improve your <color=green>speed</color>?";
		}else if(improID == GameLogic.IMPROVE_HEALTH){
            subConfirmText.text = "Do you really want to improve your max <color=green>health</color>?";
		}
		subConfirmCost.text = ""+getCostImpro(improID);

        subConfirmImage.gameObject.SetActive(true);

        return true;
    }
	/// <summary>
	/// Cost grows linearly with levels already bought. For example, a base of 100 and growth of 50
	/// at level 2 gives 200.
	/// </summary>
	private int getCostImpro(int improID){
		return All_Variables.shopImproCost+(All_Variables.shopImproCostGrowth*GameLogic.LinkOnObj.getPlayerImprove(improID));
	}
	/// <summary>
	/// Price is shopKitCost times the variant index, so variant 0 is free and variant 2 costs twice
	/// shopKitCost; kitID does not change it.
	/// </summary>
	private int getCostKit(int kitID, int kitType){
		return All_Variables.shopKitCost*kitType;
	}
    /// <summary>
    /// Applies what buyImpro or buyKit recorded. Types 1 and 2 deduct points, save, close the
    /// dialog and count toward an interstitial. Type 3 starts the rewarded ad and returns before
    /// that count.
    /// </summary>
    public void confirmMenuAccept() {
        if (PlayerPrefs.GetInt("Shop_BuyType") == 1) {
            int improID = PlayerPrefs.GetInt("Shop_BuyId");

            // A deleted Shop_BuyId reads as 0, so once confirmMenuCancel removes it, a repeated
            // accept applies nothing.
            if (improID <= 0){ return; }

            GameLogic.LinkOnObj.setPlayerExp(GameLogic.LinkOnObj.getPlayerExp() - getCostImpro(improID));
            GameLogic.LinkOnObj.setPlayerImprove(improID, GameLogic.LinkOnObj.getPlayerImprove(improID) + 1);

            GameLogic.LinkOnObj.savePlayerData();
        } else if (PlayerPrefs.GetInt("Shop_BuyType") == 2) {
            int kitID = PlayerPrefs.GetInt("Shop_BuyId");
			
			if(kitID <= 0){ return; }
			
			// The bought flag must be set before changeKit, which equips owned variants but
			// otherwise opens the buy flow again.
			if (kitID == GameLogic.IMPROVE_DAMAGE) {
				GameLogic.LinkOnObj.plController.pBoughtDamage[statusMenuKit[kitID-1]] = true;
			} else if (kitID == GameLogic.IMPROVE_HEALTH) {
				GameLogic.LinkOnObj.plController.pBoughtBody[statusMenuKit[kitID-1]] = true;
			} else if (kitID == GameLogic.IMPROVE_SPEED) {
				GameLogic.LinkOnObj.plController.pBoughtSpeed[statusMenuKit[kitID-1]] = true;
			}

			GameLogic.LinkOnObj.setPlayerExp(GameLogic.LinkOnObj.getPlayerExp() - getCostKit(kitID, statusMenuKit[kitID-1]));
			
			changeKit(kitID);
			
            GameLogic.LinkOnObj.savePlayerData();
			
			updateKitPreview(kitID);

            // The achievement needs all three variants of every kit bought.
            if (GameLogic.LinkOnObj.plController.pBoughtDamage[0] &&
                    GameLogic.LinkOnObj.plController.pBoughtDamage[1] &&
                    GameLogic.LinkOnObj.plController.pBoughtDamage[2] &&
                    GameLogic.LinkOnObj.plController.pBoughtBody[0] &&
                    GameLogic.LinkOnObj.plController.pBoughtBody[1] &&
                    GameLogic.LinkOnObj.plController.pBoughtBody[2] &&
                    GameLogic.LinkOnObj.plController.pBoughtSpeed[0] &&
                    GameLogic.LinkOnObj.plController.pBoughtSpeed[1] &&
                    GameLogic.LinkOnObj.plController.pBoughtSpeed[2]
            ) {
				GameLogic.LinkOnObj.givePlayerAchievement(Achievements.ACHIEV_TRENDYROBOT, Achievements.ACHIEV_NOT_REVIEW);
			}
        } else if (PlayerPrefs.GetInt("Shop_BuyType") == 3) {
            int currentTime = (int)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalSeconds;
            if(PlayerPrefs.GetInt("Ads_LimitUnixTime") <= currentTime){
                // In the editor the reward is granted at once. On devices, adsRewardExp is handed
                // to AdsManager as the rewarded-video callback.
                if (Application.isEditor) {
                    adsRewardExp();
                } else {
                    AdsManager.Instance.ShowRewardedVideo(adsRewardExp);
                }
            }
            SoundManager.LinkOnObj.playButtonClick();
            confirmMenuCancel();
            return;
        }

        // Adverstisment

        confirmMenuCancel();
        SoundManager.LinkOnObj.playShopBuy();
        // On the third counted purchase the interstitial shows and the key is deleted, so the
        // count restarts from 0 and every third purchase shows one.
        PlayerPrefs.SetInt("Data_AdsBuyShowCount", PlayerPrefs.GetInt("Data_AdsBuyShowCount")+1);
        if (PlayerPrefs.GetInt("Data_AdsBuyShowCount") >= 3) {
            AdsManager.Instance.ShowInterstitial();
            PlayerPrefs.DeleteKey("Data_AdsBuyShowCount");
        }
    }
    /// <summary>
    /// Grants at least 10 points and stamps Ads_LimitUnixTime with the current time, which restarts
    /// the time-scaled reward at its minimum.
    /// </summary>
    private void adsRewardExp(){
        if (rewardForAds < 10) {
            rewardForAds = 10;
        }
        GameLogic.LinkOnObj.addPlayerExp(rewardForAds);
        int currentTime = (int)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalSeconds;
        PlayerPrefs.SetInt("Ads_LimitUnixTime", currentTime);
    }
    /// <summary>
    /// Restores the monster UI that the dialog hid. Only Shop_BuyId is deleted; Shop_BuyType stays,
    /// and the id checks in confirmMenuAccept handle the missing id.
    /// </summary>
    public void confirmMenuCancel() {
        PlayerPrefs.DeleteKey("Shop_BuyId");

        GameLogic.LinkOnObj.countedPlayerLevel();
        GameLogic.LinkOnObj.menuMonsterController.objUIMonster.SetActive(true);
        subConfirmMenuBuy.SetActive(false);
        updateInterfaceElement();
    }
	
	/// <summary>
	/// Cycles the preview 0, 1, 2, 0 and equips the variant only if it is owned, so browsing
	/// unbought variants just shows their inactive sprite.
	/// </summary>
	public void switchKitUp(int kitID){
		if(kitID < 1 || kitID > 3){
			return;
		}
		if(statusMenuKit[kitID-1] < 2){
			statusMenuKit[kitID-1]++;
		}else{
			statusMenuKit[kitID-1] = 0;
		}
		
		if(kitID == GameLogic.IMPROVE_DAMAGE){
			if(GameLogic.LinkOnObj.plController.pBoughtDamage[statusMenuKit[kitID-1]]){
				changeKit(kitID);
			}
		}else if(kitID == GameLogic.IMPROVE_HEALTH){
			if(GameLogic.LinkOnObj.plController.pBoughtBody[statusMenuKit[kitID-1]]){
				changeKit(kitID);
			}
		}else if(kitID == GameLogic.IMPROVE_SPEED){
			if(GameLogic.LinkOnObj.plController.pBoughtSpeed[statusMenuKit[kitID-1]]){
				changeKit(kitID);
			}
		}
		
		updateKitPreview(kitID);
	}
	
	public void switchKitDown(int kitID){	
		if(kitID < 1 || kitID > 3){
			return;
		}
		if(statusMenuKit[kitID-1] > 0){
			statusMenuKit[kitID-1]--;
		}else{
			statusMenuKit[kitID-1] = 2;
		}
		
		if(kitID == GameLogic.IMPROVE_DAMAGE){
			if(GameLogic.LinkOnObj.plController.pBoughtDamage[statusMenuKit[kitID-1]]){
				changeKit(kitID);
			}
		}else if(kitID == GameLogic.IMPROVE_HEALTH){
			if(GameLogic.LinkOnObj.plController.pBoughtBody[statusMenuKit[kitID-1]]){
				changeKit(kitID);
			}
		}else if(kitID == GameLogic.IMPROVE_SPEED){
			if(GameLogic.LinkOnObj.plController.pBoughtSpeed[statusMenuKit[kitID-1]]){
				changeKit(kitID);
			}
		}
		
		updateKitPreview(kitID);
	}
	
	/// <summary>
	/// Equips an owned variant, stored 1-based so index 0 becomes kit 1. An unowned variant starts
	/// the purchase flow instead. The skin update and save run either way.
	/// </summary>
	public void changeKit(int kitID){
		if(kitID < 1 || kitID > 3){
			return;
		}
		int type = statusMenuKit[kitID-1];
		
		if(kitID == GameLogic.IMPROVE_DAMAGE){
			if(GameLogic.LinkOnObj.plController.pBoughtDamage[type]){
				GameLogic.LinkOnObj.plController.pKitDamage = type+1;
			}else{
				buyKit(kitID);
			}
		}else if(kitID == GameLogic.IMPROVE_HEALTH){
			if(GameLogic.LinkOnObj.plController.pBoughtBody[type]){
				GameLogic.LinkOnObj.plController.pKitBody = type+1;
			}else{
				buyKit(kitID);
			}
		}else if(kitID == GameLogic.IMPROVE_SPEED){
			if(GameLogic.LinkOnObj.plController.pBoughtSpeed[type]){
				GameLogic.LinkOnObj.plController.pKitSpeed = type+1;
			}else{
				buyKit(kitID);
			}
		}
		
		GameLogic.LinkOnObj.updatePlayerSkin();
		
		GameLogic.LinkOnObj.savePlayerData();
	}
	
	/// <summary>
	/// Kit counterpart of showConfirmMenu; all three slots use the same text.
	/// </summary>
	private bool showConfirmWeaponMenu(int kitID){
		if(GameLogic.LinkOnObj.getPlayerExp() < getCostKit(kitID, statusMenuKit[kitID-1])){
			return false;
		}
		subConfirmMenuBuy.SetActive(true);
        GameLogic.LinkOnObj.menuMonsterController.objUIMonster.SetActive(false);

        subConfirmHeader.text = "Cost of a new weapon:";
		if(kitID == GameLogic.IMPROVE_DAMAGE){
            subConfirmText.text = "Do you really want to buy a <color=green>new weapon</color>?";
		}else if(kitID == GameLogic.IMPROVE_HEALTH){
            subConfirmText.text = "Do you really want to buy a <color=green>new weapon</color>?";
		}else if(kitID == GameLogic.IMPROVE_SPEED){
            subConfirmText.text = "Do you really want to buy a <color=green>new weapon</color>?";
		}
		subConfirmCost.text = ""+getCostKit(kitID, statusMenuKit[kitID-1]);

        subConfirmImage.gameObject.SetActive(true);
		
		return true;
    }
	
	/// <summary>
	/// Any id other than the damage or health constant falls through to the speed arrays.
	/// </summary>
	private void updateKitPreview(int kitID){
		int type = statusMenuKit[kitID-1];
		if(kitID == GameLogic.IMPROVE_DAMAGE){
			if(GameLogic.LinkOnObj.plController.pBoughtDamage[type]){
				imgKitView[kitID-1].sprite = sprKitDamageView[type];
			}else{
				imgKitView[kitID-1].sprite = sprKitDamageViewInActive[type];
			}
		}else if(kitID == GameLogic.IMPROVE_HEALTH){
			if(GameLogic.LinkOnObj.plController.pBoughtBody[type]){
				imgKitView[kitID-1].sprite = sprKitBodyView[type];
			}else{
				imgKitView[kitID-1].sprite = sprKitBodyViewInActive[type];
			}
		}else{
			if(GameLogic.LinkOnObj.plController.pBoughtSpeed[type]){
				imgKitView[kitID-1].sprite = sprKitSpeedView[type];
			}else{
				imgKitView[kitID-1].sprite = sprKitSpeedViewInActive[type];
			}
		}
	}
	
	public void OnShopMenuShow(){
		statusMenuKit[0] = GameLogic.LinkOnObj.plController.pKitDamage-1;
		statusMenuKit[1] = GameLogic.LinkOnObj.plController.pKitBody-1;
		statusMenuKit[2] = GameLogic.LinkOnObj.plController.pKitSpeed-1;
		updateKitPreview(1);
		updateKitPreview(2);
		updateKitPreview(3);
		
		updateInterfaceElement();
	}
	
	/// <summary>
	/// Whole minutes and the leftover seconds, each padded to two digits. So 125 gives 02:05, and
	/// 6000 or more gives three digits before the colon.
	/// </summary>
	string convertSecondToTime(int seconds){
		int second = 0, minute = 0;

		if (seconds >= 60) {
			minute = seconds / 60;
			second = seconds - (minute * 60);
		} else {
			second = seconds;
			minute = 0;
		}

		string tempSecond;
		if (second < 10) {
			tempSecond = "0"+second;
		} else {
			tempSecond = ""+second;
		}
		
		string tempMinute;
		if (minute < 10) {
			tempMinute = "0"+minute;
		} else {
			tempMinute = ""+minute;
		}

		return tempMinute+":"+tempSecond;
	}
}
