/*
 * Drives a speed boost for a physics vehicle and reports a nitro gauge to the UI. carNitroVal
 * counts nitro spent: it climbs toward a cap read from ScManager while boosting, drains back to
 * zero otherwise, and the boost stops once it reaches the cap. Impulse mode runs from Update and
 * Acceleration mode from FixedUpdate, with the same gates: the vehicle controller enabled,
 * ScManager's nitro flag set and speed above 10. Every path that adds no force stops the audio and
 * hides the booster objects.
 */
using UnityEngine;
using UnityEngine.UI;
using GlobalStructs;

public class VehicleNitro : MonoBehaviour
{
    /// <summary>
    /// Picks which loop spends the gauge and pushes the car; the other loop leaves both alone.
    /// </summary>
    public Mode SelectedMode;
    private Rigidbody m_rigidbody;

    public float NitroForceVal = 10f;
    public float MaxVelocity = 50f;
    public KeyCode Key = KeyCode.N;
    public enum Mode { Acceleration, Impulse };

    /// <summary>
    /// Shown together while boosting and hidden on every other path; Start hides them all first.
    /// </summary>
    public GameObject[] NitroBoosters;
    public AudioClip NitroSound;
    public AudioClip NitroDumpSound;

    /// <summary>
    /// Both rates are gauge units per second, since they are scaled by frame time. With a cap of
    /// 50, a usage rate of 10 allows 5 seconds of boost, and a recharge rate of 5 takes 10 seconds
    /// to bring the gauge back to zero.
    /// </summary>
    public float NitroUsageSpeed = 10f;
    public float NitroRechargeSpeed = 5f;

    /// <summary>
    /// Nitro spent so far, from 0 up to maxNitroVal; a higher value means less boost left.
    /// </summary>
    private float carNitroVal;
    private float maxNitroVal;

    private Image imgNitroFg;

    void OnEnable()
    {
        m_rigidbody = GetComponent<Rigidbody>();
    }
    void Start()
    {
        carNitroVal = 0;
        // Read once here, so a later change to the ScManager value does not reach this vehicle.
        maxNitroVal = ScManager.Instance.MaxPlayerVehNitroVal;
        for (int i = 0; i < NitroBoosters.Length; i++)
        {
            NitroBoosters[i].SetActive(false);
        }
        // Only in this scene does the AudioSource get the nitro clip and the gauge get set to 1.
        if (Application.loadedLevelName == Scenes.Scene1)
        {
            GetComponent<AudioSource>().clip = NitroSound;
            
            UiManager.Instance.FncUpdateNitro(1);
           
        }
    }

    void Update()
    {
        // While the controller is disabled, the gauge is neither spent nor refilled and the UI is
        // not updated; only the boosters are hidden.
        if (GetComponent<EVP.VehicleController>().enabled == true)
        {
            // Sends the spent amount every frame; in Acceleration mode this is the value last set
            // in FixedUpdate.
            UiManager.Instance.FncUpdateNitro(carNitroVal);
            if (SelectedMode == Mode.Impulse)
            {
                if (ScManager.Instance.IsNitroOn == true)
                {
                    // At or below this speed the boost cannot start, and the gauge recovers as if
                    // nitro were off.
                    if (m_rigidbody.velocity.magnitude > 10)
                    {
                        // At the cap the boost stops, but the gauge only recovers once speed drops
                        // to 10 or below or nitro is switched off.
                        if (carNitroVal < maxNitroVal)
                        {
                            // MoveTowards never passes its target, so the value lands exactly on
                            // maxNitroVal and the else branch takes over on the next frame.
                            carNitroVal = Mathf.MoveTowards(carNitroVal, maxNitroVal, Time.deltaTime * NitroUsageSpeed);
                            if (!gameObject.GetComponent<AudioSource>().isPlaying)
                            {
                                gameObject.GetComponent<AudioSource>().Play();
                            }
                            for (int i = 0; i < NitroBoosters.Length; i++)
                            {
                                NitroBoosters[i].SetActive(true);
                            }
                            // VelocityChange ignores mass; scaled by the frame's time it adds
                            // NitroForceVal to speed per second, whatever the frame rate.
                            m_rigidbody.AddRelativeForce(Vector3.forward * NitroForceVal * Time.deltaTime, ForceMode.VelocityChange);
                        }
                        else
                        {
                            gameObject.GetComponent<AudioSource>().Stop();
                            for (int i = 0; i < NitroBoosters.Length; i++)
                            {
                                NitroBoosters[i].SetActive(false);
                            }
                        }
                    }
                    else
                    {
                        // Recovery also clamps, so the gauge never goes below zero.
                        carNitroVal = Mathf.MoveTowards(carNitroVal, 0, Time.deltaTime * NitroRechargeSpeed);

                        gameObject.GetComponent<AudioSource>().Stop();
                        for (int i = 0; i < NitroBoosters.Length; i++)
                        {
                            NitroBoosters[i].SetActive(false);
                        }
                    }
                }
                else
                {
                    carNitroVal = Mathf.MoveTowards(carNitroVal, 0, Time.deltaTime * NitroRechargeSpeed);

                    gameObject.GetComponent<AudioSource>().Stop();
                    for (int i = 0; i < NitroBoosters.Length; i++)
                    {
                        NitroBoosters[i].SetActive(false);
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < NitroBoosters.Length; i++)
            {
                NitroBoosters[i].SetActive(false);
            }
        }

    }

    void FixedUpdate()
    {
        if (GetComponent<EVP.VehicleController>().enabled == true)
        {
            if (SelectedMode == Mode.Acceleration)
            {
                if (ScManager.Instance.IsNitroOn == true)
                {
                    if (m_rigidbody.velocity.magnitude > 10)
                    {
                        if (carNitroVal < maxNitroVal)
                        {
                            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the
                            // gauge fills at NitroUsageSpeed per second of physics time.
                            carNitroVal = Mathf.MoveTowards(carNitroVal, maxNitroVal, Time.deltaTime * NitroUsageSpeed);
                            if (!gameObject.GetComponent<AudioSource>().isPlaying)
                            {
                                gameObject.GetComponent<AudioSource>().Play();
                            }
                            for (int i = 0; i < NitroBoosters.Length; i++)
                            {
                                NitroBoosters[i].SetActive(true);
                            }
                            // Acceleration mode ignores mass, and Unity applies it over the
                            // physics step, so speed rises by NitroForceVal per second with no
                            // deltaTime factor here.
                            m_rigidbody.AddRelativeForce(Vector3.forward * NitroForceVal, ForceMode.Acceleration);
                        }
                        else
                        {
                            gameObject.GetComponent<AudioSource>().Stop();
                            for (int i = 0; i < NitroBoosters.Length; i++)
                            {
                                NitroBoosters[i].SetActive(false);
                            }
                        }
                    }
                    else
                    {
                        carNitroVal = Mathf.MoveTowards(carNitroVal, 0, Time.deltaTime * NitroRechargeSpeed);

                        gameObject.GetComponent<AudioSource>().Stop();
                        for (int i = 0; i < NitroBoosters.Length; i++)
                        {
                            NitroBoosters[i].SetActive(false);
                        }
                    }
                }
                else
                {
                    carNitroVal = Mathf.MoveTowards(carNitroVal, 0, Time.deltaTime * NitroRechargeSpeed);

                    gameObject.GetComponent<AudioSource>().Stop();
                    for (int i = 0; i < NitroBoosters.Length; i++)
                    {
                        NitroBoosters[i].SetActive(false);
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < NitroBoosters.Length; i++)
            {
                NitroBoosters[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Only the UI gauge is set to 0; carNitroVal is unchanged, so the next Update shows the
    /// current spent amount again while the controller is enabled.
    /// </summary>
    public void FncResetNitro()
    {
        if (UiManager.Instance)
        {
            UiManager.Instance.FncUpdateNitro(0);
        }
    }
}
