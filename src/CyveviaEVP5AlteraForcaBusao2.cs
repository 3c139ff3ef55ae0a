/*
 * Limits a vehicle's drive force and top speed in gears 1 and 2 as reported by
 * VehicleAudioCyvevia, and restores the VehicleController's recorded values in any other gear.
 */
using EVP;
using UnityEngine;

public class CyveviaEVP5AlteraForcaBusao2 : MonoBehaviour
    {
        public VehicleController scriptController;
        public VehicleAudioCyvevia scriptAudio;
        public bool useAutomatedLimits = true;
        private float defMaxDriveForce, defMaxSpeedForward, defForceCurveShape;
        public float maxDriveForceGear1, maxSpeedForwardGear1, forceCurveShape1, maxDriveForceGear2, maxSpeedForwardGear2, forceCurveShape2;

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

        /// <summary>
        /// The controller's values at Start become the defaults. With useAutomatedLimits set, gear
        /// values are scaled from them: a force of 1000 and a top speed of 30 give 700 and 24 in
        /// gear 1, and 800 and 27 in gear 2. Otherwise the inspector values are used.
        /// </summary>
        private void Start()
        {
            defMaxDriveForce = scriptController.maxDriveForce;
            defMaxSpeedForward = scriptController.maxSpeedForward;
            defForceCurveShape = scriptController.forceCurveShape;

            if (useAutomatedLimits)
            {
                maxDriveForceGear1 = defMaxDriveForce * 0.7f;
                maxSpeedForwardGear1 = defMaxSpeedForward * 0.8f;
                forceCurveShape1 = defForceCurveShape * 0.5f;

                maxDriveForceGear2 = defMaxDriveForce * 0.8f;
                maxSpeedForwardGear2 = defMaxSpeedForward * 0.9f;
                forceCurveShape2 = defForceCurveShape * 0.75f;
            }
        }

        // Update is called once per frame
        void Update()
        {
            // Runs every frame and writes only maxDriveForce and maxSpeedForward; forceCurveShape
            // keeps whatever value the controller has.
            switch (scriptAudio.m_gear)
            {
                case 1:
                    scriptController.maxDriveForce = maxDriveForceGear1;
                    scriptController.maxSpeedForward = maxSpeedForwardGear1;
                    break;

                case 2:
                    scriptController.maxDriveForce = maxDriveForceGear2;
                    scriptController.maxSpeedForward = maxSpeedForwardGear2;
                    break;

                default:
                    scriptController.maxDriveForce = defMaxDriveForce;
                    scriptController.maxSpeedForward = defMaxSpeedForward;
                    break;
            }
        }
    }
