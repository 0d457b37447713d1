using UnityEngine;

public class All_Variables : MonoBehaviour {

	//----Общие параметры---//
	public static int heightWorldField = 50;
	public static int widthWorldField = 50;
	//----------------------//

	//--------Player--------//
	//Добавленное количество очков здоровья при съедании еды
	public static int varAddHealthForEat = 5;
	//Добавленное количество опыта при съедании еды
	public static int varAddExpForEat = 3;
	//Добавленное количество опыта при убийстве монстра
	public static int varAddExpForMonster = 10;
	//Стоимость "улучшения персонажа за алмазы"
	public static int shopKitCost = 1000;
	//Количество опыта, для начала игры
	public static int startValueExp = 0;

	//----------------------//

	//--------Enemy---------//
	//расстояния, на котором монстры осознают появление игрока на игровом поле
	public static int enemyDistanceSpawn = 6;

	//растояние, необходимое, чтобы стоять напротив игрока (примерно) для атаки
	public static int enemyDistanceAttack = 5;

	//Радиус в рамках которого конечная точка перемещения вокруг игрока
	public static float enemyDistanceCoef = 0.1f;

	//Множитель скорости передвижения бота в сторону цели
	public static float enemyDistancePursuitCoef = 0.15f;

	//Установленное состояние спокойствия
	public static int enemyDistanceEat = 8;

	//Стандартное здоровье бота
	public static int standartMaxHp = 100;
	//скорость передвижения ботов
	public static int standartSpeed = 4;

	//количество урона, наносимого ботами
	public static int standartDamage = 15;

	//количество урона, наносимого игроком
	public static int standartPlayerDamage = 16;

	//Множитель улучшения скорости, за улучшения характеристик
	public static float improSpeedCoef = 0.1f;
	//Множитель улучшения здоровья, за улучшения характеристик
	public static float improHealthCoef = 10f;
	//Множитель улучшения урона, за улучшения характеристик
	public static float improDamageCoef = 0.2f;

	//Задержка перед следующим временным ускорением
	public static int temporalSpeedCoolDown = 40;
	//Продолжительность временного ускорения
	public static int temporalSpeedTime = 6;

	//Стоимость "улучшения персонажа за алмазы"
	public static int shopImproCost = 100;
	//Рост цены для улучшений
	public static int shopImproCostGrowth = 20;

	//Максимальная награда за просмотр видо-объявлений
	public static int maxRewardForAds = 1000;

	//Награда за квест
	public static int rewardForQuest = 100;
	//Задержка между квестами
	public static int questDelay = 120;

	//Длительность обездвиживания игрока при его окружении ботами
	public static int questImmobBot = 30;

	//Время ограничения просмотра видеороликов
	public static int adsRewardLimitTime = 10;

	public static int achiev_NeedKillBot = 10;
	public static int achiev_NeedEatBot = 10;
	public static int achiev_NeedEatFood = 1000;

	//Задержка между проигрываниями звуков Bot
	public static float botDelayRandSound = 10.0f;

	//----------------------//
}
