/*
 * Keeps a list of inactive parked-car objects so they can be reused rather than created again.
 * Awake caches the main camera, then Start turns a saved percentage into the pool size and fills
 * the pool from MEPAI_VehicleSlots. GetParkedCarFromPool hands out cars from the front of the
 * list, and PutParkedCarIntoPool and RemoveParkedCar deactivate cars and add them back at the end.
 * When maxParkedCars is zero, every pool method returns at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class CYVEVIACarParkPool : MonoBehaviour
{
    /// <summary>
    /// Upper bound that the saved percentage is applied to in Start.
    /// </summary>
    private const int maxParkedCarsHardCoded = 300;
    public static int maxParkedCars = 200;
    public static float porcentagemParkedCars = 100f;
    public static float minDistFromCameraParkedCar = 300f;
    public static float maxDistFromCameraParkedCar = 600f;
    public static float timeToCheckDistParkedCar = 5f;
    public static bool podeSpawnarPertoPqReposicionouOBus = false;

    public static Transform curCamera;
    public static List<GameObject> poolParkedCars; //CRIA PRA PODER SÓ GIRAR ELES ENTRE OS PRE DEFINIDOS

    public static void CreateRandomParkedCarsPool()
    {
        poolParkedCars = new List<GameObject>();
        for (int x = 0; x < maxParkedCars; x++)
        {
            // Only non-null cars are kept, so the pool can end up with fewer than maxParkedCars
            // entries.
            GameObject carro = MEPAI_VehicleSlots.instance.GetParkedCar();
            if (carro != null)
            {
                carro.SetActive(false);
                poolParkedCars.Add(carro);
            }
        }
    }

    public static GameObject GetParkedCarFromPool()
    {
        if (maxParkedCars == 0)
            return null;

        if (poolParkedCars.Count > 0)
        {
            // Cars leave from the front and come back at the end, so reuse goes in arrival order.
            // The returned car is still inactive, and activating it is left to the caller.
            GameObject veh = poolParkedCars[0];
            poolParkedCars.RemoveAt(0);
            return veh;
        }
        else
        {
            return null;
        }
    }

    public static void PutParkedCarIntoPool(GameObject obj)
    {
        if (maxParkedCars == 0)
            return;

        if (obj != null)
        {
            poolParkedCars.Add(obj);
            try
            {
                obj.SetActive(false);
            }
            catch
            {

            }
        }
    }

    public static void ClearParkedCarPool()
    {
        if (maxParkedCars == 0)
            return;

        // Walks backwards so that each RemoveAt leaves the lower indexes still to be visited
        // unchanged.
        for (int i = poolParkedCars.Count - 1; i >= 0; i--)
        {
            GameObject selectedCar = poolParkedCars[i];
            poolParkedCars.RemoveAt(i);
            Destroy(selectedCar);
        }

        poolParkedCars = null;
    }

    void Awake()
    {
        curCamera = Camera.main.transform;
    }

    void Start()
    {
        // The stored value is a whole percentage. For example, 50 becomes 0.5 here, and then
        // maxParkedCars = (int)(300 * 0.5) = 150.
        porcentagemParkedCars = CyveviaPrefs.GetInt("porcentagemCarrosEstacionados", 100) * 0.01f;
    
        if (porcentagemParkedCars == 0)
        {
            // Zero turns off the pool, and no pool is built.
            maxParkedCars = 0;
            return;
        }
        else
        {
            maxParkedCars = (int)(maxParkedCarsHardCoded * porcentagemParkedCars);
        }
        CreateRandomParkedCarsPool();
    }

    public static void RemoveParkedCar(GameObject carro)
    {
        if (maxParkedCars == 0)
            return;

        PutParkedCarIntoPool(carro);
    }
}
