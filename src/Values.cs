using UnityEngine;

public class Values : MonoBehaviour {

	//list of values to make sure we don't need to type the same numbers
	//over and over again	
	
	//number of the levels of the game
	public const int NumberOfLevels = 20;
	
	//the amount of money given to the player on the start of the game
	public const int GameStartMoney = 60000;
	
	//enemy soldier cannot see the player
	public const int SoldierCannotSeePlayer = 0;
	//enemy soldier gave warning to the player
	public const int SoldierWarned = 1;
	//when enemy soldier sees the player
	public const int SoldierSeePlayer = 2;
	
	//the money price for mission 1
	public const int Mission1Prize = 2000;
	//the money price for mission 2
	public const int Mission2Prize = 4000;
	//the money price for mission 3
	public const int Mission3Prize = 6000;
}
