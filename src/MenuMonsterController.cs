/*
 * Holds the menu monster's body-part sprite renderers and the UI object that GameLogic toggles.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuMonsterController : MonoBehaviour {
    public SpriteRenderer sprDamage, sprBody, sprLeftSpeedTop, sprLeftSpeedBottom, sprRightSpeedTop, sprRightSpeedBottom, sprTail;
    public GameObject objUIMonster;
}
