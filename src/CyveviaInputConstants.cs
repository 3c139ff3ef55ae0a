/*
 * Holds shared static names for bus and camera controls: discrete actions, steering inputs and
 * second-monitor camera actions, plus keyboard steering settings. Every member is static, so
 * scripts read them through the class name without an instance, and nothing here uses the
 * MonoBehaviour base. The fields are neither const nor readonly, so a value changed at runtime is
 * seen by every reader.
 */
using UnityEngine;

public class CyveviaInputConstants : MonoBehaviour
{

    /// <summary>
    /// Each value is plain text, so any code that compares these names by string equality must
    /// match the capitals and spacing exactly.
    /// </summary>
    public static string strLeftBlinker = "Left Blinker";
    public static string strRightBlinker = "Right Blinker";
    public static string strTurnOffBlinkers = "Turn off Blinkers";
    public static string strTurnOnElectric = "Turn on Electric";
    public static string strTurnOnEngine = "Turn on Engine";
    public static string strTurnOffEngine = "Turn off Engine";
    public static string strAutomaticNeutral = "Automatic Neutral";
    public static string strAutomaticDrive = "Automatic Drive";
    public static string strAutomaticReverse = "Automatic Reverse";
    /// <summary>
    /// Manual gears are named Neutral, Reverse, then 1 to 6, and each is its own action. They are
    /// separate from the Gear Up and Gear Down pair further down.
    /// </summary>
    public static string strManualNeutral = "Manual Neutral";
    public static string strManualReverse = "Manual Reverse";
    public static string strManualGear1 = "Manual Gear 1";
    public static string strManualGear2 = "Manual Gear 2";
    public static string strManualGear3 = "Manual Gear 3";
    public static string strManualGear4 = "Manual Gear 4";
    public static string strManualGear5 = "Manual Gear 5";
    public static string strManualGear6 = "Manual Gear 6";
    public static string strClutch = "Clutch";
    public static string strInternalLights1 = "Internal Lights 1";
    public static string strInternalLights2 = "Internal Lights 2";
    public static string strInternalLights3 = "Internal Lights 3";
    public static string strLowBeam = "Low Beam";
    public static string strHighBeam = "High Beam";
    public static string strEmergencyLights = "Emergency Lights";
    public static string strHorn = "Horn";
    public static string strHandbrake = "Handbrake";
    public static string strAirConditioning = "Air Conditioning";
    public static string strManualGearUp = "Manual Gear Up";
    public static string strManualGearDown = "Manual Gear Down";
    public static string strCustomDisplayUp = "Custom Display Up";
    public static string strCustomDisplayDown = "Custom Display Down";
    public static string strControlSelection = "Control Selection";
    public static string strScreenshot = "Screenshot";
    public static string strPause = "Pause";
    public static string strCamera1 = "Camera 1";
    public static string strCamera2 = "Camera 2";
    public static string strCamera3 = "Camera 3";
    public static string strExtraControls = "Extra Controls";
    public static string strWeatherAndClimate = "Weather and Climate";
    /// <summary>
    /// Doors are named by side and numbered 1 to 4, which gives eight separate door actions.
    /// </summary>
    public static string strRightDoor1 = "Right Door 1";
    public static string strRightDoor2 = "Right Door 2";
    public static string strRightDoor3 = "Right Door 3";
    public static string strRightDoor4 = "Right Door 4";
    public static string strLeftDoor1 = "Left Door 1";
    public static string strLeftDoor2 = "Left Door 2";
    public static string strLeftDoor3 = "Left Door 3";
    public static string strLeftDoor4 = "Left Door 4";
    public static string strFreeCamera = "Free Camera";
    public static string strAltKeyAndMouseControl = "Alt Key and Mouse Control";
    public static string strOpenWindows = "Open Windows";
    public static string strOpenDriverWindow = "Open Driver Window";
    public static string strOpenEmergencyExit = "Open Emergency Exit";
    public static string strParasol = "Parasol";
    public static string strWipers = "Wipers";
    public static string strResetCam = "Reset Cam";
    /// <summary>
    /// The value is Buttons Cam, which differs from the wording of the field name.
    /// </summary>
    public static string strButtonsCamera = "Buttons Cam";
    
    // Steering
    public static string strJoySteeringWheel = "Joy Steering Wheel";
    /// <summary>
    /// The Joy entries name analog controller inputs. The Key entries name the keyboard
    /// counterparts for throttle, brake and turning.
    /// </summary>
    public static string strJoyThrottle = "Joy Throttle";
    public static string strJoyBrake = "Joy Brake";
    public static string strJoyClutch = "Joy Clutch";
    public static string strKeyThrottle = "Throttle";
    public static string strKeyBrake = "Brake";
    public static string strKeyLeftTurn = "Left Turn";
    public static string strKeyRightTurn = "Right Turn";

    // Segunda Câmera
    public static string strMovimentarCamera2 = "Toggle 2nd Monitor Movement";
    /// <summary>
    /// The first second-monitor action toggles whether that camera can move, and this one changes
    /// its position.
    /// </summary>
    public static string strAlternarPosCamera2 = "Change 2nd Monitor Cam Position";

    /// <summary>
    /// These are keyboard steering settings held in static fields, so a change to any of them
    /// applies to every reader at once.
    /// </summary>
    public static bool usarSensibilidadeTeclado = true;
    public static float tecladoMovementRate = 0.43f;
    public static float tecladoAutoCenterRate = 0.64f;

}
