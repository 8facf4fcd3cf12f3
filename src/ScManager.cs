using EVP;
using UnityEngine;

/// <summary>
/// The gameplay scene's manager: the mission limits, the nitro switch and the two cars that
/// VehicleManager shows for the saved picks.
/// </summary>
public class ScManager : MonoBehaviour {
    private static ScManager _instance = null;

    public static ScManager Instance {
        get { return _instance; }
    }

    void OnDestroy()
    {
        _instance = null;
    }
    #region Fields
    public float TotalMissionTime = 120;
    public float MaxPlayerVehFuel = 100;
    public float MaxEnemyVehHealth = 100;
    // A squared distance, as VehicleHandlerPlayer sends it: 40000 is 200 m.
    public float MaxDistFromEnemyVeh = 40000;
    public float MaxPlayerVehNitroVal = 50;

    public bool IsNitroOn;

    public GameObject VehiclePlayer;
    public GameObject VehicleEnemy;
    #endregion

    #region Unity Methods
    void Awake()
    {
        _instance = this;
        // Read here, before any Start: VehicleManager shows these same picks in its own Start.
        VehicleManager vehicleManager = GetComponent<VehicleManager>();
        VehiclePlayer = vehicleManager.PlayerVehicles[PlayerPrefs.GetInt(Prefs.IdPlayerVehicle)];
        VehicleEnemy = vehicleManager.EnemyVehicles[PlayerPrefs.GetInt(Prefs.IdEnemyVehicle)];
        FindObjectOfType<VehicleCameraController>().target = VehiclePlayer.transform;
    }
    #endregion

    #region Call Methods
    /// <summary>
    /// Ends the chase on the scene's side: nitro off and the player car no longer driven.
    /// </summary>
    public void FncEnemyDestroyed()
    {
        IsNitroOn = false;
        VehiclePlayer.GetComponent<VehicleController>().enabled = false;
    }
    #endregion
}
