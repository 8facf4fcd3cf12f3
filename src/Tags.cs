using UnityEngine;

/// <summary>
/// Tag strings for CompareTag and FindGameObjectWithTag; each must also exist in the project's tag
/// list, or Unity reports an error at lookup. ShowBasedOnPlayer matches Player by substring, so
/// tags containing it, like VehiclePlayer or BulletPlayer, count there.
/// </summary>
public class Tags
{
	// Tag of GameController
	public const string GameController							= "GameController";
	
	// Tag of GameObject Canvas
	public const string Canvas									= "Canvas";

	// Tag of Player
	public const string Player                    				= "Player";

	// Tag of Bullet
	public const string Bullet                    				= "Bullet";

	// Tag of BulletPlayer
	public const string BulletPlayer                    		= "BulletPlayer";

	// Tag of BulletEnemy
	public const string BulletEnemy                    			= "BulletEnemy";

	// Tag of Enemy
	public const string Enemy                     				= "Enemy";

	// Tag of Ground
	public const string Ground                    				= "Ground";

	// Tag of MainCamera
	public const string MainCamera                    			= "MainCamera";

	// Tag of Police
	public const string Police									= "Police";

	// Tag of Audience
	public const string Audience								= "Audience";

	// Tag of PoliceCar
	public const string PoliceCar								= "PoliceCar";

	// Tag of PoliceSpawner
	public const string PoliceSpawner							= "PoliceSpawner";

	// Tag of GameAudio
	public const string GameAudio								= "GameAudio";

	// Tag of Fps Camera
	public const string FpsCamera								= "FpsCamera";

	// Tag of VehiclePlayer
	public const string VehiclePlayer							= "VehiclePlayer";

	// Tag of VehicleEnemy
	public const string VehicleEnemy							= "VehicleEnemy";

	// Tag of Parking
	public const string Parking									= "Parking";

	//Tag of VehiclePlayerParker
	public const string VehiclePlayerParker						= "VehiclePlayerParker";

	//Tag of Package
	public const string Package									= "Package";

	//Tag of Water
	public const string Water									= "Water";
}
