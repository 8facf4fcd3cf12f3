using UnityEngine;

/// <summary>
/// Shared level count, starting money, prize and state constants; the soldier states are distinct
/// ids 0 to 2.
/// </summary>
public class Values 
{
	// number of levels to play
	public const int NumberOfLevels                   			= 20;

	// money to be displayed on screen on game start
	public const int GameStartMoney 							= 60000;


	// constants for soldier action
	public const int SoldierCannotSeePlayer						= 0;
	public const int SoldierWarned								= 1;
	public const int SoldierSeePlayer							= 2;

	// mission prizes
	public const int Mission1Prize                    			= 2000;
	public const int Mission2Prize                    			= 4000;
	public const int Mission3Prize                    			= 6000;
}
