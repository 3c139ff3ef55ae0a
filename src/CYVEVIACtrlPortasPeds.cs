/*
 * Runs a bus's doors and passenger places. At Start it fills shuffled lists of seated and standing
 * places and splits the right and left door arrays into entry and exit lists. ReservaLugar later
 * gives an entering passenger the first free place. Door toggles come from Update's button
 * handling or from the public AbreFechaPorta methods; each flips one door, plays its sound through
 * CYVEVIAControlesBus and then calls TemPortaDeSaidaAberta. A repeating timer clears the occupied
 * flag on places whose temGenteMesmo is false.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Cyvevia;

public class CYVEVIACtrlPortasPeds : MonoBehaviour
{

    /// <summary>
    /// Indexes 0 to 3 of each array are doors 1 to 4 for the AbreFechaPorta methods. A higher index
    /// is never toggled. If an index is missing, its toggle does nothing except the exit-door
    /// check.
    /// </summary>
    public CYVEVIACadaPortaBus[] PortasDireitas, PortasEsquerdas;
    /// <summary>
    /// AtualizaListasDePortas fills these from the two door arrays. A door flagged both ehEntrada
    /// and ehSaida is in both lists of its side, and a door with neither flag is in none.
    /// </summary>
    public List<CYVEVIACadaPortaBus> PortasEntradasDireitas = new List<CYVEVIACadaPortaBus>(), PortasEntradasEsquerdas = new List<CYVEVIACadaPortaBus>(), PortasSaidasDireitas = new List<CYVEVIACadaPortaBus>(), PortasSaidasEsquerdas = new List<CYVEVIACadaPortaBus>();
    /// <summary>
    /// Each Transform should carry a lugarNoBusao component; these arrays feed the place lists at
    /// Start and the periodic release.
    /// </summary>
    public Transform[] pedsEmPe, pedsSentados;
    CYVEVIAControlesBus scriptControleBus;
    /// <summary>
    /// These are built and reordered once in AtualizaListaDeLugares. ReservaLugar scans them in
    /// that order, so the order fixed at Start decides which free place is handed out first.
    /// </summary>
    public List<lugarNoBusao> listaLugaresSentados = new List<lugarNoBusao>(), listaLugaresEmPe = new List<lugarNoBusao>();
    public Transform localEsperarSaida;
    public bool EhPontoEsquerdo;

    /// <summary>
    /// Speed, compared with speedkmh, at or above which doors refuse to toggle while
    /// temAnjoDaGuarda is set. With 2, doors still toggle at 1.9 km/h but not at 2.0.
    /// </summary>
    float velocidadeAnjoDaGuardaPraPorta = 2;

    /// <summary>
    /// Runs every 30 seconds via Start. Any place whose temGenteMesmo is false gets tahOcupado
    /// cleared, which returns places that were reserved but never taken to ReservaLugar's pool.
    /// </summary>
    void LiberaLugaresOcupadosSemNinguem()
    {
        foreach (Transform cada in pedsSentados)
        {
            // The try sits inside the loop, so a seated Transform without lugarNoBusao skips only
            // that one place.
            try
            {
                lugarNoBusao thislugar = cada.GetComponent<lugarNoBusao>();
                if (!thislugar.temGenteMesmo)
                {
                    thislugar.tahOcupado = false;
                }
            }
            catch
            {

            }
        }
        // This loop has no try, so an exception here ends the call before the later standing
        // places are checked.
        foreach (Transform cada in pedsEmPe)
        {
            lugarNoBusao thislugar = cada.GetComponent<lugarNoBusao>();
            if (!thislugar.temGenteMesmo)
            {
                thislugar.tahOcupado = false;
            }
        }
    }

    /// <summary>
    /// Picks the first free seated place, or else the first free standing place. It marks the place
    /// occupied at once so no later caller gets it, and writes it into the passenger's Passageiros.
    /// Returns false and changes nothing when every place is taken. Example: all seats occupied and
    /// the second standing place free, so that Transform is reserved with passageiroSentadoNoBusao
    /// false.
    /// </summary>
    public bool ReservaLugar(Transform pedQueVaiEntrar)
    {
        Transform lugarQueVou = null;
        bool vouSentar = false;
        bool lugarAntesCatraca = false;

        // If the seated scan throws, for example on a null entry, lugarQueVou is still null, so
        // the standing list is tried next.
        try
        {
            foreach (lugarNoBusao cada in listaLugaresSentados)
            {
                if (!cada.tahOcupado)
                {
                    lugarQueVou = cada.transform;
                    cada.tahOcupado = true;
                    vouSentar = true;
                    lugarAntesCatraca = cada.ehAntesDaCatraca;
                    break;
                }
            }
        }
        catch
        {

        }

        try
        {
            if (lugarQueVou == null)
            {
                foreach (lugarNoBusao cada in listaLugaresEmPe)
                {
                    if (!cada.tahOcupado)
                    {
                        lugarQueVou = cada.transform;
                        cada.tahOcupado = true;
                        vouSentar = false;
                        lugarAntesCatraca = cada.ehAntesDaCatraca;
                        break;
                    }
                }
            }
        }
        catch
        {

        }

        // Unity's bool conversion treats both null and a destroyed Transform as false here.
        if (!lugarQueVou)
        {
            return false;
        }
        else
        {
            // These three fields are all the passenger is told about its place; the place was
            // already marked occupied above.
            Passageiros script = pedQueVaiEntrar.GetComponent<Passageiros>();
            script.meuLugarNoBusao = lugarQueVou;
            script.passageiroSentadoNoBusao = vouSentar;
            script.ehLugarAntesDaCatraca = lugarAntesCatraca;
            return true;
        }
    }

    /// <summary>
    /// Clearing first lets this run again without doubling entries. An exit-only door goes only
    /// into the Saidas list of its side.
    /// </summary>
    private void AtualizaListasDePortas()
    {
        PortasEntradasDireitas.Clear();
        PortasEntradasEsquerdas.Clear();
        PortasSaidasDireitas.Clear();
        PortasSaidasEsquerdas.Clear();

        foreach (CYVEVIACadaPortaBus cada in PortasDireitas)
        {
            if (cada.ehEntrada)
            {
                PortasEntradasDireitas.Add(cada);
            }
            if (cada.ehSaida)
            {
                PortasSaidasDireitas.Add(cada);
            }
        }

        foreach (CYVEVIACadaPortaBus cada in PortasEsquerdas)
        {
            if (cada.ehEntrada)
            {
                PortasEntradasEsquerdas.Add(cada);
            }
            if (cada.ehSaida)
            {
                PortasSaidasEsquerdas.Add(cada);
            }
        }
    }

    /// <summary>
    /// Fetched once. Every door toggle and TemPortaDeSaidaAberta use this reference without a null
    /// check, so the component must be on this GameObject.
    /// </summary>
    private void Awake()
    {
        try
        {
            scriptControleBus = GetComponent<CYVEVIAControlesBus>();
        }
        catch
        {
            scriptControleBus = null;
        }
    }

    /// <summary>
    /// Copies each place Transform's lugarNoBusao into the lists and passes both as arrays to
    /// Randomizer.RandomizadorDeListas.Randomize. It then rebuilds the lists from those arrays, so
    /// ReservaLugar's scan order is whatever order Randomize leaves. A second call would append
    /// every place again.
    /// </summary>
    void AtualizaListaDeLugares()
    {

        // One try covers both loops, so a failure in the seated loop also skips filling the
        // standing list.
        try
        {
            foreach (Transform cada in pedsSentados)
            {
                listaLugaresSentados.Add(cada.GetComponent<lugarNoBusao>());
            }
            foreach (Transform cada in pedsEmPe)
            {
                listaLugaresEmPe.Add(cada.GetComponent<lugarNoBusao>());
            }
        }
        catch
        {

        }

        lugarNoBusao[] arrayLugaresSentados = listaLugaresSentados.ToArray();
        lugarNoBusao[] arrayLugaresEmPe = listaLugaresEmPe.ToArray();

        Randomizer.RandomizadorDeListas.Randomize<lugarNoBusao>(arrayLugaresSentados);
        Randomizer.RandomizadorDeListas.Randomize<lugarNoBusao>(arrayLugaresEmPe);

        listaLugaresSentados.Clear();
        listaLugaresEmPe.Clear();

        listaLugaresSentados = arrayLugaresSentados.ToList<lugarNoBusao>();
        listaLugaresEmPe = arrayLugaresEmPe.ToList<lugarNoBusao>();
    }

    /// <summary>
    /// Places are built before doors, then the release timer starts: first run after 10 seconds,
    /// then every 30. InvokeRepeating finds the method by its string name, so renaming
    /// LiberaLugaresOcupadosSemNinguem stops the timer without any error.
    /// </summary>
    void Start()
    {
        AtualizaListaDeLugares();
        AtualizaListasDePortas();
        InvokeRepeating("LiberaLugaresOcupadosSemNinguem", 10, 30);
    }

    /// <summary>
    /// Toggles right door 1. When temAnjoDaGuarda is set and the bus is at speed, it returns at
    /// once. Otherwise it calls SetPodeAnimar before tahAberta flips, resets jaTocouCampainha for
    /// an exit door, and plays the sound for the new state. The other seven toggles repeat these
    /// steps with their own door.
    /// </summary>
    public void AbreFechaPortaDir1()
    {
        if (scriptControleBus.temAnjoDaGuarda)
        {
            if (scriptControleBus.speedkmh >= velocidadeAnjoDaGuardaPraPorta)
            {
                return;
            }
        }
        // A missing door or out-of-range index is swallowed here, and TemPortaDeSaidaAberta still
        // runs afterward. Only the early speed return skips that check.
        try
        {
            PortasDireitas[0].SetPodeAnimar();
            PortasDireitas[0].tahAberta = !PortasDireitas[0].tahAberta;
            if (PortasDireitas[0].ehSaida)
            {
                scriptControleBus.jaTocouCampainha = false;
            }
            if (PortasDireitas[0].tahAberta)
            {
                scriptControleBus.TocaSomPorta1Abrindo();
            }
            else
            {
                scriptControleBus.TocaSomPorta1Fechando();
            }
        }
        catch
        {

        }
        // Checking exit doors after each toggle means opening an exit door clears the stop request
        // right away.
        TemPortaDeSaidaAberta();
    }

    public void AbreFechaPortaDir2()
    {
        if (scriptControleBus.temAnjoDaGuarda)
        {
            if (scriptControleBus.speedkmh >= velocidadeAnjoDaGuardaPraPorta)
            {
                return;
            }
        }
        try
        {
            PortasDireitas[1].SetPodeAnimar();
            PortasDireitas[1].tahAberta = !PortasDireitas[1].tahAberta;
            if (PortasDireitas[1].ehSaida)
            {
                scriptControleBus.jaTocouCampainha = false;
            }
            if (PortasDireitas[1].tahAberta)
            {
                scriptControleBus.TocaSomPorta2Abrindo();
            }
            else
            {
                scriptControleBus.TocaSomPorta2Fechando();
            }
        }
        catch
        {

        }
        TemPortaDeSaidaAberta();
    }

    public void AbreFechaPortaDir3()
    {
        if (scriptControleBus.temAnjoDaGuarda)
        {
            if (scriptControleBus.speedkmh >= velocidadeAnjoDaGuardaPraPorta)
            {
                return;
            }
        }
        try
        {
            PortasDireitas[2].SetPodeAnimar();
            PortasDireitas[2].tahAberta = !PortasDireitas[2].tahAberta;
            if (PortasDireitas[2].ehSaida)
            {
                scriptControleBus.jaTocouCampainha = false;
            }
            if (PortasDireitas[2].tahAberta)
            {
                scriptControleBus.TocaSomPorta3Abrindo();
            }
            else
            {
                scriptControleBus.TocaSomPorta3Fechando();
            }
        }
        catch
        {

        }
        TemPortaDeSaidaAberta();
    }

    public void AbreFechaPortaDir4()
    {
        if (scriptControleBus.temAnjoDaGuarda)
        {
            if (scriptControleBus.speedkmh >= velocidadeAnjoDaGuardaPraPorta)
            {
                return;
            }
        }
        try
        {
            PortasDireitas[3].SetPodeAnimar();
            PortasDireitas[3].tahAberta = !PortasDireitas[3].tahAberta;
            if (PortasDireitas[3].ehSaida)
            {
                scriptControleBus.jaTocouCampainha = false;
            }
            if (PortasDireitas[3].tahAberta)
            {
                scriptControleBus.TocaSomPorta3Abrindo();
            }
            else
            {
                scriptControleBus.TocaSomPorta3Fechando();
            }
        }
        catch
        {

        }
        TemPortaDeSaidaAberta();
    }

    public void AbreFechaPortaEsq1()
    {
        if (scriptControleBus.temAnjoDaGuarda)
        {
            if (scriptControleBus.speedkmh >= velocidadeAnjoDaGuardaPraPorta)
            {
                return;
            }
        }
        try
        {
            PortasEsquerdas[0].SetPodeAnimar();
            PortasEsquerdas[0].tahAberta = !PortasEsquerdas[0].tahAberta;
            if (PortasEsquerdas[0].ehSaida)
            {
                scriptControleBus.jaTocouCampainha = false;
            }
            if (PortasEsquerdas[0].tahAberta)
            {
                scriptControleBus.TocaSomPortaEsquerda1Abrindo();
            }
            else
            {
                scriptControleBus.TocaSomPortaEsquerda1Fechando();
            }
        }
        catch
        {

        }
        TemPortaDeSaidaAberta();
    }

    public void AbreFechaPortaEsq2()
    {
        if (scriptControleBus.temAnjoDaGuarda)
        {
            if (scriptControleBus.speedkmh >= velocidadeAnjoDaGuardaPraPorta)
            {
                return;
            }
        }
        try
        {
            PortasEsquerdas[1].SetPodeAnimar();
            PortasEsquerdas[1].tahAberta = !PortasEsquerdas[1].tahAberta;
            if (PortasEsquerdas[1].ehSaida)
            {
                scriptControleBus.jaTocouCampainha = false;
            }
            if (PortasEsquerdas[1].tahAberta)
            {
                scriptControleBus.TocaSomPortaEsquerda2Abrindo();
            }
            else
            {
                scriptControleBus.TocaSomPortaEsquerda2Fechando();
            }
        }
        catch
        {

        }
        TemPortaDeSaidaAberta();
    }

    public void AbreFechaPortaEsq3()
    {
        if (scriptControleBus.temAnjoDaGuarda)
        {
            if (scriptControleBus.speedkmh >= velocidadeAnjoDaGuardaPraPorta)
            {
                return;
            }
        }
        try
        {
            PortasEsquerdas[2].SetPodeAnimar();
            PortasEsquerdas[2].tahAberta = !PortasEsquerdas[2].tahAberta;
            if (PortasEsquerdas[2].ehSaida)
            {
                scriptControleBus.jaTocouCampainha = false;
            }
            if (PortasEsquerdas[2].tahAberta)
            {
                scriptControleBus.TocaSomPortaEsquerda3Abrindo();
            }
            else
            {
                scriptControleBus.TocaSomPortaEsquerda3Fechando();
            }
        }
        catch
        {

        }
        TemPortaDeSaidaAberta();
    }

    public void AbreFechaPortaEsq4()
    {
        if (scriptControleBus.temAnjoDaGuarda)
        {
            if (scriptControleBus.speedkmh >= velocidadeAnjoDaGuardaPraPorta)
            {
                return;
            }
        }
        try
        {
            PortasEsquerdas[3].SetPodeAnimar();
            PortasEsquerdas[3].tahAberta = !PortasEsquerdas[3].tahAberta;
            if (PortasEsquerdas[3].ehSaida)
            {
                scriptControleBus.jaTocouCampainha = false;
            }
            if (PortasEsquerdas[3].tahAberta)
            {
                scriptControleBus.TocaSomPortaEsquerda3Abrindo();
            }
            else
            {
                scriptControleBus.TocaSomPortaEsquerda3Fechando();
            }
        }
        catch
        {

        }
        TemPortaDeSaidaAberta();
    }

    /// <summary>
    /// Door buttons act on release. Holding either Shift sends right-door buttons 1 to 4 to the
    /// matching left door. The else-if chain handles at most one door per frame, checking right
    /// buttons before left ones.
    /// </summary>
    void Update()
    {
        bool ehParaEsquerdaLOL = Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift);

        if (Input.GetButtonUp(CyveviaInputConstants.strRightDoor1))
        {
            if (ehParaEsquerdaLOL)
            {
                AbreFechaPortaEsq1();
            }
            else
            {
                AbreFechaPortaDir1();
            }
        }
        else if (Input.GetButtonUp(CyveviaInputConstants.strRightDoor2))
        {
            if (ehParaEsquerdaLOL)
            {
                AbreFechaPortaEsq2();
            }
            else
            {
                AbreFechaPortaDir2();
            }
        }
        else if (Input.GetButtonUp(CyveviaInputConstants.strRightDoor3))
        {
            if (ehParaEsquerdaLOL)
            {
                AbreFechaPortaEsq3();
            }
            else
            {
                AbreFechaPortaDir3();
            }
        }
        else if (Input.GetButtonUp(CyveviaInputConstants.strRightDoor4))
        {
            if (ehParaEsquerdaLOL)
            {
                AbreFechaPortaEsq4();
            }
            else
            {
                AbreFechaPortaDir4();
            }
        }     
        else if (Input.GetButtonUp(CyveviaInputConstants.strLeftDoor1))
        {
            // The dedicated left-door buttons toggle the left door whether or not Shift is held.
            AbreFechaPortaEsq1();
        }
        else if (Input.GetButtonUp(CyveviaInputConstants.strLeftDoor2))
        {
            AbreFechaPortaEsq2();
        }
        else if (Input.GetButtonUp(CyveviaInputConstants.strLeftDoor3))
        {
            AbreFechaPortaEsq3();
        }
        else if (Input.GetButtonUp(CyveviaInputConstants.strLeftDoor4))
        {
            AbreFechaPortaEsq4();
        }
    }

    /// <summary>
    /// Scans both exit lists fully and calls LigaParadaSolicitada(false) if any exit door is open,
    /// then returns whether one was. Example: left exit closed and right exit open, so simDir is
    /// true, the request is cleared and it returns true.
    /// </summary>
    public bool TemPortaDeSaidaAberta()
    {
        bool sim = false;
        bool simDir = false;
        for (int i = 0; i < PortasSaidasEsquerdas.Count; i++)
        {
            if (PortasSaidasEsquerdas[i].tahAberta)
            {
                sim = true;
            }
        }
        for (int i = 0; i < PortasSaidasDireitas.Count; i++)
        {
            if (PortasSaidasDireitas[i].tahAberta)
            {
                simDir = true;
            }
        }

        if (simDir || sim)
        {
            scriptControleBus.LigaParadaSolicitada(false);
        }

        return sim | simDir;
    }

    /// <summary>
    /// Returns true at the first open door in any of the four lists. Only doors flagged ehEntrada
    /// or ehSaida are listed, so an open door with neither flag is not seen, and a bus with no
    /// listed doors gives false.
    /// </summary>
    public bool TemAlgumaPortaAberta()
    {

        for (int i = 0; i < PortasEntradasDireitas.Count; i++)
        {
            if (PortasEntradasDireitas[i].tahAberta)
            {
                return true;
            }
        }

        for (int i = 0; i < PortasSaidasDireitas.Count; i++)
        {
            if (PortasSaidasDireitas[i].tahAberta)
            {
                return true;
            }
        }

        for (int i = 0; i < PortasEntradasEsquerdas.Count; i++)
        {
            if (PortasEntradasEsquerdas[i].tahAberta)
            {
                return true;
            }
        }

        for (int i = 0; i < PortasSaidasEsquerdas.Count; i++)
        {
            if (PortasSaidasEsquerdas[i].tahAberta)
            {
                return true;
            }
        }

        return false;
    }

    void VeSePodeSair()
    {
        if (EhPontoEsquerdo)
        {
            for (int i = 0; i < PortasSaidasEsquerdas.Count; i++)
            {
                bool abertaEssaAqui = PortasSaidasEsquerdas[i].tahAberta;
            }
        }
        else
        {
            for (int i = 0; i < PortasSaidasDireitas.Count; i++)
            {
                bool abertaEssaAqui = PortasSaidasDireitas[i].tahAberta;
            }
        }
    }
}
