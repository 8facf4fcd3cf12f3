/*
 * Key names for PlayerPrefs entries, grouped into progress, settings and vehicles. VehicleManager
 * reads the two vehicle keys as indexes into its vehicle arrays.
 */
using UnityEngine;

public class Prefs
{
	public const string FirstGameRun					= "FirstGameRun";
	public const string CurrentLevelId					= "CurrentLevelId";
	public const string UnlockedLevelId					= "UnlockedLevelId";
	public const string RateUsPopup						= "RateUsPopup";

	// Settings
	public const string VignetteVal                  	= "VignetteVal";
	public const string ColorVal                       	= "ColorVal";
	public const string Rain                       		= "Rain";
	public const string ControllerType					= "ControllerType";

	// Vehicles
	public const string IdPlayerVehicle					= "IdPlayerVehicle";
	public const string IdEnemyVehicle					= "IdEnemyVehicle";	
}
