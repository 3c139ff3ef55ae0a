/*
 * Gives a vehicle per-gear driving limits. At Start it records the VehicleController's
 * maxDriveForce, maxSpeedForward and forceCurveShape as defaults. If autoGenerateRatios is set, it
 * also derives per-gear arrays from those defaults. Every frame it applies the array entry for the
 * gear that VehicleAudioCyvevia reports, and falls back to the defaults when that gear has no
 * entry.
 */
using EVP;
using UnityEngine;

public class CyveviaEVP5AlteraForcaBusao : MonoBehaviour
{
    public VehicleController scriptController;
    public VehicleAudioCyvevia scriptAudio;
    private float defMaxDriveForce, defMaxSpeedForward, defForceCurveShape;
    public bool autoGenerateRatios = true;
    public float[] gearRatios, maxDriveForces, maxSpeedForwards;
    [Range(0.0001f, 0.9999f)]
    public float[] forceCurveShapes;

    /// <summary>
    /// References left empty in the inspector are looked up on this GameObject.
    /// </summary>
    private void Awake()
    {
        if (scriptController == null)
        {
            scriptController = GetComponent<VehicleController>();
        }
        if (scriptAudio == null)
        {
            scriptAudio = GetComponent<VehicleAudioCyvevia>();
        }
    }

    private void Start()
    {
        defMaxDriveForce = scriptController.maxDriveForce;
        defMaxSpeedForward = scriptController.maxSpeedForward;
        defForceCurveShape = scriptController.forceCurveShape;

        if (autoGenerateRatios)
        {
            if (gearRatios.Length == 0)
            {
                // Built-in tables only replace empty arrays; six entries give six gears.
                gearRatios = new float[] { 3f, 2f, 1.5f, 1.1f, 0.84f, 0.7f };
            }

            if (forceCurveShapes.Length == 0)
            {
                forceCurveShapes = new float[] { 0.02f, 0.08f, 0.1f, 0.2f, 0.2f, 0.2f };
            }

            maxDriveForces = new float[gearRatios.Length];
            maxSpeedForwards = new float[gearRatios.Length];

            // A lower ratio means less force and more top speed. With a default force of 1000 and
            // a top speed of 30, ratio 3 gives 3000 and 10, while ratio 0.84 gives 840 and about
            // 35.7.
            for (int i = 0; i < gearRatios.Length; i++)
            {
                maxDriveForces[i] = defMaxDriveForce * gearRatios[i];
                maxSpeedForwards[i] = defMaxSpeedForward / gearRatios[i];
            }
        }

        // Applies first-gear values at start. With autoGenerateRatios off, the inspector arrays
        // must already hold at least one entry.
        scriptController.maxDriveForce = maxDriveForces[0];
        scriptController.maxSpeedForward = maxSpeedForwards[0];
        scriptController.forceCurveShape = forceCurveShapes[0];
    }

    // Update is called once per frame
    void Update()
    {
        try
        {
            // m_gear counts from 1, so gear 1 reads index 0. Gear 0, or a gear past the end of any
            // array, throws, and the catch restores the defaults. Example: six entries and m_gear
            // 7 give index 6, which is out of range, so the defaults are used.
            int currentGear = scriptAudio.m_gear - 1;
            scriptController.maxDriveForce = maxDriveForces[currentGear];
            scriptController.maxSpeedForward = maxSpeedForwards[currentGear];
            scriptController.forceCurveShape = forceCurveShapes[currentGear];
        }
        catch
        {
            scriptController.maxDriveForce = defMaxDriveForce;
            scriptController.maxSpeedForward = defMaxSpeedForward;
            scriptController.forceCurveShape = defForceCurveShape;
        }
    }
}
