using System.IO;
using UnityEngine;
using Cyvevia;

/// <summary>
/// Carrega um onibus mod (V1) da pasta de mods com a skin escolhida; o CarregaBusNoInicio
/// cria este script na hora de carregar.
/// O .ini do mod (em ProtonPaths.pastaModsBuses) diz a pasta do onibus e a das skins, como le o
/// cenaEscolhaSkinPastaMod: [config] baseDir, busModels (_models.ini), busPhysics (_physics.ini);
/// [folders] skins. Os .ini de modelos e fisica usam as chaves do CarregaBusao (modelBase,
/// modelWheelFL_centerPosX, rigidbody_mass...). A skin (.txt da pasta das skins) diz a imagem de
/// cada parte: "modelBase=azul.png".
/// </summary>
public class CarregaModBusV1 : MonoBehaviour
{
    /// <summary>O validador do mod (ModBanV1).</summary>
    public ModBanV1 scriptModBan;

    /// <summary>As partes do modelo que vao inteiras pro busao (chaves do _models.ini).</summary>
    static readonly string[] chavesDasPartes =
    {
        "modelBase", "modelBase2", "modelBase3", "modelBase4", "modelBase5",
        "modelWindows", "modelDestinationDisplayGlass", "modelDestinationDisplay", "modelLineDisplay",
        "modelCockpitBase", "modelInternalGlass1", "modelInternalGlass2", "modelInternalGlass3",
    };

    /// <summary>As rodas, na ordem das rodas do EVP: FR, FL, RR, RL.</summary>
    static readonly string[] chavesDasRodas = { "modelWheelFR", "modelWheelFL", "modelWheelRR", "modelWheelRL" };

    /// <summary>
    /// Monta o onibus do arquivo do mod e da skin sobre a base BUSBASETESTE e devolve ele, ou null
    /// se nao conseguiu (mod ou modelo base inexistente). Manda o MD5 do .ini do mod pro scriptModBan checar.
    /// </summary>
    public GameObject LoadBusModV1(string arquivoDoMod, string skinDoMod)
    {
        string caminhoDoIni = ProtonPaths.pastaModsBuses + arquivoDoMod;
        if (!File.Exists(caminhoDoIni))
        {
            Debug.LogError("Mod inexistente! " + caminhoDoIni);
            return null;
        }

        scriptModBan.ChecaHashMD5(CyveviaUtils.CalculateMD5FromFile(caminhoDoIni));

        INIParser ini = new INIParser();
        ini.Open(caminhoDoIni);
        string pastaDoBus = ProtonPaths.pastaModsBuses + ini.ReadValue("config", "baseDir", "zzz") + "/";
        string pastaDasSkins = pastaDoBus + ini.ReadValue("folders", "skins", "skins") + "/";
        CYVEVIAIni iniDosModelos = new CYVEVIAIni(pastaDoBus + ini.ReadValue("config", "busModels", "_models.ini"));
        CYVEVIAIni iniDaFisica = new CYVEVIAIni(pastaDoBus + ini.ReadValue("config", "busPhysics", "_physics.ini"));
        ini.Close();

        if (!File.Exists(pastaDoBus + iniDosModelos.Get("modelBase", "")))
        {
            Debug.LogError("Mod sem o modelo base (modelBase): " + pastaDoBus);
            return null;
        }

        //a base do busao (os scripts do onibus), a mesma do CarregaBusao; o script do bus vem desligado
        GameObject bus = Instantiate(Resources.Load("BUSBASETESTE")) as GameObject;
        bus.name = Path.GetFileNameWithoutExtension(arquivoDoMod);
        bus.tag = "Player";
        CYVEVIAControlesBus controles = bus.GetComponent<CYVEVIAControlesBus>();
        controles.ehMod = true;

        Transform modelo = Filho(Filho(bus.transform, "meshCompleto"), "model");
        Quaternion rotacaoModelo = Quaternion.Euler(
            iniDosModelos.Get("modelRotX", 0f), iniDosModelos.Get("modelRotY", 0f), iniDosModelos.Get("modelRotZ", 0f));

        CYVEVIAIni iniDaSkin = new CYVEVIAIni(pastaDasSkins + skinDoMod);
        foreach (string chave in chavesDasPartes)
        {
            GameObject parte = CarregaParte(pastaDoBus, iniDosModelos, chave, iniDaSkin, pastaDasSkins);
            if (parte != null)
            {
                parte.transform.SetParent(modelo, false);
                parte.transform.localRotation = rotacaoModelo;
            }
        }

        Rigidbody corpo = bus.GetComponent<Rigidbody>();
        corpo.mass = iniDaFisica.Get("rigidbody_mass", 3500f);
        corpo.drag = iniDaFisica.Get("rigidbody_drag", 0f);
        corpo.angularDrag = iniDaFisica.Get("rigidbody_angularDrag", 0f);

        BoxCollider caixa = bus.GetComponent<BoxCollider>();
        caixa.center = new Vector3(iniDaFisica.Get("boxCollider_centerPosX", 0f), iniDaFisica.Get("boxCollider_centerPosY", 0f), iniDaFisica.Get("boxCollider_centerPosZ", 0f));
        caixa.size = new Vector3(iniDaFisica.Get("boxCollider_sizeX", 1f), iniDaFisica.Get("boxCollider_sizeY", 1f), iniDaFisica.Get("boxCollider_sizeZ", 1f));

        //rodas: pivo no centro da roda (o modelo dentro dele) e o colisor no mesmo ponto
        EVP.VehicleController scriptEVP = bus.GetComponent<EVP.VehicleController>();
        Transform rodas = Filho(bus.transform, "Wheels");
        for (int i = 0; i < chavesDasRodas.Length; i++)
        {
            string chave = chavesDasRodas[i];
            GameObject modeloRoda = CarregaParte(pastaDoBus, iniDosModelos, chave, iniDaSkin, pastaDasSkins);
            if (modeloRoda == null)
            {
                continue;
            }
            Vector3 centro = new Vector3(iniDosModelos.Get(chave + "_centerPosX", 0f), iniDosModelos.Get(chave + "_centerPosY", 0f), iniDosModelos.Get(chave + "_centerPosZ", 0f));
            Transform pivo = Filho(rodas, chave);
            pivo.localPosition = centro;
            modeloRoda.transform.SetParent(pivo, false);
            modeloRoda.transform.localRotation = rotacaoModelo;

            Transform colisor = Filho(rodas, chave + "_colisor");
            colisor.localPosition = centro;
            colisor.gameObject.AddComponent<WheelCollider>().radius = iniDaFisica.Get(i < 2 ? "axle1_wheelRadius" : "axle2_wheelRadius", 0.52f);
            scriptEVP.wheels[i].wheelTransform = pivo;
        }

        controles.enabled = true;

        Debug.Log("Mod carregado: " + arquivoDoMod + " (skin " + skinDoMod + ")");
        return bus;
    }

    /// <summary>Le o .obj da parte (se tem) e poe nela a textura que a skin da pra essa chave.</summary>
    GameObject CarregaParte(string pastaDoBus, CYVEVIAIni iniDosModelos, string chave, CYVEVIAIni iniDaSkin, string pastaDasSkins)
    {
        string arquivo = iniDosModelos.Get(chave, "");
        if (arquivo == "" || !File.Exists(pastaDoBus + arquivo))
        {
            return null;
        }
        GameObject parte = OBJLoader.LoadOBJFile(pastaDoBus + arquivo);

        string imagem = iniDaSkin.Get(chave, "");
        if (parte != null && imagem != "")
        {
            Texture2D textura = CyveviaUtils.CarregaTextura(pastaDasSkins + imagem);
            foreach (Renderer r in parte.GetComponentsInChildren<Renderer>())
            {
                r.material.mainTexture = textura;
            }
        }
        return parte;
    }

    /// <summary>O filho com esse nome, criado se falta.</summary>
    static Transform Filho(Transform pai, string nome)
    {
        Transform filho = pai.Find(nome);
        if (filho == null)
        {
            filho = new GameObject(nome).transform;
            filho.SetParent(pai, false);
        }
        return filho;
    }
}
