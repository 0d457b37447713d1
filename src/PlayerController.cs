/*
 * The player's robot: it steers toward the held pointer and always moves along its heading, eats
 * food and robots' remains, takes the temporary speed boost, and runs the quest (three first
 * points, then one quest point that the arrow shows). Its numbers live here and GameLogic reads
 * and writes them; OnPlayerDeath ends the round.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour {
	public float rotationSpeed = 3; // скорость вращения

	[Header("Skin")]
	public SpriteRenderer sprDamage;
	public SpriteRenderer sprBody;
	public SpriteRenderer sprLeftSpeedTop;
	public SpriteRenderer sprLeftSpeedBottom;
	public SpriteRenderer sprRightSpeedTop;
	public SpriteRenderer sprRightSpeedBottom;
	public SpriteRenderer sprTail;

	// physics variable
	[Header("Physics variable")]
	public Rigidbody2D rBody;
	public Transform playerTransform;
	public Transform bodyTransform;
	public float multiply = 0.01f;
	public float oldAngleRoatate; // направление движения в градусах (90 - вверх)

	// other
	[Header("Other")]
	public ParticleSystem objParticleWater;
	public Image objTmpSpeedAvailable; // заряд временной скорости
	public Transform trsQuestArrow;
	public int questPointID; // 0 - первые точки квеста, иначе номер точки квеста
	public EnemyController botThatPursuit; // бот, который преследует игрока

	private float tempSpeedTimer = 0; // сколько ещё длится временная скорость
	private float questDelayTimer = 0; // задержка до новых первых точек квеста

	// <ParamsPlayer>
	public float pHealth;
	public float pMaxHealth;
	public int plLevel;
	public int pExp;
	public int pImprDamage;
	public int pImprHealth;
	public int pImprSpeed;
	public int pKitDamage = 1;
	public int pKitBody = 1;
	public int pKitSpeed = 1;
	public bool[] pBoughtDamage = new bool[3];
	public bool[] pBoughtBody = new bool[3];
	public bool[] pBoughtSpeed = new bool[3];
	// </ParamsPlayer>

	void Update () {
		if(GameLogic.LinkOnObj.getGameStatus() != GameLogic.INTERFACE_GAME) return;

		// direction
		if(Input.GetMouseButton(0)){
			oldAngleRoatate = Mathf.Atan2(Input.mousePosition.y - Screen.height / 2f, Input.mousePosition.x - Screen.width / 2f) * Mathf.Rad2Deg;
		}
		Vector2 direction = new Vector2(Mathf.Cos(oldAngleRoatate * Mathf.Deg2Rad), Mathf.Sin(oldAngleRoatate * Mathf.Deg2Rad));

		// temporal speed
		float tempSpeed = 1;
		if(tempSpeedTimer > 0){
			tempSpeedTimer -= Time.deltaTime;
			tempSpeed = 2;
		} else if(objTmpSpeedAvailable.fillAmount < 1){
			objTmpSpeedAvailable.fillAmount += Time.deltaTime / All_Variables.temporalSpeedCoolDown;
			if(objTmpSpeedAvailable.fillAmount >= 1)
				GameLogic.LinkOnObj.InterfController.btnTempSpeed.interactable = true;
		}

		// move
		Vector2 pos = playerTransform.position;
		rBody.MovePosition(pos + direction * (All_Variables.standartSpeed + pImprSpeed * All_Variables.improSpeedCoef) * multiply * tempSpeed);
		bodyTransform.rotation = Quaternion.Lerp(bodyTransform.rotation, Quaternion.Euler(0, 0, oldAngleRoatate - 90), Time.deltaTime * rotationSpeed);
		AnimController.LinkOnObj.playerMoveAnimation(1);

		// quest
		if(questPointID > 0){
			Vector3 questDir = GameLogic.LinkOnObj.objPoolQuestPoints[questPointID - 1].position - playerTransform.position;
			trsQuestArrow.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(questDir.y, questDir.x) * Mathf.Rad2Deg - 90);
		}
		if(questDelayTimer > 0){
			questDelayTimer -= Time.deltaTime;
			if(questDelayTimer <= 0 && questPointID == 0)
				GameLogic.LinkOnObj.spawnQuestPoint(0);
		}
	}

	void OnTriggerEnter2D(Collider2D trigger){
		if(trigger.gameObject.tag == "Food"){ // обычная еда
			GameLogic.LinkOnObj.spawnEat(trigger.gameObject);
			GameLogic.LinkOnObj.setPlayerHealth(pHealth + All_Variables.varAddHealthForEat);
			GameLogic.LinkOnObj.addPlayerExp(All_Variables.varAddExpForEat);
			SoundManager.LinkOnObj.playEatSound();
			countAchievement("Temp_EatFoods", All_Variables.achiev_NeedEatFood, Achievements.ACHIEV_COLLECTOR);
		} else if(trigger.gameObject.tag == "FoodMonster"){ // еда от монстра
			trigger.gameObject.SetActive(false);
			GameLogic.LinkOnObj.setPlayerHealth(pHealth + All_Variables.varAddHealthForEat * 2);
			GameLogic.LinkOnObj.addPlayerExp(All_Variables.varAddExpForMonster);
			SoundManager.LinkOnObj.playEatSound();
			countAchievement("Temp_EatMonsters", All_Variables.achiev_NeedEatBot, Achievements.ACHIEV_ROBOEATER);
		}

		// quest
		for(int i = 0; i < GameLogic.LinkOnObj.objPoolQuestFirstPoint.Length; i++){
			if(trigger.transform == GameLogic.LinkOnObj.objPoolQuestFirstPoint[i]){
				questPointID = i + 1;
				GameLogic.LinkOnObj.spawnQuestPoint(questPointID);
				return;
			}
		}
		if(questPointID > 0 && trigger.transform == GameLogic.LinkOnObj.objPoolQuestPoints[questPointID - 1]){
			GameLogic.LinkOnObj.addPlayerExp(All_Variables.rewardForQuest);
			GameLogic.LinkOnObj.tempImmobilizeBot = All_Variables.questImmobBot;
			SoundManager.LinkOnObj.playQuestCompleted();
			trigger.gameObject.SetActive(false);
			trsQuestArrow.gameObject.SetActive(false);
			questPointID = 0;
			questDelayTimer = All_Variables.questDelay;
		}
	}

	void countAchievement(string key, int need, int achievID){
		PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + 1);
		if(PlayerPrefs.GetInt(key) >= need){
			GameLogic.LinkOnObj.givePlayerAchievement(achievID, Achievements.ACHIEV_NOT_REVIEW);
			PlayerPrefs.DeleteKey(key);
		}
	}

	// кнопка временной скорости
	public void butTempSpeed(){
		if(objTmpSpeedAvailable.fillAmount < 1) return;

		tempSpeedTimer = All_Variables.temporalSpeedTime;
		objTmpSpeedAvailable.fillAmount = 0;
		GameLogic.LinkOnObj.InterfController.btnTempSpeed.interactable = false;
	}

	public void OnPlayerDeath(){
		GameLogic.LinkOnObj.setGameStatus(GameLogic.INTERFACE_END_GAME);
		GameLogic.LinkOnObj.showInterface(GameLogic.INTERFACE_END_GAME);
		AnimController.LinkOnObj.playerMoveAnimation(2);

		// показываем полученное, но не просмотренное достижение
		int achievID = Achievements.LinkOnObj.findNotViewAchievement();
		if(achievID > 0)
			Achievements.LinkOnObj.showAchievementPreview(achievID);
	}
}
