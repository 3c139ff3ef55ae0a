/*
 * Sorts each side's bus door scripts into entry and exit lists at Start. Each frame it toggles one
 * door's tahAberta flag from the keyboard. F5 or keypad divide, F6 or keypad multiply, F7 or
 * keypad minus, and F8 pick doors 0 to 3; holding either Shift picks the left array instead of the
 * right. The else-if chain handles at most one key per frame, in that order of precedence.
 */
using System.Collections.Generic;
using UnityEngine;

public class PortasBusNOVO : MonoBehaviour
{
    public CYVEVIACadaPortaBus[] PortasDireitas;
    public CYVEVIACadaPortaBus[] PortasEsquerdas;

    public List<CYVEVIACadaPortaBus> PortasEntradasDireitas = new List<CYVEVIACadaPortaBus>();
    public List<CYVEVIACadaPortaBus> PortasEntradasEsquerdas = new List<CYVEVIACadaPortaBus>();

    public List<CYVEVIACadaPortaBus> PortasSaidasDireitas = new List<CYVEVIACadaPortaBus>();
    public List<CYVEVIACadaPortaBus> PortasSaidasEsquerdas = new List<CYVEVIACadaPortaBus>();

    private void AtualizaListasDePortas()
    {
        // The lists are cleared first, so rebuilding them never adds duplicates.
        PortasEntradasDireitas.Clear();
        PortasEntradasEsquerdas.Clear();
        PortasSaidasDireitas.Clear();
        PortasSaidasEsquerdas.Clear();

        // A door with both ehEntrada and ehSaida set goes into both lists, and one with neither
        // goes into none.
        foreach (CYVEVIACadaPortaBus porta in PortasDireitas)
        {
            if (porta.ehEntrada)
            {
                PortasEntradasDireitas.Add(porta);
            }

            if (porta.ehSaida)
            {
                PortasSaidasDireitas.Add(porta);
            }
        }

        foreach (CYVEVIACadaPortaBus porta in PortasEsquerdas)
        {
            if (porta.ehEntrada)
            {
                PortasEntradasEsquerdas.Add(porta);
            }

            if (porta.ehSaida)
            {
                PortasSaidasEsquerdas.Add(porta);
            }
        }
    }

    /// <summary>
    /// The lists reflect the door flags as they are at Start; nothing here rebuilds them
    /// afterwards.
    /// </summary>
    void Start()
    {
        AtualizaListasDePortas();
    }

    void Update()
    {
        // GetKeyUp fires once on release, so one press toggles a door once. Shift is read with
        // GetKey at that moment.
        if ((Input.GetKeyUp(KeyCode.KeypadDivide) || Input.GetKeyUp(KeyCode.F5)))
        {
            //Classicas
            if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
            {
                // An index past the end of the array, or a missing array or element, throws and is
                // swallowed. A bus with fewer doors just ignores the key: for example, with two
                // right doors, F7 reaches index 2 and nothing happens.
                try
                {
                    PortasEsquerdas[0].tahAberta = !PortasEsquerdas[0].tahAberta;
                }
                catch
                {
                }
            }
            else
            {
                try
                {
                    PortasDireitas[0].tahAberta = !PortasDireitas[0].tahAberta;
                }
                catch
                {
                }
            }

        }
        else if ((Input.GetKeyUp(KeyCode.KeypadMultiply) || Input.GetKeyUp(KeyCode.F6)))
        {
            //Uma mais pra tras
            if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
            {
                try
                {
                    PortasEsquerdas[1].tahAberta = !PortasEsquerdas[1].tahAberta;
                }
                catch
                {
                }
            }
            else
            {
                try
                {
                    PortasDireitas[1].tahAberta = !PortasDireitas[1].tahAberta;
                }
                catch
                {
                }
            }
        }
        else if ((Input.GetKeyUp(KeyCode.KeypadMinus) || Input.GetKeyUp(KeyCode.F7)))
        {
            //Uma mais pra tras ->2
            if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
            {
                try
                {
                    PortasEsquerdas[2].tahAberta = !PortasEsquerdas[2].tahAberta;
                }
                catch
                {
                }
            }
            else
            {
                try
                {
                    PortasDireitas[2].tahAberta = !PortasDireitas[2].tahAberta;
                }
                catch
                {
                }
            }
        }
        else if (Input.GetKeyUp(KeyCode.F8))
        {
            //Ultima
            if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
            {
                try
                {
                    PortasEsquerdas[3].tahAberta = !PortasEsquerdas[3].tahAberta;
                }
                catch
                {
                }
            }
            else
            {
                try
                {
                    PortasDireitas[3].tahAberta = !PortasDireitas[3].tahAberta;
                }
                catch
                {
                }
            }
        }
    }
}
