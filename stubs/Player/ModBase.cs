// The host's stand-in for the base prefab of the mod buses, Resources "BUSBASETESTE" (the prefab
// is not in the repo): the bus scripts on EVP physics with the body (Rigidbody, BoxCollider), the
// simple wheel-collider vehicle of the older loader, the driver's camera post and the
// meshCompleto/model (a wiper) the loaders fill with the mod's models. The bus script and the simple vehicle
// come disabled: the loaders enable them once the bus is built.
using UnityEngine;

namespace Player
{
	public static class ModBase
	{
		public const string Caminho = "BUSBASETESTE";

		// Registers the prefab (a map scene does it, as the loaders run there).
		public static void Registra()
		{
			GameObject go = Host.NewAsset(Caminho);
			foreach (System.Type t in new[]
			{
				typeof(Rigidbody), typeof(BoxCollider), typeof(EVP.VehicleController), typeof(EVP.VehicleAudioCyvevia),
				typeof(EVP.VehicleStandardInputCyvevia), typeof(Cyvevia.CYVEVIAControlesBus), typeof(CYVEVIACtrlPortasPeds),
				typeof(TrocaItinerario), typeof(VeiculoSimples),
			})
			{
				go.AddComponent(t);
			}
			var bus = go.GetComponent<Cyvevia.CYVEVIAControlesBus>();
			bus.scriptCarroTipo = Cyvevia.CYVEVIAControlesBus.tipoControleCarro.EVP5;
			bus.corpoRigido = go.GetComponent<Rigidbody>();
			bus.posicaoCamF1 = BusScene.Filho(go, "CamPos/CabecaMotorista/Motorista").transform;
			BusScene.Filho(go, "CamPos/Tras");
			// The wiper the bus script takes the first of (DesativaAnimacoes).
			bus.limpadoresAWIP = new[] { BusScene.Filho(go, "meshCompleto/model/AWIPX1").AddComponent<MeshRenderer>() };
			bus.meshRootPrasCamadas = BusScene.Filho(go, "meshCompleto");
			foreach (Component c in go.GetComponents<Component>())
			{
				Filler.Fill(c);
			}
			bus.enabled = false;
			go.GetComponent<VeiculoSimples>().enabled = false;
			Host.RegisterResource(Caminho, go);
		}
	}
}
