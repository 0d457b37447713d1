/*
 * Dresses a robot: the player, the menu monster or a bot. changeSkin finds the seven parts on the
 * robot's controller and puts on each the sprite of its kit (1 to 3): the damage part from the
 * damage kit, the body from the body kit, the four speed parts and the tail from the speed kit.
 */
using UnityEngine;

public class SkinController : MonoBehaviour {

	[Header("Kit sprites (index = kit - 1)")]
	public Sprite[] sprKitDamage;
	public Sprite[] sprKitBody;
	public Sprite[] sprKitSpeedTop;
	public Sprite[] sprKitSpeedBottom;
	public Sprite[] sprKitTail;

	public void changeSkin(GameObject objRobot, int imprDamage, int imprHealth, int imprSpeed, int kitDamage, int kitBody, int kitSpeed){
		PlayerController player = objRobot.GetComponent<PlayerController>();
		EnemyController enemy = objRobot.GetComponent<EnemyController>();
		MenuMonsterController monster = objRobot.GetComponent<MenuMonsterController>();

		if(player != null)
			setParts(kitDamage, kitBody, kitSpeed, player.sprDamage, player.sprBody, player.sprLeftSpeedTop, player.sprLeftSpeedBottom, player.sprRightSpeedTop, player.sprRightSpeedBottom, player.sprTail);
		else if(enemy != null)
			setParts(kitDamage, kitBody, kitSpeed, enemy.sprDamage, enemy.sprBody, enemy.sprLeftSpeedTop, enemy.sprLeftSpeedBottom, enemy.sprRightSpeedTop, enemy.sprRightSpeedBottom, enemy.sprTail);
		else if(monster != null)
			setParts(kitDamage, kitBody, kitSpeed, monster.sprDamage, monster.sprBody, monster.sprLeftSpeedTop, monster.sprLeftSpeedBottom, monster.sprRightSpeedTop, monster.sprRightSpeedBottom, monster.sprTail);
	}

	void setParts(int kitDamage, int kitBody, int kitSpeed, SpriteRenderer sprDamage, SpriteRenderer sprBody, SpriteRenderer sprLeftSpeedTop,
	              SpriteRenderer sprLeftSpeedBottom, SpriteRenderer sprRightSpeedTop, SpriteRenderer sprRightSpeedBottom, SpriteRenderer sprTail){
		sprDamage.sprite = sprKitDamage[kitDamage - 1];
		sprBody.sprite = sprKitBody[kitBody - 1];
		sprLeftSpeedTop.sprite = sprKitSpeedTop[kitSpeed - 1];
		sprRightSpeedTop.sprite = sprKitSpeedTop[kitSpeed - 1];
		sprLeftSpeedBottom.sprite = sprKitSpeedBottom[kitSpeed - 1];
		sprRightSpeedBottom.sprite = sprKitSpeedBottom[kitSpeed - 1];
		sprTail.sprite = sprKitTail[kitSpeed - 1];
	}
}
