/*
 * Resizes health-bar RectTransforms for the player and for any bot from health and max health read
 * through GameLogic.LinkOnObj.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameInterfaceController : MonoBehaviour {
	public GameObject objTextGameEnd;

	public RectTransform trsHPBarUnderPlayer;

	public Button btnTempSpeed;

	
	public void updateHealthBar(){
		// The right offset goes from -100 at zero health to 0 at full health; e.g. 30 of 60 gives
		// -50.
		trsHPBarUnderPlayer.offsetMax = new Vector2(-100 + (100.0F / GameLogic.LinkOnObj.getPlayerMaxHealth()) * GameLogic.LinkOnObj.getPlayerHealth(), trsHPBarUnderPlayer.offsetMax.y);
    	trsHPBarUnderPlayer.offsetMin = new Vector2(0, trsHPBarUnderPlayer.offsetMin.y);
	}
	public void updateHealthBar(EnemyController enController){
		enController.trsHealthBar.offsetMax = new Vector2(-100 + (100.0F / GameLogic.LinkOnObj.getEnemyMaxHealth(enController)) * GameLogic.LinkOnObj.getEnemyHealth(enController), enController.trsHealthBar.offsetMax.y);
    	enController.trsHealthBar.offsetMin = new Vector2(0, enController.trsHealthBar.offsetMin.y);
	}
}
