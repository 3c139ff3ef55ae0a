/*
 * Builds a bus by hand, with its door controller, three right doors, seats, standing places and a
 * turnstile, and drives it through the test host's frames, keys, buttons and Player commands. The
 * tests check door toggling and the motion lock, boarding and paying, stop spawning, ringing and
 * leaving, the clearing of reserved places, the passenger voices and the passenger pools.
 * MontaOnibus has to run before any bus test because it fills the shared fields that Porta, Lugar
 * and the assertions read. Time passes only through Host.Frame and Host.Frames, so each frame
 * count is the time budget a behaviour gets to finish.
 */
using System.Linq;
using Cyvevia;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Doors and passengers on a bus built as its scene would have it: the bus root (the bus and its
    /// door controller), three right doors, seats, the turnstile, and stop passengers beside it.
    /// The bus's own frame work is switched off: its methods are called as plain calls.
    /// </summary>
    public class DoorsTests : GameTest
    {
        /// <summary>
        /// Set by MontaOnibus and null until it runs; Porta and Lugar parent their objects under
        /// it.
        /// </summary>
        GameObject bus;
        CYVEVIAControlesBus ctrl;
        CYVEVIACtrlPortasPeds portas;
        CYVEVIACadaPortaBus frente, meio, tras;

        /// <summary>
        /// sentados and emPe give the number of seated and standing places. MontaOnibus(1, 1), for
        /// example, gives one of each, so exactly two passengers can hold places.
        /// </summary>
        void MontaOnibus(int sentados, int emPe)
        {
            // The root is named "pbc" because the Run commands address it by path, as in
            // "pbc/catraca" and "call pbc/CYVEVIACtrlPortasPeds.AbreFechaPortaDir1".
            bus = Player.Scenes.AddRoot("pbc", typeof(CYVEVIAControlesBus), typeof(CYVEVIACtrlPortasPeds));
            ctrl = bus.GetComponent<CYVEVIAControlesBus>();
            ctrl.enabled = false;
            portas = bus.GetComponent<CYVEVIACtrlPortasPeds>();
            // The front door at z 4 is entry only. The middle door at z 0 and the rear door at z
            // -4 are exit only, so boarding uses door 1 and leaving uses door 2.
            frente = Porta("porta1", 4f, true, false);
            meio = Porta("porta2", 0f, false, true);
            tras = Porta("porta3", -4f, false, true);
            // The array order is what maps Right Door 1, 2 and 3, F5 to F7 and AbreFechaPortaDir1
            // and 2 to these doors in the tests.
            portas.PortasDireitas = new[] { frente, meio, tras };
            // Seated place i sits at z -2 - i, which is behind the turnstile at z 2, and is marked
            // as not before it, so a passenger who sits there is counted through the turnstile.
            portas.pedsSentados = Enumerable.Range(0, sentados).Select(i => Lugar("sentado" + i, -2f - i, false)).ToArray();
            // Every standing place sits at z 1 and is marked as before the turnstile, so a
            // standing passenger adds to qtdePassageirosNoBusao but not to qtdeCatracadosSessao.
            portas.pedsEmPe = Enumerable.Range(0, emPe).Select(i => Lugar("emPe" + i, 1f, true)).ToArray();
            Run("add pbc/catraca Catraca");
            GameObject.Find("pbc/catraca").transform.localPosition = new Vector3(0f, 0f, 2f);
            // One frame lets the new components start up before a test touches them.
            Host.Frame();
        }

        /// <summary>
        /// Doors sit at x 1.3, on the right-hand side where the stop passengers wait at x 4.
        /// </summary>
        CYVEVIACadaPortaBus Porta(string name, float z, bool entrada, bool saida)
        {
            var go = new GameObject(name);
            go.transform.SetParent(bus.transform, false);
            go.transform.localPosition = new Vector3(1.3f, 0f, z);
            var p = go.AddComponent<CYVEVIACadaPortaBus>();
            p.ehEntrada = entrada;
            p.ehSaida = saida;
            return p;
        }

        /// <summary>
        /// Places sit at x -0.8, on the other side from the doors.
        /// </summary>
        Transform Lugar(string name, float z, bool antesDaCatraca)
        {
            var go = new GameObject(name);
            go.transform.SetParent(bus.transform, false);
            go.transform.localPosition = new Vector3(-0.8f, 0f, z);
            go.AddComponent<lugarNoBusao>().ehAntesDaCatraca = antesDaCatraca;
            return go.transform;
        }

        // A stop passenger as the pool hands it out: walker with its animator, passenger brain.
        static Passageiros Passageiro(Vector3 onde)
        {
            var go = new GameObject("passageiro");
            go.tag = "CYVEVIAPeds";
            go.transform.position = onde;
            go.AddComponent<Animator>();
            go.AddComponent<PedsCYVEVIASegueWayPoint>().speed = 2f;
            return go.AddComponent<Passageiros>();
        }

        /// <summary>
        /// LeftShift is held during the whole press and release when shift is set, which turns a
        /// right-door button into its left-door counterpart. Shift is cleared afterwards so it does
        /// not leak into the next press.
        /// </summary>
        void Botao(string nome, bool shift = false)
        {
            Host.SetKey(KeyCode.LeftShift, shift);
            Host.SetButton(nome, true);
            Host.Frame();
            Host.SetButton(nome, false);
            Host.Frame();
            Host.SetKey(KeyCode.LeftShift, false);
        }

        [Fact]
        public void DoorButtonsToggleDoorsMoveTheLeavesAndTheLockHoldsThemWhileMoving()
        {
            // One seat and no standing places: the door tests need no passengers.
            MontaOnibus(1, 0);
            // A bare transform serves as the first leaf of the front door, so the door's opening
            // visibly turns it.
            var folha = new GameObject("1R1").transform;
            frente.objPortaFolha1 = new[] { folha };
            // The left door is made after setup and lives only in PortasEsquerdas, so Shift can
            // reach it.
            var esquerda = Porta("portaE1", 4f, true, false);
            portas.PortasEsquerdas = new[] { esquerda };

            Botao("Right Door 1");
            Assert.True(frente.tahAberta);
            // Fifty frames let the leaf swing fully open, to 90 degrees, checked to one decimal.
            Host.Frames(50);
            Assert.Equal(90f, folha.localEulerAngles.y, 1);
            // With Shift held, Right Door 1 acts on the first left door and leaves the front door
            // open.
            Botao("Right Door 1", shift: true);
            Assert.True(esquerda.tahAberta);
            Run("call pbc/CYVEVIACtrlPortasPeds.AbreFechaPortaDir1");   // what a click on AR1X calls
            Assert.False(frente.tahAberta);

            // At 5 km/h, with the guardian option still on, the lock refuses to open the middle
            // door.
            ctrl.speedkmh = 5f;
            Botao("Right Door 2");
            Assert.False(meio.tahAberta);
            ctrl.temAnjoDaGuarda = false;   // travaDasPortas 0, as the bus's Awake reads it
            Botao("Right Door 2");
            Assert.True(meio.tahAberta);

            // the older door script: F5-F8, with Shift the left side, no lock
            var velho = bus.AddComponent<PortasBusNOVO>();
            // The older script is given the same door arrays, so it toggles the very doors the
            // first controller used.
            velho.PortasDireitas = portas.PortasDireitas;
            velho.PortasEsquerdas = portas.PortasEsquerdas;
            var folhaTras = new GameObject("3R1").transform;
            tras.objPortaFolha1 = new[] { folhaTras };
            // F7 reaches the third right door, the rear one.
            Tap(KeyCode.F7);
            Assert.True(tras.tahAberta);
            Host.Frames(50);
            Assert.Equal(90f, folhaTras.localEulerAngles.y, 1);
            // RightShift stays held to the end of the test, so F5 acts on the first left door.
            // That door was opened earlier by Shift plus Right Door 1, and this press closes it.
            Host.SetKey(KeyCode.RightShift, true);
            Tap(KeyCode.F5);
            Assert.False(esquerda.tahAberta);
        }

        [Fact]
        public void AWaitingPassengerBoardsPaysAndSitsAndTheNextFindsTheBusFull()
        {
            MontaOnibus(1, 0);
            // Both passengers stand at x 4 beside the front door, at z 4 and 5.
            var p = Passageiro(bus.transform.position + new Vector3(4f, 0f, 4f));
            var segundo = Passageiro(bus.transform.position + new Vector3(4f, 0f, 5f));
            // Five frames are enough to wave at the bus, but the door is still shut, so nobody
            // boards.
            Host.Frames(5);
            Assert.True(p.jaAcenou);
            Assert.False(p.jaEntrou);   // door still shut

            Run("call pbc/CYVEVIACtrlPortasPeds.AbreFechaPortaDir1");
            // Four hundred frames give a passenger time to walk in, pay and reach a place.
            Host.Frames(400);

            // The exclusive or requires exactly one of the two to board: the bus has a single seat
            // and no standing place.
            Assert.True(p.jaEntrou ^ segundo.jaEntrou);
            // Which of the two wins the seat is not fixed in advance, so the roles are assigned
            // from the result.
            Passageiros dentro = p.jaEntrou ? p : segundo, fora = p.jaEntrou ? segundo : p;
            Assert.Equal(Passageiros.EstadoPassageiro.NoLugar, dentro.estado);
            Assert.Same(portas.pedsSentados[0], dentro.meuLugarNoBusao);
            Assert.True(portas.pedsSentados[0].GetComponent<lugarNoBusao>().temGenteMesmo);
            // Once seated, the passenger is parented to the bus, so it travels with it.
            Assert.Same(bus.transform, dentro.transform.parent);
            // The seat lies past the turnstile, so the one boarding counts once as paid.
            Assert.Equal(1, ctrl.qtdeCatracadosSessao);
            Assert.Equal(1, ctrl.qtdePassageirosNoBusao);
            Assert.Equal(Passageiros.EstadoPassageiro.NoPonto, fora.estado);   // no place left
            // With the only place taken, a further reservation is refused.
            Assert.False(portas.ReservaLugar(fora.transform));
        }

        [Fact]
        public void TheStopPutsItsShareOfPoolPassengersOnItsPlacesAndTheyBoard()
        {
            // One template with the components a stop passenger needs is registered under all four
            // pedsAI names, so whichever name the spawner asks for yields a working passenger.
            var modelo = Host.NewAsset("Civilian");
            modelo.tag = "CYVEVIAPeds";
            modelo.AddComponent<Animator>();
            modelo.AddComponent<PedsCYVEVIASegueWayPoint>().speed = 2f;
            modelo.AddComponent<Passageiros>();
            foreach (string n in new[] { "Civilian_Female01", "Civilian_Male03", "Civilian_Male04", "Security_officer_Male01" })
            {
                Host.RegisterResource("pedsAI/" + n, modelo);
            }
            MontaOnibus(1, 1);
            // Half of the four waiting places get a passenger: the two at z 3 and 4.
            MEPCONTROL.porcentagemPassageiros = 0.5f;
            var ponto = new GameObject("ponto") { tag = "CYVEVIABusStop" }.AddComponent<CYVEVIABusStop>();
            ponto.lugaresDeEspera = Enumerable.Range(0, 4).Select(i => new GameObject("espera" + i).transform).ToArray();
            for (int i = 0; i < 4; i++) ponto.lugaresDeEspera[i].position = new Vector3(4f, 0f, 3f + i);
            // A single frame lets the stop spawn its share of passengers.
            Host.Frame();
            Passageiros[] esperando = Object.FindObjectsOfType<Passageiros>();
            // Positions are sorted because FindObjectsOfType gives no order.
            Assert.Equal(new[] { 3f, 4f }, esperando.Select(p => p.transform.position.z).OrderBy(z => z));
            Assert.All(esperando, p => Assert.True(p.GetComponent<PedsCYVEVIASegueWayPoint>().ehPedNoPonto));

            Run("call pbc/CYVEVIACtrlPortasPeds.AbreFechaPortaDir1");
            // Both board within 500 frames, one to the seat and one to the standing place.
            Host.Frames(500);
            Assert.All(esperando, p => Assert.True(p.jaEntrou));
            Assert.Equal(2, ctrl.qtdePassageirosNoBusao);
            Assert.Equal(1, ctrl.qtdeCatracadosSessao);   // the standing place is before the turnstile
        }

        [Fact]
        public void APassengerRingsOnceLeavesByTheOpenExitDoorAndFreesThePlace()
        {
            MontaOnibus(1, 1);
            var a = Passageiro(bus.transform.position + new Vector3(4f, 0f, 4f));
            var b = Passageiro(bus.transform.position + new Vector3(4f, 0f, 4.5f));
            // The door is opened for boarding and closed again after 500 frames, so that the later
            // exit is the only door event.
            Run("call pbc/CYVEVIACtrlPortasPeds.AbreFechaPortaDir1");
            Host.Frames(500);
            Run("call pbc/CYVEVIACtrlPortasPeds.AbreFechaPortaDir1");
            Assert.Equal(2, ctrl.qtdePassageirosNoBusao);
            // The stop lamp is switched off by hand, so that lighting it afterwards can only come
            // from the ring.
            ctrl.objluzParadaSolicitada.SetActive(false);

            // Wanting to get off is enough: within two frames the bell rings and the lamp lights.
            a.vaiDescer = true;
            Host.Frames(2);
            Assert.True(ctrl.jaTocouCampainha);
            Assert.True(ctrl.objluzParadaSolicitada.activeSelf);
            Transform lugar = a.meuLugarNoBusao;
            // The place is no longer marked occupied once its passenger wants to leave, although
            // meuLugarNoBusao still points to it.
            Assert.False(lugar.GetComponent<lugarNoBusao>().tahOcupado);

            Run("call pbc/CYVEVIACtrlPortasPeds.AbreFechaPortaDir2");   // exit door: the lamp goes off
            Assert.False(ctrl.jaTocouCampainha);
            Assert.False(ctrl.objluzParadaSolicitada.activeSelf);
            Host.Frames(400);
            // A destroyed Unity object compares equal to null, which is how the passenger's return
            // to the pool shows up.
            Assert.True(a == null);   // off the bus and back to the pool
            Assert.Equal(1, ctrl.qtdePassageirosNoBusao);
            Assert.True(b.jaEntrou);
            // The other passenger stays seated and does not catch the wish to leave.
            Assert.False(b.vaiDescer);
        }

        [Fact]
        public void PlacesReservedByNobodyAreFreedEvery30Seconds()
        {
            MontaOnibus(1, 1);
            // The Passageiros component is disabled, so it never walks. It only serves as the
            // owner of the reservations.
            var ninguem = new GameObject("ninguem").AddComponent<Passageiros>();
            ninguem.enabled = false;
            // Reservations take the seat first, then the standing place, and with one of each the
            // third attempt fails.
            Assert.True(portas.ReservaLugar(ninguem.transform));
            Assert.True(ninguem.passageiroSentadoNoBusao);
            Assert.True(portas.ReservaLugar(ninguem.transform));
            Assert.False(ninguem.passageiroSentadoNoBusao);   // then the standing places
            Assert.True(ninguem.ehLugarAntesDaCatraca);
            Assert.False(portas.ReservaLugar(ninguem.transform));

            Host.Frames(520);   // first run at 10 s
            // After the clearing pass the places are free again, so a new reservation succeeds.
            Assert.True(portas.ReservaLugar(ninguem.transform));
        }

        [Fact]
        public void VoicesComeByCategoryAndSexWithTheCooldownFromTheSettings()
        {
            // The voice cooldown setting is 1, read from the prefs when the component is created.
            CyveviaPrefs.SetFloat("tmpVozesSaudacoes", 1f);
            var go = Player.Scenes.AddRoot("vozesPassageiros", typeof(VozesPassageiros));
            var vozes = go.GetComponent<VozesPassageiros>();
            var ola = new AudioClip();
            // The female greeting list has a single clip and its count is 1, so any greeting
            // picked for a woman must be that clip.
            vozes.vozesSaudacoes.mulher = new[] { ola };
            vozes.vozesSaudacoes.qtdeVozesMulher = 1;

            // The first request returns the clip and starts the cooldown, so the second one, made
            // straight away, gets null.
            Assert.Same(ola, vozes.PegaVozAnterior(VozesPassageiros.TipoDeFala.Saudacao, VozesPassageiros.Sexo.Mulher));
            Assert.Null(vozes.PegaVozAnterior(VozesPassageiros.TipoDeFala.Saudacao, VozesPassageiros.Sexo.Mulher));
            // 101 frames must outlast the longest cooldown, twice the setting of 1.
            Host.Frames(101);   // the cooldown is 0.5 to 2 times the setting
            Assert.Same(ola, vozes.PegaVozAnterior(VozesPassageiros.TipoDeFala.Saudacao, VozesPassageiros.Sexo.Mulher));
            // An unknown category returns null.
            Assert.Null(vozes.PegaVozAnterior((VozesPassageiros.TipoDeFala)99, VozesPassageiros.Sexo.Mulher));
            Assert.Null(vozes.PegaVozAnterior(VozesPassageiros.TipoDeFala.Despedida, (VozesPassageiros.Sexo)0));
            Assert.True(VozesPassageiros.acabouDeTocarVozesDespedidas);   // the cooldown started anyway
            VozesPassageiros.acabouDeTocarVozesSaudacoes = VozesPassageiros.acabouDeTocarVozesDespedidas = false;
        }

        [Fact]
        public void StopPassengerPoolAndSceneryPeople()
        {
            // The scenery-people flag is saved here and restored in the finally block, together
            // with the pool instance, even if an assertion fails.
            bool paradas = MEPCONTROL.usarPessoasParadasCenario;
            try
            {
                MEPCONTROL.usarPessoasParadasCenario = true;
                var pessoa = new GameObject("pessoa");
                pessoa.AddComponent<Animator>();
                foreach (string n in new[] { "Girl", "Man" })
                {
                    for (int i = 1; i <= 10; i++)
                    {
                        // Registers Girl001 to Girl010 and Man001 to Man010; for i = 1 the format
                        // "000" gives "001".
                        Host.RegisterResource("pessoasParadas/" + n + i.ToString("000"), pessoa);
                    }
                }
                // The animation type is set before the frame in which the bench spawns its seated
                // person.
                var banco = Player.Scenes.AddRoot("banco", typeof(SpawnPedParado)).GetComponent<SpawnPedParado>();
                banco.tipo = SpawnPedParado.TipoAnim.sentadoConversando;
                Host.Frame();
                var sentada = banco.GetComponentsInChildren<Animator>().Single();
                // The spawned person gets a random value for the animator parameter, which must
                // fall between 0 and 22.
                Assert.InRange(sentada.GetInteger(Animator.StringToHash("sentadoConversando")), 0, 22);

                var poolGo = new GameObject("pool");
                // The pool object stays inactive until people is set, so the pool's Awake, which
                // runs on activation, already sees the list.
                poolGo.SetActive(false);
                poolGo.AddComponent<PoolPessoasParadas>().people = new[] { pessoa };
                poolGo.SetActive(true);
                GameObject parada = PoolPessoasParadas.instance.GetPeopleFromPool();
                // Pooled people come out inactive; the caller activates them.
                Assert.False(parada.activeSelf);
            }
            finally
            {
                MEPCONTROL.usarPessoasParadasCenario = paradas;
                PoolPessoasParadas.instance = null;
            }

            var ped = new GameObject("Civilian");
            ped.AddComponent<Animator>();
            ped.AddComponent<PedsCYVEVIASegueWayPoint>();
            ped.AddComponent<Passageiros>();
            foreach (string n in new[] { "Civilian_Female01", "Civilian_Male03", "Civilian_Male04", "Security_officer_Male01" })
            {
                Host.RegisterResource("pedsAI/" + n, ped);
            }
            // Building the pool from the four registered names yields 180 passengers.
            PassageirosPool.CreateRandomPassageirosPool();
            Assert.Equal(180, PassageirosPool.poolPassageiros.Count);
            GameObject um = PassageirosPool.GetPassageirosFromPool();
            Assert.True(um.GetComponent<PedsCYVEVIASegueWayPoint>().ehPedNoPonto);
            // After removal and clearing, the object is destroyed at the end of the next frame, so
            // it reads as null after Host.Frame.
            PassageirosPool.RemovePassageiro(um);
            PassageirosPool.ClearPassageiroPool();
            Host.Frame();
            Assert.True(um == null);

            // the one behind stops while someone walks in front of it (the trigger is called as the engine would)
            var atras = Passageiro(Vector3.zero);
            var frenteDele = Passageiro(new Vector3(0f, 0f, 1f));
            var olhoGo = new GameObject("olho");
            // The sensor object stays inactive while its scripts are wired, so its start-up sees
            // them set.
            olhoGo.SetActive(false);
            olhoGo.transform.SetParent(atras.transform, false);
            var olho = olhoGo.AddComponent<pessoaNaFrente>();
            olho.scriptMovimento = atras.GetComponent<PedsCYVEVIASegueWayPoint>();
            olho.scriptPassageiro = atras;
            olhoGo.SetActive(true);
            // Movement type 1, with the passenger in front as its waypoint, is the case the test
            // expects to make the one behind wait.
            olho.scriptMovimento.tipoMovimento = 1;
            olho.scriptMovimento.waypoint = frenteDele.transform;
            // The collider belongs to a tagged child of the passenger in front, as it would on a
            // real ped.
            var barriga = new GameObject("barriga") { tag = "CYVEVIAPeds" };
            barriga.transform.SetParent(frenteDele.transform, false);
            // physics would call OnTriggerStay after FixedUpdate and before Update
            olho.SendMessage("OnTriggerStay", barriga.AddComponent<BoxCollider>());
            // Update runs after the trigger, as in one engine frame, and turns what the trigger
            // saw into temGenteNaFrenteAndando.
            olho.SendMessage("Update");
            Assert.True(olho.scriptMovimento.temGenteNaFrenteAndando);
        }
    }
}
