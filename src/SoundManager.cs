/*
 * Plays audio through two sources: sourceBackground carries menu or game music, and sourceSound
 * plays one effect at a time, so a new effect cuts off the previous one. Other scripts reach it
 * through the static LinkOnObj.
 */
using UnityEngine;
using System;

public class SoundManager : MonoBehaviour {

	[Header("Audio clip")]

	public AudioClip audioBackGame;
	public AudioClip audioBackMenu;
	public AudioClip audioEat;
	public AudioClip audioButtonClick;
	public AudioClip audioShopBuy;
	public AudioClip audioQuestCompleted;
	public AudioClip[] audioMonsterAttack;
	public AudioClip[] audioRandMonster;

	[Header("Audio source")]
	public AudioSource sourceBackground;
	public AudioSource sourceSound;


	// Singleton

	public static SoundManager LinkOnObj { get; private set; }

	/// <summary>
	/// The last instance to wake becomes LinkOnObj, and callers need Awake to have run first.
	/// </summary>
	private void Awake() {
		LinkOnObj = this;
	}

	// Public API

	public void playMenuMusic(){
		// Skips when the track is already set, so repeated calls do not restart the music.
		if (sourceBackground.clip == audioBackMenu) {
			return;
		}
		sourceBackground.clip = audioBackMenu;
		sourceBackground.Play();
	}
	public void playGameMusic(){
		if (sourceBackground.clip == audioBackGame) {
			return;
		}
		sourceBackground.clip = audioBackGame;
		sourceBackground.Play();
	}
	public void playEatSound(){
		sourceSound.clip = audioEat;
		sourceSound.Play();
	}
	public void playButtonClick(){
		sourceSound.clip = audioButtonClick;
		sourceSound.Play();
	}
	public void playMonsterAttack(){
		// Random.Range's integer upper bound is exclusive, so every index can be picked; the array
		// needs at least one clip.
		sourceSound.clip = audioMonsterAttack[UnityEngine.Random.Range(0, audioMonsterAttack.Length)];
		sourceSound.Play();
	}
	public void playQuestCompleted(){
		sourceSound.clip = audioQuestCompleted;
		sourceSound.Play();
	}
	public void playShopBuy(){
		sourceSound.clip = audioShopBuy;
		sourceSound.Play();
	}
	public void offSound(){
		sourceSound.mute = true;
		sourceBackground.mute = true;
	}
	public void onSound(){
		sourceSound.mute = false;
		sourceBackground.mute = false;
	}
}
