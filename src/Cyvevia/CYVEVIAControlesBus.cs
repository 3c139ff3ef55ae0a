/*
 * Declares the state of a Unity MonoBehaviour for a wheeled vehicle built from several
 * Rigidbodies, one ConfigurableJoint and eight WheelColliders, and it is written entirely as
 * fields of a partial class. The fields cover physics bodies, lights, panel, door and wiper state,
 * gauge needles, sounds, materials, trip tallies and complaint counters. Public fields are
 * serialized by Unity, so the values saved in the Inspector or prefab are the starting state.
 * Private fields start at C# defaults on every instance and hold only values set while running.
 * Most visual items come in parallel sets: an unsuffixed set, an F1 set and a T1 set, each grouped
 * under Inspector Header labels. Many toggles pair a bool flag with On and Off MeshRenderers, and
 * many sounds pair a hidden AudioSource with a public AudioClip.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Cyvevia
{
	public partial class CYVEVIAControlesBus : MonoBehaviour
	{
		/// <summary>
		/// A public bool is serialized, so the value ticked in the Inspector or saved in the prefab
		/// is the one an instance starts with; the same holds for the other visible public flags
		/// below.
		/// </summary>
		public bool terceirizarAnimacoes;

		/// <summary>
		/// This reference is assigned in the Inspector. It stays null unless the prefab or some
		/// code sets it, so any use of it depends on it being wired up first.
		/// </summary>
		public CyveviaSomMotorManager scriptRES;

		public bool ehMod;

		public bool useRealisticSoundScript;

		public bool ehCambioManual;

		public bool temLimitadorDeVelocidade;

		/// <summary>
		/// The field's type is nested inside this same class, so it is written here with the
		/// outer-class prefix.
		/// </summary>
		public CYVEVIAControlesBus.tipoControleCarro scriptCarroTipo;

		public CYVEVIABusStop pontoQueOBusaoTah;

        public GameObject refProbe;

        /// <summary>
        /// Unity's ConfigurableJoint constrains the Rigidbody on its own GameObject against its
        /// connectedBody. Which of these three bodies it joins is decided by the scene setup, not
        /// by these declarations.
        /// </summary>
        public Rigidbody corpoRigido;
		public Rigidbody corpoRigidoT1;
		public Rigidbody corpoRigidoT2;
		public ConfigurableJoint jointArticulado1;
		public CyveviaMobileControls scriptMobileControls;

		/// <summary>
		/// Unity does not serialize a private field, so this one starts at 0 on every instance and
		/// only code can give it a value; reading it before then gives zero.
		/// </summary>
		private float massaPadraoDoBusao;

		/// <summary>
		/// This counter is serialized, so a prefab saved with a nonzero value starts play from that
		/// value instead of 0.
		/// </summary>
		public float contadorTahParado;

		public bool tahPerdendoVelocidade;
		public bool tahGanhandoVelocidade;

		public bool proximoPontoEhEsquerda;

		public bool usarEspelhoEsq;

		public bool usarEspelhoDir;

		public bool usarEspelhoMeio;

		public bool temNovaSuspensao;

		public bool temAnjoDaGuarda;

		public bool onibusLigado;

		public bool motorLigado;

		public bool motorTavaLigado;

		public bool farolAltoAceso;

		public bool farolBaixoAceso;

		public bool setaDireitaAtivada;

		public bool setaEsquerdaAtivada;

		public bool luzDeReAtivada;

		public bool luzDeFreioAtivada;

		public bool luzDeFreioMaisForteAtivada;

        public bool piscaAlertaAtivado;

		public bool acabouDeDesativarPiscaAlerta;

		public bool acabouDeDesativarAsSetas;

		public bool limpadoresAtivados;

		public bool limpadoresRapidosLigados;

		public bool janelasAbertas;

		public bool janelaMotoristaAberta;

		public bool luzInterna1Ativada;

		public bool luzInterna2Ativada;

		public bool luzInterna3Ativada;

		public bool freioDeMaoAtivado;

		/// <summary>
		/// These public floats are serialized and visible in the Inspector, so their values can be
		/// watched there during play.
		/// </summary>
		public float speedAbsoluta;

		public float speedAbsolutaAnterior;

		public float speedkmh;

		/// <summary>
		/// A private Quaternion defaults to all-zero components, which is not Quaternion.identity.
		/// It needs to be assigned before it is used as a rotation.
		/// </summary>
		private Quaternion relativeRotation;

		private Quaternion rotLocal;

		/// <summary>
		/// The Inspector sets the length of this array, and that length may be zero, so any index
		/// into it depends on the prefab having enough entries.
		/// </summary>
		public Transform[] posicaoCamBotoesPainel;
		public Transform posicaoCamF1;

		/// <summary>
		/// HideInInspector only hides the field. It stays public and serialized, so a value written
		/// during editing can still be saved into the scene or prefab.
		/// </summary>
		[HideInInspector]
		public Transform containerCamF1;

		[HideInInspector]
		public GameObject goContainerCamF1;

		/// <summary>
		/// These five private floats are not serialized, so they are 0 on each new instance and
		/// hold only values set while running.
		/// </summary>
		private float posicaoMotoristaPosX;

		private float posicaoMotoristaPosY;

		private float posicaoMotoristaPosZ;

		private float posicaoMotoristaRotX;

		private float posicaoMotoristaRotY;

		[HideInInspector]
		public bool temTransformVolante;

        public Transform transformVolante;
		public Transform transformPntVelocidade;
		public Transform transformPntRPM;

		[HideInInspector]
		private Transform transformVolanteF1;

		private Transform transformPntVelocidadeF1;
		private Transform transformPntRPMF1;

        /// <summary>
        /// The two flags are independent, and nothing in the declarations stops both from being
        /// true at once.
        /// </summary>
        public bool rotateSteeringWheelOnX;

		public bool rotateSteeringWheelOnY;

		private float rpmFactor;

		private float speedFactor;

		public bool temQueResetarSetasPqDoVolante;

		public float valorInputVolanteAnterior;

		public float valorInputVolanteAtual;

		public float setaFoiProLado;

		public float contadorResetSetas;

		/// <summary>
		/// Private Vector3 fields hold Vector3.zero until code stores a value in them.
		/// </summary>
		private Vector3 posicaoEspelhoEsqViewport;

		private Vector3 posicaoEspelhoDirViewport;

		private Vector3 posicaoEspelhoMeioViewport;

		public bool jaTocouCampainha;

		public bool cobradorJaAvisouQueDesceuTodoMundo;

		/// <summary>
		/// Private references are not serialized, so they cannot be wired in the Inspector. They
		/// stay null until code assigns them, and any use depends on that assignment having run
		/// first.
		/// </summary>
		private CYVEVIACtrlPortasPeds scritptPortas;

		private Camera cameraAtual;

		/// <summary>
		/// This is a signed int, and nothing in its type keeps it from going below zero.
		/// </summary>
		public int qtdePassageirosNoBusao;

		/// <summary>
		/// These are eight door flags, four per side, numbered L1 to L4 and R1 to R4. The same
		/// one-to-four numbering repeats in the door buttons, the door-button renderers and the
		/// camera materials further down.
		/// </summary>
		public bool L1open;

		public bool L2open;

		public bool L3open;

		public bool L4open;

		public bool R1open;

		public bool R2open;

		public bool R3open;

        public bool R4open;

		/// <summary>
		/// A Header attribute only draws a label in the Inspector above the field it is attached
		/// to; it does not group fields or change how they behave.
		/// </summary>
		[Header("PONTEIRO VELOCIDADE NOVO")]
		public Transform PNSPDtransformPonteiroVelocidade;

		private Vector3 PNSPDstartEulerAngles;

		public bool usarPNSPD;

		[Header("PONTEIRO RPM NOVO")]
		public Transform PNRPMtransformPonteiroRPM;

		private Vector3 PNRPMstartEulerAngles;

		public bool usarPNRPM;

		[Header("ESCAPAMENTO")]
		public ParticleSystem fumacaEscapamento;

		public bool animarFumacaEscapamento;

		[Header("CAMERAS/ESPELHOS")]
		public GameObject camEspEsq;

		public GameObject camEspDir;

		public GameObject camEspMeio;

		public GameObject camEspRe;
		
		[Header("TRIGGERS EXTRAS")]
		public GameObject trgSetaEsquerda;

		public GameObject trgSetaDireita;

		/// <summary>
		/// The Inspector sizes this Light array, and it may be empty.
		/// </summary>
		[Header("LUZES PARA AUMENTAR INTENSIDADE")]
		public Light[] luzesDoBusao;

		/// <summary>
		/// The three lighting sets are not exact mirrors: the first has eleven fields, the F1 set
		/// seven and the VAGAO 2 set eight. objLuzPiscaAlerta and both objLuzArCondicionado fields
		/// exist only in the first set, and objLuzEletricaLigada has a T1 counterpart but no F1
		/// one.
		/// </summary>
		[Header("VAGAO 1: OBJ PRA ATIVAR")]
		public GameObject objluzFarolAlto;

		public GameObject objluzFarolBaixo;

		public GameObject objluzSetaDireita;

		public GameObject objluzSetaEsquerda;

		public GameObject objluzRe;

		public GameObject objluzFreio;

		public GameObject objluzParadaSolicitada;

		public GameObject objLuzPiscaAlerta;

		public GameObject objLuzEletricaLigada;

		public GameObject objLuzArCondicionadoLigado;

		public GameObject objLuzArCondicionadoVentilador;

		[Header("VAGAO 1 F1: OBJ PRA ATIVAR")]
		public GameObject objluzFarolAltoF1;

		public GameObject objluzFarolBaixoF1;

		public GameObject objluzSetaDireitaF1;

		public GameObject objluzSetaEsquerdaF1;

		public GameObject objluzReF1;

		public GameObject objluzFreioF1;

		public GameObject objluzParadaSolicitadaF1;

		[Header("VAGAO 2: OBJ PRA ATIVAR")]
		public GameObject objluzFarolAltoT1;

		public GameObject objluzFarolBaixoT1;

		public GameObject objluzSetaDireitaT1;

		public GameObject objluzSetaEsquerdaT1;

		public GameObject objluzReT1;

		public GameObject objluzFreioT1;

		public GameObject objluzParadaSolicitadaT1;

		public GameObject objLuzEletricaLigadaT1;

		/// <summary>
		/// Despite the Header text, these fields are GameObject references, not Texture assets. The
		/// three sets under this kind of header each hold the same seventeen fields and differ only
		/// by the F1 or T1 suffix.
		/// </summary>
		[Header("VAGAO 1: TEXTURAS PRA MUDAR")]
		public GameObject texLanternasAcesas;

		public GameObject texObjetosAcesosBusaoLigado;

		public GameObject texObjLuzFarolAlto;

		public GameObject texObjLuzFarolBaixo;

		public GameObject texObjSetasE;

		public GameObject texObjSetasD;

		public GameObject texObjSetasRe;

		public GameObject texObjSetasFreio;

		public GameObject texObjSetasFreio2;

		public GameObject objLuzInternaUnicaMobile;

		public GameObject objluzInterna1;

		public GameObject objluzInterna2;

		public GameObject objluzInterna3;

		public GameObject texObjLuzInterna1;

		public GameObject texObjLuzInterna2;

		public GameObject texObjLuzInterna3;

		public GameObject texObjParadaSolicitada;

		[Header("VAGAO 1 F1: TEXTURAS PRA MUDAR")]
		public GameObject texLanternasAcesasF1;

		public GameObject texObjetosAcesosBusaoLigadoF1;

		public GameObject texObjLuzFarolAltoF1;

		public GameObject texObjLuzFarolBaixoF1;

		public GameObject texObjSetasEF1;

		public GameObject texObjSetasDF1;

		public GameObject texObjSetasReF1;

		public GameObject texObjSetasFreioF1;

		public GameObject texObjSetasFreio2F1;

		public GameObject objLuzInternaUnicaMobileF1;

		public GameObject objluzInterna1F1;

		public GameObject objluzInterna2F1;

		public GameObject objluzInterna3F1;

		public GameObject texObjLuzInterna1F1;

		public GameObject texObjLuzInterna2F1;

		public GameObject texObjLuzInterna3F1;

		public GameObject texObjParadaSolicitadaF1;

		[Header("VAGAO 2: TEXTURAS PRA MUDAR")]
		public GameObject texLanternasAcesasT1;

		public GameObject texObjetosAcesosBusaoLigadoT1;

		public GameObject texObjLuzFarolAltoT1;

		public GameObject texObjLuzFarolBaixoT1;

		public GameObject texObjSetasET1;

		public GameObject texObjSetasDT1;

		public GameObject texObjSetasReT1;

		public GameObject texObjSetasFreioT1;

		public GameObject texObjSetasFreio2T1;

		public GameObject objLuzInternaUnicaMobileT1;

		public GameObject objluzInterna1T1;

		public GameObject objluzInterna2T1;

		public GameObject objluzInterna3T1;

		public GameObject texObjLuzInterna1T1;

		public GameObject texObjLuzInterna2T1;

		public GameObject texObjLuzInterna3T1;

		public GameObject texObjParadaSolicitadaT1;

		/// <summary>
		/// This set has seven needle objects, while the F1 set below has three and no Meio or Max
		/// entries.
		/// </summary>
		[Header("PONTEIROS DO PAINEL")]
		public GameObject pntVelocidade;

		public GameObject pntVelocidadeMeio;

		public GameObject pntVelocidadeMax;

		public GameObject pntRPM;

		public GameObject pntRPMMeio;

		public GameObject pntRPMMax;

		public GameObject pntNaoAnimados;

		[Header("PONTEIROS DO PAINEL F1")]
		public GameObject pntVelocidadeF1;

		public GameObject pntRPMF1;

		public GameObject pntNaoAnimadosF1;

		/// <summary>
		/// These are actual Texture assets, unlike the GameObject fields under the earlier texture
		/// headers.
		/// </summary>
		[Header("TEXTURAS ACESAS DO ONIBUS EM GERAL")]
		public Texture imgParadaSolicitadaAcesa;

		public Texture imgFundoPainelAceso;

		public Texture imgPainelAceso;

		public Texture imgPonteirosAcesos;

		public Texture imgInteriorAceso;

		public Texture texLampadasAcesa;

		public Texture texLanternasExtAcesas;

		public Texture texBotoesCambio;

		/// <summary>
		/// These ten panel-light pieces are mirrored one to one by the ten F1 fields that follow.
		/// </summary>
		[Header("PECAS COM LUZES DO PAINEL")]
		public GameObject texPainelAceso;

		public GameObject texPaiSetas;

		public GameObject texPaiSetasD;

		public GameObject texPaiSetasE;

		public GameObject texPaiBateria;

		public GameObject texPaiFreioMaoLuz;

		public GameObject texPaiFarolBaixo;

		public GameObject texPaiFarolAlto;

		public GameObject texPaiParadaSolicitada;

		public GameObject texPaiFreio;

		[Header("PECAS COM LUZES DO PAINEL F1")]
		public GameObject texPainelAcesoF1;

		public GameObject texPaiSetasF1;

		public GameObject texPaiSetasDF1;

		public GameObject texPaiSetasEF1;

		public GameObject texPaiBateriaF1;

		public GameObject texPaiFreioMaoLuzF1;

		public GameObject texPaiFarolBaixoF1;

		public GameObject texPaiFarolAltoF1;

		public GameObject texPaiParadaSolicitadaF1;

		public GameObject texPaiFreioF1;

		/// <summary>
		/// Each wiper side has three pieces: a blade, an external arm and an internal arm. The six
		/// private target Quaternions further down match these six pieces one to one by name.
		/// </summary>
		[Header("LIMPADOR ESQUERDO")]
		public GameObject limpadorEsquerdo;

		public GameObject bracoLimpadorExternoEsq;

		public GameObject bracoLimpadorInternoEsq;

		[Header("LIMPADOR DIREITO")]
		public GameObject limpadorDireito;

		public GameObject bracoLimpadorExternoDir;

		public GameObject bracoLimpadorInternoDir;

		/// <summary>
		/// This private wiper state starts as false and 0 on every new instance, because Unity does
		/// not serialize private fields.
		/// </summary>
		private bool tiktakLimpador;

		private float rotacaoYpadrao;

		private float rotacaoZpadrao;

		private float contadorTmepoLimpador;

		/// <summary>
		/// Like the other private Quaternions, these targets start with all-zero components until
		/// code sets them.
		/// </summary>
		private Quaternion targetRotLimpadorEsquerdo;

		private Quaternion targetRotBracoLimpadorEsquerdoExt;

		private Quaternion targetRotBracoLimpadorEsquerdoInt;

		private Quaternion targetRotLimpadorDireito;

		private Quaternion targetRotBracoLimpadorDireitoExt;

		private Quaternion targetRotBracoLimpadorDireitoInt;

		/// <summary>
		/// These are the panel controls for the first set. The F1 set below repeats the buttons and
		/// gear selectors but has no catraca or cobrador entries.
		/// </summary>
		[Header("COISAS DO PAINEL")]
		public GameObject pecaVolante;

		public GameObject btpFreioDeMao;

		public GameObject btPiscaAlerta;

		public GameObject btpPorta1Dir;

		public GameObject btpPorta2Dir;

		public GameObject btpPorta3Dir;

		public GameObject btpPorta4Dir;

		public GameObject btpPorta1Esq;

		public GameObject btpPorta2Esq;

		public GameObject btpPorta3Esq;

		public GameObject btpPorta4Esq;

		public GameObject btpLimpadores;

		public GameObject btpLuzInterna1;

		public GameObject btpLuzInterna2;

		public GameObject btpLuzInterna3;

		public GameObject btpLuzInterna4;

		public GameObject btN;

		public GameObject btD;

		public GameObject btR;
        public Transform posCatraca;
		public bool temCobrador;
		public Transform posCobrador;
		/// <summary>
		/// This field is private and of type cobradorFala, so it cannot be wired in the Inspector
		/// and stays null until code assigns it.
		/// </summary>
		private cobradorFala scriptCobrador;

		[Header("COISAS DO PAINEL F1")]
		public GameObject pecaVolanteF1;

		public GameObject btpFreioDeMaoF1;

		public GameObject btPiscaAlertaF1;

		public GameObject btpPorta1DirF1;

		public GameObject btpPorta2DirF1;

		public GameObject btpPorta3DirF1;

		public GameObject btpPorta4DirF1;

		public GameObject btpPorta1EsqF1;

		public GameObject btpPorta2EsqF1;

		public GameObject btpPorta3EsqF1;

		public GameObject btpPorta4EsqF1;

		public GameObject btpLimpadoresF1;

		public GameObject btpLuzInterna1F1;

		public GameObject btpLuzInterna2F1;

		public GameObject btpLuzInterna3F1;

		public GameObject btpLuzInterna4F1;

		public GameObject btNF1;

		public GameObject btDF1;

		public GameObject btRF1;

		/// <summary>
		/// Every AudioSource in this group except ASsomPortaAberta carries HideInInspector. They
		/// stay serialized but cannot be assigned in the normal Inspector, so any reference they
		/// hold comes from code or an earlier saved value.
		/// </summary>
		[Header("SONS DO ONIBUS")]
		public AudioSource ASsomPortaAberta;

		[HideInInspector]
		public AudioSource ASsomLigandoEletrica;

		[HideInInspector]
		public AudioSource ASsomDesligandoEletrica;

		[HideInInspector]
		public AudioSource ASsomLigandoMotor;

		[HideInInspector]
		public AudioSource ASsomDesligandoMotor;

		[HideInInspector]
		public AudioSource ASsomMotorIdle;

		[HideInInspector]
		public AudioSource ASsomDeRe;

		[HideInInspector]
		public AudioSource ASsomLigaBotaoGenerico;

		[HideInInspector]
		public AudioSource ASsomDesligaBotaoGenerico;

		[HideInInspector]
		public AudioSource ASsomLigaBotaoDeMarcha;

		[HideInInspector]
		public AudioSource ASsomFreioDeMaoLigando;

		[HideInInspector]
		public AudioSource ASsomFreioDeMaoDesLigando;

		[HideInInspector]
		public AudioSource ASsomBeepGenerico;

		[HideInInspector]
		public AudioSource ASsomBuzina;

		[HideInInspector]
		public AudioSource ASsomCatraca;

		[HideInInspector]
		public AudioSource ASsomValidador;

		[HideInInspector]
		public AudioSource ASsomBotoesFaroisESetas;

		[HideInInspector]
		public AudioSource ASsomDasSetas;

		[HideInInspector]
		public AudioSource ASsomPorta1Abre;

		[HideInInspector]
		public AudioSource ASsomPorta2Abre;

		[HideInInspector]
		public AudioSource ASsomPorta3Abre;

		[HideInInspector]
		public AudioSource ASsomPorta1Fecha;

		[HideInInspector]
		public AudioSource ASsomPorta2Fecha;

		[HideInInspector]
		public AudioSource ASsomPorta3Fecha;

		/// <summary>
		/// There are six open and close sources on the right side and six on the left, but only one
		/// set of three open clips and three close clips further down.
		/// </summary>
		[HideInInspector]
		public AudioSource ASsomPortaEsquerda1Abre;

		[HideInInspector]
		public AudioSource ASsomPortaEsquerda2Abre;

		[HideInInspector]
		public AudioSource ASsomPortaEsquerda3Abre;

		[HideInInspector]
		public AudioSource ASsomPortaEsquerda1Fecha;

		[HideInInspector]
		public AudioSource ASsomPortaEsquerda2Fecha;

		[HideInInspector]
		public AudioSource ASsomPortaEsquerda3Fecha;

		[HideInInspector]
		public AudioSource ASsomCampainha;

		[HideInInspector]
		public AudioSource ASsomFreioPisada;

		[HideInInspector]
		public AudioSource ASsomFreioRaspando;

		[HideInInspector]
		public AudioSource ASsomBarulhosCarroceria1;

		[HideInInspector]
		public AudioSource ASsomBarulhosCarroceria2;

		[HideInInspector]
		public AudioSource ASsomPassageirosConversando;

		[HideInInspector]
		public AudioSource ASsomArCondicionado1;

		[HideInInspector]
		public AudioSource ASsomArCondicionado2;

		/// <summary>
		/// These are serialized public values, so whatever a prefab saved in them carries into the
		/// start of play.
		/// </summary>
		public float contadorSomFreio;

		public bool vaiTocarFreioRaspando;

		public float volumeFreioRaspando;

		[Header("SONS DO ONIBUS")]
		public AudioClip somLigandoEletrica;

		public AudioClip somDesligandoEletrica;

		public AudioClip somLigandoMotor;

		public AudioClip somDesligandoMotor;

        public AudioClip somMotorIdle;

		public AudioClip somDeRe;

		public AudioClip somLigaBotaoGenerico;

		public AudioClip somDesligaBotaoGenerico;

		public AudioClip somLigaBotaoDeMarcha;

		public AudioClip somFreioDeMaoLigando;

		public AudioClip somFreioDeMaoDesLigando;

		public AudioClip somBeepGenerico;

		public AudioClip somBuzina;

		/// <summary>
		/// This is an array of clips sized in the Inspector and possibly empty, unlike the
		/// single-clip fields around it.
		/// </summary>
		public AudioClip[] somCatraca;

		public AudioClip somValidador;

		public AudioClip somBotoesFaroisESetas;

		public AudioClip somDasSetas;

		public AudioClip somPorta1Abre;

		public AudioClip somPorta2Abre;

		public AudioClip somPorta3Abre;

		public AudioClip somPorta1Fecha;

		public AudioClip somPorta2Fecha;
		public AudioClip somPorta3Fecha;

		public AudioClip somCampainha;

		public AudioClip somFreioPisada;

		/// <summary>
		/// This flag is paired with the clip array that follows, which may hold any number of
		/// clips, including none.
		/// </summary>
		public bool usarMultiSomFreoPisada;

		public AudioClip[] multiSomFreioPisada;

		public AudioClip somFreioRaspando;

		/// <summary>
		/// Because this flag is private, it is not serialized and starts false, unlike the hidden
		/// public flags below it.
		/// </summary>
		private bool temSomFreioRaspando;

		public AudioClip somBarulhosCarroceria1;

		/// <summary>
		/// These flags are public but hidden: they are serialized and kept in the prefab, yet they
		/// cannot be edited in the normal Inspector.
		/// </summary>
		[HideInInspector]
		public bool temSomBarulhosCarroceria1;

		[HideInInspector]
		public bool temSomBarulhosCarroceria2;

		public float somBarulhosCarroceria1Volume;

		public AudioClip somBarulhosCarroceria2;

		public float somBarulhosCarroceria2Volume;

		public float somBarulhosCarroceria2Continuo;

		public float contadorBarulheiraBump;

		public AudioClip somPassageirosConversando;

		public float somPassageirosConversandoVolume;

		public bool temArCondicionado;

		public bool temSomArCondicionado1;

		public bool temSomArCondicionado2;

		public bool ehPraTocarArCondicionado1;

		public bool ehPraTocarArCondicionado2;

		public AudioClip somArCondicionado1;

		public AudioClip somArCondicionado2;

		public bool temCamera2;

		public Camera camera2;

		public GameObject camera2obj;

		public bool temPortaAberta;

		private float contadorTimer;

		private bool luzPiscando;

		/// <summary>
		/// The EVP references and scriptAudioVP, scriptInputVP and vpBase are private, so Unity
		/// never serializes them and they stay null until code fetches them. scriptDirigivelVP,
		/// scriptDirigivelVPTracao and scriptInputVPT1 are public and can be assigned in the
		/// Inspector.
		/// </summary>
		private EVP.VehicleController scriptDirigivel;

		private EVP.VehicleAudioCyvevia scriptAudio;

		private EVP.VehicleStandardInputCyvevia scriptInput;

		public bool ehSoAutomatico;

        public VPVehicleController scriptDirigivelVP;

        public bool usarScriptDirigivelTracao;

        public VPVehicleController scriptDirigivelVPTracao;
		
		private VPAudio scriptAudioVP;

		private VPStandardInputCyvevia scriptInputVP;

        /// <summary>
        /// Each of usarInputT1 and usarScriptDirigivelTracao is declared directly before the public
        /// reference it accompanies.
        /// </summary>
        public bool usarInputT1;

        public VPStandardInputCyvevia scriptInputVPT1;

        private VehiclePhysics.VehicleBase vpBase;

		/// <summary>
		/// These six private rotations give a start, mid and maximum value for each of two needles,
		/// and all of them are all-zero Quaternions until code sets them.
		/// </summary>
		private Quaternion rotLocalPntVelocidadeStart;

		private Quaternion rotLocalPntVelocidadeMaximo;

		private Quaternion rotLocalPntVelocidadeMid;

		private Quaternion rotLocalPntRPMStart;

		private Quaternion rotLocalPntRPMMaximo;

		private Quaternion rotLocalPntRPMMid;

		public int NDR;

		public bool temScriptVoz;

		public VozesPassageiros scriptVoz;

		/// <summary>
		/// The unsuffixed and T1 material sets are public and assigned in the Inspector. The F1
		/// set, starting at MAtexLanternasAcesasF1, is private, so Unity never saves it and every
		/// F1 material starts null on each instance.
		/// </summary>
		public Material MAtexLanternasAcesas;

		public Material MAtexObjetosAcesosBusaoLigado;

		public Material MAtexObjLuzFarolAlto;

		public Material MAtexObjLuzFarolBaixo;

		public Material MAtexObjSetasE;

		public Material MAtexObjSetasD;

		public Material MAtexObjSetasRe;

		public Material MAtexObjSetasFreio;

		public Material MAtexObjSetasFreio2;

		public Material MAtexObjLuzInterna1;

		public Material MAtexObjLuzInterna2;

		public Material MAtexObjLuzInterna3;

		public Material MAtexObjParadaSolicitada;

		public Material MAtexLanternasAcesasT1;

		public Material MAtexObjetosAcesosBusaoLigadoT1;

		public Material MAtexObjLuzFarolAltoT1;

		public Material MAtexObjLuzFarolBaixoT1;

		public Material MAtexObjSetasET1;

		public Material MAtexObjSetasDT1;

		public Material MAtexObjSetasReT1;

		public Material MAtexObjSetasFreioT1;

		public Material MAtexObjSetasFreio2T1;

		public Material MAtexObjLuzInterna1T1;

		public Material MAtexObjLuzInterna2T1;

		public Material MAtexObjLuzInterna3T1;

		public Material MAtexObjParadaSolicitadaT1;

		public Material MApntVelocidade;

		public Material MApntRPM;

		public Material MApntNaoAnimados;

		public Material MAtexPainelAceso;

		public Material MAtexPaiSetas;

		public Material MAtexPaiSetasD;

		public Material MAtexPaiSetasE;

		public Material MAtexPaiBateria;

		public Material MAtexPaiFreioMaoLuz;

		public Material MAtexPaiFarolBaixo;

		public Material MAtexPaiFarolAlto;

		public Material MAtexPaiParadaSolicitada;

		public Material MAtexPaiFreio;

		/// <summary>
		/// These six materials are named after the automatic gearbox renderers further down, with
		/// one ON and one OFF material for each of D, N and R.
		/// </summary>
		public Material MAtexcambioAAUDXOFF;

		public Material MAtexcambioAAUDXON;

		public Material MAtexcambioAAUNXOFF;

		public Material MAtexcambioAAUNXON;

		public Material MAtexcambioAAURXOFF;

		public Material MAtexcambioAAURXON;

		private Material MAtexLanternasAcesasF1;

		private Material MAtexObjetosAcesosBusaoLigadoF1;

		private Material MAtexObjLuzFarolAltoF1;

		private Material MAtexObjLuzFarolBaixoF1;

		private Material MAtexObjSetasEF1;

		private Material MAtexObjSetasDF1;

		private Material MAtexObjSetasReF1;

		private Material MAtexObjSetasFreioF1;

		private Material MAtexObjSetasFreio2F1;

		private Material MAtexObjLuzInterna1F1;

		private Material MAtexObjLuzInterna2F1;

		private Material MAtexObjLuzInterna3F1;

		private Material MAtexObjParadaSolicitadaF1;

		private Material MAtexLanternasAcesasT1F1;

		private Material MAtexObjetosAcesosBusaoLigadoT1F1;

		private Material MAtexObjLuzFarolAltoT1F1;

		private Material MAtexObjLuzFarolBaixoT1F1;

		private Material MAtexObjSetasET1F1;

		private Material MAtexObjSetasDT1F1;

		private Material MAtexObjSetasReT1F1;

		private Material MAtexObjSetasFreioT1F1;

		private Material MAtexObjSetasFreio2T1F1;

		private Material MAtexObjLuzInterna1T1F1;

		private Material MAtexObjLuzInterna2T1F1;

		private Material MAtexObjLuzInterna3T1F1;

		private Material MAtexObjParadaSolicitadaT1F1;

		private Material MApntVelocidadeF1;

		private Material MApntRPMF1;

		private Material MApntNaoAnimadosF1;

		private Material MAtexPainelAcesoF1;

		private Material MAtexPaiSetasF1;

		private Material MAtexPaiSetasDF1;

		private Material MAtexPaiSetasEF1;

		private Material MAtexPaiBateriaF1;

		private Material MAtexPaiFreioMaoLuzF1;

		private Material MAtexPaiFarolBaixoF1;

		private Material MAtexPaiFarolAltoF1;

		private Material MAtexPaiParadaSolicitadaF1;

		private float contadorSegundosTicTac;

		/// <summary>
		/// These drive values and gear numbers are serialized and visible in the Inspector during
		/// play.
		/// </summary>
		public float busRPM;

		public float busMaxRPM;

		public float busSteer;

		public float busAcelerador;

		public float busFreio;

		public float busFreioDeMao;

		public int busMarchaAutomatica;

		public int busMarchaManual;

		public bool tavaFreiando;

		public bool tavaFreiandoFundo;

		/// <summary>
		/// By their names, these are three catraca tallies at session, vehicle and overall scope.
		/// C# int arithmetic is unchecked by default, so adding past 2,147,483,647 wraps to a
		/// negative number instead of failing.
		/// </summary>
		public int qtdeCatracadosSessao;

		public int qtdeCatracadosEsteBusTotal;

		public int qtdeCatracadosGeral;

		public float distPercorrida;

		public float distPercorridaTotal;

		public Vector3 ultimaPosicao;

		/// <summary>
		/// These eight complaint counters are plain public ints with no upper or lower bound in
		/// their type, and a prefab can save nonzero starting values in them.
		/// </summary>
		public int reclamacaoNaoParouDesembarque;

		public int reclamacaoFreada;

		public int reclamacaoVelocidadeAlta;

		public int reclamacaoVelocidadeBaixa;

		public int reclamacaoBatidaCarros;

		public int reclamacaoBatidaGenerica;

		public int reclamacaoAtropelamentos;

		public int reclamacaoMultasVelocidade;

		public bool tahDevagar;

		public bool tahMuitoRapido;

		private float contadorTahDevagar;

		private bool veSeTahDevagar;

		public bool tahFreiandoBruscamente;

		private float contadorFreioBrusco;

		/// <summary>
		/// Unity's Physics.Raycast fills a RaycastHit through an out parameter; until that happens,
		/// this struct's collider is null.
		/// </summary>
		private RaycastHit hitFrente;

		private Vector3 posicaoCentroRaioBus;

		private Vector3 forwardRay;

		private bool temCarroOuSemaforoAFrente;

		private int contadorLimpadorInt;

		private float contadorLimpador;
        /// <summary>
        /// From here on, each animated piece is a bool flag followed by the renderers for its
        /// states: single On and Off MeshRenderers for buttons, and XON and XOFF arrays for
        /// windows, covers and sunshades.
        /// </summary>
        [Header("PECAS ANIMADAS, SEMPRE USAR BOOL")]
		public bool animarVelocidadeNovoPPSD;
		public MeshRenderer[] ponteirosVelocidadePPSD;
		public bool animarRPMNovoPPRPM;
		public MeshRenderer[] ponteirosRPMPPRPM;
		public bool animarLimpadoresNovoAWIP;
		public MeshRenderer[] limpadoresAWIP;
		/// <summary>
		/// Nothing in the declarations ties this count to limpadoresAWIP.Length, so the two can
		/// differ if they are set apart in the Inspector.
		/// </summary>
		public int qtdeLimpadoresAnimados;
		public bool temVidrosChuva;
		public MeshRenderer[] vidroChuvaSmpMolhadaZTWN;
		public MeshRenderer[] vidroChuvaLimpoZTWC;
		public bool animarFreioDeMaoAHBK;
		public MeshRenderer freioAHBKOn;
		public MeshRenderer freioAHBKOff;
		public bool animarBtLuzABL1;
		public MeshRenderer btABL1On;
		public MeshRenderer btABL1Off;
		public bool animarBtLuzABL2;
		public MeshRenderer btABL2On;
		public MeshRenderer btABL2Off;
		public bool animarBtLuzABL3;
		public MeshRenderer btABL3On;
		public MeshRenderer btABL3Off;
		public bool animarBtFarolBaixoABLB;
		public MeshRenderer btABLBOn;
		public MeshRenderer btABLBOff;
		public bool animarBtFarolAltoABHB;
		public MeshRenderer btABHBOn;
		public MeshRenderer btABHBOff;
		public bool animarbtR1;
		public MeshRenderer btPortaAR1On;
		public MeshRenderer btPortaAR1Off;
		public bool animarbtR2;
		public MeshRenderer btPortaAR2On;
		public MeshRenderer btPortaAR2Off;
		public bool animarbtR3;
		public MeshRenderer btPortaAR3On;
		public MeshRenderer btPortaAR3Off;
		public bool animarbtR4;
		public MeshRenderer btPortaAR4On;
		public MeshRenderer btPortaAR4Off;
		public bool animarbtL1;
		public MeshRenderer btPortaAL1On;
		public MeshRenderer btPortaAL1Off;
		public bool animarbtL2;
		public MeshRenderer btPortaAL2On;
		public MeshRenderer btPortaAL2Off;
		public bool animarbtL3;
		public MeshRenderer btPortaAL3On;
		public MeshRenderer btPortaAL3Off;
		public bool animarbtL4;
		public MeshRenderer btPortaAL4On;
		public MeshRenderer btPortaAL4Off;
		public bool animarbtAWB1;
		public MeshRenderer btLimpadorAWB1On;
		public MeshRenderer btLimpadorAWB1Off;
		public bool animarbtAWBF1;
		public MeshRenderer btLimpadorAWBF1On;
		public MeshRenderer btLimpadorAWBF1Off;
		/// <summary>
		/// Each window group has its own open flag next to its animate flag, so this open state is
		/// held separately from janelasAbertas and janelaMotoristaAberta.
		/// </summary>
		public bool animarJanelasAWBK;
		public bool janelasAWBKabertas;
		public MeshRenderer[] janelasAWBKXOFF;
		public MeshRenderer[] janelasAWBKXON;
		public bool animarJanelasAWFR;
		public bool janelasAWFRabertas;
		public MeshRenderer[] janelasAWFRXOFF;
		public MeshRenderer[] janelasAWFRXON;
		public bool animarJanelasAWD;
		public bool janelasAWDabertas;
		public MeshRenderer[] janelasAWDXOFF;
		public MeshRenderer[] janelasAWDXON;
		public bool animarTampaoAEM1;
		public bool tampaoAEM1aberto;
		public MeshRenderer[] tampoesAEM1XON;
		public MeshRenderer[] tampoesAEM1XOFF;
		public bool animarParasolASU;
		public bool parasolAtivadoASU;
		public MeshRenderer[] parasolASUXON;
		public MeshRenderer[] parasolASUXOFF;
		/// <summary>
		/// These three renderer arrays are for the turn-signal stalk, one per position: off, right
		/// and left.
		/// </summary>
		public bool animarChaveDeSetaABLK;
		public MeshRenderer[] chaveSetaABLKXOFF;
		public MeshRenderer[] chaveSetaABLKXONR;
		public MeshRenderer[] chaveSetaABLKXONL;
		/// <summary>
		/// These three arrays are for the ignition key: one off position and two on positions.
		/// </summary>
		public bool animarChaveIgnicaoAKEY;
		public MeshRenderer[] chaveAKEYOFF;
		public MeshRenderer[] chaveAKEYON1;
		public MeshRenderer[] chaveAKEYON2;
		/// <summary>
		/// These eight renderer arrays are for the manual gearbox: gears 1 to 6, reverse and
		/// neutral.
		/// </summary>
		public bool animarCambioManual;
		public MeshRenderer[] cambioAGB1;
		public MeshRenderer[] cambioAGB2;
		public MeshRenderer[] cambioAGB3;
		public MeshRenderer[] cambioAGB4;
		public MeshRenderer[] cambioAGB5;
		public MeshRenderer[] cambioAGB6;
		public MeshRenderer[] cambioAGBR;
		public MeshRenderer[] cambioAGBN;
		/// <summary>
		/// The automatic gearbox uses single renderers: a base plus an ON and an OFF renderer for
		/// each of D, N and R, matching the six MAtexcambioAAU materials declared earlier.
		/// </summary>
		public bool animarCambioAutomatico;
		public MeshRenderer cambioAAUBASE;
		public MeshRenderer cambioAAUDXON;
		public MeshRenderer cambioAAUDXOFF;
		public MeshRenderer cambioAAUNXON;
		public MeshRenderer cambioAAUNXOFF;
		public MeshRenderer cambioAAURXON;
		public MeshRenderer cambioAAURXOFF;
		/// <summary>
		/// The two private animation flags start false on every instance, while the Transform array
		/// is set in the Inspector and may be empty.
		/// </summary>
		public bool animarCatracaATU1;
		private bool podeAnimarCatracaATU1;
		private bool jaResetouCatracaATU1;
		public Transform[] catracaATU1;
		
		/// <summary>
		/// There are twelve mirror and camera materials: left, right, middle, reverse, and eight
		/// side cameras numbered L1 to L4 and R1 to R4. They match the nine temCamera flags below.
		/// </summary>
		[Header("CONFIGURADOR AUTOMATICO")]
		public GameObject meshRootPrasCamadas;
		public Material matEspelhoEsq;
		public Material matEspelhoDir;
		public Material matEspelhoMeio;
		public Material matEspelhoCamRe;
		public Material matEspelhoCamL1;
		public Material matEspelhoCamL2;
		public Material matEspelhoCamL3;
		public Material matEspelhoCamL4;
		public Material matEspelhoCamR1;
		public Material matEspelhoCamR2;
		public Material matEspelhoCamR3;
		public Material matEspelhoCamR4;
		public bool temCameraRe;
		/// <summary>
		/// This is typed as Renderer rather than MeshRenderer, so any renderer component can be
		/// assigned to it.
		/// </summary>
		public Renderer rendererTelaCameraRe;
		public bool temCameraL1;
		public bool temCameraL2;
		public bool temCameraL3;
		public bool temCameraL4;
		public bool temCameraR1;
		public bool temCameraR2;
		public bool temCameraR3;
		public bool temCameraR4;
		
		/// <summary>
		/// These are six wheel parent Transforms, three per side.
		/// </summary>
		[Header("PARENTS DAS RODAS")]
		public Transform parentRodaE1;
		public Transform parentRodaE2;
		public Transform parentRodaE3;
		public Transform parentRodaD1;
		public Transform parentRodaD2;
		public Transform parentRodaD3;
		
		/// <summary>
		/// These are eight WheelColliders, four per side, and each has a private float with a
		/// matching name. Those floats are not serialized and start at 0, so any value they hold is
		/// set while running.
		/// </summary>
		[Header("WHEEL COLLIDERS PRA DESCER")]
		public WheelCollider wcL1;
		[Header("WHEEL COLLIDERS PRA DESCER")]
		public WheelCollider wcL2;
		[Header("WHEEL COLLIDERS PRA DESCER")]
		public WheelCollider wcL3;
		[Header("WHEEL COLLIDERS PRA DESCER")]
		public WheelCollider wcL4;
		private float wcl1y;
		private float wcl2y;
		private float wcl3y;
		private float wcl4y;
		public WheelCollider wcR1;
		public WheelCollider wcR2;
		public WheelCollider wcR3;
		public WheelCollider wcR4;
		private float wcr1y;
		private float wcr2y;
		private float wcr3y;
		private float wcr4y;

		/// <summary>
		/// These three multiplex Texture assets are separate from the per-button MeshRenderers that
		/// follow.
		/// </summary>
		[Header("MULTIPLEX")]
		public Texture texMultiplexApagado;
		public Texture texMultiplexAceso;

		public Texture texMultiplexAtivo;

		public bool temMultiplex;
		public MeshRenderer[] multiplexAcesos;
		public MeshRenderer multiBtLuz1;
		public MeshRenderer multiBtLuz2;
		public MeshRenderer multiBtLuz3;
		public MeshRenderer multiBtVentilador1;
		public MeshRenderer multiBtVentilador2;
		public MeshRenderer multiBtVentilador3;
		public MeshRenderer multiBtLigarItinerario;
		public MeshRenderer multiBtLigarLimpador1;
		public MeshRenderer multiBtLigarLimpador2;
		public MeshRenderer multiBtLimparParadaSolicitada;
		public MeshRenderer multiTelaParadaSolicitada;
		public MeshRenderer multiTelaLetreiroLigado;
		/// <summary>
		/// This reference is private and of type TrocaItinerario, so it stays null until code
		/// assigns it.
		/// </summary>
		private TrocaItinerario scriptLetreiro;

		/// <summary>
		/// This field is hidden but public, so it is serialized, and a value saved in the prefab is
		/// kept even though the normal Inspector does not show it.
		/// </summary>
		[HideInInspector]
		public bool allowMouseClicks;

		/// <summary>
		/// The fan level is a plain int with no bound in its type. temperaturaInternaNatural,
		/// declared below, is private and starts at 0 on each instance.
		/// </summary>
		public int arCondicionadoNivelVentilador;

		public float temperaturaInterna;

		private float temperaturaInternaNatural;

		public bool arCondicionadoLigado;

		public bool arCondicionadoTelaMostraAlvo;

		public bool arCondicionadoTelaMostraVelocidade;
	}
}
