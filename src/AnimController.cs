/*
 * Keeps the last-awakened instance in a static property and sets the player Animator's integer
 * parameter only when the value changes.
 */
using UnityEngine;

public class AnimController : MonoBehaviour {

	public static AnimController LinkOnObj {get;private set;}

	public Animator playerAnimator;

	void Awake(){
		LinkOnObj = this;
	}

	public void playerMoveAnimation(int status){
		// 0 - spawn; 1 - walk; 2 - sleep;
		if (playerAnimator.GetInteger ("isMoved") != status)
			playerAnimator.SetInteger ("isMoved", status);
	}
}
