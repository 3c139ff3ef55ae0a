/*
 * Central static hub for AI traffic: it holds global settings, tag names and object pools for
 * cars, people, buses and cyclists. Awake loads one shared skin texture, from Resources or from a
 * file under persistentDataPath depending on a preference. Start reads the player's limits from
 * CyveviaPrefs, picks spawn-interval factors from the raw values, caps them (also by any
 * LimitarTrafegoNesseMapa in the scene) and fills the pools. The spawn methods take an object from
 * the front of a pool, place it, give it a waypoint and activate it; the Remove methods append it
 * back and deactivate it. Because all of this state is static, it is shared by every instance and
 * outlives the controller object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// /////////////////////////////////////////////
/// MEPAI_Traffic_System_Controller.cs :
/// /////////////////////////////////////////////
///

public class MEPAI_Traffic_System_Controller : MonoBehaviour
{    
    /// <summary>
    /// Static fields keep their values across scenes and instances. Start rewrites maxCars,
    /// maxPeds, maxBuses, the three spawn factors, tiposPassageirosAUsar, usarCiclistas,
    /// currentCars and currentPeds; this class never writes the other fields here.
    /// </summary>
    public static int desativadorDeSpawners = 3;
	public static int desativadorDeSpawnersMax = 3;
    public static float speedBoost = 1.2f;
    public static int tiposPassageirosAUsar = 0;
    public static bool useRealisticMovement = false;
    public static bool collisionsActivated = false;				
    /// <summary>
    /// The initial values of maxCars, maxPeds and maxBuses serve as fallbacks when the matching
    /// preference key is absent.
    /// </summary>
    public static int maxCars = 10;
	public static int currentCars = 0;
	public static int maxPeds = 10;
    /// <summary>
    /// Never read from preferences, so the cyclist pool always aims for this many objects.
    /// </summary>
    public static int maxCiclistas = 5;
    public static bool usarCiclistas = false;
    public static int currentPeds = 0;
	public static int maxBuses = 10;
	public static int currentBuses = 0;
	
	//Fator de alterção do intervalo de spawn de onibus em segundos...
	public static float intervaloPraSpawnFatorCars = 1f;
	public static float intervaloPraSpawnFatorBuses = 1f;
	public static float intervaloPraSpawnFatorPeds = 1f;
    
	public static bool trafegoMaisInteligente = false;
	public static float minDistanciaDoPlayerPraSpawn = 250f;
    public static float maxDistanciaDoPlayerPraSpawn = 400f;
    public static float minDistanciaDoPlayerPraSpawnPED = 150f;
    public static float maxDistanciaDoPlayerPraSpawnPED = 350f;
    public static bool usarLuzRealNosFaroisDosCarros = true;
	public static bool MEPAI_MelhorDetecaoDoPlayer = true;
    public static float distanciaMaximaPraAnimarAI = 30f;
	/// <summary>
	/// Preference keys that Start reads to get the player's chosen limits.
	/// </summary>
	public static string playerMaxPeds = "maxPeds";
    public static string playerMaxCars = "maxCars";
    public static string playerMaxBuses = "maxBuses";
	public static string strDecideSeVaiDescer = "DecideSeVaiDescer";
	public static string strTrocaDeLadoPraDescer = "TrocaDeLadoPraDescer";
	public static string strInvokeDesativaAnimator = "DesativaAnimator";
	public static string strMataPedestre = "MataPedestre";


	/// <summary>
	/// Intermediate path pieces built in Awake to locate the skin texture.
	/// </summary>
	private string skPBC_nomeDaTextura;
	private string skPBC_caminhoDaTexturaCompleta;
	private string skPBC_pastaDaSkinNoAparelho;
	private string skPBC_arquivoDaSkinNoAparelho;
	private string skPBC_caminhoArquivoSkinDaPasta;
	/// <summary>
	/// Shared skin texture, loaded only while it is null. OnDestroy sets it back to null so the
	/// next controller loads it again.
	/// </summary>
	public static Texture skPBC_skinAI = null;

	
	//// ////////////////////////////
	// TAGs USADAS PELAS IAs
	//// ////////////////////////////
	//
	public const string strTagPlayer = "Player";
	public const string strTagPlayer2 = "Player2";
	public const string strTagPlayerBlinker = "PlayerBlinkerLights";
	public const string strTagAIBus = "AIBus";
	public const string strTagAIColisorFrontal = "AIColFront";
	public const string strTagChao = "Chao";    
	
	//Outras tags que não são do player...
	public const string strTagForceAIStop = "CYVEVIAForceAIStop";
	public const string strTagPeds = "CYVEVIAPeds";
	public const string strTagPassageiroEntrando = "PassageiroEntrando";
	public const string strTagPassageiroSaindo = "PassageiroSaindo";    
    public const string strTagPassageiroAndando = "PedNaFrente";
	public const string strTagFinalDaLinha = "MandaTdDescer";
	public const string strTagPonto = "CYVEVIABusStop";
	public const string strTagPathsSaidaBus = "PathsSaidaBus";
	public const string strPathsCalcadaCabouDeDescer = "PathsCalcadaCabouDeDescer";


    //Pool para peds e autos e bus...
    public static List<GameObject> poolPeople = new List<GameObject>();
    public static List<GameObject> poolCar = new List<GameObject>();
    public static List<GameObject> poolBuses = new List<GameObject>();
    public static List<GameObject> poolCiclistas = new List<GameObject>();

	void Awake()
	{		
        try
        {
            // Resources path built from the "skin" preference, which defaults to "default".
            skPBC_nomeDaTextura = CyveviaPrefs.GetString("skin", "default");
            skPBC_caminhoDaTexturaCompleta = "onibus/pbc/skins/" + skPBC_nomeDaTextura;            
            skPBC_arquivoDaSkinNoAparelho = CyveviaPrefs.GetString("skinDaPasta","");
            skPBC_pastaDaSkinNoAparelho = Application.persistentDataPath + "/skins/pbc/";            
            skPBC_caminhoArquivoSkinDaPasta = skPBC_pastaDaSkinNoAparelho + skPBC_arquivoDaSkinNoAparelho;


            // When usarSkinEmbutida is 1 (the default), the texture comes from Resources;
            // otherwise it is read from persistentDataPath/skins/pbc/ plus the skinDaPasta file
            // name.
            if (CyveviaPrefs.GetInt("usarSkinEmbutida",1) == 1)
            {
                try
                {
                    // Unity's null check skips loading when an earlier controller already loaded
                    // the texture.
                    if (!skPBC_skinAI)
                    {
                        skPBC_skinAI = Resources.Load(skPBC_caminhoDaTexturaCompleta) as Texture;
                    }
                }
                catch { }
            }
            else
            {
                try
                {
                    if (!skPBC_skinAI)
                    {
                        // ReadAllBytes throws if the file is missing; the catch leaves
                        // skPBC_skinAI null.
                        byte[] dataImg = System.IO.File.ReadAllBytes(skPBC_caminhoArquivoSkinDaPasta);
                        // The 1x1 size is a placeholder, since LoadImage resizes the texture to
                        // the decoded image.
                        Texture2D tex = new Texture2D(1, 1, TextureFormat.RGB24, false);
                        tex.LoadImage(dataImg);
                        skPBC_skinAI = tex;
                    }
                }
                catch { }
            }
        }
        catch { }
    }

    
    /// <summary>
    /// Destroying the object triggers OnDestroy, which clears only the skin texture; static pools
    /// and counters stay as they are.
    /// </summary>
    public void DestroiCyveviaAITrafficController()
    {
        Debug.Log("Sistema de trafego destruido manualmente!");
        Destroy(gameObject);
    }


    void OnDestroy()
    {
        skPBC_skinAI = null;        
    }


    // Use this for initialization
    void Start()
    {
        // Calculando os maximos de carros e bus nesse cyveviaAiTrafficSistem
        maxCars = CyveviaPrefs.GetInt(playerMaxCars, maxCars);
        maxPeds = CyveviaPrefs.GetInt(playerMaxPeds, maxPeds);
        maxBuses = CyveviaPrefs.GetInt(playerMaxBuses, maxBuses);

        // Factors are picked from the preference values before the caps below apply. For example,
        // maxCars 200 gives factor 1 and then is capped to 100, while maxCars 120 gives 1.5 and is
        // also capped to 100.
        if (maxCars >= 150)
		{
			intervaloPraSpawnFatorCars = 1f;
		}        
		else if (maxCars >= 50)        
		{
			intervaloPraSpawnFatorCars = 1.5f;
		}
		else
		{
			intervaloPraSpawnFatorCars = 2f;
		}
		
		if (maxPeds >= 50)
		{
			intervaloPraSpawnFatorPeds = 1f;
		}   
		else if (maxPeds >= 25)
		{
			intervaloPraSpawnFatorPeds = 1.5f;
		}   
		else
		{
			intervaloPraSpawnFatorPeds = 2f;
		}
		
		// Since buses are later capped at 10, factor 1 happens only when the preference is 15 or
		// more. For example, 12 gives 1.5 and is then capped to 10.
		if (maxBuses >= 15)
		{
			intervaloPraSpawnFatorBuses = 1f;
		}
		else if (maxBuses >= 5)
		{
			intervaloPraSpawnFatorBuses = 1.5f;
		}
		else
		{
			intervaloPraSpawnFatorBuses = 2f;
		}
		
        //
        // Reduzindo os limites dos spawns de trafego...
        //
        if (maxCars >= 100)
        {
            maxCars = 100;
        }

        if (maxPeds >= 100)
        {
            maxPeds = 100;
        }

        if (maxBuses >= 10)
        {
            maxBuses = 10;
        }

        // Pegando os settings do terreno de tipos de peds que vai usar
        tiposPassageirosAUsar = CyveviaPrefs.GetInt("tiposPassageirosAUsar", 0);

        // Pegando os settings de uso de ciclistas que vai usar
        usarCiclistas = tiposPassageirosAUsar == 1;


        // Alterando os valores da fase com base nos lmites que o mapa tem...
        LimitarTrafegoNesseMapa limita = (LimitarTrafegoNesseMapa)FindObjectOfType(typeof(LimitarTrafegoNesseMapa));
        if (limita)
        {
            if (limita.limitAIBuses > 0)
            {
                if (maxBuses >= limita.limitAIBuses)
                {
                    maxBuses = limita.limitAIBuses;
                }
            }

            if (limita.limitAIPeds > 0)
            {                
                if (maxPeds >= limita.limitAIPeds)
                {
                    maxPeds = limita.limitAIPeds;
                }
            }

            if (limita.limitAICars > 0)
            {
                if (maxCars >= limita.limitAICars)
                {
                    maxCars = limita.limitAICars;
                }
            }
        }

		currentCars = 0;
		currentPeds = 0;

        //  Cria Pool de peds e autos 
        
        // Cria pool de carros
        if (maxCars > 0)
		{
			CreateRandomCarPool();
		}

        // Cria Pool de Pedestres Reais
        if (maxPeds > 0)
        {
            CreateRandomPeoplePool();
        }
		
        // Cria pool de onibus
        if (maxBuses > 0)
		{
			CreateRandomBusesPool();
		}

        // Cria Pool de Ciclistas
        if (usarCiclistas)
        {
            CreateRandomCiclistasPool();
        }
    }

    /// <summary>
    /// Does nothing when the car pool is empty. A pooled car without NovoAI_SegueWaypoint throws
    /// here, because this call is not wrapped in a catch.
    /// </summary>
    public static void CYVEVIASpawnCarroAgora(Vector3 posicao, Quaternion rotacao, Transform nextPath)
    {
        GameObject go = GetCarFromPool();

        if (go != null)
        {
            go.transform.position = posicao;
            go.transform.rotation = rotacao;                                                          
            go.GetComponent<NovoAI_SegueWaypoint>().waypoint = nextPath;                     
            go.SetActive(true);            
        }

    }

    /// <summary>
    /// Returning before taking from the pool means a null path costs no pooled pedestrian. The ref
    /// parameter is only read.
    /// </summary>
    public static void CYVEVIASpawnPedAgora(Vector3 posicao, Quaternion rotacao, ref Transform nextPath)
    {
        if (nextPath == null)
        {
            return;
        }

        GameObject go = GetPeopleFromPool();

        if (go != null)
        {
            go.transform.position = posicao;
            go.transform.rotation = rotacao;                                                          
            try
            {
                // A missing component is ignored, and the pedestrian is still activated without a
                // waypoint.
                go.GetComponent<PedsCYVEVIASegueWayPointSoPedestre>().waypoint = nextPath;
            }
            catch
            {
            }

            go.SetActive(true);            
        }

    }

    /// <summary>
    /// Same flow as CYVEVIASpawnPedAgora, but it draws from the cyclist pool and sets
    /// PedsCYVEVIASegueWayPointCiclista.
    /// </summary>
    public static void CYVEVIASpawnCiclistaAgora(Vector3 posicao, Quaternion rotacao, ref Transform nextPath)
    {
        if (nextPath == null)
        {
            return;
        }

        GameObject go = GetCiclistaFromPool();

        if (go != null)
        {
            go.transform.position = posicao;
            go.transform.rotation = rotacao;
            try
            {
                go.GetComponent<PedsCYVEVIASegueWayPointCiclista>().waypoint = nextPath;
            }
            catch
            {
            }

            go.SetActive(true);
        }

    }

    /// <summary>
    /// Any exception, such as a missing NovoAI_SegueWaypoint, is swallowed. By then the bus has
    /// already left the pool, so it stays inactive and outside every pool.
    /// </summary>
    public static void CYVEVIASpawnBusaoAgora(Vector3 posicao, Quaternion rotacao, Transform nextPath, string destinoLetreiro)
    {
        try
        {
            GameObject go = GetBusFromPool();

            if (go != null)
            {
                go.transform.position = posicao;
                go.transform.rotation = rotacao;
                go.GetComponent<NovoAI_SegueWaypoint>().waypoint = nextPath;               
                go.SetActive(true);
            }
        }
        catch { }
    }

	/// <summary>
	/// Routes by the ehBus flag: an object that has MEPAI_Bus but with ehBus false goes to the car
	/// pool.
	/// </summary>
	public static void RemoveCar(GameObject car)
    {
		MEPAI_Bus pb = car.GetComponent<MEPAI_Bus>();  
		bool temPB = false;
		
		if (pb != null)
		{
			temPB = pb.ehBus;
		}

		if (temPB)
		{
			PutBusIntoPool(car);
		}
		else
		{
			PutCarIntoPool(car);		
		}	
	}
	
	public static void RemovePed(GameObject ped)
	{
		PutPeopleIntoPool(ped);
	}

    public static void RemoveCiclista(GameObject cic)
    {
        PutCiclistaIntoPool(cic);
    }

    /// <summary>
    /// Skips the ehBus check, so the caller decides the object is a bus.
    /// </summary>
    public static void RemoveBus(GameObject bus)
    {
        PutBusIntoPool(bus);
    }

    /// <summary>
    /// Destroys only the objects currently sitting in the car, people and bus pools, then builds
    /// new pools. Active objects taken out earlier are untouched, and their Remove calls later
    /// append them to the new lists. The cyclist pool is left as it is, and these pools are rebuilt
    /// even when their maximum is 0.
    /// </summary>
    public static void MatarTodosCarros()
    {
        ClearCarPool();
        ClearPeoplePool();
        ClearBusesPool();

        CreateRandomCarPool();
        CreateRandomPeoplePool();
        CreateRandomBusesPool();
    }
	
	/// <summary>
	/// Random.Range with ints excludes the upper bound, so cicPed is 0 to 5. Female01 and Male03
	/// each get 2 chances in 6, while Male04 and the officer get 1 each.
	/// </summary>
	public static GameObject ReturnRandomPeople()
	{
		GameObject returnObj = null;
		int cicPed = UnityEngine.Random.Range(0, 6);
		
		switch (cicPed)
		{
			case 0:				
				returnObj = Instantiate(Resources.Load("pedsAI/Civilian_Female01"), Vector3.zero, Quaternion.identity) as GameObject;
			break;
			
			case 1:				
				returnObj = Instantiate(Resources.Load("pedsAI/Civilian_Female01"), Vector3.zero, Quaternion.identity) as GameObject;
			break;	
			
			case 2:				
				returnObj = Instantiate(Resources.Load("pedsAI/Civilian_Male03"), Vector3.zero, Quaternion.identity) as GameObject;
			break;
			
			case 3:				
				returnObj = Instantiate(Resources.Load("pedsAI/Civilian_Male03"), Vector3.zero, Quaternion.identity) as GameObject;
			break;
			
			case 4:				
				returnObj = Instantiate(Resources.Load("pedsAI/Civilian_Male04"), Vector3.zero, Quaternion.identity) as GameObject;
			break;	
			
			case 5:				
				returnObj = Instantiate(Resources.Load("pedsAI/Security_officer_Male01"), Vector3.zero, Quaternion.identity) as GameObject;
			break;			
		}

        // The catch covers a null returnObj, which happens when the loaded asset is not a
        // GameObject.
        try
        {
            returnObj.SetActive(false);
        }
        catch { }

        return returnObj;
	}

    /// <summary>
    /// Two low-poly prefabs, each with a 1 in 2 chance.
    /// </summary>
    public static GameObject ReturnRandomPeopleLowPoly()
    {
        GameObject returnObj = null;
        int cicPed = UnityEngine.Random.Range(0, 2);

        switch (cicPed)
        {
            case 0:
                returnObj = Instantiate(Resources.Load("pedsAI/low/low1"), Vector3.zero, Quaternion.identity) as GameObject;
                break;

            case 1:
                returnObj = Instantiate(Resources.Load("pedsAI/low/low2"), Vector3.zero, Quaternion.identity) as GameObject;
                break;
        }

        try
        {
            returnObj.SetActive(false);
        }
        catch { }

        return returnObj;
    }


    /// <summary>
    /// cicPed runs from 0 to 23: twenty prefabs from pedsAI/novos plus four from the basic set,
    /// each with a 1 in 24 chance.
    /// </summary>
    public static GameObject ReturnRandomPeopleComplete()
    {
        GameObject returnObj = null;
        int cicPed = UnityEngine.Random.Range(0, 24);

        switch (cicPed)
        {
            case 0:
                returnObj = Instantiate(Resources.Load("pedsAI/novos/Girl001"), Vector3.zero, Quaternion.identity) as GameObject;
            break;

            case 1:
                returnObj = Instantiate(Resources.Load("pedsAI/novos/Girl002"), Vector3.zero, Quaternion.identity) as GameObject;
            break;

            case 2:
                returnObj = Instantiate(Resources.Load("pedsAI/novos/Girl003"), Vector3.zero, Quaternion.identity) as GameObject;
            break;

            case 3:
                returnObj = Instantiate(Resources.Load("pedsAI/novos/Girl004"), Vector3.zero, Quaternion.identity) as GameObject;
            break;

            case 4:
                returnObj = Instantiate(Resources.Load("pedsAI/novos/Girl005"), Vector3.zero, Quaternion.identity) as GameObject;
            break;

            case 5:
                returnObj = Instantiate(Resources.Load("pedsAI/novos/Girl006"), Vector3.zero, Quaternion.identity) as GameObject;
            break;

            case 6:
                returnObj = Instantiate(Resources.Load("pedsAI/novos/Girl007"), Vector3.zero, Quaternion.identity) as GameObject;
            break;

            case 7:
                returnObj = Instantiate(Resources.Load("pedsAI/novos/Girl008"), Vector3.zero, Quaternion.identity) as GameObject;
            break;

            case 8:
                returnObj = Instantiate(Resources.Load("pedsAI/novos/Girl009"), Vector3.zero, Quaternion.identity) as GameObject;
            break;

            case 9:
                returnObj = Instantiate(Resources.Load("pedsAI/novos/Girl010"), Vector3.zero, Quaternion.identity) as GameObject;
            break;

            case 10:
                returnObj = Instantiate(Resources.Load("pedsAI/novos/Man001"), Vector3.zero, Quaternion.identity) as GameObject;
            break;

            case 11:
                returnObj = Instantiate(Resources.Load("pedsAI/novos/Man002"), Vector3.zero, Quaternion.identity) as GameObject;
            break;

            case 12:
                returnObj = Instantiate(Resources.Load("pedsAI/novos/Man003"), Vector3.zero, Quaternion.identity) as GameObject;
            break;

            case 13:
                returnObj = Instantiate(Resources.Load("pedsAI/novos/Man004"), Vector3.zero, Quaternion.identity) as GameObject;
            break;

            case 14:
                returnObj = Instantiate(Resources.Load("pedsAI/novos/Man005"), Vector3.zero, Quaternion.identity) as GameObject;
            break;

            case 15:
                returnObj = Instantiate(Resources.Load("pedsAI/novos/Man006"), Vector3.zero, Quaternion.identity) as GameObject;
            break;

            case 16:
                returnObj = Instantiate(Resources.Load("pedsAI/novos/Man007"), Vector3.zero, Quaternion.identity) as GameObject;
            break;

            case 17:
                returnObj = Instantiate(Resources.Load("pedsAI/novos/Man008"), Vector3.zero, Quaternion.identity) as GameObject;
            break;

            case 18:
                returnObj = Instantiate(Resources.Load("pedsAI/novos/Man009"), Vector3.zero, Quaternion.identity) as GameObject;
            break;

            case 19:
                returnObj = Instantiate(Resources.Load("pedsAI/novos/Man010"), Vector3.zero, Quaternion.identity) as GameObject;
            break;
                      
            case 20:
                returnObj = Instantiate(Resources.Load("pedsAI/Civilian_Female01"), Vector3.zero, Quaternion.identity) as GameObject;
				break;

			case 21:
                returnObj = Instantiate(Resources.Load("pedsAI/Civilian_Male03"), Vector3.zero, Quaternion.identity) as GameObject;
				break;

			case 22:
                returnObj = Instantiate(Resources.Load("pedsAI/Civilian_Male04"), Vector3.zero, Quaternion.identity) as GameObject;
				break;

			case 23:
                returnObj = Instantiate(Resources.Load("pedsAI/Security_officer_Male01"), Vector3.zero, Quaternion.identity) as GameObject;
                break;
        }

        try
        {
            returnObj.SetActive(false);
        }
        catch { }

        return returnObj;
    }

    public static GameObject ReturnRandomCiclista()
    {
        GameObject cicli = null;
        int cicPed = UnityEngine.Random.Range(0, 6);

        // The prefab name is built from the number, so the assets must be named ciclista0 to
        // ciclista5.
        cicli = Instantiate(Resources.Load("pedsAI/ciclistas/ciclista" + cicPed), Vector3.zero, Quaternion.identity) as GameObject;

        try
        {
            cicli.SetActive(false);
        }
        catch { }

        return cicli;
    }

    #region Pooling:
    /// <summary>
    /// Replaces the list without destroying what it held, which is why MatarTodosCarros clears
    /// first. Cars come from MEPAI_VehicleSlots.instance, and null results are skipped, so the pool
    /// can end up with fewer than maxCars entries.
    /// </summary>
    public static void CreateRandomCarPool()
	{
		poolCar = new List<GameObject>();
        MEPAI_VehicleSlots mvs = MEPAI_VehicleSlots.instance;

		for (int i = 0; i < maxCars; i++)
		{			
            GameObject obj = mvs.GetCar();
			if (obj != null)
			{					
				obj.SetActive(false);
                poolCar.Add(obj);
			}
		}
	}

    /// <summary>
    /// For each slot, picks a prefab by tiposPassageirosAUsar, removes its PedsCYVEVIASegueWayPoint
    /// and Passageiros components, and adds PedsCYVEVIASegueWayPointSoPedestre. That last component
    /// is the one CYVEVIASpawnPedAgora gives a waypoint.
    /// </summary>
    public static void CreateRandomPeoplePool()
    {
        poolPeople = new List<GameObject>();
        for (int i = 0; i < maxPeds; i++)
        {
            GameObject obj = null;

            // Selecionando o prefab da pool para usar na cena
            switch (tiposPassageirosAUsar)
            {
                case 0:
                    obj = ReturnRandomPeople();
                    break;
                case 1:
                    obj = ReturnRandomPeopleComplete();
                    break;
                case 2:
                    obj = ReturnRandomPeopleLowPoly();
                    break;
            }

            if (obj != null)
            {
                try
                {
                    try
                    {
                        // Destroy on a component takes effect at the end of the frame, not
                        // immediately.
                        Destroy(obj.GetComponent<PedsCYVEVIASegueWayPoint>());
                        Destroy(obj.GetComponent<Passageiros>());
                    }
                    catch { }

                    obj.AddComponent<PedsCYVEVIASegueWayPointSoPedestre>();
                }
                catch
                {
                }

                // Não pode setar o active true nesse caso somente no momento que rolar o spawner no mundo do trânsito AI
                poolPeople.Add(obj);

                // The ReturnRandom methods already deactivated the object; this keeps it inactive
                // after the component changes.
                obj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Builds exactly maxCiclistas attempts with no component swap, so each prefab must already
    /// carry PedsCYVEVIASegueWayPointCiclista.
    /// </summary>
    public static void CreateRandomCiclistasPool()
    {
        poolCiclistas = new List<GameObject>();
        for (int i = 0; i < maxCiclistas; i++)
        {
            GameObject obj = null;

            obj = ReturnRandomCiclista();

            if (obj != null)
            {                
                // Não pode setar o active true nesse caso somente no momento que rolar o spawner no mundo do trânsito AI
                poolCiclistas.Add(obj);

                obj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Buses come from MEPAI_BusesSlots.instance.GetBusRight(), and null results are skipped.
    /// </summary>
    public static void CreateRandomBusesPool()
    {
		MEPAI_BusesSlots mvs = MEPAI_BusesSlots.instance;
        poolBuses = new List<GameObject>();
		
		GameObject obj = null;
		for (int i = 0; i < maxBuses; i++)
		{				
			obj = mvs.GetBusRight();
            if (obj != null)
            {
                poolBuses.Add(obj);
                obj.SetActive(false);
            }
        }
	}

#region Iteradores do Trânsito
    /// <summary>
    /// Takes from the front while Put appends to the back, so the object idle the longest is reused
    /// first. Returns null when the pool is empty.
    /// </summary>
    public static GameObject GetCarFromPool()
    {
		if (poolCar.Count > 0)
		{
			GameObject selectedCar = poolCar[0];
			poolCar.RemoveAt(0);
			return selectedCar;
		}
		return null;
    }

    public static GameObject GetPeopleFromPool()
    {
		if (poolPeople.Count > 0)
        {
            GameObject selectedPed = poolPeople[0];
            poolPeople.RemoveAt(0);
            return selectedPed;
        }
        return null;
    }

    public static GameObject GetCiclistaFromPool()
    {
        if (poolCiclistas.Count > 0)
        {
            GameObject selectedCic = poolCiclistas[0];
            poolCiclistas.RemoveAt(0);
            return selectedCic;
        }
        return null;
    }

    public static GameObject GetBusFromPool()
    {
		if (poolBuses.Count > 0)
        {
            GameObject selectedBus = poolBuses[0];
            poolBuses.RemoveAt(0);
            return selectedBus;
        }
        return null;
    }

    /// <summary>
    /// There is no duplicate check: putting the same object back twice adds two entries, and both
    /// later spawns would move that one object.
    /// </summary>
    public static void PutCarIntoPool(GameObject obj)
    {
		poolCar.Add(obj);
        try
        {
            obj.SetActive(false);
        }
        catch { }
    }

    public static void PutPeopleIntoPool(GameObject obj)
    {
		poolPeople.Add(obj);
        try
        {
            obj.SetActive(false);
        }
        catch { }
    }

    public static void PutCiclistaIntoPool(GameObject obj)
    {
        poolCiclistas.Add(obj);
        try
        {
            obj.SetActive(false);
        }
        catch { }
    }

    public static void PutBusIntoPool(GameObject obj)
    {
		poolBuses.Add(obj);
        try
        {
            obj.SetActive(false);
        }
        catch { }
    }

#endregion
#region Método pra limpar pool:

    /// <summary>
    /// Walks backwards so each RemoveAt leaves the unvisited indices unchanged. Destroy takes
    /// effect at the end of the frame, and the list ends up null until CreateRandomCarPool runs.
    /// </summary>
    public static void ClearCarPool()
    {
        for (int i = poolCar.Count-1; i >= 0; i--)
        {
            GameObject obj = poolCar[i];
            poolCar.RemoveAt(i);
            Destroy(obj);
        }
        poolCar = null;
    }

    public static void ClearPeoplePool()
    {
        for (int i = poolPeople.Count - 1; i >= 0; i--)
        {
            GameObject obj = poolPeople[i];
            poolPeople.RemoveAt(i);
            Destroy(obj);
        }
        poolPeople = null;
    }

    public static void ClearBusesPool()
    {
        for (int i = poolBuses.Count - 1; i >= 0; i--)
        {
            GameObject obj = poolBuses[i];
            poolBuses.RemoveAt(i);
            Destroy(obj);
        }
        poolBuses = null;
    }
#endregion
#endregion

}
