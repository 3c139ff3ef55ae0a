using UnityEngine;

/// <summary>
/// Ajustes do cambio automatico do VPP de cada onibus. O CYVEVIAControlesBus copia estes
/// valores pro clutch e gearbox do VPVehicleController (e cria este script se faltar).
/// </summary>
public class CyveviaAlteraVPPManualPraAutomatico : MonoBehaviour
{
    /// <summary>Rotacao em que o conversor de torque trava.</summary>
    public float clutchLockRPM = 1000f;

    /// <summary>Vies da trava do conversor.</summary>
    public float clutchRatioBias = 0.5f;

    /// <summary>Relacoes das marchas pra frente e da re.</summary>
    public float[] fwdGearRatios = new float[] { 5f, 3f, 2f, 1.4f, 1f };
    public float[] revGearRatios = new float[] { 5f };

    /// <summary>Tempo da troca de marcha (s).</summary>
    public float gearTransitionTime = 0.3f;

    /// <summary>Intervalo minimo entre trocas (s).</summary>
    public float shiftInterval = 1f;

    /// <summary>Rotacao pra reduzir e pra subir a marcha.</summary>
    public float gearDownRPM = 1200f;
    public float gearUpRPM = 2600f;

    /// <summary>Marcha de saida.</summary>
    public int startGear = 1;

    /// <summary>Velocidade minima pra passar pra segunda (m/s).</summary>
    public float nextGearMinSpeed = 2f;
}
