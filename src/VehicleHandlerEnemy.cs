/*
 * Tracks an enemy car's health and shows or hides its waypoint and brake-point containers along
 * with the object's enabled state. Damage comes in through FncApplyDamage, scaled by a
 * level-adjusted DamagePerHit computed once in Start, and each hit reports the new health to
 * UiManager. When health reaches zero, it removes the SAICSmartAICar component, stops the body,
 * shows the detonation object and notifies ScManager and UiManager.
 */
using UnityEngine;

public class VehicleHandlerEnemy : MonoBehaviour {

    #region Variables.

    #region Public.
    public GameObject Detonation;
    public float MaxEnemyVehicleHealth = 100;
    public float DamagePerHit = 5f;

    public WayPointsHandler PathHandler;
    #endregion

    #region Private.
    [SerializeField]
    private float curEnemyVehicleHealth;
    private Transform mTransform;
    private Rigidbody mRigidbody;
    private SAICSmartAICar saicSmartAiCarScript;
    private float timerInformUiManagerDelay;
    #endregion
    #endregion

    #region Mono Functions.
    /// <summary>
    /// PathHandler must be assigned; containers left empty are skipped.
    /// </summary>
    void OnEnable()
    {
        if(PathHandler.WayPointsContainer)
        {
            PathHandler.WayPointsContainer.SetActive(true);
        }

        if (PathHandler.BrakePointsContainer)
        {
            PathHandler.BrakePointsContainer.SetActive(true);
        }
    }

    private void OnDisable()
    {
        if (PathHandler.WayPointsContainer)
        {
            PathHandler.WayPointsContainer.SetActive(false);
        }

        if (PathHandler.BrakePointsContainer)
        {
            PathHandler.BrakePointsContainer.SetActive(false);
        }
    }

    void Awake()
    {
        mTransform = transform;
        mRigidbody = GetComponent<Rigidbody>();
        saicSmartAiCarScript = GetComponent<SAICSmartAICar>();

        if (!Detonation)
        {
            // Needs a direct child named "Detonator-Base" when no detonation object is set in the
            // Inspector.
            Detonation = transform.Find("Detonator-Base").gameObject;
        }

        curEnemyVehicleHealth = MaxEnemyVehicleHealth;
    }

    void Start ()
    {
        // Runs once in Start, so re-enabling the object does not scale the value again. The
        // value stays positive only while DamagePerHit squared is above the level number: the
        // default 5 gives 4.8 on level 1 and 1 on level 20.
        DamagePerHit = DamagePerHit - ((PlayerPrefs.GetInt(Prefs.CurrentLevelId) + 1) / DamagePerHit);
    }
	
    void FixedUpdate()
    {
        // Velocity is held at zero on every physics step after destruction, not only once in
        // VehicleDestroyed.
        if(curEnemyVehicleHealth <= 0)
        {
            mRigidbody.velocity = new Vector3(0, 0, 0);
        }
    }
    #endregion

    #region Key Functions.
    /// <summary>
    /// Acts only while health is above zero, so hits after destruction are ignored and
    /// VehicleDestroyed runs once. With DamagePerHit 4.8, a damageForce of 10 removes 48 health.
    /// </summary>
    public void FncApplyDamage(float damageForce)
    {
        if (curEnemyVehicleHealth > 0)
        {
            float damageToApply = DamagePerHit * damageForce;
            curEnemyVehicleHealth -= damageToApply;

            UiManager.Instance.FncUpdateEnemyHealth(curEnemyVehicleHealth);

            if (curEnemyVehicleHealth <= 0)
            {
                curEnemyVehicleHealth = 0;
                VehicleDestroyed();
            }
        }
    }

    void VehicleDestroyed()
    {
        Destroy(saicSmartAiCarScript);
        mRigidbody.velocity = new Vector3(0, 0, 0);

        Detonation.SetActive(true);

        ScManager.Instance.FncEnemyDestroyed();
        UiManager.Instance.FncEnemyDestroyed(3);
    }
    #endregion

    #region Helper Functions.
    [System.Serializable]
    public class WayPointsHandler
    {
        public GameObject WayPointsContainer;
        public GameObject BrakePointsContainer;
    }

    void CustomTimer()
    {
        
    }
    #endregion
}
