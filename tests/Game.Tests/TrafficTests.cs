/*
 * Each test loads MOBILE1_cidade through LoadMap after the constructor has stored small pool sizes
 * and built the asset models. These are a car, a parked car, an AI bus with a body renderer for
 * its livery, and pedestrian models registered under pedsAI/. LoadMap fills the vehicle and bus
 * slot singletons before the map's first frame, so the static pools on
 * MEPAI_Traffic_System_Controller (aliased T) are built from these models. Put, Rua and Calcada
 * add the scene objects, and the tests drive them with Host frames and hand-sent trigger messages,
 * reading pool counts, positions and waypoints. Tests that load twice show the pools are rebuilt
 * from the prefs in force at each load.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Xunit;
using T = MEPAI_Traffic_System_Controller;

namespace Game.Tests
{
    /// <summary>
    /// Traffic and pedestrians on a small map built as a scene would have it: the map's AI sets are
    /// Resources prefabs (the Player gives them; the test hands them their models), the pedestrian
    /// models are Resources registered under the paths the controller loads, waypoints and lights
    /// are scene objects. Physics is plain, so where the engine would send a trigger message the test sends it.
    /// </summary>
    public class TrafficTests : GameTest
    {
        const string Mapa = "MOBILE1_cidade";
        static readonly string[] Peds = { "Civilian_Female01", "Civilian_Male03", "Civilian_Male04", "Security_officer_Male01" };

        /// <summary>
        /// These are set in the constructor, and xUnit makes a new instance for each Fact, so every
        /// test gets fresh models.
        /// </summary>
        readonly GameObject carro, estacionado, onibus;

        public TrafficTests()
        {
            NotFirstRun();
            CyveviaPrefs.SetString("mapa", Mapa);
            CyveviaPrefs.SetInt("maxCars", 3);
            CyveviaPrefs.SetInt("maxPeds", 3);
            CyveviaPrefs.SetInt("maxBuses", 2);
            // The car and bus models both carry the "AIBus" tag, a NovoAI_SegueWaypoint and a
            // BoxCollider. The parked model has no components added.
            carro = Modelo("carro", "AIBus", typeof(NovoAI_SegueWaypoint), typeof(BoxCollider));
            estacionado = Modelo("estacionado", "Untagged");
            onibus = Modelo("onibusAI", "AIBus", typeof(MEPAI_Bus), typeof(NovoAI_SegueWaypoint), typeof(BoxCollider), typeof(TrocaSkin_AI));
            var lataria = new GameObject("lataria").AddComponent<MeshRenderer>();
            // The child "lataria" is the only renderer listed for the livery, and the livery test
            // reads its texture.
            lataria.transform.SetParent(onibus.transform);
            // nomeDoOnibusAI "pbc" matches the resource path onibus/pbc/skins/default that the
            // livery test registers.
            onibus.GetComponent<TrocaSkin_AI>().nomeDoOnibusAI = "pbc";
            onibus.GetComponent<TrocaSkin_AI>().pecasPraMudarSkin = new Renderer[] { lataria };
            // This registers 24 models: the four in Peds, then novos/Girl01 to Girl10 and
            // novos/Man01 to Man10. ToString("00") turns 1 into "01" and leaves 10 as "10".
            foreach (string p in Peds.Concat(Enumerable.Range(1, 10).SelectMany(i => new[] { "novos/Girl0" + i.ToString("00"), "novos/Man0" + i.ToString("00") })))
            {
                Host.RegisterResource("pedsAI/" + p, Modelo(p, "CYVEVIAPeds", typeof(Animator), typeof(CapsuleCollider), typeof(Rigidbody)));
            }
        }

        static GameObject Modelo(string nome, string tag, params Type[] scripts)
        {
            // Host.NewAsset makes an asset rather than a scene object, so it is only cloned into
            // the scene, never found there itself.
            var go = Host.NewAsset(nome);
            go.tag = tag;
            foreach (Type t in scripts) go.AddComponent(t);
            return go;
        }

        /// <summary>
        /// Loads the map as carregaMapa does. The map's AI sets (the Resources prefabs MEPCONTROL.Awake
        /// instantiates) get their vehicle models, and the scene's own objects go in, before its first frame.
        /// </summary>
        void LoadMap(Action cena = null)
        {
            SceneManager.LoadScene(Mapa);
            // The pending load is processed now, so the slot singletons exist and can be filled
            // before any frame runs.
            Host.ProcessPendingLoads();
            MEPAI_VehicleSlots.instance.carros = new[] { carro };
            MEPAI_VehicleSlots.instance.carrosEstacionados = new[] { estacionado };
            MEPAI_BusesSlots.instance.onibusDireita = new[] { onibus };
            // The scene objects from cena are added after the slots are filled and before the
            // first frame, so both are in place when that frame builds the pools.
            cena?.Invoke();
            Host.Frame();
        }

        /// <summary>A scene object whose serialized fields are set before its Awake, as in a scene file.</summary>
        static C Put<C>(string nome, Action<C> campos) where C : Component
        {
            var go = new GameObject(nome);
            // Awake is deferred while the object is inactive, so the fields set in campos are
            // already there when SetActive(true) runs it.
            go.SetActive(false);
            C c = go.AddComponent<C>();
            campos(c);
            go.SetActive(true);
            return c;
        }

        /// <summary>A street of car waypoints in order along z (a car follows the next sibling).</summary>
        static Transform Rua(params float[] zs)
        {
            var rua = new GameObject("rua").transform;
            foreach (float z in zs)
            {
                var w = new GameObject("w" + z).transform;
                w.position = new Vector3(0, 0, z);
                // Children keep the order of the arguments, not the order of z. Rua(300, 250, 200)
                // therefore runs toward smaller z.
                w.SetParent(rua);
            }
            return rua;
        }

        /// <summary>A path of walker waypoints (PedsCYVEVIAWayPoint), each pointing at the next, along z.</summary>
        static Transform[] Calcada(params float[] zs)
        {
            // The root must exist first so that the "add calcada/p<i>" command finds its parent.
            new GameObject("calcada");
            var pts = zs.Select((z, i) =>
            {
                Player.Commands.Run("add calcada/p" + i + " PedsCYVEVIAWayPoint");   // as the Player puts one in
                Transform p = GameObject.Find("calcada/p" + i).transform;
                p.position = new Vector3(0, 0, z);
                return p;
            }).ToArray();
            // Each point is linked to the next; the last point keeps no nextWayPoint.
            for (int i = 0; i + 1 < pts.Length; i++) pts[i].GetComponent<PedsCYVEVIAWayPoint>().nextWayPoint = pts[i + 1];
            return pts;
        }

        [Fact]
        public void MapBuildsThePoolsFromThePrefsAndTheMapLimitAndKillZonesTakeBack()
        {
            CyveviaPrefs.SetInt("maxCars", 40);
            CyveviaPrefs.SetInt("maxPeds", 30);
            CyveviaPrefs.SetInt("maxBuses", 4);
            CyveviaPrefs.SetInt("tiposPassageirosAUsar", 1);
            // The map limit is placed before the first frame so the pools see it.
            LoadMap(() => Put<LimitarTrafegoNesseMapa>("limite", l => { l.limitAICars = 5; l.limitAIBuses = 2; }));

            // Cars and buses take the map limit over the prefs (5 of 40, 2 of 4), pedestrians keep
            // 30, and the cyclist pool holds 5.
            Assert.Equal(new[] { 5, 30, 2, 5 }, new[] { T.poolCar.Count, T.poolPeople.Count, T.poolBuses.Count, T.poolCiclistas.Count });
            Assert.True(T.poolPeople.All(p => !p.activeSelf && p.GetComponent<PedsCYVEVIASegueWayPointSoPedestre>() != null));
            // The car spawn factor is 2 with this 5-car pool; in the cap test a 100-car pool gives
            // 1.
            Assert.Equal(2f, T.intervaloPraSpawnFatorCars);

            var rua = new GameObject("rua").transform;
            T.CYVEVIASpawnBusaoAgora(new Vector3(0, 0, 5), Quaternion.identity, rua, "");
            GameObject bus = UnityEngine.Object.FindObjectOfType<MEPAI_Bus>().gameObject;
            Assert.Equal(new Vector3(0, 0, 5), bus.transform.position);
            // Spawning one bus takes it from the pool of 2, leaving 1, and the kill zone brings
            // the count back to 2.
            Assert.Single(T.poolBuses);
            // The kill zone's trigger, as the engine would send it when the bus drives in.
            new GameObject("kill").AddComponent<CYVEVIAKillBus>().SendMessage("OnTriggerEnter", bus.GetComponent<Collider>());
            Assert.False(bus.activeSelf);
            Assert.Equal(2, T.poolBuses.Count);

            Calcada(0, 50);
            // The Run call takes a position, a quaternion's four parts and the path of the
            // waypoint, and returns "ok".
            Assert.Equal("ok", Run("call MEPAI_Traffic_System_Controller.CYVEVIASpawnPedAgora 0,0,0 0,0,0,1 calcada/p1"));
            GameObject ped = UnityEngine.Object.FindObjectOfType<PedsCYVEVIASegueWayPointSoPedestre>().gameObject;
            Assert.Equal(29, T.poolPeople.Count);
            new GameObject("killPed").AddComponent<CYVEVIAKillPessoas>().SendMessage("OnTriggerEnter", ped.GetComponent<Collider>());
            // The pedestrian pool goes from 30 to 29 at the spawn and back to 30 when the kill
            // zone takes the walker.
            Assert.Equal(30, T.poolPeople.Count);
            Assert.False(ped.activeSelf);
        }

        [Fact]
        public void SpawnPointsPutCarsAndWalkersOnTheirPathsOnlyWithinTheSpawnDistanceOfTheCamera()
        {
            LoadMap();
            MEPAI_Spawner Spawner(Transform w, MEPAI_Spawner.TipoSpawn tipo)
            {
                var s = w.gameObject.AddComponent<MEPAI_Spawner>();
                s.tipo = tipo;
                // Each spawner is given an interval of 1, which the controller multiplies by its
                // factor.
                s.intervaloPraSpawn = 1f;   // times the controller's factor, 2 for 3 cars and 3 walkers
                return s;
            }
            Transform longe = Rua(300, 250, 200), perto = Rua(20, 60);   // the camera is near the origin
            Spawner(longe.GetChild(0), MEPAI_Spawner.TipoSpawn.Carro);
            Spawner(perto.GetChild(0), MEPAI_Spawner.TipoSpawn.Carro);
            Transform[] calcada = Calcada(200, 190);
            Spawner(calcada[0], MEPAI_Spawner.TipoSpawn.Pedestre);

            Host.Frames(110);
            var carro = Find<NovoAI_SegueWaypoint>();
            Assert.Single(UnityEngine.Object.FindObjectsOfType<NovoAI_SegueWaypoint>());
            // The one car comes from the far street. It starts on its first waypoint (300),
            // already heads for the second (250) and lies between them.
            Assert.Same(longe.GetChild(1), carro.waypoint);
            Assert.InRange(carro.transform.position.z, 250f, 300f);
            // The street runs toward smaller z, so the car faces back, within one degree.
            Assert.Equal(0f, Vector3.Angle(Vector3.back, carro.transform.forward), 1);
            var ped = Find<PedsCYVEVIASegueWayPointSoPedestre>();
            Assert.Same(calcada[1], ped.waypoint);
            // The walker started at 200 and is heading for 190, so its z has dropped but is still
            // above 195.
            Assert.InRange(ped.transform.position.z, 195f, 200f);
            Host.Frames(100);
            Assert.Single(T.poolCar);
            // After 100 more frames each pool of 3 holds 1, so two cars and two walkers are out.
            Assert.Single(T.poolPeople);
        }

        [Fact]
        public void PoolSizesCapAtTheirMaximaAndFollowThePedestrianType()
        {
            CyveviaPrefs.SetInt("maxCars", 150);
            CyveviaPrefs.SetInt("maxPeds", 120);
            CyveviaPrefs.SetInt("maxBuses", 50);
            LoadMap();
            // The pools cap at 100 cars, 100 pedestrians and 10 buses whatever the prefs ask, and
            // both spawn factors are 1 at these sizes.
            Assert.Equal(new[] { 100, 100, 10 }, new[] { T.poolCar.Count, T.poolPeople.Count, T.poolBuses.Count });
            Assert.Equal(1f, T.intervaloPraSpawnFatorCars);
            Assert.Equal(1f, T.intervaloPraSpawnFatorBuses);
            // With no pedestrian type stored, the pool uses the Civilian models and none of the
            // "low" ones.
            Assert.Contains(T.poolPeople, p => p.name.StartsWith("Civilian"));
            Assert.DoesNotContain(T.poolPeople, p => p.name.StartsWith("low"));

            CyveviaPrefs.SetInt("maxCars", 0);
            CyveviaPrefs.SetInt("maxPeds", 4);
            CyveviaPrefs.SetInt("tiposPassageirosAUsar", 2);
            LoadMap();
            Assert.True(T.poolPeople.All(p => p.name.StartsWith("low")));
            // maxCars 0 leaves cyclists off and the car pool empty. GetCarFromPool then gives
            // null, checked with Unity's ==.
            Assert.False(T.usarCiclistas);
            Assert.True(T.GetCarFromPool() == null);
        }

        [Fact]
        public void CarFollowsItsStreetSlowsForWhatIsInFrontAndStopsWhenThePlayerHitsIt()
        {
            // Collisions must be on for the player's hit below to stop the car.
            CyveviaPrefs.SetInt("temColisao", 1);   // the extras screen's collisions option
            LoadMap();
            Transform rua = Rua(10, 40);
            T.CYVEVIASpawnCarroAgora(Vector3.zero, Quaternion.identity, rua.GetChild(0));
            var carro = UnityEngine.Object.FindObjectOfType<NovoAI_SegueWaypoint>();
            Host.Frames(100);
            Assert.Same(rua.GetChild(1), carro.waypoint);
            // After 100 frames the car has passed the first waypoint at 10 and targets the one at
            // 40.
            Assert.True(carro.transform.position.z > 10f);

            // Something blocking the lane 2 m ahead: the engine sends OnTriggerStay every physics step.
            var bloqueio = new GameObject("bloqueio") { tag = "CYVEVIAForceAIStop" }.AddComponent<BoxCollider>();
            bloqueio.transform.position = carro.transform.position + new Vector3(0, 0, 2);
            // Sixty messages with a frame after each stand in for the physics steps. The car stops
            // at zero speed somewhere between 17 and 39.
            for (int i = 0; i < 60; i++) { carro.SendMessage("OnTriggerStay", bloqueio); Host.Frame(); }
            float parado = carro.transform.position.z;
            Assert.Equal(0f, carro.currentSpeed);
            Assert.InRange(parado, 17f, 39f);

            var jogador = Find<PlayerCollision>();   // on the player's bus
            jogador.SendMessage("OnTriggerEnter", carro.GetComponent<Collider>());
            Host.Frames(100);
            Assert.True(carro.bateu);
            // After the player hits it, the car is marked as hit and does not move from where it
            // stopped.
            Assert.Equal(parado, carro.transform.position.z);
            Assert.True(carro.gameObject.activeSelf);
            Host.Frames(350);
            // It stays active for the first 100 frames and is back in the pool, inactive, by 450
            // frames, which returns the car count to 3.
            Assert.False(carro.gameObject.activeSelf);
            Assert.Equal(3, T.poolCar.Count);

            // The older walker/vehicle script: its rays find nothing here, so it keeps going to its waypoint.
            var velho = Put<CYVEVIATraffic_PedWalk>("velho", v => { v.gameObject.AddComponent<Animator>(); v.posicaoDosRaycast = v.transform; v.waypoint = rua.GetChild(0); });
            Host.Frames(20);
            Assert.True(velho.transform.position.z > 0.5f);
        }

        [Fact]
        public void ParkedCarPoolIsSizedByThePercentageAndZeroLeavesItEmpty()
        {
            CyveviaPrefs.SetInt("porcentagemCarrosEstacionados", 50);
            LoadMap(() => Player.Scenes.AddRoot("CarParkPool", typeof(CYVEVIACarParkPool)));
            // A parked-car percentage of 50 gives a pool of 150.
            Assert.Equal(150, CYVEVIACarParkPool.poolParkedCars.Count);
            GameObject carro = CYVEVIACarParkPool.GetParkedCarFromPool();
            // The "(Clone)" name shows the parked car is an instance of the "estacionado" model.
            Assert.Equal("estacionado(Clone)", carro.name);
            CYVEVIACarParkPool.RemoveParkedCar(carro);
            // After taking a car and removing it, the pool is back at 150.
            Assert.Equal(150, CYVEVIACarParkPool.poolParkedCars.Count);

            CyveviaPrefs.SetInt("porcentagemCarrosEstacionados", 0);
            LoadMap(() => Player.Scenes.AddRoot("CarParkPool", typeof(CYVEVIACarParkPool)));
            Assert.Equal(0, CYVEVIACarParkPool.maxParkedCars);
            // With a percentage of 0 the maximum is 0, and asking for a car gives null.
            Assert.Null(CYVEVIACarParkPool.GetParkedCarFromPool());
        }

        [Fact]
        public void TrafficLightsCycleTheirSectionsAndPhases()
        {
            GameObject[] luz = Enumerable.Range(0, 3).Select(i => new GameObject("luz" + i)).ToArray();
            // Each of the three sections switches on one light and switches none off, with 2 s per
            // section.
            Put<MEPAI_TrafficLights2>("semaforo", s =>
            {
                s.clockInSeconds = 2;
                s.lightSections = luz.Select(l => new MEPAI_TrafficLights2.trafficLightsSections
                    { objs = new MEPAI_TrafficLights2.trafficLightsObjects { objsToEnable = new[] { l }, objsToDisable = new GameObject[0] } }).ToArray();
            });
            Func<string> acesas = () => string.Concat(luz.Select(l => l.activeSelf ? "1" : "0"));
            Assert.Equal("100", acesas());
            Host.Frames(101);
            // 101 frames pass one section boundary, so only the second light is on.
            Assert.Equal("010", acesas());
            Host.Frames(202);
            // 202 more frames (303 in all) pass the third section and wrap back to the first.
            Assert.Equal("100", acesas());

            GameObject[] fase = { new GameObject("verde"), new GameObject("vermelho"), new GameObject("amarelo") };
            // The phase times are 3, 2 and 2 s. Only the first two phases are read, first at 60
            // frames and then at 210.
            Put<MEPAI_TrafficLights>("semaforoVelho", s => { s.Phases = fase; s.eachPhaseTimer = new[] { 3, 2, 2 }; });
            Host.Frames(60);
            Assert.Equal(new[] { true, false }, fase.Take(2).Select(f => f.activeSelf));
            Host.Frames(150);
            // At 210 frames the first phase's time is over and the second is on.
            Assert.Equal(new[] { false, true }, fase.Take(2).Select(f => f.activeSelf));
            Host.Frames(100);   // the third phase: the second's 2 s are over
            Assert.False(fase[1].activeSelf);

            // The four-phase script only waits through its times: it switches nothing.
            var quatro = new GameObject("quatroFases");
            Put<MEPAI_TrafficLightsV3_4fases>("semaforo4", s => { s.timeFase1Pre = 1; s.fase1PreOn = new[] { quatro }; });
            // The object is switched off after Awake, so that if the script did switch it on, the
            // assert would see it.
            quatro.SetActive(false);
            Host.Frames(100);
            Assert.False(quatro.activeSelf);
        }

        [Fact]
        public void AIBusLiveriesComeFromTheMapSkinsOrThePlayersPbcSkinAndStopBlockersToggle()
        {
            var livery = new Texture2D(1, 1);
            CyveviaPrefs.SetInt("usarSkinsDoMapa", 1);
            // With map skins on, the skin manager named "skinsmanager_pbc" gives the livery, and
            // the spawned bus's body gets that texture after one frame.
            LoadMap(() => Put<CyveviaSkinManagerV2>("skinsmanager_pbc", m => m.grupoDeSkins = new[] { new CyveviaSkinManagerV2.SkinsDoSetor { skins = new Texture[] { livery } } }));
            T.CYVEVIASpawnBusaoAgora(Vector3.zero, Quaternion.identity, null, "");
            Host.Frame();
            Assert.Same(livery, UnityEngine.Object.FindObjectOfType<TrocaSkin_AI>().pecasPraMudarSkin[0].material.mainTexture);

            CyveviaPrefs.SetInt("usarSkinsDoMapa", 0);
            Host.RegisterResource("onibus/pbc/skins/default", new Texture2D(1, 1));
            LoadMap();
            // With map skins off, the controller loads the registered default skin into
            // skPBC_skinAI, and the next bus wears it.
            Assert.NotNull(T.skPBC_skinAI);
            T.CYVEVIASpawnBusaoAgora(Vector3.zero, Quaternion.identity, null, "");
            Host.Frame();
            Assert.Same(T.skPBC_skinAI, UnityEngine.Object.FindObjectOfType<TrocaSkin_AI>().pecasPraMudarSkin[0].material.mainTexture);

            var bloqueio = new GameObject("bloqueio");
            Put<pontoBusAIv1>("pontoAI", p => p.objBloqueio = bloqueio);
            Host.Frame();
            // The stop switches its blocking object off on the first frame.
            Assert.False(bloqueio.activeSelf);
            int n = 0;
            // The loop counts frames until the blocker comes back, stopping at 1600 so a blocker
            // that never returns still fails the range check.
            for (; !bloqueio.activeSelf && n < 1600; n++) Host.Frame();
            Assert.InRange(n, 490, 1500);
        }

        [Fact]
        public void PedestriansWalkTheirPathTakeUmbrellasInTheRainAndGoBackToThePool()
        {
            LoadMap();
            Transform[] calcada = Calcada(0, 2, 4);
            var guardaChuva = Host.NewAsset("guardaChuva");
            Put<PoolUmbrellas>("pool_umbrellas", p => p.umbrellasMale = new[] { guardaChuva });
            MEPCONTROL.TahChovendo = true;
            MEPCONTROL.usarGuardaChuva = true;
            for (int i = 0; i < 3; i++)
            {
                Transform proximo = calcada[1];
                // The spawn call takes the waypoint by ref, so a fresh local pointing at
                // calcada[1] is passed on each of the three spawns.
                T.CYVEVIASpawnPedAgora(Vector3.zero, Quaternion.identity, ref proximo);
            }
            var andando = UnityEngine.Object.FindObjectsOfType<PedsCYVEVIASegueWayPointSoPedestre>();
            Host.Frames(100);
            // Rain and umbrella use are on, so at least one walker holds an umbrella from the pool
            // as its child.
            Assert.Contains(andando, p => p.guardaCuva != null && p.guardaCuva.transform.parent == p.transform);
            Assert.All(andando, p => Assert.True(p.transform.position.z > 0.5f));
            Host.Frames(1000);
            // After 1100 frames the walkers have left the path and gone back, inactive, filling
            // the pool of 3 again.
            Assert.All(andando, p => Assert.False(p.gameObject.activeSelf));
            Assert.Equal(3, T.poolPeople.Count);

            // Far from the camera (350 m) the walker goes back to the pool within its check time.
            Transform longe = calcada[2];
            // This fourth walker starts far off on the last point.
            T.CYVEVIASpawnPedAgora(new Vector3(0, 0, 1000), Quaternion.identity, ref longe);
            Host.Frames(360);
            // Within 360 frames it has gone back to the pool, so the pool of 3 is full again.
            Assert.Equal(3, T.poolPeople.Count);
        }

        [Fact]
        public void WaypointHandsNextOrAlternativeOneTimeInThreeAndStopPassengersStandWaveAndQueue()
        {
            LoadMap();
            Transform[] p = Calcada(0, 2);
            var alt = new GameObject("alt").transform;
            var ponto = p[0].GetComponent<PedsCYVEVIAWayPoint>();
            ponto.altWayPoint = alt;
            var passageiro = Modelo("passageiro", "CYVEVIAPeds", typeof(Animator), typeof(Passageiros), typeof(PedsCYVEVIASegueWayPoint), typeof(CapsuleCollider));
            // The passenger is a clone of the asset, so its Awake runs with the Animator,
            // Passageiros and collider already on it.
            var a = UnityEngine.Object.Instantiate(passageiro).GetComponent<PedsCYVEVIASegueWayPoint>();
            int alternativas = 0;
            for (int i = 0; i < 300; i++)
            {
                a.waypoint = p[0];
                // The waypoint is reset before each hand-sent trigger, so each of the 300 tries is
                // independent. Each try hands either the alternative or p[1].
                ponto.SendMessage("OnTriggerEnter", a.GetComponent<Collider>());
                if (a.waypoint == alt) alternativas++;
                else Assert.Same(p[1], a.waypoint);
            }
            // At one time in three, about 100 of 300 tries go to the alternative, and the range
            // allows 70 to 130.
            Assert.InRange(alternativas, 70, 130);

            // Standing (tipoMovimento 0) at the stop: it does not walk; it waves when the bus comes.
            a.waypoint = p[1];
            Host.Frames(10);
            // The passenger stays at the origin although it has a waypoint, because its
            // tipoMovimento is 0.
            Assert.Equal(Vector3.zero, a.transform.position);
            a.AcenaRapidinho();
            Assert.True(a.GetComponent<Passageiros>().jaAcenou);
            Assert.True(a.anim.GetBool(a.idAcenando));
            Host.Frames(110);
            // The wave flag is set by AcenaRapidinho and cleared within 110 frames.
            Assert.False(a.anim.GetBool(a.idAcenando));

            // Queue: of two walkers on the same spot, the one overlapped waits for the other.
            var b = UnityEngine.Object.Instantiate(passageiro).GetComponent<PedsCYVEVIASegueWayPoint>();
            a.tipoMovimento = b.tipoMovimento = 1;
            a.podeAndarAgora = b.podeAndarAgora = true;
            b.waypoint = p[1];
            // The message is sent to a with b's collider, and it is b's flag that is set.
            a.SendMessage("OnTriggerStay", b.GetComponent<Collider>());
            Assert.True(b.temGenteNaFrenteAndando);
            Host.Frame();
            float zb = b.transform.position.z;
            Host.Frames(10);
            Assert.Equal(zb, b.transform.position.z);
            // Over 10 frames b keeps its z while a moves ahead of it.
            Assert.True(a.transform.position.z > zb);

            // A stop passenger far from the camera (1000 m) goes within its check time (7 to 15 s).
            var longe = UnityEngine.Object.Instantiate(passageiro, new Vector3(0, 0, 1000), Quaternion.identity).GetComponent<PedsCYVEVIASegueWayPoint>();
            longe.ehPedNoPonto = true;
            Host.Frames(760);
            // Within 760 frames the far stop passenger is destroyed rather than pooled, checked
            // with Unity's == null.
            Assert.True(longe == null);
        }

        [Fact]
        public void NavMeshWalkerHeadsForTheCameraTargetAndTheDriverSitsInHisSeat()
        {
            LoadMap();
            var alvo = Camera.main.GetComponent<MouseOrbitCSHARP>().Target;
            alvo.position = new Vector3(10, 0, 0);
            // The Animator and NavMeshAgent are added before Awake, hence Put.
            var andam = Put<PedsAndam>("pedAndam", w => { w.gameObject.AddComponent<Animator>(); w.gameObject.AddComponent<NavMeshAgent>(); });
            Host.Frames(50);
            Assert.Equal(new Vector3(10, 0, 0), andam.destination);
            // After 50 frames the walker's destination is the camera target at x 10, and it has
            // moved partway there.
            Assert.InRange(andam.transform.position.x, 0.5f, 10f);
            // A click on the ground sends it there; its agent stands (no nav mesh here), so no walk plays.
            new GameObject("chao").AddComponent<BoxCollider>().transform.position = new Vector3(-10, 0, 20);
            Run("mouse chao");
            // The button is pressed for one frame and released, with the mouse over the "chao"
            // collider at x −10.
            Host.SetMouseButton(0, true);
            Host.Frame();
            Host.SetMouseButton(0, false);
            Host.Frames(100);
            Assert.True(andam.transform.position.x < 0f);
            // The walker still moves to negative x, but its Animator "Speed" stays 0.
            Assert.Equal(0f, andam.GetComponent<Animator>().GetFloat("Speed"));

            Host.RegisterResource("pedsAI/Model_M_Salesman", Modelo("Model_M_Salesman", "CYVEVIAPeds", typeof(Animator), typeof(Passageiros), typeof(PedsCYVEVIASegueWayPoint), typeof(Rigidbody)));
            var banco = Put<spawnMotorista>("bancoMotorista", s => { }).transform;
            // One frame lets spawnMotorista place the registered model as a child of the seat.
            Host.Frame();
            var motorista = banco.GetComponentInChildren<PedsCYVEVIASegueWayPoint>();
            Assert.True(motorista.tahSentado);
            Assert.Equal(0, motorista.tipoMovimento);
            Assert.Equal("Untagged", motorista.tag);
            // The placed driver is seated, has tipoMovimento 0 and is untagged, and the Rigidbody
            // its model carried has been removed.
            Assert.Null(motorista.GetComponent<Rigidbody>());
        }
    }
}
