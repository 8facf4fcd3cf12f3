using UnityEngine;


/// <summary>
/// Shows exactly one player vehicle and one enemy vehicle, chosen by the indices saved in
/// PlayerPrefs.
/// </summary>
public class VehicleManager : MonoBehaviour 
{
	public GameObject[] PlayerVehicles;
	public GameObject[] EnemyVehicles;

	public enum VehicleTypes{PlayerVehicle, EnemyVehicle};
	public VehicleTypes VehicleType;


	//--------------------------------UNITY CALL BACKS-------------------------------\\
	void Start () 
	{
		// Everything is hidden first, so only the saved picks stay active, whatever the scene had
		// enabled.
		DeactivateAllVehicles();
		ActivateVehicles();
	}
	//--------------------------------UNITY CALL BACKS-------------------------------//
	///<summary>
	/// read what the Method name says
	/// </summary>
	private void ActivateVehicles()
	{
		// GetInt returns 0 for an unset key, so the first entry is the default; an index at or
		// past the array length throws.
		PlayerVehicles[PlayerPrefs.GetInt(Prefs.IdPlayerVehicle)].SetActive(true);
		EnemyVehicles[PlayerPrefs.GetInt(Prefs.IdEnemyVehicle)].SetActive(true);
	}
	///<summary>
	/// read what the Method name says
	/// </summary>
	private void DeactivateAllVehicles()
	{
		for(int i=0; i<PlayerVehicles.Length; i++)
		{
			PlayerVehicles[i].SetActive(false);
		}
		for(int i=0; i<EnemyVehicles.Length; i++)
		{
			EnemyVehicles[i].SetActive(false);
		}
	}
	///<summary>
	/// read what the Method name says
	/// </summary>
	private void FncActivateVehicle(VehicleTypes vehType, int vehId)
	{
		// Hides every vehicle of the given kind before showing the one at vehId, the same rule as
		// on Start.
		if(vehType == VehicleTypes.PlayerVehicle)
		{
			for(int i=0; i<PlayerVehicles.Length; i++)
			{
				PlayerVehicles[i].SetActive(false);
			}
			PlayerVehicles[vehId].SetActive(true);
		}
		if(vehType == VehicleTypes.EnemyVehicle)
		{
			for(int i=0; i<EnemyVehicles.Length; i++)
			{
				EnemyVehicles[i].SetActive(false);
			}
			EnemyVehicles[vehId].SetActive(true);
		}


	}
}
