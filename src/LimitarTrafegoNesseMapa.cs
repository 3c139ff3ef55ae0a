using UnityEngine;

/// <summary>Limita o tráfego da rua em qualquer cenário, só precisar colocar esse script num objeto qualquer na cena.</summary>
public class LimitarTrafegoNesseMapa : MonoBehaviour
{
    /// <summary>Limite de pedestres a ser abrangido nesse local.</summary>
    public int limitAIPeds;

    /// <summary>O limite de ônibus.</summary>
    public int limitAIBuses = 1;

    /// <summary>Limite de carros permitido.</summary>
    public int limitAICars = 10;
}
