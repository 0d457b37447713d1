/*
 * Steers one computer-controlled creature and handles its fights, eating, spawning and death.
 * While the bot is not immobilized, each Update picks a direction (food, the player, or another
 * bot, toward or away by level), moves the Rigidbody2D by a step scaled by how well the body
 * already faces that way, and rotates toward it. Every findEnemyTimeLimit seconds it rescans food
 * and bots and raises attack-zone enter/exit events, which roll chanceAttack and claim or release
 * the player's botThatPursuit slot. notChangedDir holds a locked heading, with all-infinity
 * meaning unlocked, and many events reset it. Health, improvements and kits go through
 * GameLogic.LinkOnObj.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyController : MonoBehaviour {
/// <summary>
/// Cached target bot: its object, body transform and controller, so later checks skip GetComponent;
/// a null enemyObj means no target.
/// </summary>
public struct enemyArray{
	public GameObject enemyObj;
	public Transform enemyTrs;
	public EnemyController enemyController;
}
/// <summary>
/// Chosen food and the position it had when chosen; Update compares the two to notice food that has
/// moved since.
/// </summary>
public struct foodArray{
	public GameObject obj;
	public Vector3    position;
}
	public float rotationSpeed = 3; // скорость вращения

	[Header("Skin")]
	public SpriteRenderer sprDamage;	
	public SpriteRenderer sprBody;
	public SpriteRenderer sprLeftSpeedTop;
	public SpriteRenderer sprLeftSpeedBottom;
	public SpriteRenderer sprRightSpeedTop;
	public SpriteRenderer sprRightSpeedBottom;
	public SpriteRenderer sprTail;

	[Header("Controllers")]
	public EnemyController thisController;

	// physics variable
	[Header("Physics variable")]
	public Rigidbody2D rBody;
	public Transform bodyTransform;
	public float multiply = 0.01f;

	/// <summary>
	/// Set to the attack clip length after a monster attack sound, and counts down only during
	/// player contact, so the sound cannot restart mid-clip.
	/// </summary>
	private float delaySoundDamage = 0;
	/// <summary>
	/// Counts down only inside OnCollisionStay2D; a hit lands when it reaches zero and then resets
	/// to 0.5. Player contact and bot contact share this one timer.
	/// </summary>
	private float delayDamageTimer = 0.5f; // задержка на чувствительность при атаке (маленькая задержка при повесном снижении жизни)
	/// <summary>
	/// Seconds until the next random growl, rolled between botDelayRandSound and twice that value.
	/// </summary>
	private float delayRandSound = 0;
	
	
	public Vector3 direction; // направление движения

	// other
	[Header("Other")]
    public GameObject prtlSleep;

	private Animator botAnimator;
	public AudioSource audioSound;
	public RectTransform trsHealthBar;
	public Text txtBarName;
	public int botLevel;
	/// <summary>
	/// All components infinite means no lock; any finite value makes Update use it as the heading
	/// instead of choosing one (see isNotChangeDirection).
	/// </summary>
	private Vector3 notChangedDir = new Vector3(Mathf.Infinity, Mathf.Infinity, Mathf.Infinity); // куда идти если не найдена еда

	// find system
	private float findEnemyTimeLimit = 0.5f;
	/// <summary>
	/// Starts at 1, so the first scan runs one second after spawn and later scans every
	/// findEnemyTimeLimit seconds.
	/// </summary>
	private float findEnemyTimer = 1f;
	/// <summary>
	/// Won by the level-gap rolls in the attack-zone events; while true, both strength checks
	/// return 0, meaning chase rather than flee.
	/// </summary>
	private bool chanceAttack = false;
	private foodArray foodFind = new foodArray();

	/// <summary>
	/// Result of the previous scan, so each enter/exit handler fires once per transition and the
	/// range checks can use a larger stay radius once inside.
	/// </summary>
	private bool isPlayerInAttackZone = false;
	private bool isBotInAttackZone = false;
	private enemyArray enemyFind = new enemyArray();


	// <ParamsMonster>
	public float enemyHealth;
	public float enemyMaxHealth;
	[Range(0, 100)] public int enemyImprDamage;
	[Range(0, 100)] public int enemyImprHealth;
	[Range(0, 100)] public int enemyImprSpeed;
	[Range(1, 3)] public int enemyKitDamage = 1;
	[Range(1, 3)] public int enemyKitBody = 1;
	[Range(1, 3)] public int enemyKitSpeed = 1;

	// </ParamsMonster>
	
	void Start(){
		findNearFood();
		delayRandSound = All_Variables.botDelayRandSound + Random.Range(0.0f, All_Variables.botDelayRandSound);
		// onEnemySpawn also fetches the Animator when it is still null, because it can run before
		// Start.
		botAnimator = gameObject.GetComponent<Animator>();
	}
	void Update () {
		// Position sampled before this frame's MovePosition, used for all direction vectors below.
		Vector3 pos = bodyTransform.position;
		Vector2 pos2 = Vector2.zero;
		float angle = 0;

		// check player or bot close
		if(GameLogic.LinkOnObj.tempImmobilizeBot > 0){ // иммобилизировать противника
			// With under 0.2 s of immobilization left, movement is unfrozen early as a warning;
			// the constraint comparison limits the animator and particle calls to one per
			// transition.
			if(GameLogic.LinkOnObj.tempImmobilizeBot < 0.2f){ // предупреждение, что скоро спадет иммобилизация
				if(rBody.constraints != RigidbodyConstraints2D.FreezeRotation){
					rBody.constraints = RigidbodyConstraints2D.FreezeRotation;
					botAnimator.SetInteger("isMoved", 1);
                    prtlSleep.SetActive(false);
				}
			} else {
				// Freezes position as well as rotation while immobilized; scans, steering and the
				// growl countdown are skipped for the whole period.
				if(rBody.constraints != (RigidbodyConstraints2D.FreezeRotation | RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezePositionY)){
					rBody.constraints = (RigidbodyConstraints2D.FreezeRotation | RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezePositionY);
                    botAnimator.SetInteger("isMoved", 0);
                    prtlSleep.SetActive(true);
				}
			}
			
		} else {
			findEnemyTimer -= Time.deltaTime;
			if(findEnemyTimer <= 0){
				findEnemyTimer = findEnemyTimeLimit;
				// circle changes
				if(foodFind.obj != null && foodFind.position != foodFind.obj.transform.position){
					notChangedDir = new Vector3(Mathf.Infinity, Mathf.Infinity, Mathf.Infinity);
				}

				// find
				if(!isBotNear()) findNearEnemy();
				// Food is rescanned every tick; a bot target is only looked up while isBotNear is
				// false.
				findNearFood();

				// if enemy runed away
				if(enemyFind.enemyObj != null){
					// Drops a bot target once it is beyond enemyDistanceEat minus botLevel times
					// enemyDistancePursuitCoef, so higher-level bots give up pursuit at shorter
					// range.
					if(Vector2.Distance(bodyTransform.position, enemyFind.enemyTrs.position) >= All_Variables.enemyDistanceEat - (botLevel * All_Variables.enemyDistancePursuitCoef)){
						enemyFind.enemyObj = null;
					}
				}

				// check Events
				if(!isPlayerInAttackZone){if(isPlayerNear()){
					OnPlayerEnterAttackZone();
					isPlayerInAttackZone = true;	
				}}
				if(isPlayerInAttackZone){if(!isPlayerNear()){
					isPlayerInAttackZone = false;
					OnPlayerExitAttackZone();
				}}

				// The bot zone follows only whether enemyFind holds a target, so findNearEnemy and
				// the run-away check drive these events.
				if(!isBotInAttackZone){if(enemyFind.enemyObj != null){
					isBotInAttackZone = true;
					OnBotEnterAttackZone(enemyFind);
				}}
				if(isBotInAttackZone){if(enemyFind.enemyObj == null){
					isBotInAttackZone = false;
					OnBotExitAttackZone();
				}}
			}

			// circle changes
			if(isNotChangeDirection()){
				// A locked heading overrides food and chase choices until an event resets
				// notChangedDir.
				direction = notChangedDir;
			} else {
				if(foodFind.obj != null){
					// Food is followed when nothing is being chased, or as a short detour during a
					// chase; choosing it also locks that heading for the following frames.
					if(isNoPursuit() || isPursuitNearFood()){
						direction = (foodFind.obj.transform.position - pos).normalized;
						notChangedDir = direction;
					}
				}
				
				if(isPursuitPlayerProfit()){ // погоня за игроком выгодна
					Vector3 plPos = GameLogic.LinkOnObj.plController.bodyTransform.position;
					// Returns 1 only when the player's level is higher and no attack roll was won,
					// so the bot runs away.
					if(playerOrBotStronger(thisController) == 1){ // уходим от игрока
						direction = (plPos - pos).normalized * -1f;
					} else { // идем за игроком
						direction = (plPos - pos).normalized;
					}
				} else if(isBotNear()){
					// Returns 2 when the target bot has the higher level and no roll was won, so
					// this bot flees.
					if(whoBotIsStronger(thisController, enemyFind.enemyController) == 2){ // уходим от бота
						direction = (enemyFind.enemyTrs.position - pos).normalized * -1f;
					} else { // идем за ботом
						direction = (enemyFind.enemyTrs.position - pos).normalized;
					}
				}
			}

			// circle changes
			angle = normalizeAngle((Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg) - 90);

			// Both values collapse to one speed factor equal to 1 minus the shortest turn over
			// 360, from 0.5 facing opposite to 1 aligned. Example: facing 0 with target 90 gives
			// d=90, left 0.75 and right 0.25, so right becomes 0.75; target 270 gives 0.75
			// directly.
			float angleDistanseLeft = (360.0f - Mathf.Abs(angle - bodyTransform.eulerAngles.z)) / 360.0f;
			float angleDistanseRight = (360.0f - Mathf.Abs(360.0f - Mathf.Abs(angle - bodyTransform.eulerAngles.z))) / 360.0f;
			if((angleDistanseLeft <= 1 && (angleDistanseLeft > angleDistanseRight)) || (angleDistanseRight > 1)){
				angleDistanseRight = angleDistanseLeft;
			}

			// Step length is speed times multiply times the turn factor per Update call, with no
			// Time.deltaTime term; a zero direction vector gives no movement.
			pos2 = new Vector2(pos.x,pos.y) + new Vector2(direction.x,direction.y) * (All_Variables.standartSpeed + enemyImprSpeed * All_Variables.improSpeedCoef) * multiply * angleDistanseRight;
			rBody.MovePosition(pos2);


			

            // rotate (circls 360)
			bodyTransform.rotation = Quaternion.Lerp(bodyTransform.rotation, Quaternion.Euler(0, 0, angle), Time.deltaTime * rotationSpeed);

			// random sound
			if(PlayerPrefs.GetInt("Settings_Sound") == 1){
				// The growl countdown only advances while the sound setting is 1.
				if(delayRandSound > 0){ 
					delayRandSound -= Time.deltaTime;
				} else {
					// Integer Random.Range excludes the upper bound, so any clip in the array can
					// be chosen.
					audioSound.clip = SoundManager.LinkOnObj.audioRandMonster[Random.Range(0,SoundManager.LinkOnObj.audioRandMonster.Length)];
					audioSound.Play();
					delayRandSound = All_Variables.botDelayRandSound + Random.Range(0.0f, All_Variables.botDelayRandSound);
				}
			}
		}
	}

	void OnTriggerEnter2D(Collider2D trigger){ // при входе триггера (самое простое)
		// Both food tags go to OnEatFood, which tells them apart.
		if(trigger.gameObject.tag == "Food" || trigger.gameObject.tag == "FoodMonster"){ // соприкосновение с едой
    		OnEatFood(trigger.gameObject);
  		}
	}

	void OnCollisionStay2D(Collision2D coll) {
		if(coll.gameObject.tag == "Player"){ // HIT PLAYER
            // Outside the game interface nothing happens, and the delay timers do not tick either.
            if(GameLogic.LinkOnObj.getGameStatus() != GameLogic.INTERFACE_GAME) return;
            
            // sound
            if(delaySoundDamage > 0){ delaySoundDamage -= Time.deltaTime; }
			// damage and life
			if(delayDamageTimer > 0){ 
				delayDamageTimer -= Time.deltaTime;
			} else {
				// damage
				float thisAngle = bodyTransform.eulerAngles.z;
				// plPos is the player's y in this bot's local space; the body faces its local +Y,
				// so values of 0 or more mean the player is in front.
				float otherAngle = GameLogic.LinkOnObj.plController.bodyTransform.eulerAngles.z;
				float angleDiff = Mathf.Abs(thisAngle - otherAngle); 
				float plPos = bodyTransform.InverseTransformPoint(coll.gameObject.transform.position).y; // плохая реализация 0_0

				// Head-on means headings differing by 180±70 (110 to 250 degrees); e.g. 10 against
				// 190 gives diff 180. The bot takes the player's damage, and the player takes the
				// bot's damage unless bots are immobilized.
				if(Mathf.Abs(angleDiff - 180) <= 70){ // если удар в лоб
					// avr
						GameLogic.LinkOnObj.setEnemyHealth(thisController, ( GameLogic.LinkOnObj.getEnemyHealth(thisController) -  (All_Variables.standartPlayerDamage + (GameLogic.LinkOnObj.getPlayerImprove(GameLogic.IMPROVE_DAMAGE) * All_Variables.improDamageCoef) ) ), 1);
						if(GameLogic.LinkOnObj.tempImmobilizeBot <= 0){ // не иммобилизирован
							GameLogic.LinkOnObj.setPlayerHealth(GameLogic.LinkOnObj.getPlayerHealth() - (All_Variables.standartDamage + (enemyImprDamage * All_Variables.improDamageCoef) ) );
						}
						// Sound Monster Attack
						if(delaySoundDamage <= 0){
							SoundManager.LinkOnObj.playMonsterAttack();
							delaySoundDamage = SoundManager.LinkOnObj.sourceSound.clip.length;
						}
				} else {
					// Otherwise the player is hurt when in front of a mobile bot; in every other
					// case, such as being hit from behind or while immobilized, the bot is hurt.
					if(plPos >= 0 && GameLogic.LinkOnObj.tempImmobilizeBot <= 0){
						GameLogic.LinkOnObj.setPlayerHealth(GameLogic.LinkOnObj.getPlayerHealth() - (All_Variables.standartDamage + (enemyImprDamage * All_Variables.improDamageCoef) ) );
					} else { // удар в спину 
						GameLogic.LinkOnObj.setEnemyHealth(thisController, ( GameLogic.LinkOnObj.getEnemyHealth(thisController) -  (All_Variables.standartPlayerDamage + (GameLogic.LinkOnObj.getPlayerImprove(GameLogic.IMPROVE_DAMAGE) * All_Variables.improDamageCoef) ) ), 1);
					}
				}

				delayDamageTimer = 0.5f;
			}	
		} 
		if(coll.gameObject.tag == "Enemy"){ // HIT ENEMY
			if(coll.gameObject != enemyFind.enemyObj) return; // если не цель столкновения (цель обрабатывается в её скрипте)
			if(delayDamageTimer > 0){ 
				delayDamageTimer -= Time.deltaTime;
			} else {
				// damage
				float thisAngle = bodyTransform.eulerAngles.z;
				float otherAngle = enemyFind.enemyTrs.eulerAngles.z;
				float angleDiff = Mathf.Abs(thisAngle - otherAngle); 
				float col = bodyTransform.InverseTransformPoint(coll.gameObject.transform.position).y; // плохая реализация 0_0

				// Bot head-on uses a narrower 180±20 window and needs the other body at least 0.5
				// units ahead; only this bot loses health here, by the target's damage.
				if(Mathf.Abs(angleDiff - 180) <= 20 && col >= 0.5){ // если удар в лоб
					// avr
						GameLogic.LinkOnObj.setEnemyHealth(thisController, ( GameLogic.LinkOnObj.getEnemyHealth(thisController) -  (All_Variables.standartDamage + (enemyFind.enemyController.enemyImprDamage* All_Variables.improDamageCoef) ) ), -1);
				} else {
					// Off-angle contact with the target at least 0.5 ahead hurts the target; with
					// the target behind, nothing happens but the timer still resets.
					if(col >= 0.5){ // если попадают по корпусу
						GameLogic.LinkOnObj.setEnemyHealth( enemyFind.enemyController, ( GameLogic.LinkOnObj.getEnemyHealth(enemyFind.enemyController) -  (All_Variables.standartDamage + (thisController.enemyImprDamage* All_Variables.improDamageCoef) ) ), -1);
					} 
				}
				// NO SOUND
				delayDamageTimer = 0.5f;
			}	
		} 
	}
	void OnCollisionEnter2D(Collision2D coll) {
		if(coll.gameObject.tag == "LevelBorder"){ // нашел границу
			// On touching the border the bot rescans food and locks its heading toward the stored
			// food position, which turns it away from the edge.
			findNearFood();
			notChangedDir = (foodFind.position - bodyTransform.position).normalized;
		}
	}
	public void onEnemyDeath(GameObject gObject){ // вызывается при смерти (для обновления полосочки)
		// Clears the stored target of this bot's target, whatever bot that target was chasing,
		// then this bot's own target and food.
		if(enemyFind.enemyObj != null){
			if(enemyFind.enemyController.enemyFind.enemyObj != null){
				enemyFind.enemyController.enemyFind.enemyObj = null;
			}
		}	
		enemyFind.enemyObj = null;
		foodFind.obj = null;

		// Spawns monster food at gObject and a replacement enemy, then unlocks the heading.
		GameLogic.LinkOnObj.spawnMonsterEat(gObject); // spawn monster eat
		GameLogic.LinkOnObj.spawnEnemy(gObject, 0); // spawn another monster

		notChangedDir = new Vector3(Mathf.Infinity, Mathf.Infinity, Mathf.Infinity);
	}
	public void onEnemySpawn(int botCount){
		// Resets improvements to 0 and kits to 1, then gives botLevel-1 random points to damage,
		// health or speed; e.g. level 4 gets 3 points and level 1 gets none.
		chanceAttack = false;
		// set default value
        GameLogic.LinkOnObj.setEnemyImprove(thisController, GameLogic.IMPROVE_DAMAGE, 0);
        GameLogic.LinkOnObj.setEnemyImprove(thisController, GameLogic.IMPROVE_HEALTH, 0);
        GameLogic.LinkOnObj.setEnemyImprove(thisController, GameLogic.IMPROVE_SPEED, 0);

        GameLogic.LinkOnObj.setEnemyKit(thisController, GameLogic.IMPROVE_DAMAGE, 1);
        GameLogic.LinkOnObj.setEnemyKit(thisController, GameLogic.IMPROVE_HEALTH, 1);
        GameLogic.LinkOnObj.setEnemyKit(thisController, GameLogic.IMPROVE_SPEED, 1);


        int ostProlevel = botLevel-1;
        int randGive = 0;
        int countCyrkleAntiCrash = 0;

        while(ostProlevel > 0){
        	// Past 50 iterations the remaining count is zeroed, but that pass still grants a
        	// point, so the loop stops at 52 iterations.
        	if(countCyrkleAntiCrash > 50) ostProlevel = 0;
        	countCyrkleAntiCrash++;

        	randGive = Random.Range(0,3);
        	if(randGive == 0){
        		GameLogic.LinkOnObj.setEnemyImprove(thisController, GameLogic.IMPROVE_DAMAGE, GameLogic.LinkOnObj.getEnemyImprove(thisController, GameLogic.IMPROVE_DAMAGE) + 1);
        	} else if(randGive == 1){
        		GameLogic.LinkOnObj.setEnemyImprove(thisController, GameLogic.IMPROVE_HEALTH, GameLogic.LinkOnObj.getEnemyImprove(thisController, GameLogic.IMPROVE_HEALTH) + 1);
        	} else {
        		GameLogic.LinkOnObj.setEnemyImprove(thisController, GameLogic.IMPROVE_SPEED, GameLogic.LinkOnObj.getEnemyImprove(thisController, GameLogic.IMPROVE_SPEED) + 1);
        	}

        	ostProlevel--;
        }

        // The first spawns (botCount below 3) keep kit 1; the 3rd and 4th get kit 3 everywhere;
        // later spawns unlock kits by level, with Random.Range(1,4) giving 1 to 3 and (1,3) giving
        // 1 or 2.
        if(botCount < 3){ // начало игры
        	
        } else if(botCount < 5){ // 3 и 4 бот
			
        	GameLogic.LinkOnObj.setEnemyKit(thisController, GameLogic.IMPROVE_DAMAGE, 3);
        	GameLogic.LinkOnObj.setEnemyKit(thisController, GameLogic.IMPROVE_HEALTH, 3);
        	GameLogic.LinkOnObj.setEnemyKit(thisController, GameLogic.IMPROVE_SPEED, 3);
        } else { // те что после
        	
        	// health skin
	        if(botLevel >= 13){
	        	GameLogic.LinkOnObj.setEnemyKit(thisController, GameLogic.IMPROVE_HEALTH, Random.Range(1,4));
	        } else if(botLevel >= 6){
	        	GameLogic.LinkOnObj.setEnemyKit(thisController, GameLogic.IMPROVE_HEALTH, Random.Range(1,3));
	        } else {
	        	GameLogic.LinkOnObj.setEnemyKit(thisController, GameLogic.IMPROVE_HEALTH, 1);
	        }
	        // damage skin
	        if(botLevel >= 16){
	        	GameLogic.LinkOnObj.setEnemyKit(thisController, GameLogic.IMPROVE_DAMAGE, Random.Range(1,4));
	        } else if(botLevel >= 7){
	        	GameLogic.LinkOnObj.setEnemyKit(thisController, GameLogic.IMPROVE_DAMAGE, Random.Range(1,3));
	        } else {
	        	GameLogic.LinkOnObj.setEnemyKit(thisController, GameLogic.IMPROVE_DAMAGE, 1);
	        }
	        // speed skin
	        if(botLevel >= 19){
	        	GameLogic.LinkOnObj.setEnemyKit(thisController, GameLogic.IMPROVE_SPEED, Random.Range(1,4));
	        } else if(botLevel >= 10){
	        	GameLogic.LinkOnObj.setEnemyKit(thisController, GameLogic.IMPROVE_SPEED, Random.Range(1,3));
	        } else {
	        	GameLogic.LinkOnObj.setEnemyKit(thisController, GameLogic.IMPROVE_SPEED, 1);
	        }
        }

        // Max health is standartMaxHp plus health points times improHealthCoef; starting health is
        // half of max plus a random integer below half, so max 100 gives 50 to 99.
        GameLogic.LinkOnObj.setEnemyMaxHealth(thisController, All_Variables.standartMaxHp + (GameLogic.LinkOnObj.getEnemyImprove(thisController, GameLogic.IMPROVE_HEALTH) * All_Variables.improHealthCoef));
        GameLogic.LinkOnObj.setEnemyHealth(thisController, (GameLogic.LinkOnObj.getEnemyMaxHealth(thisController) / 2) + Random.Range(0, (int)(GameLogic.LinkOnObj.getEnemyMaxHealth(thisController) / 2)), -1);

        GameLogic.LinkOnObj.SkinController.changeSkin(this.gameObject, GameLogic.LinkOnObj.getEnemyImprove(thisController, GameLogic.IMPROVE_DAMAGE), GameLogic.LinkOnObj.getEnemyImprove(thisController, GameLogic.IMPROVE_HEALTH), GameLogic.LinkOnObj.getEnemyImprove(thisController, GameLogic.IMPROVE_SPEED), GameLogic.LinkOnObj.getEnemyKit(thisController, GameLogic.IMPROVE_DAMAGE), GameLogic.LinkOnObj.getEnemyKit(thisController, GameLogic.IMPROVE_HEALTH), GameLogic.LinkOnObj.getEnemyKit(thisController, GameLogic.IMPROVE_SPEED));
        
        if(botAnimator == null) botAnimator = this.gameObject.GetComponent<Animator>();

        // The moving animation starts only if bots are not currently immobilized.
        if(GameLogic.LinkOnObj.tempImmobilizeBot <= 0){
        	botAnimator.SetInteger("isMoved", 1);	
        }
	}
	void OnEatFood(GameObject gObject){ // съедать еду
		
		// Monster food is switched off and heals twice varAddHealthForEat; regular food goes back
		// through spawnEat and heals once. Both read the enemyHealth field directly.
		if(gObject.tag == "FoodMonster"){ // ЕДА ОТ МОНСТРА
			gObject.SetActive(false);
			GameLogic.LinkOnObj.setEnemyHealth(thisController, enemyHealth + All_Variables.varAddHealthForEat * 2, -1);
		} else { // ОБЫЧНАЯ ЕДА
			GameLogic.LinkOnObj.spawnEat(gObject);
			GameLogic.LinkOnObj.setEnemyHealth(thisController, enemyHealth + All_Variables.varAddHealthForEat, -1);	
		}

		// The next food is picked at once and any heading lock is cleared.
		findNearFood();

		notChangedDir = new Vector3(Mathf.Infinity, Mathf.Infinity, Mathf.Infinity);
	}
	// EVENT CHECKS
	void OnPlayerEnterAttackZone(){ // ПЕРЕД ИГРОКОМ (ВОШЕЛ В ЗОНУ АТАКИ)
		notChangedDir = new Vector3(Mathf.Infinity, Mathf.Infinity, Mathf.Infinity);

		// chance
		if(chanceAttack == false && botLevel < GameLogic.LinkOnObj.getPlayerLevel()){ // если меньше левел чем у игрока, то идет проверка на погоню
			// Rolled only while no roll is held and the bot is lower level; randChance 0 to 99
			// gives 59% for a gap of 1, 44% for 2, 29% for 3, 14% for 4, and never for 5 or more.
			int levelDistance = GameLogic.LinkOnObj.getPlayerLevel() - botLevel;
			int randChance = Random.Range(0,100);
			if(levelDistance <= 1){
				if(randChance > 40) chanceAttack = true;
			} else if(levelDistance <= 2){
				if(randChance > 55) chanceAttack = true;
			} else if(levelDistance <= 3){
				if(randChance > 70) chanceAttack = true;
			} else if(levelDistance <= 4){
				if(randChance > 85) chanceAttack = true;
			} else {
				chanceAttack = false;
			}
		}

		// The pursuit slot is claimed only when free, and only by a bot that won the roll or is
		// not below the player's level.
		if(GameLogic.LinkOnObj.plController.botThatPursuit == null){ // если игрока не преследует никто
			if(chanceAttack == true || botLevel >= GameLogic.LinkOnObj.getPlayerLevel()){
				GameLogic.LinkOnObj.plController.botThatPursuit = thisController;
			}
		}
	}
	void OnPlayerExitAttackZone(){ // ПЕРЕД ИГРОКОМ (ВЫШЕЛ ИЗ ЗОНЫ АТАКИ)
		chanceAttack = false;
		// The slot is released only by the bot holding it, so one bot leaving range cannot free
		// another's claim.
		if(GameLogic.LinkOnObj.plController.botThatPursuit == thisController)
			GameLogic.LinkOnObj.plController.botThatPursuit = null;
	}
	/// <summary>
	/// Uses the same rolls against the target bot's level but claims no slot; the player's slot is
	/// separate.
	/// </summary>
	void OnBotEnterAttackZone(enemyArray enemy){ // ПЕРЕД ВРАГОМ С МЕНЬШИМ ЛЕВЕЛОМ (ВОШЕЛ В ЗОНУ АТАКИ)

		notChangedDir = new Vector3(Mathf.Infinity, Mathf.Infinity, Mathf.Infinity);

		if(chanceAttack == false && botLevel < enemy.enemyController.botLevel){ // если меньше левел чем у врага, то идет проверка на погоню
			int levelDistance = enemy.enemyController.botLevel - botLevel;
			int randChance = Random.Range(0,100);
			if(levelDistance <= 1){
				if(randChance > 40) chanceAttack = true;
			} else if(levelDistance <= 2){
				if(randChance > 55) chanceAttack = true;
			} else if(levelDistance <= 3){
				if(randChance > 70) chanceAttack = true;
			} else if(levelDistance <= 4){
				if(randChance > 85) chanceAttack = true;
			} else {
				chanceAttack = false;
			}

		}
	}
	void OnBotExitAttackZone(){
		// Without this reset a roll won against one target would carry over to the next.
		chanceAttack = false;
	}
	// method: find system
	void findNearFood(){ // найти еду
		// Nearest active regular food; an empty or fully inactive pool leaves the target null.
		GameObject nearTarget = null;
		float minDistance = Mathf.Infinity;



		foreach(GameObject eatery in GameLogic.LinkOnObj.objPoolEat){
			if(eatery.activeSelf == false) continue;
			float distance = Vector2.Distance(bodyTransform.position, eatery.transform.position);
			if(distance < minDistance){ 
				minDistance = distance; 
				nearTarget = eatery;
			}
		}
		foreach(GameObject eatery in GameLogic.LinkOnObj.objPoolMonsterEat){ // методом для спецеды (она больше ценится)

			if(eatery.activeSelf == false) continue;
			float distance = Vector2.Distance(bodyTransform.position, eatery.transform.position);
			// Monster food counts at half its distance: it wins if within twice the best so far.
			// Example: regular at 6, monster food at 10 (<12) wins with 5; another at 9 (<10) then
			// wins with 4.5.
			if(distance < minDistance * 2){ // больше ценится
				minDistance = distance / 2;
				nearTarget = eatery;
			}
		}

		foodFind.obj = nearTarget;
		// With no food found, foodFind.position keeps its old value.
		if(foodFind.obj != null){
			foodFind.position = nearTarget.transform.position;
		}
	}
		void findNearEnemy(){ // найти врага
		// Takes the first active other bot in pool order within the level-shrunk attack radius,
		// not the nearest; if none qualifies, the previous target stays.
		foreach(GameObject enemy in GameLogic.LinkOnObj.objPoolEnemy){
			if(enemy == this.gameObject) continue; // я не вижу себя
			if(enemy.activeSelf == false) continue;

			float distance = Vector2.Distance(bodyTransform.position, enemy.transform.position);
			if(distance <= All_Variables.enemyDistanceAttack - (botLevel * All_Variables.enemyDistanceCoef) ){
				enemyFind.enemyObj = enemy;
				enemyFind.enemyController = enemy.GetComponent<EnemyController>();
				enemyFind.enemyTrs = enemyFind.enemyController.bodyTransform;
				return;
			}
		} return;
	}
	bool isPlayerNear(){ // определить ближайшего (по дистанции, если больше скипаем)
		if(GameLogic.LinkOnObj.getGameStatus() == GameLogic.INTERFACE_GAME){

		} else {
			return  false;
		}
		float distance = Vector2.Distance(bodyTransform.position, GameLogic.LinkOnObj.plController.bodyTransform.position);
		// A bot stands back when a different bot of equal or higher level already holds the
		// player's pursuit slot.
		if(GameLogic.LinkOnObj.plController.botThatPursuit != null && GameLogic.LinkOnObj.plController.botThatPursuit != thisController && botLevel <= GameLogic.LinkOnObj.plController.botThatPursuit.botLevel){ // если игрок уже преследуется кем-то
			return false;
		}
		if((!isPlayerInAttackZone && distance <= (All_Variables.enemyDistanceAttack - (botLevel * All_Variables.enemyDistanceCoef))) || (isPlayerInAttackZone && distance <= (All_Variables.enemyDistanceEat - (botLevel * All_Variables.enemyDistancePursuitCoef)))){
			return true;
		}
		return false;
	}
	bool isBotNear(){ // определить ближайшего (по дистанции, если больше скипаем)
		if(enemyFind.enemyObj == null || enemyFind.enemyController == null) return false;
		// The player's current pursuer is left alone by other bots.
		if(GameLogic.LinkOnObj.plController.botThatPursuit != null && GameLogic.LinkOnObj.plController.botThatPursuit == enemyFind.enemyController){ // если бот уже преследуется кем-то
			return false;
		}
		float distance = Vector2.Distance(bodyTransform.position, enemyFind.enemyController.bodyTransform.position);
		// Stay radius for a bot target is enemyDistanceEat with no level term, unlike the
		// player's.
		if((!isBotInAttackZone && distance <= (All_Variables.enemyDistanceAttack - (botLevel * All_Variables.enemyDistanceCoef))) || (isBotInAttackZone && distance <= (All_Variables.enemyDistanceEat))){
			return true;
		}
		return false;
	}
	public int playerOrBotStronger(EnemyController enemy1){ // что сильнее
		// 0 means chase (roll won or equal level), 1 player higher, 2 bot higher; chanceAttack is
		// always this instance's, even when enemy1 is another bot.
		if(chanceAttack || GameLogic.LinkOnObj.plController.plLevel == enemy1.botLevel) 			return 0;
		if(GameLogic.LinkOnObj.plController.plLevel > enemy1.botLevel) 	return 1;
		if(GameLogic.LinkOnObj.plController.plLevel < enemy1.botLevel) 	return 2;
		return -1;
	}
	public int whoBotIsStronger(EnemyController enemy1, EnemyController enemy2){ // кто сильнее
		// 0 on a won roll or equal level, 1 when enemy1 is higher, 2 when enemy2 is higher.
		if(chanceAttack || enemy2.botLevel == enemy1.botLevel) 		return 0;
		if(enemy2.botLevel < enemy1.botLevel) return 1;
		if(enemy2.botLevel > enemy1.botLevel) return 2;
		return -1;
	}

	bool isNoPursuit(){ // свободен ли
		if(!isBotNear() && !isPlayerNear()){
			return true;
		} return false;
	}
	bool isPursuitNearFood(){ // стоит ли ехать за ближайшей едой, если идет охота за ботом или игроком
		// Needs a non-null foodFind.obj; Update checks it before calling.
		float foodDistance = Vector3.Distance(bodyTransform.position, foodFind.obj.transform.position);
		float curAngle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90;
		float difAngle = Mathf.Abs(normalizeAngle(curAngle) - normalizeAngle(bodyTransform.eulerAngles.z)); // стоит ли боту поворачивать
		float distancePursuit = 0;
		float distancePursuitOwn = 0;
		if(isPlayerNear()){
			distancePursuit = Vector3.Distance(GameLogic.LinkOnObj.plController.bodyTransform.position, foodFind.obj.transform.position);
			distancePursuitOwn = Vector3.Distance(GameLogic.LinkOnObj.plController.bodyTransform.position, bodyTransform.position);
		} else if(isBotNear()){
			distancePursuit = Vector3.Distance(enemyFind.enemyController.bodyTransform.position, foodFind.obj.transform.position);
			distancePursuitOwn = Vector3.Distance(enemyFind.enemyController.bodyTransform.position, bodyTransform.position);
		}


		if(isBotNear() || isPlayerNear()){ // идет погоня за кем то
			// Detour only if the food is under 2 units away, nearer than the quarry is to it, the
			// body is within 5 degrees of the current direction, and the quarry is no farther from
			// the food than from this bot.
			if(distancePursuit > foodDistance && foodDistance < 2 && difAngle < 5 && distancePursuit <= distancePursuitOwn){
				return true;
			}
		} return false;
	}
	bool isPursuitPlayerProfit(){ // выгодно ли преследовать игрока\боту кто не сильнее в виду отсутствия сейчас
		if(isPlayerNear()){
			// The player is chased when no bot target exists, or when this bot is not weaker than
			// the player and its bot target outranks the player.
			if(!isBotNear() || (isBotNear() && ((playerOrBotStronger(thisController) == 0 || playerOrBotStronger(thisController) == 2) && playerOrBotStronger(enemyFind.enemyController) == 2))){
				return true;
			}
		}
		return false;
	}
	
	float normalizeAngle(float angle) {
	    // Adds 360 once, so Atan2-based results from -270 to 90 map into 0 to 360; values of 360
	    // or more pass unchanged.
	    if (angle < 0)	    return angle + 360;
	    else 				return angle;
	}

	bool isNotChangeDirection(){ // проверка на фиксирование движения
		if(notChangedDir.x != Mathf.Infinity && notChangedDir.y != Mathf.Infinity && notChangedDir.z != Mathf.Infinity){
			return true;
		} return false;
	}
}
