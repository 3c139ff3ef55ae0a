/*
 * Runs the cockpit and body state of a player-driven bus in Unity: electrics, lights, blinkers,
 * gauges, mirror cameras, sounds, braking statistics and the driver's seat camera. Awake finds
 * model parts by hierarchy path and by name codes, takes per-renderer material copies, caches the
 * vehicle controller chosen by scriptCarroTipo and applies preferences. Start then records needle
 * rest rotations, creates a child AudioSource for each assigned clip and sets the initial power
 * state. Each Update copies speed, RPM, pedals and gears from either the EVP controller or the
 * VehicleBase data channels into the bus* fields, and most of the remaining logic reads those
 * fields. Buttons, keyboard input and public calls flip boolean flags, and lamp looks change
 * through ProcessaMaterialIluminado, which swaps between an unlit and a self-illuminated legacy
 * shader and keeps everything dark while onibusLigado is false; blinkers, brake and reverse lights
 * are refreshed on a half-second cycle.
 */
using UnityEngine;

public class CYVEVIAControlesBusLegacyShader : MonoBehaviour
{
    /// <summary>
    /// Selects which vehicle physics component the bus reads. EVP5 reads EVP.VehicleController and
    /// EVP.VehicleAudioCyvevia in Update, while VPPRO reads integer channels from
    /// VehiclePhysics.VehicleBase.data. The same choice decides whether the gear buttons set NDR
    /// here or forward to scriptInputVP, and which brake and reverse sources ProcessaLuzesLentas
    /// uses.
    /// </summary>
    public enum tipoControleCarro
    {
        EVP5 = 0,
        VPPRO = 1
    }

    /// <summary>
    /// Picks the pair of lit and unlit textures that ProcessaMaterialIluminado assigns to a
    /// material. Each member maps to one field pair, for example lanternas to texLanternasExtAcesas
    /// and texLanternasExtApagadas, and painel to imgPainelAceso and imgPainelApagado.
    /// </summary>
    private enum tiposTexturasAcesas
    {
        paradaSolicitada = 0,
        painel = 1,
        ponteiros = 2,
        interior = 3,
        lampadas = 4,
        lanternas = 5
    }

    /// <summary>
    /// When true, Awake leaves the VPP gearbox and clutch untouched, and AnimaPonteiros turns
    /// transformVolante around the single axis chosen by the rotateSteeringWheelOn flags instead of
    /// writing volanteRotacionadoEulerAngles.
    /// </summary>
    public bool ehMod;

    /// <summary>
    /// Read only on the VPPRO path. In Awake it picks a manual or automatic VPP gearbox for non-mod
    /// buses, and in ProcessaLuzesLentas it decides whether reverse is detected from the manual
    /// gear value -1 or from the automatic gear value 2.
    /// </summary>
    public bool ehCambioManual;

    public tipoControleCarro scriptCarroTipo;

    /// <summary>
    /// Set by OnTriggerEnter to the stop of the last trigger tagged CYVEVIABusStop the bus entered.
    /// This class only assigns it there, so it keeps pointing at that stop after the bus drives
    /// away.
    /// </summary>
    public CYVEVIABusStop pontoQueOBusaoTah;

    public GameObject refProbe;

    /// <summary>
    /// Main body of the bus. Awake records its mass as the empty-bus mass, the EVP5 path reads its
    /// velocity for speed, and SetRigidBodiesAsKinematic freezes and releases it. Awake logs an
    /// error when it is not assigned in the inspector.
    /// </summary>
    public Rigidbody corpoRigido;

    /// <summary>
    /// Optional trailer bodies; SetRigidBodiesAsKinematic touches each one only when it is not
    /// null.
    /// </summary>
    public Rigidbody corpoRigidoT1;

    public Rigidbody corpoRigidoT2;

    /// <summary>
    /// Falls back in Awake to a ConfigurableJoint on the same GameObject when left empty in the
    /// inspector.
    /// </summary>
    public ConfigurableJoint jointArticulado1;

    /// <summary>
    /// Mobile control script. Start uses it to disable the engine buttons on EVP5 buses, and the
    /// seat and FOV methods use it to re-apply the interior FOV after each change.
    /// </summary>
    public CyveviaMobileControls scriptMobileControls;

    /// <summary>
    /// Mass read from corpoRigido in Awake; AlteraMassaBusao snaps back to it once the passenger
    /// count reaches zero. It stays 0 if corpoRigido was not assigned.
    /// </summary>
    private float massaPadraoDoBusao;

    public float contadorTahParado;

    /// <summary>
    /// Copied from tahParado at the end of every FixedUpdate, so it is true exactly when the bus
    /// counts as stopped.
    /// </summary>
    public bool podeMoverOrigin;

    public bool proximoPontoEhEsquerda;

    /// <summary>
    /// Mirror switches loaded in Awake from the retrovisorEsq, retrovisorDir and retrovisorMeio
    /// preferences, each defaulting to 0 (off). ProcessaCameraInterna only turns on a mirror camera
    /// whose flag is true.
    /// </summary>
    public bool usarEspelhoEsq;

    public bool usarEspelhoDir;

    public bool usarEspelhoMeio;

    /// <summary>
    /// Loaded in Awake from the travaDasPortas preference, which defaults to 1, so it is true
    /// unless that preference was saved as 0.
    /// </summary>
    public bool temAnjoDaGuarda;

    /// <summary>
    /// Master electric switch. While false, ProcessaMaterialIluminado draws every lamp material
    /// unlit, and the light, blinker, hazard and AC handlers either ignore the press or force their
    /// flag off.
    /// </summary>
    public bool onibusLigado;

    /// <summary>
    /// For EVP5 it follows onibusLigado when the driver toggles the electrics. For VPPRO, Update
    /// rewrites it every frame from data channel (1,3) being 1.
    /// </summary>
    public bool motorLigado;

    /// <summary>
    /// Value of motorLigado from the previous frame; the VPPRO branch of Update compares the two so
    /// the start or stop sound plays once per change and not every frame.
    /// </summary>
    public bool motorTavaLigado;

    public bool farolAltoAceso;

    /// <summary>
    /// Besides the low-beam lamps, this flag lights the dashboard backlight and the gauge needles
    /// in LigaDesligaFarolBaixo, and keeps the main brake lamp lit as a tail light in
    /// ProcessaLuzesLentas when the bus is not braking.
    /// </summary>
    public bool farolBaixoAceso;

    /// <summary>
    /// At most one side is true: each blinker handler clears the other side's flag, and
    /// ProcessaLuzesRapidas blinks whichever is set, checking left first.
    /// </summary>
    public bool setaDireitaAtivada;

    public bool setaEsquerdaAtivada;

    /// <summary>
    /// Recomputed every half second by ProcessaLuzesLentas from NDR or the VPP gear values; while
    /// it is true the reverse sound loops.
    /// </summary>
    public bool luzDeReAtivada;

    public bool luzDeFreioAtivada;

    /// <summary>
    /// Recomputed every half second: true when the brake input or handbrake input is above zero or
    /// freioDeMaoAtivado is set, and then all brake lamp materials are lit.
    /// </summary>
    public bool luzDeFreioMaisForteAtivada;

    /// <summary>
    /// Hazard flag. While it is true, ProcessaLuzesRapidas blinks both sides and returns before the
    /// single-blinker logic and the side triggers are touched.
    /// </summary>
    public bool piscaAlertaAtivado;

    /// <summary>
    /// Set when the hazard is switched off; the next ProcessaLuzesRapidas pass darkens every
    /// blinker lamp once and clears it.
    /// </summary>
    public bool acabouDeDesativarPiscaAlerta;

    /// <summary>
    /// Set when a single blinker is switched off; ProcessaLuzesRapidas darkens both sides once, but
    /// only on a pass where neither blinker is active, and then clears it.
    /// </summary>
    public bool acabouDeDesativarAsSetas;

    public bool limpadoresAtivados;

    public bool arCondiconadoAtivado;

    public bool janelasAbertas;

    public bool janelaMotoristaAberta;

    /// <summary>
    /// Interior light groups toggled by buttons 1 to 3; LigaDesligaLuzInterna applies each one to
    /// its materials and, depending on MEPCONTROL.usarLuzLeveNoBusao, to its light objects.
    /// </summary>
    public bool luzInterna1Ativada;

    public bool luzInterna2Ativada;

    public bool luzInterna3Ativada;

    /// <summary>
    /// Toggled by ClicouFreioDeMao. Start sets it true unless an EVP5 bus starts already running.
    /// It counts as braking for the brake lights and adds 1 per frame to the harsh-braking counter
    /// in Update.
    /// </summary>
    public bool freioDeMaoAtivado;

    /// <summary>
    /// Speed in metres per second, kept non-negative by Mathf.Abs. EVP5 takes the body velocity
    /// magnitude; VPPRO divides data channel (1,0) by 1000.
    /// </summary>
    public float speedAbsoluta;

    /// <summary>
    /// speedAbsoluta multiplied by 3.6; for example 15 m/s gives 54 km/h.
    /// </summary>
    public float speedkmh;

    /// <summary>
    /// Scratch rotation reused by AnimaPonteiros for each needle it positions in turn.
    /// </summary>
    private Quaternion relativeRotation;

    private Quaternion rotLocal;

    public Transform posicaoCamF1;

    /// <summary>
    /// Driver camera offset written to posicaoCamF1.localPosition. The SetBanco methods change it
    /// in 0.05 steps and it is saved and loaded under this GameObject's name.
    /// </summary>
    private float posicaoMotoristaPosX;

    private float posicaoMotoristaPosY;

    private float posicaoMotoristaPosZ;

    /// <summary>
    /// Written by SetBancoGiroVertical and SetBancoGiroHoriozntal after each 0.5 degree turn, then
    /// saved by SalvaBancoPosicoes.
    /// </summary>
    private float posicaoMotoristaRotX;

    private float posicaoMotoristaRotY;

    /// <summary>
    /// Steering wheel transform. AtualizaVariaveisDosObjetos fills it from pecaVolante, and
    /// ConfiguraPecasComNomesNovos may set it directly from a child matched by name code.
    /// </summary>
    public Transform transformVolante;

    /// <summary>
    /// Needle transforms; Start stores their local rotation at that moment as the rest position of
    /// each gauge.
    /// </summary>
    public Transform transformPntVelocidade;

    public Transform transformPntRPM;

    /// <summary>
    /// Copies on the F1 model. AnimaPonteiros gives them the same rotations it computes for the
    /// main wheel and needles, using the main needles' rest, middle and maximum poses.
    /// </summary>
    private Transform transformVolanteF1;

    private Transform transformPntVelocidadeF1;

    private Transform transformPntRPMF1;

    /// <summary>
    /// Base steering wheel pose for non-mod buses: x keeps the -60 degree tilt, and AnimaPonteiros
    /// overwrites only z each frame with the steer input times 720.
    /// </summary>
    public Vector3 volanteRotacionadoEulerAngles = new Vector3(-60f, 0f, 0f);

    /// <summary>
    /// Axis choice for mod buses only. AnimaPonteiros checks Y first, then Z, then X, so when
    /// several are set the first in that order wins; Z is on by default.
    /// </summary>
    public bool rotateSteeringWheelOnX;

    public bool rotateSteeringWheelOnY;

    public bool rotateSteeringWheelOnZ = true;

    /// <summary>
    /// Gauge fractions: speedFactor is speed over maxSpeedForward on EVP5 or km/h over 120 on
    /// VPPRO, and rpmFactor is busRPM over busMaxRPM.
    /// </summary>
    private float rpmFactor;

    private float speedFactor;

    public bool temQueResetarSetasPqDoVolante;

    public float valorInputVolanteAnterior;

    public float valorInputVolanteAtual;

    /// <summary>
    /// Side of the last blinker switched on: 1 for right, -1 for left, and 0 after
    /// DesligaTodasAsSetas.
    /// </summary>
    public float setaFoiProLado;

    /// <summary>
    /// Reset to 0 whenever a blinker is switched on or all blinkers are switched off.
    /// </summary>
    public float contadorResetSetas;

    /// <summary>
    /// Viewport positions of the mirror cameras, recomputed every frame in interior view to decide
    /// whether each mirror is on screen.
    /// </summary>
    private Vector3 posicaoEspelhoEsqViewport;

    private Vector3 posicaoEspelhoDirViewport;

    private Vector3 posicaoEspelhoMeioViewport;

    /// <summary>
    /// Lets TocaCampainha ring at most once; that method only sets it, and nothing in this class
    /// clears it.
    /// </summary>
    public bool jaTocouCampainha;

    /// <summary>
    /// Door controller on the same GameObject, found in Awake. TocaCampainha asks it for an open
    /// exit door and ProcessaLuzesLentas for any open door.
    /// </summary>
    private CYVEVIACtrlPortasPeds scritptPortas;

    /// <summary>
    /// Camera.main read once in Awake; mirror visibility is tested against this camera.
    /// </summary>
    private Camera cameraAtual;

    /// <summary>
    /// Public passenger count. Here it only decides whether passenger chatter plays (7 or more) and
    /// whether AlteraMassaBusao resets the mass (0 or less).
    /// </summary>
    public int qtdePassageirosNoBusao;

    public int qtdePortasDireitas = 3;

    public int qtdePortasEsquerdas = 3;

    /// <summary>
    /// Exhaust smoke. Awake destroys its GameObject unless the particulasJogador preference is 1,
    /// and ProcessaAnimacoesLentas sets its emission rate from the throttle.
    /// </summary>
    [Header("ESCAPAMENTO")]
    public ParticleSystem fumacaEscapamento;

    /// <summary>
    /// Mirror camera objects. AtualizaEspelhosMobile switches them by preference and sets the far
    /// clip of the left and right ones, and ProcessaCameraInterna then toggles them every frame by
    /// visibility.
    /// </summary>
    [HeaderAttribute("CAMERAS/ESPELHOS")]
    public GameObject camEspEsq;

    public GameObject camEspDir;

    public GameObject camEspMeio;

    /// <summary>
    /// Turned on for the side whose blinker is active by ProcessaLuzesRapidas. Both go inactive on
    /// a pass where no blinker, no hazard and no pending cleanup applies.
    /// </summary>
    [HeaderAttribute("TRIGGERS EXTRAS")]
    public GameObject trgSetaEsquerda;

    public GameObject trgSetaDireita;

    /// <summary>
    /// Light objects switched with SetActive. The plain set belongs to the main model and the F1
    /// and T1 sets to the other models; the handlers switch them inside try blocks, so an
    /// unassigned one only throws and is skipped.
    /// </summary>
    [Header("VAGAO 1: OBJ PRA ATIVAR")]
    public GameObject objluzFarolAlto;

    public GameObject objluzFarolBaixo;

    public GameObject objluzSetaDireita;

    public GameObject objluzSetaEsquerda;

    public GameObject objluzRe;

    public GameObject objluzFreio;

    public GameObject objluzParadaSolicitada;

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

    /// <summary>
    /// Meshes whose material changes between lit and unlit. ConfiguraBusaoTemp fills them by
    /// hierarchy path, ConfiguraPecasComNomesNovos may replace the unsuffixed ones by name code,
    /// and AtualizaVariaveisDosObjetos copies each renderer's material into the matching MA field.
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

    /// <summary>
    /// Single interior light switched instead of objluzInterna1 and its copies when
    /// MEPCONTROL.usarLuzLeveNoBusao is set.
    /// </summary>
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
    /// Gauge needles. The Meio and Max objects are posed at the middle and full-scale positions of
    /// each dial, and Start reads only their local rotations as Slerp targets.
    /// </summary>
    [HeaderAttribute("PONTEIROS DO PAINEL")]
    public GameObject pntVelocidade;

    public GameObject pntVelocidadeMeio;

    public GameObject pntVelocidadeMax;

    public GameObject pntRPM;

    public GameObject pntRPMMeio;

    public GameObject pntRPMMax;

    /// <summary>
    /// Needle mesh that is not rotated; only its material follows the low beam, like the animated
    /// needles.
    /// </summary>
    public GameObject pntNaoAnimados;

    [HeaderAttribute("PONTEIROS DO PAINEL F1")]
    public GameObject pntVelocidadeF1;

    public GameObject pntRPMF1;

    public GameObject pntNaoAnimadosF1;

    /// <summary>
    /// Textures shown while a lamp is lit, chosen by tiposTexturasAcesas in
    /// ProcessaMaterialIluminado together with the self-illuminated shader.
    /// </summary>
    [HeaderAttribute("TEXTURAS ACESAS DO ONIBUS EM GERAL")]
    public Texture imgParadaSolicitadaAcesa;

    public Texture imgPainelAceso;

    public Texture imgPonteirosAcesos;

    public Texture imgInteriorAceso;

    public Texture texLampadasAcesa;

    public Texture texLanternasExtAcesas;

    /// <summary>
    /// Unlit counterparts, applied together with the plain Diffuse shader.
    /// </summary>
    [HeaderAttribute("TEXTURAS APAGADAS DO ONIBUS EM GERAL")]
    public Texture imgParadaSolicitadaApagada;

    public Texture imgPainelApagado;

    public Texture imgPonteirosApagados;

    public Texture imgInteriorApagado;

    public Texture texLampadasApagadas;

    public Texture texLanternasExtApagadas;

    /// <summary>
    /// Air conditioning state cycled by ClicouArCondicionado: 0 plays nothing, 1 plays the first AC
    /// loop and 2 plays the second.
    /// </summary>
    public int estadoArCondicionado;

    /// <summary>
    /// Dashboard indicator meshes; each gets its own material copy, switched for blinkers, battery,
    /// handbrake, beams and stop request.
    /// </summary>
    [HeaderAttribute("PECAS COM LUZES DO PAINEL")]
    public GameObject texPainelAceso;

    public GameObject texPaiSetas;

    public GameObject texPaiSetasD;

    public GameObject texPaiSetasE;

    public GameObject texPaiBateria;

    public GameObject texPaiFreioMaoLuz;

    public GameObject texPaiFarolBaixo;

    public GameObject texPaiFarolAlto;

    public GameObject texPaiParadaSolicitada;

    [HeaderAttribute("PECAS COM LUZES DO PAINEL F1")]
    public GameObject texPainelAcesoF1;

    public GameObject texPaiSetasF1;

    public GameObject texPaiSetasDF1;

    public GameObject texPaiSetasEF1;

    public GameObject texPaiBateriaF1;

    public GameObject texPaiFreioMaoLuzF1;

    public GameObject texPaiFarolBaixoF1;

    public GameObject texPaiFarolAltoF1;

    public GameObject texPaiParadaSolicitadaF1;

    /// <summary>
    /// Wiper parts. ProcessaLimpadores moves only the external left arm.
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
    /// Wiper phase: true while sweeping out to grausGirarBracoExtEsq, false while returning to the
    /// rest angle. ProcessaLimpadores flips it when contadorTmepoLimpador reaches tempoLimpador or
    /// falls to 0.
    /// </summary>
    private bool tiktakLimpador;

    /// <summary>
    /// Rest angles of the wiper arm; both default to 0, while rotacaoXpadrao supplies the -90
    /// degree X rotation.
    /// </summary>
    private float rotacaoYpadrao;

    private float rotacaoZpadrao;

    private float contadorTmepoLimpador;

    /// <summary>
    /// Sweep angles in degrees: -80 for the left-side parts and -30 for the right-side parts.
    /// </summary>
    private float grausGirarBracoExtEsq = -80f;

    private float grausGirarBracoIntEsq = -80f;

    private float grausGirarLimpadorEsq = -80f;

    private float grausGirarBracoExtDir = -30f;

    private float grausGirarBracoIntDir = -30f;

    private float grausGirarLimpadorDir = -30f;

    private Quaternion targetRotLimpadorEsquerdo;

    private Quaternion targetRotBracoLimpadorEsquerdoExt;

    private Quaternion targetRotBracoLimpadorEsquerdoInt;

    private Quaternion targetRotLimpadorDireito;

    private Quaternion targetRotBracoLimpadorDireitoExt;

    private Quaternion targetRotBracoLimpadorDireitoInt;

    [HeaderAttribute("COISAS DO PAINEL")]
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

    [HeaderAttribute("COISAS DO PAINEL F1")]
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
    /// Runtime AudioSources, each on its own child GameObject, created by CriaOsAudioSources. Each
    /// one stays null when its clip is not assigned or a preference disables it; TocaSom, StopAudio
    /// and ProcessContinuousAudio ignore null sources.
    /// </summary>
    [HeaderAttribute("SONS DO ONIBUS")]
    private AudioSource ASsomLigandoEletrica;

    private AudioSource ASsomDesligandoEletrica;

    private AudioSource ASsomLigandoMotor;

    private AudioSource ASsomDesligandoMotor;

    private AudioSource ASsomMotorIdle;

    private AudioSource ASsomDeRe;

    private AudioSource ASsomPortaAberta;

    private AudioSource ASsomLigaBotaoGenerico;

    private AudioSource ASsomDesligaBotaoGenerico;

    private AudioSource ASsomLigaBotaoDeMarcha;

    private AudioSource ASsomFreioDeMaoLigando;

    private AudioSource ASsomFreioDeMaoDesLigando;

    private AudioSource ASsomBeepGenerico;

    private AudioSource ASsomBuzina;

    private AudioSource ASsomCatraca;

    private AudioSource ASsomValidador;

    private AudioSource ASsomBotoesFaroisESetas;

    private AudioSource ASsomDasSetas;

    private AudioSource ASsomPorta1Abre;

    private AudioSource ASsomPorta2Abre;

    private AudioSource ASsomPorta3Abre;

    private AudioSource ASsomPorta1Fecha;

    private AudioSource ASsomPorta2Fecha;

    private AudioSource ASsomPorta3Fecha;

    private AudioSource ASsomCampainha;

    private AudioSource ASsomFreioPisada;

    private AudioSource ASsomFreioRaspando;

    private AudioSource ASsomBarulhosCarroceria1;

    private AudioSource ASsomBarulhosCarroceria2;

    private AudioSource ASsomPassageirosConversando;

    private AudioSource ASsomArCondicionado;

    private AudioSource ASsomArCondicionado1;

    private AudioSource ASsomArCondicionado2;

    /// <summary>
    /// Clips assigned in the inspector. CriaOsAudioSources sets some of them to null when their
    /// option is turned off, which also switches off the matching branches of ProcessaSom.
    /// </summary>
    [HeaderAttribute("SONS DO ONIBUS")]
    public AudioClip somLigandoEletrica;

    public AudioClip somDesligandoEletrica;

    public AudioClip somLigandoMotor;

    public AudioClip somDesligandoMotor;

    public AudioClip somMotorIdle;

    public AudioClip somDeRe;

    public AudioClip somPortaAberta;

    public AudioClip somLigaBotaoGenerico;

    public AudioClip somDesligaBotaoGenerico;

    public AudioClip somLigaBotaoDeMarcha;

    public AudioClip somFreioDeMaoLigando;

    public AudioClip somFreioDeMaoDesLigando;

    public AudioClip somBeepGenerico;

    public AudioClip somBuzina;

    /// <summary>
    /// Only the first element is used as the turnstile clip.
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

    public AudioClip somFreioRaspando;

    public AudioClip somBarulhosCarroceria1;

    /// <summary>
    /// Body-noise volumes recalculated by ProcessaSom from speed on each frame where the first
    /// body-noise clip is set.
    /// </summary>
    public float somBarulhosCarroceria1Volume;

    public AudioClip somBarulhosCarroceria2;

    public float somBarulhosCarroceria2Volume;

    public float somBarulhosCarroceria2Continuo;

    /// <summary>
    /// Seconds left of the louder body-noise burst. TocaBarulheiraBump sets it to 1.3 to 3.5 and
    /// ProcessaSom counts it down to 0.
    /// </summary>
    public float contadorBarulheiraBump;

    public AudioClip somPassageirosConversando;

    /// <summary>
    /// Chatter volume, passengers divided by 150 and capped at 0.2 in ProcessaSom.
    /// </summary>
    public float somPassageirosConversandoVolume;

    public AudioClip somArCondicionado;

    /// <summary>
    /// Set by CriaOsAudioSources only when the matching clip exists; ClicouArCondicionado refuses
    /// to cycle unless both are true.
    /// </summary>
    public bool temSomArCondicionado1;

    public bool temSomArCondicionado2;

    /// <summary>
    /// Which AC loop ProcessaSom keeps playing. ClicouArCondicionado sets at most one of them true
    /// for each state.
    /// </summary>
    public bool ehPraTocarArCondicionado1;

    public bool ehPraTocarArCondicionado2;

    public AudioClip somArCondicionado1;

    public AudioClip somArCondicionado2;

    /// <summary>
    /// Brake-squeal accumulator in seconds. It grows while braking firmly without throttle, stops
    /// growing a little above 5, and decays after release; it sets both when ASsomFreioRaspando
    /// starts and how loud it is.
    /// </summary>
    private float contadorSomFreio;

    private bool vaiTocarFreioRaspando;

    private float volumeFreioRaspando;

    public bool usarCamera2;

    public bool temCamera2;

    public Camera camera2;

    public GameObject camera2obj;

    /// <summary>
    /// Refreshed every half second from the door controller; it raises the AC loop volume while any
    /// door is open.
    /// </summary>
    public bool temPortaAberta;

    /// <summary>
    /// Blink timer: ProcessaLuzesRapidas counts it down from 1 and treats the lamp as lit while it
    /// is above 0.4.
    /// </summary>
    [HeaderAttribute("ETC")]
    private float contadorTimer;

    private bool luzPiscando;

    /// <summary>
    /// Controller components cached in Awake. Only the set matching scriptCarroTipo is looked up,
    /// so the other set stays null.
    /// </summary>
    private EVP.VehicleController scriptDirigivel;

    private EVP.VehicleAudioCyvevia scriptAudio;

    private EVP.VehicleStandardInputCyvevia scriptInput;

    private VPVehicleController scriptDirigivelVP;

    private VPAudio scriptAudioVP;

    private VPStandardInputCyvevia scriptInputVP;

    /// <summary>
    /// Source of all VPPRO readings in Update, through its integer data channels.
    /// </summary>
    private VehiclePhysics.VehicleBase vpBase;

    /// <summary>
    /// Needle rest, middle and full-scale rotations captured in Start; AnimaPonteiros slerps
    /// between them in two halves.
    /// </summary>
    private Quaternion rotLocalPntVelocidadeStart;

    private Quaternion rotLocalPntVelocidadeMaximo;

    private Quaternion rotLocalPntVelocidadeMid;

    private Quaternion rotLocalPntRPMStart;

    private Quaternion rotLocalPntRPMMaximo;

    private Quaternion rotLocalPntRPMMid;

    /// <summary>
    /// EVP5 gear selection written by the gear buttons: ClicouMarchaN sets 0, ClicouMarchaD 1 and
    /// ClicouMarchaR 2, and only while onibusLigado is true. The value 2 turns on the reverse light
    /// and sound.
    /// </summary>
    public int NDR;

    /// <summary>
    /// Legacy built-in shaders found by name in Awake. A material's current shader tells
    /// ProcessaMaterialIluminado whether it is already lit or unlit.
    /// </summary>
    private Shader shaderLegacyNormal;

    private Shader shaderLegacyAceso;

    /// <summary>
    /// True when a VozesPassageiros object exists in the scene at Start; only then does Update
    /// compute the slow, fast and harsh-braking flags.
    /// </summary>
    public bool temScriptVoz;

    public VozesPassageiros scriptVoz;

    /// <summary>
    /// From the particulasJogador preference in Awake; ProcessaAnimacoesLentas only touches the
    /// smoke when it is true.
    /// </summary>
    private bool usarParticulas;

    /// <summary>
    /// The -90 degree X rotation kept on the wiper arm. tempoLimpador is both the length of a wiper
    /// phase in seconds and the Slerp rate factor.
    /// </summary>
    private float rotacaoXpadrao = -90f;

    private float tempoLimpador = 0.8f;

    public bool animarLimpadorEsquerdo = true;

    public bool animarLimpadorDireito = true;

    private readonly string strSD_EmissionColor = "_EmissionColor";

    private readonly string strSD_EmissionMap = "_EmissionMap";

    private readonly string strSD_EmissionScaleUI = "_EmissionScaleUI";

    /// <summary>
    /// Renderer material copies. The public ones can be set in the inspector, but
    /// AtualizaVariaveisDosObjetos overwrites each one whose source object was found, and
    /// ProcessaMaterialIluminado skips any that stay null.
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

    /// <summary>
    /// Material copies for the F1 model, filled only by AtualizaVariaveisDosObjetos.
    /// </summary>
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

    /// <summary>
    /// Seconds since the last slow light pass; Update resets it every 0.5 s.
    /// </summary>
    private float contadorSegundosTicTac;

    /// <summary>
    /// Per-frame snapshot of the drive state. On VPPRO the pedal and steer values are data channels
    /// divided by 10000, and busMaxRPM is fixed at 4000.
    /// </summary>
    public float busRPM;

    public float busMaxRPM;

    public float busSteer;

    public float busAcelerador;

    public float busFreio;

    public float busFreioDeMao;

    public int busMarchaAutomatica;

    public int busMarchaManual;

    /// <summary>
    /// Brake edge tracking: set while the brake is pressed without throttle, with tavaFreiandoFundo
    /// meaning the pedal went past 0.5. Releasing the brake fully after a deep press plays the
    /// brake-air sound once.
    /// </summary>
    public bool tavaFreiando;

    public bool tavaFreiandoFundo;

    /// <summary>
    /// World units moved: distPercorrida from zero this session, and distPercorridaTotal starting
    /// from the stored DPT_ value of the selected bus.
    /// </summary>
    public float distPercorrida;

    public float distPercorridaTotal;

    public Vector3 ultimaPosicao;

    /// <summary>
    /// Driving-behaviour flags computed in Update only while temScriptVoz is true.
    /// </summary>
    public bool tahDevagar;

    public bool tahMuitoRapido;

    /// <summary>
    /// Seconds spent continuously between 7 and 30 km/h; it drops to 0 on the first frame outside
    /// that band.
    /// </summary>
    private float contadorTahDevagar;

    private bool veSeTahDevagar;

    public bool tahFreiandoBruscamente;

    /// <summary>
    /// Harsh-braking accumulator; tahFreiandoBruscamente becomes true once it reaches 1.5.
    /// </summary>
    private float contadorFreioBrusco;

    /// <summary>
    /// Raycast data for the check ahead of a bus that has been driving slowly.
    /// </summary>
    private RaycastHit hitFrente;

    private Vector3 posicaoCentroRaioBus;

    private Vector3 forwardRay;

    private bool temCarroOuSemaforoAFrente;

    /// <summary>
    /// Velocity stored when the bodies are made kinematic and re-applied when they are released.
    /// </summary>
    private Vector3 m_velocity = Vector3.zero;

    private Vector3 m_angularVelocity = Vector3.zero;

    /// <summary>
    /// Starts true. FixedUpdate recomputes it from speedAbsoluta, with a 0.01 m/s tolerance for
    /// EVP5 and an exact zero test for VPPRO.
    /// </summary>
    public bool tahParado = true;

    /// <summary>
    /// Speed at which the first body-noise volume reaches its cap of 0.5; it is used only in
    /// ProcessaSom.
    /// </summary>
    public float speedkmhMax = 120f;

    public void ConfigurarLetreiroTemp()
    {
    }

    public void ConfigurarPortasTemp()
    {
    }

    /// <summary>
    /// Records the stop of a trigger collider tagged CYVEVIABusStop. If the tagged object has no
    /// CYVEVIABusStop component, GetComponent gives null and the field is cleared.
    /// </summary>
    private void OnTriggerEnter(Collider pontoX)
    {
        if (pontoX.CompareTag("CYVEVIABusStop"))
        {
            pontoQueOBusaoTah = pontoX.gameObject.GetComponent<CYVEVIABusStop>();
        }
    }

    /// <summary>
    /// Finds model parts by hierarchy path under three roots: meshCompleto for the unsuffixed
    /// fields, meshCompletoT1 for the T1 fields and meshF1 for the F1 fields. GameObject.Find
    /// searches the whole scene and returns only active objects, and a path it cannot resolve gives
    /// null rather than an exception, so the try blocks matter where the result is dereferenced.
    /// The name-code scan at the end runs last so its matches replace the path results.
    /// </summary>
    public void ConfiguraBusaoTemp()
    {
        ConfigurarLetreiroTemp();
        ConfigurarPortasTemp();
        try
        {
            texLanternasAcesas = GameObject.Find("meshCompleto/model/lights_ext_common");
            texLanternasAcesasT1 = GameObject.Find("meshCompletoT1/model/lights_ext_commonT1");
        }
        catch
        {
        }

        try
        {
            texObjetosAcesosBusaoLigado = GameObject.Find("meshCompleto/model/lights_int_elec_on");
            texObjetosAcesosBusaoLigadoT1 = GameObject.Find("meshCompletoT1/model/lights_int_elec_onT1");
        }
        catch
        {
        }

        try
        {
            texObjLuzFarolAlto = GameObject.Find("meshCompleto/model/lights_ext_high_beam");
            texObjLuzFarolAltoT1 = GameObject.Find("meshCompletoT1/model/lights_ext_high_beamT1");
        }
        catch
        {
        }

        try
        {
            texObjLuzFarolBaixo = GameObject.Find("meshCompleto/model/lights_ext_low_beam");
            texObjLuzFarolBaixoT1 = GameObject.Find("meshCompletoT1/model/lights_ext_low_beamT1");
        }
        catch
        {
        }

        try
        {
            texObjSetasE = GameObject.Find("meshCompleto/model/lights_ext_left_blinkers");
            texObjSetasET1 = GameObject.Find("meshCompletoT1/model/lights_ext_left_blinkersT1");
        }
        catch
        {
        }

        try
        {
            texObjSetasD = GameObject.Find("meshCompleto/model/lights_ext_right_blinkers");
            texObjSetasDT1 = GameObject.Find("meshCompletoT1/model/lights_ext_right_blinkersT1");
        }
        catch
        {
        }

        try
        {
            texObjSetasRe = GameObject.Find("meshCompleto/model/lights_ext_reverse");
            texObjSetasReT1 = GameObject.Find("meshCompletoT1/model/lights_ext_reverseT1");
        }
        catch
        {
        }

        try
        {
            texObjSetasFreio = GameObject.Find("meshCompleto/model/lights_ext_break");
            texObjSetasFreioT1 = GameObject.Find("meshCompletoT1/model/lights_ext_breakT1");
        }
        catch
        {
        }

        try
        {
            texObjSetasFreio2 = GameObject.Find("meshCompleto/model/lights_ext_break2");
            texObjSetasFreio2T1 = GameObject.Find("meshCompletoT1/model/lights_ext_break2T1");
        }
        catch
        {
        }

        try
        {
            texObjLuzInterna1 = GameObject.Find("meshCompleto/model/lights_int_internal1");
            texObjLuzInterna1T1 = GameObject.Find("meshCompletoT1/model/lights_int_internal1T1");
        }
        catch
        {
        }

        try
        {
            texObjLuzInterna2 = GameObject.Find("meshCompleto/model/lights_int_internal2");
            texObjLuzInterna2T1 = GameObject.Find("meshCompletoT1/model/lights_int_internal2T1");
        }
        catch
        {
        }

        try
        {
            texObjLuzInterna3 = GameObject.Find("meshCompleto/model/lights_int_internal3");
            texObjLuzInterna3T1 = GameObject.Find("meshCompletoT1/model/lights_int_internal3T1");
        }
        catch
        {
        }

        try
        {
            texObjParadaSolicitada = GameObject.Find("meshCompleto/model/lights_int_stop_request");
            texObjParadaSolicitadaT1 = GameObject.Find("meshCompletoT1/model/lights_int_stop_requestT1");
        }
        catch
        {
        }

        // The F1 lookups use the meshF1 root and fill only the F1 fields.
        try
        {
            texLanternasAcesasF1 = GameObject.Find("meshF1/model/lights_ext_common");
        }
        catch
        {
        }

        try
        {
            texObjetosAcesosBusaoLigadoF1 = GameObject.Find("meshF1/model/lights_int_elec_on");
        }
        catch
        {
        }

        try
        {
            texObjLuzFarolAltoF1 = GameObject.Find("meshF1/model/lights_ext_high_beam");
        }
        catch
        {
        }

        try
        {
            texObjLuzFarolBaixoF1 = GameObject.Find("meshF1/model/lights_ext_low_beam");
        }
        catch
        {
        }

        try
        {
            texObjSetasEF1 = GameObject.Find("meshF1/model/lights_ext_left_blinkers");
        }
        catch
        {
        }

        try
        {
            texObjSetasDF1 = GameObject.Find("meshF1/model/lights_ext_right_blinkers");
        }
        catch
        {
        }

        try
        {
            texObjSetasReF1 = GameObject.Find("meshF1/model/lights_ext_reverse");
        }
        catch
        {
        }

        try
        {
            texObjSetasFreioF1 = GameObject.Find("meshF1/model/lights_ext_break");
        }
        catch
        {
        }

        try
        {
            texObjSetasFreio2F1 = GameObject.Find("meshF1/model/lights_ext_break2");
        }
        catch
        {
        }

        try
        {
            texObjLuzInterna1F1 = GameObject.Find("meshF1/model/lights_int_internal1");
        }
        catch
        {
        }

        try
        {
            texObjLuzInterna2F1 = GameObject.Find("meshF1/model/lights_int_internal2");
        }
        catch
        {
        }

        try
        {
            texObjLuzInterna3F1 = GameObject.Find("meshF1/model/lights_int_internal3");
        }
        catch
        {
        }

        try
        {
            texObjParadaSolicitadaF1 = GameObject.Find("meshF1/model/lights_int_stop_request");
        }
        catch
        {
        }

        // Only the main needles are found here; the middle and full-scale reference needles come
        // from the inspector fields that Start reads.
        try
        {
            pntVelocidade = GameObject.Find("meshCompleto/model/cp_pnt_speed");
        }
        catch
        {
        }

        try
        {
            pntRPM = GameObject.Find("meshCompleto/model/cp_pnt_rpm");
        }
        catch
        {
        }

        try
        {
            pntNaoAnimados = GameObject.Find("meshCompleto/model/cp_pnt_non_animated");
        }
        catch
        {
        }

        try
        {
            pntVelocidadeF1 = GameObject.Find("meshF1/model/cp_pnt_speed");
        }
        catch
        {
        }

        try
        {
            pntRPMF1 = GameObject.Find("meshF1/model/cp_pnt_rpm");
        }
        catch
        {
        }

        try
        {
            pntNaoAnimadosF1 = GameObject.Find("meshF1/model/cp_pnt_non_animated");
        }
        catch
        {
        }

        // The F1 copies of the middle and full-scale reference needles are hidden. When a path is
        // not found, SetActive on the null result throws and the catch skips it.
        try
        {
            GameObject.Find("meshF1/model/cp_pnt_speed_middle").SetActive(false);
        }
        catch
        {
        }

        try
        {
            GameObject.Find("meshF1/model/cp_pnt_speed_max").SetActive(false);
        }
        catch
        {
        }

        try
        {
            GameObject.Find("meshF1/model/cp_pnt_rpm_middle").SetActive(false);
        }
        catch
        {
        }

        try
        {
            GameObject.Find("meshF1/model/cp_pnt_rpm_max").SetActive(false);
        }
        catch
        {
        }

        try
        {
            texPainelAceso = GameObject.Find("meshCompleto/model/cp_lights_panel");
        }
        catch
        {
        }

        try
        {
            texPaiSetas = GameObject.Find("meshCompleto/model/cp_lights_blinkers");
        }
        catch
        {
        }

        try
        {
            texPaiSetasD = GameObject.Find("meshCompleto/model/cp_lights_blinkers_right");
        }
        catch
        {
        }

        try
        {
            texPaiSetasE = GameObject.Find("meshCompleto/model/cp_lights_blinkers_left");
        }
        catch
        {
        }

        try
        {
            texPaiBateria = GameObject.Find("meshCompleto/model/cp_lights_battery");
        }
        catch
        {
        }

        try
        {
            texPaiFreioMaoLuz = GameObject.Find("meshCompleto/model/cp_lights_handbrake");
        }
        catch
        {
        }

        try
        {
            texPaiFarolBaixo = GameObject.Find("meshCompleto/model/cp_lights_low_beam");
        }
        catch
        {
        }

        try
        {
            texPaiFarolAlto = GameObject.Find("meshCompleto/model/cp_lights_high_beam");
        }
        catch
        {
        }

        try
        {
            texPaiParadaSolicitada = GameObject.Find("meshCompleto/model/cp_lights_stop_request");
        }
        catch
        {
        }

        try
        {
            texPainelAcesoF1 = GameObject.Find("meshF1/model/cp_lights_panel");
        }
        catch
        {
        }

        try
        {
            texPaiSetasF1 = GameObject.Find("meshF1/model/cp_lights_blinkers");
        }
        catch
        {
        }

        try
        {
            texPaiSetasDF1 = GameObject.Find("meshF1/model/cp_lights_blinkers_right");
        }
        catch
        {
        }

        try
        {
            texPaiSetasEF1 = GameObject.Find("meshF1/model/cp_lights_blinkers_left");
        }
        catch
        {
        }

        try
        {
            texPaiBateriaF1 = GameObject.Find("meshF1/model/cp_lights_battery");
        }
        catch
        {
        }

        try
        {
            texPaiFreioMaoLuzF1 = GameObject.Find("meshF1/model/cp_lights_handbrake");
        }
        catch
        {
        }

        try
        {
            texPaiFarolBaixoF1 = GameObject.Find("meshF1/model/cp_lights_low_beam");
        }
        catch
        {
        }

        try
        {
            texPaiFarolAltoF1 = GameObject.Find("meshF1/model/cp_lights_high_beam");
        }
        catch
        {
        }

        try
        {
            texPaiParadaSolicitadaF1 = GameObject.Find("meshF1/model/cp_lights_stop_request");
        }
        catch
        {
        }

        // Steering wheel pieces of both models; ConfiguraPecasComNomesNovos may still replace the
        // main one.
        try
        {
            pecaVolante = GameObject.Find("meshCompleto/model/anim_steering_wheel");
        }
        catch
        {
        }

        try
        {
            pecaVolanteF1 = GameObject.Find("meshF1/model/anim_steering_wheel");
        }
        catch
        {
        }

        // For EVP5 the controller's wheel slots are bound to model meshes: index 0 front right, 1
        // front left, 2 rear right, 3 rear left. Each slot has its own try, so an index past the
        // end of the array or a mesh that is not found skips only that slot.
        if (scriptCarroTipo == tipoControleCarro.EVP5)
        {
            try
            {
                scriptDirigivel = GetComponent<EVP.VehicleController>();
            }
            catch
            {
            }

            try
            {
                scriptDirigivel.wheels[0].wheelTransform = GameObject.Find("meshCompleto/model/wheel_fr").transform;
            }
            catch
            {
            }

            try
            {
                scriptDirigivel.wheels[1].wheelTransform = GameObject.Find("meshCompleto/model/wheel_fl").transform;
            }
            catch
            {
            }

            try
            {
                scriptDirigivel.wheels[2].wheelTransform = GameObject.Find("meshCompleto/model/wheel_rr").transform;
            }
            catch
            {
            }

            try
            {
                scriptDirigivel.wheels[3].wheelTransform = GameObject.Find("meshCompleto/model/wheel_rl").transform;
            }
            catch
            {
            }
        }

        // The F1 model's wheels, including the second rear pair, are hidden for both controller
        // types.
        try
        {
            GameObject.Find("meshF1/model/wheel_fl").SetActive(false);
        }
        catch
        {
        }

        try
        {
            GameObject.Find("meshF1/model/wheel_fr").SetActive(false);
        }
        catch
        {
        }

        try
        {
            GameObject.Find("meshF1/model/wheel_rl").SetActive(false);
        }
        catch
        {
        }

        try
        {
            GameObject.Find("meshF1/model/wheel_rr").SetActive(false);
        }
        catch
        {
        }

        try
        {
            GameObject.Find("meshF1/model/wheel_rl2").SetActive(false);
        }
        catch
        {
        }

        try
        {
            GameObject.Find("meshF1/model/wheel_rr2").SetActive(false);
        }
        catch
        {
        }

        // Moves the scene object named fumacaEscapamento to the exhaust marker on the main model.
        // The move happens only when the marker exists; if the smoke object is not found, the
        // dereference throws and is caught.
        try
        {
            GameObject oParticulaEsc = GameObject.Find("meshCompleto/model/pos_exhaust");
            if (oParticulaEsc)
            {
                GameObject.Find("fumacaEscapamento").transform.position = oParticulaEsc.transform.position;
            }
        }
        catch
        {
        }

        // Runs last so that children matched by name code override the path lookups above.
        ConfiguraPecasComNomesNovos();
    }

    /// <summary>
    /// Scans this bus and its active children (GetComponentsInChildren includes the root's own
    /// Transform and skips inactive objects by default) and fills each field from any part whose
    /// name contains its code. Codes are plain substrings, so a later match in traversal order
    /// overwrites an earlier one, and one name can satisfy several codes. Only unsuffixed
    /// main-model fields are covered; F1 and T1 fields keep their path results.
    /// </summary>
    private void ConfiguraPecasComNomesNovos()
    {
        Transform[] componentsInChildren = transform.GetComponentsInChildren<Transform>();
        foreach (Transform peca in componentsInChildren)
        {
            try
            {
                // A match here fills both the piece and transformVolante;
                // AtualizaVariaveisDosObjetos later reads the transform again from pecaVolante,
                // which gives the same object.
                if (peca.name.Contains("ASTH"))
                {
                    pecaVolante = peca.gameObject;
                    transformVolante = peca;
                }
            }
            catch
            {
            }

            try
            {
                if (peca.name.Contains("CLP"))
                {
                    texPainelAceso = peca.gameObject;
                }
            }
            catch
            {
            }

            try
            {
                if (peca.name.Contains("CBC"))
                {
                    texPaiSetas = peca.gameObject;
                }
            }
            catch
            {
            }

            try
            {
                if (peca.name.Contains("CBR"))
                {
                    texPaiSetasD = peca.gameObject;
                }
            }
            catch
            {
            }

            try
            {
                if (peca.name.Contains("CBL"))
                {
                    texPaiSetasE = peca.gameObject;
                }
            }
            catch
            {
            }

            try
            {
                if (peca.name.Contains("CBA"))
                {
                    texPaiBateria = peca.gameObject;
                }
            }
            catch
            {
            }

            try
            {
                if (peca.name.Contains("CHK"))
                {
                    texPaiFreioMaoLuz = peca.gameObject;
                }
            }
            catch
            {
            }

            try
            {
                if (peca.name.Contains("CLB"))
                {
                    texPaiFarolBaixo = peca.gameObject;
                }
            }
            catch
            {
            }

            try
            {
                if (peca.name.Contains("CHB"))
                {
                    texPaiFarolAlto = peca.gameObject;
                }
            }
            catch
            {
            }

            try
            {
                if (peca.name.Contains("CSR"))
                {
                    texPaiParadaSolicitada = peca.gameObject;
                }
            }
            catch
            {
            }

            try
            {
                if (peca.name.Contains("LEC"))
                {
                    texLanternasAcesas = peca.gameObject;
                }
            }
            catch
            {
            }

            try
            {
                if (peca.name.Contains("LIC"))
                {
                    texObjetosAcesosBusaoLigado = peca.gameObject;
                }
            }
            catch
            {
            }

            try
            {
                if (peca.name.Contains("LEH"))
                {
                    texObjLuzFarolAlto = peca.gameObject;
                }
            }
            catch
            {
            }

            try
            {
                if (peca.name.Contains("LEL"))
                {
                    texObjLuzFarolBaixo = peca.gameObject;
                }
            }
            catch
            {
            }

            try
            {
                if (peca.name.Contains("LRB"))
                {
                    texObjSetasD = peca.gameObject;
                }
            }
            catch
            {
            }

            try
            {
                if (peca.name.Contains("LLB"))
                {
                    texObjSetasE = peca.gameObject;
                }
            }
            catch
            {
            }

            try
            {
                if (peca.name.Contains("LRE"))
                {
                    texObjSetasRe = peca.gameObject;
                }
            }
            catch
            {
            }

            try
            {
                if (peca.name.Contains("LBR"))
                {
                    texObjSetasFreio = peca.gameObject;
                }
            }
            catch
            {
            }

            try
            {
                if (peca.name.Contains("LB2"))
                {
                    texObjSetasFreio2 = peca.gameObject;
                }
            }
            catch
            {
            }

            try
            {
                if (peca.name.Contains("LI1"))
                {
                    texObjLuzInterna1 = peca.gameObject;
                }
            }
            catch
            {
            }

            try
            {
                if (peca.name.Contains("LI2"))
                {
                    texObjLuzInterna2 = peca.gameObject;
                }
            }
            catch
            {
            }

            try
            {
                if (peca.name.Contains("LI3"))
                {
                    texObjLuzInterna3 = peca.gameObject;
                }
            }
            catch
            {
            }

            try
            {
                if (peca.name.Contains("LSR"))
                {
                    texObjParadaSolicitada = peca.gameObject;
                }
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Runs after Awake, so the objects and materials found there are available. It resets the
    /// distance origin, restores the saved seat pose and FOV, records needle rest rotations,
    /// creates the audio sources and sets the initial power state. The power state comes after
    /// CriaOsAudioSources because LigaDesligaOnibus plays start-up sounds through those sources.
    /// </summary>
    private void Start()
    {
        // ultimaPosicao would otherwise be the zero vector, and the first Update would add the
        // whole distance from the world origin to the travel counters.
        AcertaUltimaPosicao();
        LoadBancoPosicoes();
        try
        {
            // The current local rotation becomes the rest pose, and the middle and maximum poses
            // come from the separately posed reference needles. If one of these throws, the
            // assignments after it are skipped and keep the default quaternion.
            rotLocalPntVelocidadeStart = transformPntVelocidade.localRotation;
            rotLocalPntVelocidadeMaximo = pntVelocidadeMax.transform.localRotation;
            rotLocalPntVelocidadeMid = pntVelocidadeMeio.transform.localRotation;
        }
        catch
        {
        }

        try
        {
            rotLocalPntRPMStart = transformPntRPM.localRotation;
            rotLocalPntRPMMaximo = pntRPMMax.transform.localRotation;
            rotLocalPntRPMMid = pntRPMMeio.transform.localRotation;
        }
        catch
        {
        }

        CriaOsAudioSources();
        try
        {
            // Only EVP5 honours MEPCONTROL.iniciarComBusLigadoEngatado: the bus starts powered, in
            // NDR 1 with the handbrake released, and LigaDesligaOnibus plays the start-up sounds
            // and lights the interior materials. VPPRO starts powered down with the handbrake set.
            if (scriptCarroTipo == tipoControleCarro.EVP5)
            {
                // If scriptMobileControls is null this throws before any state is set, and
                // onibusLigado, motorLigado and freioDeMaoAtivado keep their current values.
                scriptMobileControls.DesativaBotoesLigaDesligaMotor();
                if (MEPCONTROL.iniciarComBusLigadoEngatado)
                {
                    onibusLigado = true;
                    motorLigado = true;
                    NDR = 1;
                    freioDeMaoAtivado = false;
                    LigaDesligaOnibus();
                }
                else
                {
                    onibusLigado = false;
                    motorLigado = false;
                    NDR = 0;
                    freioDeMaoAtivado = true;
                }
            }
            else
            {
                onibusLigado = false;
                motorLigado = false;
                freioDeMaoAtivado = true;
            }
        }
        catch
        {
        }

        // FindObjectOfType searches the loaded scene once here; a VozesPassageiros created later
        // is not seen, and temScriptVoz stays false.
        scriptVoz = (VozesPassageiros)Object.FindObjectOfType(typeof(VozesPassageiros));
        if (scriptVoz == null)
        {
            temScriptVoz = false;
        }
        else
        {
            temScriptVoz = true;
        }
    }

    /// <summary>
    /// Creates one child GameObject with an AudioSource for each assigned clip, at the bus's local
    /// origin unless a block sets another position. Each block checks its clip, so an unassigned
    /// clip leaves its source null. Clips disabled by a preference get no source, and several of
    /// them are also set to null, which switches off matching branches in ProcessaSom. Loop and
    /// volume are set per source to suit how it is played later.
    /// </summary>
    private void CriaOsAudioSources()
    {
        // Read once and used for both body-noise sources. When it is off only the first clip is
        // set to null, and that is enough to skip the whole body-noise branch of ProcessaSom,
        // because that branch checks only the first clip.
        bool usarSomBatecao;
        try
        {
            // The horn source loops because TocaBuzina keeps it running with
            // ProcessContinuousAudio until the button is released.
            if (somBuzina != null)
            {
                GameObject objsomBuzina = new GameObject();
                objsomBuzina.transform.parent = transform;
                objsomBuzina.transform.localPosition = new Vector3(0f, 0f, 0f);
                objsomBuzina.AddComponent<AudioSource>();
                ASsomBuzina = objsomBuzina.GetComponent<AudioSource>();
                ASsomBuzina.playOnAwake = false;
                ASsomBuzina.loop = true;
                ASsomBuzina.clip = somBuzina;
                // Sources like this keep the AudioSource default spatial blend of 0, which is
                // fully 2D, so their distance settings do not attenuate them. Only the turnstile
                // and validator sources below set spatialBlend to 1.
                ASsomBuzina.maxDistance = 10f;
            }
        }
        catch
        {
        }

        try
        {
            if (somLigaBotaoDeMarcha != null)
            {
                GameObject objsomLigaBotaoDeMarcha = new GameObject();
                objsomLigaBotaoDeMarcha.transform.parent = transform;
                objsomLigaBotaoDeMarcha.transform.localPosition = new Vector3(0f, 0f, 0f);
                objsomLigaBotaoDeMarcha.AddComponent<AudioSource>();
                ASsomLigaBotaoDeMarcha = objsomLigaBotaoDeMarcha.GetComponent<AudioSource>();
                ASsomLigaBotaoDeMarcha.playOnAwake = false;
                ASsomLigaBotaoDeMarcha.clip = somLigaBotaoDeMarcha;
                ASsomLigaBotaoDeMarcha.maxDistance = 10f;
            }
        }
        catch
        {
        }

        try
        {
            if (somBotoesFaroisESetas != null)
            {
                GameObject objsomBotoesFaroisESetas = new GameObject();
                objsomBotoesFaroisESetas.transform.parent = transform;
                objsomBotoesFaroisESetas.transform.localPosition = new Vector3(0f, 0f, 0f);
                objsomBotoesFaroisESetas.AddComponent<AudioSource>();
                ASsomBotoesFaroisESetas = objsomBotoesFaroisESetas.GetComponent<AudioSource>();
                ASsomBotoesFaroisESetas.playOnAwake = false;
                ASsomBotoesFaroisESetas.clip = somBotoesFaroisESetas;
                ASsomBotoesFaroisESetas.maxDistance = 10f;
            }
        }
        catch
        {
        }

        try
        {
            if (somDeRe != null)
            {
                GameObject objsomDeRe = new GameObject();
                objsomDeRe.transform.parent = transform;
                objsomDeRe.transform.localPosition = new Vector3(0f, 0f, 0f);
                objsomDeRe.AddComponent<AudioSource>();
                ASsomDeRe = objsomDeRe.GetComponent<AudioSource>();
                ASsomDeRe.playOnAwake = false;
                ASsomDeRe.clip = somDeRe;
                ASsomDeRe.maxDistance = 10f;
            }
        }
        catch
        {
        }

        try
        {
            if (somLigandoEletrica != null)
            {
                GameObject objsomLigandoEletrica = new GameObject();
                objsomLigandoEletrica.transform.parent = transform;
                objsomLigandoEletrica.transform.localPosition = new Vector3(0f, 0f, 0f);
                objsomLigandoEletrica.AddComponent<AudioSource>();
                ASsomLigandoEletrica = objsomLigandoEletrica.GetComponent<AudioSource>();
                ASsomLigandoEletrica.playOnAwake = false;
                // The power-on sound plays at one tenth of full volume.
                ASsomLigandoEletrica.volume = 0.1f;
                ASsomLigandoEletrica.clip = somLigandoEletrica;
                ASsomLigandoEletrica.maxDistance = 10f;
            }
        }
        catch
        {
        }

        try
        {
            if (somDesligandoEletrica != null)
            {
                GameObject objsomDesligandoEletrica = new GameObject();
                objsomDesligandoEletrica.transform.parent = transform;
                objsomDesligandoEletrica.transform.localPosition = new Vector3(0f, 0f, 0f);
                objsomDesligandoEletrica.AddComponent<AudioSource>();
                ASsomDesligandoEletrica = objsomDesligandoEletrica.GetComponent<AudioSource>();
                ASsomDesligandoEletrica.playOnAwake = false;
                ASsomDesligandoEletrica.clip = somDesligandoEletrica;
                ASsomDesligandoEletrica.maxDistance = 10f;
            }

            if (somLigandoMotor != null)
            {
                GameObject objsomLigandoMotor = new GameObject();
                objsomLigandoMotor.transform.parent = transform;
                objsomLigandoMotor.transform.localPosition = new Vector3(0f, 0f, 0f);
                objsomLigandoMotor.AddComponent<AudioSource>();
                ASsomLigandoMotor = objsomLigandoMotor.GetComponent<AudioSource>();
                ASsomLigandoMotor.playOnAwake = false;
                ASsomLigandoMotor.clip = somLigandoMotor;
                ASsomLigandoMotor.maxDistance = 10f;
            }
        }
        catch
        {
        }

        try
        {
            if (somDesligandoMotor != null)
            {
                GameObject objsomDesligandoMotor = new GameObject();
                objsomDesligandoMotor.transform.parent = transform;
                objsomDesligandoMotor.transform.localPosition = new Vector3(0f, 0f, 0f);
                objsomDesligandoMotor.AddComponent<AudioSource>();
                ASsomDesligandoMotor = objsomDesligandoMotor.GetComponent<AudioSource>();
                ASsomDesligandoMotor.playOnAwake = false;
                ASsomDesligandoMotor.clip = somDesligandoMotor;
                ASsomDesligandoMotor.maxDistance = 10f;
            }
        }
        catch
        {
        }

        try
        {
            if (somMotorIdle != null)
            {
                GameObject objsomMotorIdle = new GameObject();
                objsomMotorIdle.transform.parent = transform;
                objsomMotorIdle.transform.localPosition = new Vector3(0f, 0f, 0f);
                objsomMotorIdle.AddComponent<AudioSource>();
                ASsomMotorIdle = objsomMotorIdle.GetComponent<AudioSource>();
                ASsomMotorIdle.playOnAwake = false;
                ASsomMotorIdle.clip = somMotorIdle;
                ASsomMotorIdle.maxDistance = 10f;
            }
        }
        catch
        {
        }

        try
        {
            if (somLigaBotaoGenerico != null)
            {
                GameObject objsomLigaBotaoGenerico = new GameObject();
                objsomLigaBotaoGenerico.transform.parent = transform;
                objsomLigaBotaoGenerico.transform.localPosition = new Vector3(0f, 0f, 0f);
                objsomLigaBotaoGenerico.AddComponent<AudioSource>();
                ASsomLigaBotaoGenerico = objsomLigaBotaoGenerico.GetComponent<AudioSource>();
                ASsomLigaBotaoGenerico.playOnAwake = false;
                ASsomLigaBotaoGenerico.clip = somLigaBotaoGenerico;
                ASsomLigaBotaoGenerico.maxDistance = 10f;
            }
        }
        catch
        {
        }

        try
        {
            if (somDesligaBotaoGenerico != null)
            {
                GameObject objsomDesligaBotaoGenerico = new GameObject();
                objsomDesligaBotaoGenerico.transform.parent = transform;
                objsomDesligaBotaoGenerico.transform.localPosition = new Vector3(0f, 0f, 0f);
                objsomDesligaBotaoGenerico.AddComponent<AudioSource>();
                ASsomDesligaBotaoGenerico = objsomDesligaBotaoGenerico.GetComponent<AudioSource>();
                ASsomDesligaBotaoGenerico.playOnAwake = false;
                ASsomDesligaBotaoGenerico.clip = somDesligaBotaoGenerico;
                ASsomDesligaBotaoGenerico.maxDistance = 10f;
            }
        }
        catch
        {
        }

        try
        {
            if (somFreioDeMaoLigando != null)
            {
                GameObject objsomFreioDeMaoLigando = new GameObject();
                objsomFreioDeMaoLigando.transform.parent = transform;
                objsomFreioDeMaoLigando.transform.localPosition = new Vector3(0f, 0f, 0f);
                objsomFreioDeMaoLigando.AddComponent<AudioSource>();
                ASsomFreioDeMaoLigando = objsomFreioDeMaoLigando.GetComponent<AudioSource>();
                ASsomFreioDeMaoLigando.playOnAwake = false;
                ASsomFreioDeMaoLigando.clip = somFreioDeMaoLigando;
                ASsomFreioDeMaoLigando.maxDistance = 10f;
            }
        }
        catch
        {
        }

        try
        {
            if (somFreioDeMaoDesLigando != null)
            {
                GameObject objsomFreioDeMaoDesLigando = new GameObject();
                objsomFreioDeMaoDesLigando.transform.parent = transform;
                objsomFreioDeMaoDesLigando.transform.localPosition = new Vector3(0f, 0f, 0f);
                objsomFreioDeMaoDesLigando.AddComponent<AudioSource>();
                ASsomFreioDeMaoDesLigando = objsomFreioDeMaoDesLigando.GetComponent<AudioSource>();
                ASsomFreioDeMaoDesLigando.playOnAwake = false;
                ASsomFreioDeMaoDesLigando.clip = somFreioDeMaoDesLigando;
                ASsomFreioDeMaoDesLigando.maxDistance = 10f;
            }
        }
        catch
        {
        }

        try
        {
            if (somBeepGenerico != null)
            {
                GameObject objsomBeepGenerico = new GameObject();
                objsomBeepGenerico.transform.parent = transform;
                objsomBeepGenerico.transform.localPosition = new Vector3(0f, 0f, 0f);
                objsomBeepGenerico.AddComponent<AudioSource>();
                ASsomBeepGenerico = objsomBeepGenerico.GetComponent<AudioSource>();
                ASsomBeepGenerico.playOnAwake = false;
                ASsomBeepGenerico.clip = somBeepGenerico;
                ASsomBeepGenerico.maxDistance = 10f;
            }
        }
        catch
        {
        }

        // Turnstile and validator sounds depend on the somValidadorCatraca preference (default 1).
        // When it is off both clip fields are cleared, and TocaCatraca and TocaValidador find
        // their sources null and do nothing.
        if (CyveviaPrefs.GetInt("somValidadorCatraca", 1) == 1)
        {
            try
            {
                // Only somCatraca[0] is used; an empty array throws and is caught, leaving the
                // source null. The source sits at posCatraca's local position when that is set,
                // and is fully 3D with a range from 0.3 to 5 units.
                if (somCatraca[0] != null)
                {
                    GameObject objsomCatraca = new GameObject();
                    objsomCatraca.transform.parent = transform;
                    if (posCatraca)
                    {
                        objsomCatraca.transform.localPosition = posCatraca.localPosition;
                    }
                    else
                    {
                        objsomCatraca.transform.localPosition = new Vector3(0f, 0f, 0f);
                    }

                    objsomCatraca.AddComponent<AudioSource>();
                    ASsomCatraca = objsomCatraca.GetComponent<AudioSource>();
                    ASsomCatraca.playOnAwake = false;
                    ASsomCatraca.clip = somCatraca[0];
                    ASsomCatraca.maxDistance = 5f;
                    ASsomCatraca.minDistance = 0.3f;
                    ASsomCatraca.volume = 0.3f;
                    ASsomCatraca.spatialBlend = 1f;
                }
            }
            catch
            {
            }

            try
            {
                if (somValidador != null)
                {
                    GameObject objsomValidador = new GameObject();
                    objsomValidador.transform.parent = transform;
                    if (posCatraca)
                    {
                        objsomValidador.transform.localPosition = posCatraca.localPosition;
                    }
                    else
                    {
                        objsomValidador.transform.localPosition = new Vector3(0f, 0f, 0f);
                    }

                    objsomValidador.AddComponent<AudioSource>();
                    ASsomValidador = objsomValidador.GetComponent<AudioSource>();
                    ASsomValidador.playOnAwake = false;
                    ASsomValidador.clip = somValidador;
                    ASsomValidador.maxDistance = 5f;
                    ASsomValidador.minDistance = 0.3f;
                    ASsomValidador.volume = 0.3f;
                    ASsomValidador.spatialBlend = 1f;
                }
            }
            catch
            {
            }
        }
        else
        {
            somCatraca = null;
            somValidador = null;
        }

        try
        {
            // Not set to loop here; ProcessContinuousAudio sets loop when a blinker or the hazard
            // starts it, and StopAudio ends it.
            if (somDasSetas != null)
            {
                GameObject objsomDasSetas = new GameObject();
                objsomDasSetas.transform.parent = transform;
                objsomDasSetas.transform.localPosition = new Vector3(0f, 0f, 0f);
                objsomDasSetas.AddComponent<AudioSource>();
                ASsomDasSetas = objsomDasSetas.GetComponent<AudioSource>();
                ASsomDasSetas.playOnAwake = false;
                ASsomDasSetas.clip = somDasSetas;
                ASsomDasSetas.maxDistance = 10f;
            }
        }
        catch
        {
        }

        // Door sources are one-shots at half volume. The TocaSomPorta methods stop both sources of
        // a door before playing one of them.
        try
        {
            if (somPorta1Abre != null)
            {
                GameObject objsomPorta1Abre = new GameObject();
                objsomPorta1Abre.transform.parent = transform;
                objsomPorta1Abre.transform.localPosition = new Vector3(0f, 0f, 0f);
                objsomPorta1Abre.AddComponent<AudioSource>();
                ASsomPorta1Abre = objsomPorta1Abre.GetComponent<AudioSource>();
                ASsomPorta1Abre.playOnAwake = false;
                ASsomPorta1Abre.clip = somPorta1Abre;
                ASsomPorta1Abre.maxDistance = 5f;
                ASsomPorta1Abre.minDistance = 0.3f;
                ASsomPorta1Abre.volume = 0.5f;
            }
        }
        catch
        {
        }

        try
        {
            if (somPorta1Fecha != null)
            {
                GameObject objsomPorta1Fecha = new GameObject();
                objsomPorta1Fecha.transform.parent = transform;
                objsomPorta1Fecha.transform.localPosition = new Vector3(0f, 0f, 0f);
                objsomPorta1Fecha.AddComponent<AudioSource>();
                ASsomPorta1Fecha = objsomPorta1Fecha.GetComponent<AudioSource>();
                ASsomPorta1Fecha.playOnAwake = false;
                ASsomPorta1Fecha.clip = somPorta1Fecha;
                ASsomPorta1Fecha.maxDistance = 5f;
                ASsomPorta1Fecha.minDistance = 0.3f;
                ASsomPorta1Fecha.volume = 0.5f;
            }
        }
        catch
        {
        }

        try
        {
            if (somPorta2Abre != null)
            {
                GameObject objsomPorta2Abre = new GameObject();
                objsomPorta2Abre.transform.parent = transform;
                objsomPorta2Abre.transform.localPosition = new Vector3(0f, 0f, 0f);
                objsomPorta2Abre.AddComponent<AudioSource>();
                ASsomPorta2Abre = objsomPorta2Abre.GetComponent<AudioSource>();
                ASsomPorta2Abre.playOnAwake = false;
                ASsomPorta2Abre.clip = somPorta2Abre;
                ASsomPorta2Abre.maxDistance = 5f;
                ASsomPorta2Abre.minDistance = 0.3f;
                ASsomPorta2Abre.volume = 0.5f;
            }
        }
        catch
        {
        }

        try
        {
            if (somPorta2Fecha != null)
            {
                GameObject objsomPorta2Fecha = new GameObject();
                objsomPorta2Fecha.transform.parent = transform;
                objsomPorta2Fecha.transform.localPosition = new Vector3(0f, 0f, 0f);
                objsomPorta2Fecha.AddComponent<AudioSource>();
                ASsomPorta2Fecha = objsomPorta2Fecha.GetComponent<AudioSource>();
                ASsomPorta2Fecha.playOnAwake = false;
                ASsomPorta2Fecha.clip = somPorta2Fecha;
                ASsomPorta2Fecha.maxDistance = 5f;
                ASsomPorta2Fecha.minDistance = 0.3f;
                ASsomPorta2Fecha.volume = 0.5f;
            }
        }
        catch
        {
        }

        try
        {
            if (somPorta3Abre != null)
            {
                GameObject objsomPorta3Abre = new GameObject();
                objsomPorta3Abre.transform.parent = transform;
                objsomPorta3Abre.transform.localPosition = new Vector3(0f, 0f, 0f);
                objsomPorta3Abre.AddComponent<AudioSource>();
                ASsomPorta3Abre = objsomPorta3Abre.GetComponent<AudioSource>();
                ASsomPorta3Abre.playOnAwake = false;
                ASsomPorta3Abre.clip = somPorta3Abre;
                ASsomPorta3Abre.maxDistance = 5f;
                ASsomPorta3Abre.minDistance = 0.3f;
                ASsomPorta3Abre.volume = 0.5f;
            }
        }
        catch
        {
        }

        try
        {
            if (somPorta3Fecha != null)
            {
                GameObject objsomPorta3Fecha = new GameObject();
                objsomPorta3Fecha.transform.parent = transform;
                objsomPorta3Fecha.transform.localPosition = new Vector3(0f, 0f, 0f);
                objsomPorta3Fecha.AddComponent<AudioSource>();
                ASsomPorta3Fecha = objsomPorta3Fecha.GetComponent<AudioSource>();
                ASsomPorta3Fecha.playOnAwake = false;
                ASsomPorta3Fecha.clip = somPorta3Fecha;
                ASsomPorta3Fecha.maxDistance = 5f;
                ASsomPorta3Fecha.minDistance = 0.3f;
                ASsomPorta3Fecha.volume = 0.5f;
            }
        }
        catch
        {
        }

        // The stop-request bell depends on the somParadaSolicitada preference. When it is off the
        // clip is cleared and no source is created; TocaCampainha still marks the bell as rung,
        // but TocaSom gets null and plays nothing.
        if (CyveviaPrefs.GetInt("somParadaSolicitada", 1) == 1)
        {
            try
            {
                if (somCampainha != null)
                {
                    GameObject objsomCampainha = new GameObject();
                    objsomCampainha.transform.parent = transform;
                    objsomCampainha.transform.localPosition = new Vector3(0f, 0f, 0f);
                    objsomCampainha.AddComponent<AudioSource>();
                    ASsomCampainha = objsomCampainha.GetComponent<AudioSource>();
                    ASsomCampainha.playOnAwake = false;
                    ASsomCampainha.clip = somCampainha;
                    ASsomCampainha.maxDistance = 5f;
                    ASsomCampainha.minDistance = 0.3f;
                    ASsomCampainha.volume = 0.3f;
                }
            }
            catch
            {
            }
        }
        else
        {
            somCampainha = null;
        }

        // When somArDoFreio is 0 the brake-air source is not created, but the clip is kept;
        // TocaFreioPisada then does nothing because TocaSom gets null.
        if (CyveviaPrefs.GetInt("somArDoFreio", 1) == 1)
        {
            try
            {
                if (somFreioPisada != null)
                {
                    GameObject objsomFreioPisada = new GameObject();
                    objsomFreioPisada.transform.parent = transform;
                    objsomFreioPisada.transform.localPosition = new Vector3(0f, 0f, 0f);
                    objsomFreioPisada.AddComponent<AudioSource>();
                    ASsomFreioPisada = objsomFreioPisada.GetComponent<AudioSource>();
                    ASsomFreioPisada.playOnAwake = false;
                    ASsomFreioPisada.clip = somFreioPisada;
                    ASsomFreioPisada.maxDistance = 5f;
                    ASsomFreioPisada.minDistance = 0.3f;
                    ASsomFreioPisada.volume = 0.5f;
                }
            }
            catch
            {
            }
        }

        // The squeal source is created whenever its clip exists, and loops so ProcessaSom can keep
        // it playing and change its volume every frame.
        try
        {
            if (somFreioRaspando != null)
            {
                GameObject objsomFreioRaspando = new GameObject();
                objsomFreioRaspando.transform.parent = transform;
                objsomFreioRaspando.transform.localPosition = new Vector3(0f, 0f, 0f);
                objsomFreioRaspando.AddComponent<AudioSource>();
                ASsomFreioRaspando = objsomFreioRaspando.GetComponent<AudioSource>();
                ASsomFreioRaspando.playOnAwake = false;
                ASsomFreioRaspando.clip = somFreioRaspando;
                ASsomFreioRaspando.loop = true;
                ASsomFreioRaspando.maxDistance = 5f;
                ASsomFreioRaspando.minDistance = 0.3f;
                ASsomFreioRaspando.volume = 0.7f;
            }
        }
        catch
        {
        }

        usarSomBatecao = CyveviaPrefs.GetInt("somBatecao", 1) == 1;
        if (usarSomBatecao)
        {
            try
            {
                if (somBarulhosCarroceria1 != null)
                {
                    GameObject objsomBarulhosCarroceria1 = new GameObject();
                    objsomBarulhosCarroceria1.transform.parent = transform;
                    objsomBarulhosCarroceria1.transform.localPosition = new Vector3(0f, 0f, 0f);
                    objsomBarulhosCarroceria1.AddComponent<AudioSource>();
                    ASsomBarulhosCarroceria1 = objsomBarulhosCarroceria1.GetComponent<AudioSource>();
                    ASsomBarulhosCarroceria1.playOnAwake = false;
                    ASsomBarulhosCarroceria1.clip = somBarulhosCarroceria1;
                    ASsomBarulhosCarroceria1.loop = true;
                    ASsomBarulhosCarroceria1.maxDistance = 5f;
                    ASsomBarulhosCarroceria1.minDistance = 0.3f;
                    ASsomBarulhosCarroceria1.volume = 0.9f;
                }
            }
            catch
            {
            }
        }
        else
        {
            somBarulhosCarroceria1 = null;
        }

        if (usarSomBatecao)
        {
            try
            {
                if (somBarulhosCarroceria2 != null)
                {
                    GameObject objsomBarulhosCarroceria2 = new GameObject();
                    objsomBarulhosCarroceria2.transform.parent = transform;
                    objsomBarulhosCarroceria2.transform.localPosition = new Vector3(0f, 0f, 0f);
                    objsomBarulhosCarroceria2.AddComponent<AudioSource>();
                    ASsomBarulhosCarroceria2 = objsomBarulhosCarroceria2.GetComponent<AudioSource>();
                    ASsomBarulhosCarroceria2.playOnAwake = false;
                    ASsomBarulhosCarroceria2.clip = somBarulhosCarroceria2;
                    ASsomBarulhosCarroceria2.loop = true;
                    ASsomBarulhosCarroceria2.maxDistance = 5f;
                    ASsomBarulhosCarroceria2.minDistance = 0.3f;
                    ASsomBarulhosCarroceria2.volume = 0.9f;
                }
            }
            catch
            {
            }
        }

        // Chatter depends on somPassEntreSi. A priority of 250, on Unity's scale where 0 is
        // highest and 256 lowest, makes it one of the first voices dropped when too many sounds
        // play at once.
        if (CyveviaPrefs.GetInt("somPassEntreSi", 1) == 1)
        {
            try
            {
                if (somPassageirosConversando != null)
                {
                    GameObject objsomPassageirosConversando = new GameObject();
                    objsomPassageirosConversando.transform.parent = transform;
                    objsomPassageirosConversando.transform.localPosition = new Vector3(0f, 0f, 0f);
                    objsomPassageirosConversando.AddComponent<AudioSource>();
                    ASsomPassageirosConversando = objsomPassageirosConversando.GetComponent<AudioSource>();
                    ASsomPassageirosConversando.playOnAwake = false;
                    ASsomPassageirosConversando.clip = somPassageirosConversando;
                    ASsomPassageirosConversando.loop = true;
                    ASsomPassageirosConversando.maxDistance = 5f;
                    ASsomPassageirosConversando.minDistance = 0.3f;
                    ASsomPassageirosConversando.volume = 0.9f;
                    ASsomPassageirosConversando.priority = 250;
                }
            }
            catch
            {
            }
        }
        else
        {
            somPassageirosConversando = null;
        }

        try
        {
            // Creates the button-click source only if it is still null at this point, so the bus
            // ends up with one such source even though an earlier block creates it too.
            if (somBotoesFaroisESetas != null && ASsomBotoesFaroisESetas == null)
            {
                GameObject objsomBotoesFaroisESetas = new GameObject();
                objsomBotoesFaroisESetas.transform.parent = transform;
                objsomBotoesFaroisESetas.transform.localPosition = new Vector3(0f, 0f, 0f);
                objsomBotoesFaroisESetas.AddComponent<AudioSource>();
                ASsomBotoesFaroisESetas = objsomBotoesFaroisESetas.GetComponent<AudioSource>();
                ASsomBotoesFaroisESetas.playOnAwake = false;
                ASsomBotoesFaroisESetas.clip = somBotoesFaroisESetas;
                ASsomBotoesFaroisESetas.maxDistance = 10f;
            }
        }
        catch
        {
        }

        // AC loops sit 1.5 units above the bus origin. The temSomArCondicionado flags are set only
        // here, after the source is built, and ClicouArCondicionado needs both.
        try
        {
            if (somArCondicionado1 != null)
            {
                GameObject objsomArCondicionado1 = new GameObject();
                objsomArCondicionado1.transform.parent = transform;
                objsomArCondicionado1.transform.localPosition = new Vector3(0f, 1.5f, 0f);
                objsomArCondicionado1.AddComponent<AudioSource>();
                ASsomArCondicionado1 = objsomArCondicionado1.GetComponent<AudioSource>();
                ASsomArCondicionado1.playOnAwake = false;
                ASsomArCondicionado1.clip = somArCondicionado1;
                ASsomArCondicionado1.loop = true;
                ASsomArCondicionado1.maxDistance = 5f;
                ASsomArCondicionado1.minDistance = 0.3f;
                ASsomArCondicionado1.volume = 0.5f;
                ASsomArCondicionado1.priority = 250;
                temSomArCondicionado1 = true;
            }
        }
        catch
        {
        }

        try
        {
            if (somArCondicionado2 != null)
            {
                GameObject objsomArCondicionado2 = new GameObject();
                objsomArCondicionado2.transform.parent = transform;
                objsomArCondicionado2.transform.localPosition = new Vector3(0f, 1.5f, 0f);
                objsomArCondicionado2.AddComponent<AudioSource>();
                ASsomArCondicionado2 = objsomArCondicionado2.GetComponent<AudioSource>();
                ASsomArCondicionado2.playOnAwake = false;
                ASsomArCondicionado2.clip = somArCondicionado2;
                ASsomArCondicionado2.loop = true;
                ASsomArCondicionado2.maxDistance = 5f;
                ASsomArCondicionado2.minDistance = 1f;
                ASsomArCondicionado2.volume = 0.8f;
                ASsomArCondicionado2.priority = 250;
                temSomArCondicionado2 = true;
            }
        }
        catch
        {
        }

        // Resources.UnloadUnusedAssets starts an asynchronous unload of assets nothing references
        // any more, which can include clips whose fields were cleared above.
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Plays the source's own clip as a one-shot, so repeated calls overlap instead of restarting.
    /// A null or destroyed source fails the Unity boolean test and is ignored. The turnstile source
    /// alone gets a random pitch between 0.8 and 1.2 on each play.
    /// </summary>
    private void TocaSom(AudioSource somPraTocar)
    {
        if (!somPraTocar)
        {
            return;
        }

        try
        {
            if (somPraTocar == ASsomCatraca)
            {
                ASsomCatraca.pitch = Random.Range(0.8f, 1.2f);
            }

            somPraTocar.PlayOneShot(somPraTocar.clip);
        }
        catch
        {
        }
    }

    /// <summary>
    /// Keeps the horn loop playing while ehPraTocar is true and stops it on false. Calling with
    /// true every frame only resets pitch and volume to 1 and leaves the loop running.
    /// </summary>
    public void TocaBuzina(bool ehPraTocar)
    {
        if (ehPraTocar)
        {
            ProcessContinuousAudio(ASsomBuzina);
        }
        else
        {
            StopAudio(ASsomBuzina);
        }
    }

    /// <summary>
    /// Applies piscaAlertaAtivado after the caller toggled it. Switching on only starts the looping
    /// tick sound, because ProcessaLuzesRapidas does the blinking. Switching off raises
    /// acabouDeDesativarPiscaAlerta, stops the tick and clears every blinker flag and lamp through
    /// DesligaTodasAsSetas.
    /// </summary>
    private void LigaDesligaPisca()
    {
        if (piscaAlertaAtivado)
        {
            ProcessContinuousAudio(ASsomDasSetas);
            return;
        }

        acabouDeDesativarPiscaAlerta = true;
        StopAudio(ASsomDasSetas);
        DesligaTodasAsSetas();
    }

    /// <summary>
    /// The low beam also drives the dashboard backlight and all gauge needle materials, so panel
    /// and needles light up together with it. Every material call here is forced unlit while the
    /// bus is off, whatever farolBaixoAceso says.
    /// </summary>
    private void LigaDesligaFarolBaixo()
    {
        ProcessaMaterialIluminado(MAtexPainelAceso, farolBaixoAceso, tiposTexturasAcesas.painel);
        ProcessaMaterialIluminado(MAtexPainelAcesoF1, farolBaixoAceso, tiposTexturasAcesas.painel);
        ProcessaMaterialIluminado(MAtexObjLuzFarolBaixo, farolBaixoAceso, tiposTexturasAcesas.lanternas);
        ProcessaMaterialIluminado(MAtexObjLuzFarolBaixoT1, farolBaixoAceso, tiposTexturasAcesas.lanternas);
        ProcessaMaterialIluminado(MAtexPaiFarolBaixo, farolBaixoAceso, tiposTexturasAcesas.painel);
        ProcessaMaterialIluminado(MApntVelocidade, farolBaixoAceso, tiposTexturasAcesas.ponteiros);
        ProcessaMaterialIluminado(MApntRPM, farolBaixoAceso, tiposTexturasAcesas.ponteiros);
        ProcessaMaterialIluminado(MApntNaoAnimados, farolBaixoAceso, tiposTexturasAcesas.ponteiros);
        ProcessaMaterialIluminado(MAtexObjLuzFarolBaixoF1, farolBaixoAceso, tiposTexturasAcesas.lanternas);
        ProcessaMaterialIluminado(MAtexPaiFarolBaixoF1, farolBaixoAceso, tiposTexturasAcesas.painel);
        ProcessaMaterialIluminado(MApntVelocidadeF1, farolBaixoAceso, tiposTexturasAcesas.ponteiros);
        ProcessaMaterialIluminado(MApntRPMF1, farolBaixoAceso, tiposTexturasAcesas.ponteiros);
        ProcessaMaterialIluminado(MApntNaoAnimadosF1, farolBaixoAceso, tiposTexturasAcesas.ponteiros);
        // The light objects follow the raw flag; ClicouFarolBaixo and DesligaTodasAsLuzes clear
        // that flag whenever the bus is off.
        try
        {
            objluzFarolBaixo.SetActive(farolBaixoAceso);
        }
        catch
        {
        }

        try
        {
            objluzFarolBaixoF1.SetActive(farolBaixoAceso);
        }
        catch
        {
        }
    }

    /// <summary>
    /// The high beam lights its own lamps and its dashboard indicator; the panel backlight and
    /// needles stay tied to the low beam.
    /// </summary>
    private void LigaDesligaFarolAlto()
    {
        try
        {
            objluzFarolAlto.SetActive(farolAltoAceso);
        }
        catch
        {
        }

        try
        {
            objluzFarolAltoF1.SetActive(farolAltoAceso);
        }
        catch
        {
        }

        ProcessaMaterialIluminado(MAtexObjLuzFarolAlto, farolAltoAceso, tiposTexturasAcesas.lanternas);
        ProcessaMaterialIluminado(MAtexObjLuzFarolAltoT1, farolAltoAceso, tiposTexturasAcesas.lanternas);
        ProcessaMaterialIluminado(MAtexPaiFarolAlto, farolAltoAceso, tiposTexturasAcesas.painel);
        ProcessaMaterialIluminado(MAtexObjLuzFarolAltoF1, farolAltoAceso, tiposTexturasAcesas.lanternas);
        ProcessaMaterialIluminado(MAtexPaiFarolAltoF1, farolAltoAceso, tiposTexturasAcesas.painel);
    }

    /// <summary>
    /// Applies a left-blinker change after ClicouSetaEsquerda toggled it. It clears the right flag
    /// and darkens the right lamps; the left lamps are not lit here but blinked by
    /// ProcessaLuzesRapidas. Turning left off only raises acabouDeDesativarAsSetas so that a later
    /// pass darkens the lamps, since the caller has already stopped the tick.
    /// </summary>
    private void LigaDesligaSetaEsquerda()
    {
        setaDireitaAtivada = false;
        if (setaEsquerdaAtivada)
        {
            ProcessContinuousAudio(ASsomDasSetas);
        }
        else
        {
            acabouDeDesativarAsSetas = true;
        }

        try
        {
            objluzSetaDireita.SetActive(false);
        }
        catch
        {
        }

        try
        {
            objluzSetaDireitaF1.SetActive(false);
        }
        catch
        {
        }

        ProcessaMaterialIluminado(MAtexObjSetasD, acende: false, tiposTexturasAcesas.lanternas);
        ProcessaMaterialIluminado(MAtexObjSetasDT1, acende: false, tiposTexturasAcesas.lanternas);
        ProcessaMaterialIluminado(MAtexObjSetasDF1, acende: false, tiposTexturasAcesas.lanternas);
    }

    /// <summary>
    /// Mirror of LigaDesligaSetaEsquerda for the right side: it clears the left flag and darkens
    /// the left lamps, starts the tick loop when right is on, and raises acabouDeDesativarAsSetas
    /// when right is off.
    /// </summary>
    private void LigaDesligaSetaDireita()
    {
        setaEsquerdaAtivada = false;
        if (setaDireitaAtivada)
        {
            ProcessContinuousAudio(ASsomDasSetas);
        }
        else
        {
            acabouDeDesativarAsSetas = true;
        }

        ProcessaMaterialIluminado(MAtexObjSetasE, acende: false, tiposTexturasAcesas.lanternas);
        ProcessaMaterialIluminado(MAtexObjSetasET1, acende: false, tiposTexturasAcesas.lanternas);
        ProcessaMaterialIluminado(MAtexObjSetasEF1, acende: false, tiposTexturasAcesas.lanternas);
        try
        {
            objluzSetaEsquerda.SetActive(false);
        }
        catch
        {
        }

        try
        {
            objluzSetaEsquerdaF1.SetActive(false);
        }
        catch
        {
        }
    }

    /// <summary>
    /// Stops the tick and darkens both sides, hazard included, on every model and on the dashboard
    /// right away instead of waiting for the blink cycle. It does not check onibusLigado, and the
    /// turn-off-blinkers input calls it directly. With the flags cleared, the next
    /// ProcessaLuzesRapidas pass finds nothing to blink.
    /// </summary>
    private void DesligaTodasAsSetas()
    {
        setaFoiProLado = 0f;
        contadorResetSetas = 0f;
        StopAudio(ASsomDasSetas);
        setaEsquerdaAtivada = false;
        setaDireitaAtivada = false;
        piscaAlertaAtivado = false;
        ProcessaMaterialIluminado(MAtexObjSetasD, acende: false, tiposTexturasAcesas.lanternas);
        ProcessaMaterialIluminado(MAtexObjSetasDT1, acende: false, tiposTexturasAcesas.lanternas);
        ProcessaMaterialIluminado(MAtexObjSetasDF1, acende: false, tiposTexturasAcesas.lanternas);
        try
        {
            objluzSetaDireita.SetActive(false);
            objluzSetaEsquerda.SetActive(false);
        }
        catch
        {
        }

        try
        {
            objluzSetaDireitaF1.SetActive(false);
            objluzSetaEsquerdaF1.SetActive(false);
        }
        catch
        {
        }

        ProcessaMaterialIluminado(MAtexObjSetasE, acende: false, tiposTexturasAcesas.lanternas);
        ProcessaMaterialIluminado(MAtexObjSetasET1, acende: false, tiposTexturasAcesas.lanternas);
        ProcessaMaterialIluminado(MAtexObjSetasEF1, acende: false, tiposTexturasAcesas.lanternas);
        ProcessaMaterialIluminado(MAtexPaiSetas, acende: false, tiposTexturasAcesas.painel);
        ProcessaMaterialIluminado(MAtexPaiSetasD, acende: false, tiposTexturasAcesas.painel);
        ProcessaMaterialIluminado(MAtexPaiSetasE, acende: false, tiposTexturasAcesas.painel);
        ProcessaMaterialIluminado(MAtexPaiSetasF1, acende: false, tiposTexturasAcesas.painel);
        ProcessaMaterialIluminado(MAtexPaiSetasDF1, acende: false, tiposTexturasAcesas.painel);
        ProcessaMaterialIluminado(MAtexPaiSetasEF1, acende: false, tiposTexturasAcesas.painel);
    }

    private void LigaDesligaLimpadores()
    {
    }

    /// <summary>
    /// Applies luzInterna1Ativada, 2 or 3 to the lamp materials of all three models with the
    /// lampadas textures, then to the light objects. With MEPCONTROL.usarLuzLeveNoBusao set, group
    /// 1 switches only the single objLuzInternaUnicaMobile lights, and groups 2 and 3 switch no
    /// light objects, so only their materials change. Any other number does nothing.
    /// </summary>
    private void LigaDesligaLuzInterna(int numeroDaLuz)
    {
        switch (numeroDaLuz)
        {
            case 1:
                ProcessaMaterialIluminado(MAtexObjLuzInterna1, luzInterna1Ativada, tiposTexturasAcesas.lampadas);
                ProcessaMaterialIluminado(MAtexObjLuzInterna1T1, luzInterna1Ativada, tiposTexturasAcesas.lampadas);
                ProcessaMaterialIluminado(MAtexObjLuzInterna1F1, luzInterna1Ativada, tiposTexturasAcesas.lampadas);
                try
                {
                    // In light mode the break inside the innermost try or catch leaves the switch,
                    // so objluzInterna1 and its copies are not touched.
                    if (MEPCONTROL.usarLuzLeveNoBusao)
                    {
                        try
                        {
                            objLuzInternaUnicaMobile.SetActive(luzInterna1Ativada);
                        }
                        catch
                        {
                        }

                        try
                        {
                            objLuzInternaUnicaMobileF1.SetActive(luzInterna1Ativada);
                        }
                        catch
                        {
                        }

                        try
                        {
                            objLuzInternaUnicaMobileT1.SetActive(luzInterna1Ativada);
                            break;
                        }
                        catch
                        {
                            break;
                        }
                    }

                    try
                    {
                        objluzInterna1.SetActive(luzInterna1Ativada);
                    }
                    catch
                    {
                    }

                    try
                    {
                        objluzInterna1F1.SetActive(luzInterna1Ativada);
                    }
                    catch
                    {
                    }

                    try
                    {
                        objluzInterna1T1.SetActive(luzInterna1Ativada);
                    }
                    catch
                    {
                    }

                    break;
                }
                catch
                {
                    break;
                }
            case 2:
                ProcessaMaterialIluminado(MAtexObjLuzInterna2, luzInterna2Ativada, tiposTexturasAcesas.lampadas);
                ProcessaMaterialIluminado(MAtexObjLuzInterna2T1, luzInterna2Ativada, tiposTexturasAcesas.lampadas);
                ProcessaMaterialIluminado(MAtexObjLuzInterna2F1, luzInterna2Ativada, tiposTexturasAcesas.lampadas);
                try
                {
                    if (!MEPCONTROL.usarLuzLeveNoBusao)
                    {
                        try
                        {
                            objluzInterna2.SetActive(luzInterna2Ativada);
                        }
                        catch
                        {
                        }

                        try
                        {
                            objluzInterna2F1.SetActive(luzInterna2Ativada);
                        }
                        catch
                        {
                        }

                        try
                        {
                            objluzInterna2T1.SetActive(luzInterna2Ativada);
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }

                break;
            case 3:
                ProcessaMaterialIluminado(MAtexObjLuzInterna3, luzInterna3Ativada, tiposTexturasAcesas.lampadas);
                ProcessaMaterialIluminado(MAtexObjLuzInterna3T1, luzInterna3Ativada, tiposTexturasAcesas.lampadas);
                ProcessaMaterialIluminado(MAtexObjLuzInterna3F1, luzInterna3Ativada, tiposTexturasAcesas.lampadas);
                try
                {
                    if (!MEPCONTROL.usarLuzLeveNoBusao)
                    {
                        try
                        {
                            objluzInterna3.SetActive(luzInterna3Ativada);
                        }
                        catch
                        {
                        }

                        try
                        {
                            objluzInterna3F1.SetActive(luzInterna3Ativada);
                        }
                        catch
                        {
                        }

                        try
                        {
                            objluzInterna3T1.SetActive(luzInterna3Ativada);
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }

                break;
        }
    }

    /// <summary>
    /// Clears every light flag. Signal lamps are darkened by DesligaTodasAsSetas; the beams and
    /// interior lights are then applied as their buttons apply them.
    /// </summary>
    private void DesligaTodasAsLuzes()
    {
        DesligaTodasAsSetas();
        farolAltoAceso = false;
        farolBaixoAceso = false;
        setaDireitaAtivada = false;
        setaEsquerdaAtivada = false;
        piscaAlertaAtivado = false;
        limpadoresAtivados = false;
        luzInterna1Ativada = false;
        luzInterna2Ativada = false;
        luzInterna3Ativada = false;
        LigaDesligaFarolBaixo();
        LigaDesligaFarolAlto();
        LigaDesligaLuzInterna(1);
        LigaDesligaLuzInterna(2);
        LigaDesligaLuzInterna(3);
    }

    /// <summary>
    /// Applies onibusLigado after the caller set it. It plays the power sound, on EVP5 also the
    /// engine sound, and when powering down clears every light through DesligaTodasAsLuzes. The
    /// interior materials are updated last, and because ProcessaMaterialIluminado forces unlit
    /// while off, powering down darkens them too.
    /// </summary>
    private void LigaDesligaOnibus()
    {
        if (onibusLigado)
        {
            TocaSom(ASsomLigandoEletrica);
            if (scriptCarroTipo == tipoControleCarro.EVP5)
            {
                LigaDesligaMotorEVP5();
            }
        }
        else
        {
            TocaSom(ASsomDesligandoEletrica);
            if (scriptCarroTipo == tipoControleCarro.EVP5)
            {
                LigaDesligaMotorEVP5();
            }

            // Runs with onibusLigado already false, so every material it touches is forced unlit
            // even if some flag were still true.
            DesligaTodasAsLuzes();
        }

        ProcessaMaterialIluminado(MAtexObjetosAcesosBusaoLigado, onibusLigado, tiposTexturasAcesas.interior);
        ProcessaMaterialIluminado(MAtexObjetosAcesosBusaoLigadoT1, onibusLigado, tiposTexturasAcesas.interior);
        ProcessaMaterialIluminado(MAtexObjetosAcesosBusaoLigadoF1, onibusLigado, tiposTexturasAcesas.interior);
    }

    /// <summary>
    /// The engine sound follows onibusLigado, not motorLigado; the type check repeats the one in
    /// LigaDesligaOnibus.
    /// </summary>
    private void LigaDesligaMotorEVP5()
    {
        if (scriptCarroTipo == tipoControleCarro.EVP5)
        {
            if (onibusLigado)
            {
                TocaSom(ASsomLigandoMotor);
            }
            else
            {
                TocaSom(ASsomDesligandoMotor);
            }
        }
    }

    /// <summary>
    /// Switches the mirror cameras to their preferences and sets the left and right far clip plane
    /// from the distanciaVisivel preference (default 300): 70 percent normally, 50 percent when
    /// otimizarEspelhos is 1. With the default that is 210 or 150 units. The middle mirror's far
    /// clip is not changed here.
    /// </summary>
    private void AtualizaEspelhosMobile()
    {
        try
        {
            camEspEsq.SetActive(usarEspelhoEsq);
        }
        catch
        {
        }

        try
        {
            camEspDir.SetActive(usarEspelhoDir);
        }
        catch
        {
        }

        try
        {
            camEspMeio.SetActive(usarEspelhoMeio);
        }
        catch
        {
        }

        float distanciaVisivel = CyveviaPrefs.GetFloat("distanciaVisivel", 300f);
        float distRenderEspelhos = distanciaVisivel * 0.7f;
        if (CyveviaPrefs.GetInt("otimizarEspelhos", 0) == 1)
        {
            distRenderEspelhos = distanciaVisivel * 0.5f;
        }

        try
        {
            camEspEsq.GetComponent<Camera>().farClipPlane = distRenderEspelhos;
        }
        catch
        {
        }

        try
        {
            camEspDir.GetComponent<Camera>().farClipPlane = distRenderEspelhos;
        }
        catch
        {
        }
    }

    /// <summary>
    /// Plays only when the source exists and does not report itself as playing, so rapid calls do
    /// not stack validator beeps.
    /// </summary>
    public void TocaValidador()
    {
        if (ASsomValidador != null && !ASsomValidador.isPlaying)
        {
            TocaSom(ASsomValidador);
        }
    }

    /// <summary>
    /// Same guard for the turnstile, whose pitch TocaSom randomizes on each play.
    /// </summary>
    public void TocaCatraca()
    {
        if (ASsomCatraca != null && !ASsomCatraca.isPlaying)
        {
            TocaSom(ASsomCatraca);
        }
    }

    /// <summary>
    /// Rings at most once until something clears jaTocouCampainha. With an exit door open the
    /// request is still marked as rung, but silently. scritptPortas is dereferenced directly here.
    /// </summary>
    public void TocaCampainha()
    {
        if (jaTocouCampainha)
        {
            return;
        }

        if (scritptPortas.TemPortaDeSaidaAberta())
        {
            jaTocouCampainha = true;
        }
        else
        {
            jaTocouCampainha = true;
            TocaSom(ASsomCampainha);
        }
    }

    /// <summary>
    /// Plays the brake-air one-shot; Update calls it when a deep brake press is fully released.
    /// </summary>
    public void TocaFreioPisada()
    {
        TocaSom(ASsomFreioPisada);
    }

    /// <summary>
    /// Calls ConfiguraBusaoTemp first because AtualizaVariaveisDosObjetos later needs the objects
    /// it found. It then caches the two legacy shaders, the controller components for
    /// scriptCarroTipo, the door controller and the base mass, applies preferences for particles,
    /// mirrors, door lock, head movement and reflections, and loads the stored total distance.
    /// </summary>
    private void Awake()
    {
        ConfiguraBusaoTemp();
        // Shader.Find returns null for a shader that is not in the build;
        // ProcessaMaterialIluminado compares material shaders against these two references.
        shaderLegacyNormal = Shader.Find("Diffuse");
        shaderLegacyAceso = Shader.Find("Self-Illumin/Diffuse");
        if (scriptCarroTipo == tipoControleCarro.EVP5)
        {
            try
            {
                scriptDirigivel = GetComponent<EVP.VehicleController>();
            }
            catch
            {
            }

            try
            {
                scriptAudio = GetComponent<EVP.VehicleAudioCyvevia>();
            }
            catch
            {
            }

            try
            {
                scriptInput = GetComponent<EVP.VehicleStandardInputCyvevia>();
            }
            catch
            {
            }
        }

        if (scriptCarroTipo == tipoControleCarro.VPPRO)
        {
            try
            {
                scriptDirigivelVP = GetComponent<VPVehicleController>();
            }
            catch
            {
            }

            try
            {
                scriptAudioVP = GetComponent<VPAudio>();
            }
            catch
            {
            }

            try
            {
                scriptInputVP = GetComponent<VPStandardInputCyvevia>();
            }
            catch
            {
            }

            try
            {
                vpBase = GetComponent<VehiclePhysics.VehicleBase>();
            }
            catch
            {
            }

            // Non-mod VPP buses get their gearbox type from ehCambioManual. semiAutomaticManual is
            // false, so a manual gearbox gets the TorqueConverter clutch.
            if (!ehMod)
            {
                bool semiAutomaticManual = false;
                if (ehCambioManual)
                {
                    scriptDirigivelVP.gearbox.type = VehiclePhysics.Gearbox.Type.Manual;
                    if (semiAutomaticManual)
                    {
                        scriptDirigivelVP.clutch.type = VehiclePhysics.Engine.ClutchType.DiskFriction;
                    }
                    else
                    {
                        scriptDirigivelVP.clutch.type = VehiclePhysics.Engine.ClutchType.TorqueConverter;
                    }
                }
                else
                {
                    scriptDirigivelVP.gearbox.type = VehiclePhysics.Gearbox.Type.Automatic;
                    scriptDirigivelVP.clutch.type = VehiclePhysics.Engine.ClutchType.TorqueConverter;
                }
            }
        }

        try
        {
            // GetComponent returns null rather than throwing when the door controller is not on
            // this GameObject, so this field can end up null.
            scritptPortas = GetComponent<CYVEVIACtrlPortasPeds>();
        }
        catch
        {
        }

        try
        {
            // The error is only logged; with no body the mass read below throws, the catch
            // swallows it, and massaPadraoDoBusao stays 0.
            if (corpoRigido == null)
            {
                Debug.LogError("FAVOR CONFIGURAR O CORPORIGIDO NO SCRIPT CyveviaControlesBus!");
            }

            massaPadraoDoBusao = corpoRigido.mass;
        }
        catch
        {
        }

        try
        {
            if (jointArticulado1 == null)
            {
                jointArticulado1 = GetComponent<ConfigurableJoint>();
            }
        }
        catch
        {
        }

        // Particles default to off (particulasJogador 0). When off the smoke GameObject is
        // destroyed, and ProcessaAnimacoesLentas leaves it alone because usarParticulas is false.
        usarParticulas = CyveviaPrefs.GetInt("particulasJogador", 0) == 1;
        if (!usarParticulas)
        {
            Object.Destroy(fumacaEscapamento.gameObject);
        }

        usarEspelhoEsq = CyveviaPrefs.GetInt("retrovisorEsq", 0) == 1;
        usarEspelhoDir = CyveviaPrefs.GetInt("retrovisorDir", 0) == 1;
        usarEspelhoMeio = CyveviaPrefs.GetInt("retrovisorMeio", 0) == 1;
        AtualizaEspelhosMobile();
        // Must follow ConfiguraBusaoTemp because it turns the objects found there into transforms
        // and materials. Reading Renderer.material makes a copy for that renderer, so later shader
        // swaps affect only this bus and not other users of the shared material.
        AtualizaVariaveisDosObjetos();
        temAnjoDaGuarda = CyveviaPrefs.GetInt("travaDasPortas", 1) == 1;
        try
        {
            // When the cabecaMove preference is 0, the HingeJoint and Rigidbody on the camera's
            // parent are destroyed, so that pivot no longer moves under physics.
            if (CyveviaPrefs.GetInt("cabecaMove", 1) == 0)
            {
                HingeJoint juntaCabeca = posicaoCamF1.parent.gameObject.GetComponent<HingeJoint>();
                Rigidbody corpoCabeca = posicaoCamF1.parent.gameObject.GetComponent<Rigidbody>();
                Object.Destroy(juntaCabeca);
                Object.Destroy(corpoCabeca);
            }
        }
        catch
        {
        }

        // With reflections enabled, a probe prefab loaded from Resources is parented to the bus at
        // its origin with no rotation.
        if (MEPCONTROL.usarReflexos)
        {
            refProbe = Object.Instantiate(Resources.Load("refProbeReflexosBus") as GameObject);
            refProbe.transform.SetParent(transform);
            refProbe.transform.localPosition = Vector3.zero;
            refProbe.transform.localRotation = Quaternion.identity;
        }

        // Camera.main is read once; a later change of the main camera is not picked up by the
        // mirror checks.
        cameraAtual = Camera.main;
        // The total distance is stored per bus under DPT_ followed by the bus preference value,
        // which defaults to pbc.
        distPercorridaTotal = CyveviaPrefs.GetFloat("DPT_" + CyveviaPrefs.GetString("bus", "pbc"), 0f);
    }

    /// <summary>
    /// Turns the GameObjects found in Awake into the transforms and material copies used every
    /// frame. Each lookup has its own try, so an object that was not found leaves only its own
    /// field unchanged, and an inspector value stays in that case.
    /// </summary>
    private void AtualizaVariaveisDosObjetos()
    {
        try
        {
            transformVolante = pecaVolante.transform;
        }
        catch
        {
        }

        try
        {
            transformPntVelocidade = pntVelocidade.transform;
        }
        catch
        {
        }

        try
        {
            transformPntRPM = pntRPM.transform;
        }
        catch
        {
        }

        try
        {
            MAtexLanternasAcesas = texLanternasAcesas.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexObjetosAcesosBusaoLigado = texObjetosAcesosBusaoLigado.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexObjLuzFarolAlto = texObjLuzFarolAlto.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexObjLuzFarolBaixo = texObjLuzFarolBaixo.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexObjSetasE = texObjSetasE.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexObjSetasD = texObjSetasD.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexObjSetasRe = texObjSetasRe.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexObjSetasFreio = texObjSetasFreio.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexObjSetasFreio2 = texObjSetasFreio2.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexObjLuzInterna1 = texObjLuzInterna1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexObjLuzInterna2 = texObjLuzInterna2.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexObjLuzInterna3 = texObjLuzInterna3.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexObjParadaSolicitada = texObjParadaSolicitada.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexLanternasAcesasT1 = texLanternasAcesasT1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexObjetosAcesosBusaoLigadoT1 = texObjetosAcesosBusaoLigadoT1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexObjLuzFarolAltoT1 = texObjLuzFarolAltoT1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexObjLuzFarolBaixoT1 = texObjLuzFarolBaixoT1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexObjSetasET1 = texObjSetasET1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexObjSetasDT1 = texObjSetasDT1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexObjSetasReT1 = texObjSetasReT1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexObjSetasFreioT1 = texObjSetasFreioT1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexObjSetasFreio2T1 = texObjSetasFreio2T1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexObjLuzInterna1T1 = texObjLuzInterna1T1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexObjLuzInterna2T1 = texObjLuzInterna2T1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexObjLuzInterna3T1 = texObjLuzInterna3T1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexObjParadaSolicitadaT1 = texObjParadaSolicitadaT1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MApntVelocidade = pntVelocidade.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MApntRPM = pntRPM.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MApntNaoAnimados = pntNaoAnimados.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexPainelAceso = texPainelAceso.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexPaiSetas = texPaiSetas.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexPaiSetasD = texPaiSetasD.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexPaiSetasE = texPaiSetasE.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexPaiBateria = texPaiBateria.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexPaiFreioMaoLuz = texPaiFreioMaoLuz.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexPaiFarolBaixo = texPaiFarolBaixo.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexPaiFarolAlto = texPaiFarolAlto.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexPaiParadaSolicitada = texPaiParadaSolicitada.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            transformVolanteF1 = pecaVolanteF1.transform;
        }
        catch
        {
        }

        try
        {
            transformPntVelocidadeF1 = pntVelocidadeF1.transform;
        }
        catch
        {
        }

        try
        {
            transformPntRPMF1 = pntRPMF1.transform;
        }
        catch
        {
        }

        try
        {
            MAtexLanternasAcesasF1 = texLanternasAcesasF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexObjetosAcesosBusaoLigadoF1 = texObjetosAcesosBusaoLigadoF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexObjLuzFarolAltoF1 = texObjLuzFarolAltoF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexObjLuzFarolBaixoF1 = texObjLuzFarolBaixoF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexObjSetasEF1 = texObjSetasEF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexObjSetasDF1 = texObjSetasDF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexObjSetasReF1 = texObjSetasReF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexObjSetasFreioF1 = texObjSetasFreioF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexObjSetasFreio2F1 = texObjSetasFreio2F1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexObjLuzInterna1F1 = texObjLuzInterna1F1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexObjLuzInterna2F1 = texObjLuzInterna2F1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexObjLuzInterna3F1 = texObjLuzInterna3F1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexObjParadaSolicitadaF1 = texObjParadaSolicitadaF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MApntVelocidadeF1 = pntVelocidadeF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MApntRPMF1 = pntRPMF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MApntNaoAnimadosF1 = pntNaoAnimadosF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexPainelAcesoF1 = texPainelAcesoF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexPaiSetasF1 = texPaiSetasF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexPaiSetasDF1 = texPaiSetasDF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexPaiSetasEF1 = texPaiSetasEF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexPaiBateriaF1 = texPaiBateriaF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexPaiFreioMaoLuzF1 = texPaiFreioMaoLuzF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexPaiFarolBaixoF1 = texPaiFarolBaixoF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexPaiFarolAltoF1 = texPaiFarolAltoF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        try
        {
            MAtexPaiParadaSolicitadaF1 = texPaiParadaSolicitadaF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }
    }

    /// <summary>
    /// Poses the steering wheel and gauge needles. ProcessaCameraInterna calls it only while the
    /// interior camera is active, so they stay still in exterior view. Needles use a two-segment
    /// Slerp from rest to middle to maximum, and the F1 copies get the same rotations as the main
    /// ones.
    /// </summary>
    private void AnimaPonteiros()
    {
        if (ehMod)
        {
            if (rotateSteeringWheelOnY)
            {
                // 720 degrees per unit of steer input: an input of 0.25 turns the wheel 180
                // degrees and full lock of 1 turns it two whole revolutions.
                transformVolante.localRotation = Quaternion.Euler(0f, busSteer * 720f, 0f);
            }
            else if (rotateSteeringWheelOnZ)
            {
                transformVolante.localRotation = Quaternion.Euler(0f, 0f, busSteer * 720f);
            }
            else if (rotateSteeringWheelOnX)
            {
                transformVolante.localRotation = Quaternion.Euler(busSteer * 720f, 0f, 0f);
            }
        }
        else
        {
            // EVP5 reads the steer value straight from the controller; Update copies the same
            // value into busSteer.
            if (scriptCarroTipo == tipoControleCarro.EVP5)
            {
                volanteRotacionadoEulerAngles.z = scriptDirigivel.steerInput * 720f;
            }
            else
            {
                volanteRotacionadoEulerAngles.z = busSteer * 720f;
            }

            try
            {
                transformVolante.localEulerAngles = volanteRotacionadoEulerAngles;
            }
            catch
            {
            }

            try
            {
                transformVolanteF1.localEulerAngles = volanteRotacionadoEulerAngles;
            }
            catch
            {
            }
        }

        try
        {
            if (scriptCarroTipo == tipoControleCarro.EVP5)
            {
                // Example on VPPRO: 30 km/h gives 0.25 and the needle sits halfway from rest to
                // middle, and 90 km/h gives 0.75, halfway from middle to maximum. Quaternion.Slerp
                // clamps t to the 0 to 1 range, so above 120 km/h the needle stays at maximum.
                speedFactor = scriptDirigivel.speed / scriptDirigivel.maxSpeedForward;
            }
            else
            {
                speedFactor = speedkmh / 120f;
            }

            if (speedFactor <= 0.5f)
            {
                relativeRotation = Quaternion.Slerp(rotLocalPntVelocidadeStart, rotLocalPntVelocidadeMid, speedFactor * 2f);
            }
            else
            {
                relativeRotation = Quaternion.Slerp(rotLocalPntVelocidadeMid, rotLocalPntVelocidadeMaximo, (speedFactor - 0.5f) * 2f);
            }

            transformPntVelocidade.localRotation = relativeRotation;
        }
        catch
        {
        }

        try
        {
            // Same two-segment mapping for RPM: with VPPRO's fixed maximum of 4000, 1000 rpm gives
            // 0.25 (halfway to the middle) and 3000 rpm gives 0.75 (halfway from middle to
            // maximum).
            rpmFactor = busRPM / busMaxRPM;
            if (speedkmh >= 0f)
            {
                if (0.5f >= rpmFactor)
                {
                    relativeRotation = Quaternion.Slerp(rotLocalPntRPMStart, rotLocalPntRPMMid, rpmFactor * 2f);
                }
                else
                {
                    relativeRotation = Quaternion.Slerp(rotLocalPntRPMMid, rotLocalPntRPMMaximo, (rpmFactor - 0.5f) * 2f);
                }

                transformPntRPM.localRotation = relativeRotation;
            }
        }
        catch
        {
        }

        // The F1 speed needle repeats the calculation and uses the rest, middle and maximum
        // rotations of the main needle.
        try
        {
            if (scriptCarroTipo == tipoControleCarro.EVP5)
            {
                speedFactor = scriptDirigivel.speed / scriptDirigivel.maxSpeedForward;
            }
            else
            {
                speedFactor = speedkmh / 120f;
            }

            if (speedFactor <= 0.5f)
            {
                relativeRotation = Quaternion.Slerp(rotLocalPntVelocidadeStart, rotLocalPntVelocidadeMid, speedFactor * 2f);
            }
            else
            {
                relativeRotation = Quaternion.Slerp(rotLocalPntVelocidadeMid, rotLocalPntVelocidadeMaximo, (speedFactor - 0.5f) * 2f);
            }

            transformPntVelocidadeF1.localRotation = relativeRotation;
        }
        catch
        {
        }

        try
        {
            rpmFactor = busRPM / busMaxRPM;
            if (speedkmh >= 0f)
            {
                if (0.5f >= rpmFactor)
                {
                    relativeRotation = Quaternion.Slerp(rotLocalPntRPMStart, rotLocalPntRPMMid, rpmFactor * 2f);
                }
                else
                {
                    relativeRotation = Quaternion.Slerp(rotLocalPntRPMMid, rotLocalPntRPMMaximo, (rpmFactor - 0.5f) * 2f);
                }

                transformPntRPMF1.localRotation = relativeRotation;
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Reads button-release events for the Input Manager buttons named in CyveviaInputConstants.
    /// The first chain is else-if, so only one of those actions runs per frame, in the order
    /// listed; the gear buttons form a separate chain that is read only for EVP5.
    /// </summary>
    private void ProcessaInput()
    {
        if (Input.GetButtonUp(CyveviaInputConstants.strTurnOnElectric))
        {
            ClicouLigaDesligaOnibus();
        }
        else if (Input.GetButtonUp(CyveviaInputConstants.strHighBeam))
        {
            ClicouFarolAlto();
        }
        else if (Input.GetButtonUp(CyveviaInputConstants.strLowBeam))
        {
            ClicouFarolBaixo();
        }
        else if (Input.GetButtonUp(CyveviaInputConstants.strLeftBlinker))
        {
            ClicouSetaEsquerda();
        }
        else if (Input.GetButtonUp(CyveviaInputConstants.strRightBlinker))
        {
            ClicouSetaDireita();
        }
        else if (Input.GetButtonUp(CyveviaInputConstants.strTurnOffBlinkers))
        {
            DesligaTodasAsSetas();
        }
        else if (Input.GetButtonUp(CyveviaInputConstants.strEmergencyLights))
        {
            ClicouPiscaAlerta();
        }
        else if (Input.GetButtonUp(CyveviaInputConstants.strInternalLights1))
        {
            ClicouLuzInterna1();
        }
        else if (Input.GetButtonUp(CyveviaInputConstants.strInternalLights2))
        {
            ClicouLuzInterna2();
        }
        else if (Input.GetButtonUp(CyveviaInputConstants.strInternalLights3))
        {
            ClicouLuzInterna3();
        }
        else if (Input.GetButtonUp(CyveviaInputConstants.strHandbrake))
        {
            ClicouFreioDeMao();
        }
        else if (Input.GetButtonUp(CyveviaInputConstants.strAirConditioning))
        {
            ClicouArCondicionado();
        }

        if (scriptCarroTipo == tipoControleCarro.EVP5)
        {
            if (Input.GetButtonUp(CyveviaInputConstants.strAutomaticNeutral))
            {
                ClicouMarchaN();
            }
            else if (Input.GetButtonUp(CyveviaInputConstants.strAutomaticDrive))
            {
                ClicouMarchaD();
            }
            else if (Input.GetButtonUp(CyveviaInputConstants.strAutomaticReverse))
            {
                ClicouMarchaR();
            }
        }
    }

    /// <summary>
    /// In interior view it animates the wheel and needles and turns each enabled mirror camera on
    /// only while its position projects inside the main camera's viewport. Outside interior view
    /// all three mirror cameras are turned off. The preference flags decide whether a mirror may
    /// render at all.
    /// </summary>
    private void ProcessaCameraInterna()
    {
        if (MEPCONTROL.ehCameraInterna)
        {
            AnimaPonteiros();
            // Set from the preference first; when the preference is on, the visibility test at the
            // end can turn it off again in this frame.
            camEspMeio.SetActive(usarEspelhoMeio);
            if (usarEspelhoEsq)
            {
                posicaoEspelhoEsqViewport = cameraAtual.WorldToViewportPoint(camEspEsq.transform.position);
                // Mathf.Clamp01(v) == v holds only for 0 <= v <= 1, so this tests that x and y are
                // on screen. For example x = 1.2 clamps to 1, the test fails, and the left mirror
                // camera is switched off.
                if (Mathf.Clamp01(posicaoEspelhoEsqViewport.x) == posicaoEspelhoEsqViewport.x && Mathf.Clamp01(posicaoEspelhoEsqViewport.y) == posicaoEspelhoEsqViewport.y)
                {
                    camEspEsq.SetActive(usarEspelhoEsq);
                }
                else
                {
                    camEspEsq.SetActive(false);
                }
            }

            if (usarEspelhoDir)
            {
                posicaoEspelhoDirViewport = cameraAtual.WorldToViewportPoint(camEspDir.transform.position);
                if (Mathf.Clamp01(posicaoEspelhoDirViewport.x) == posicaoEspelhoDirViewport.x && Mathf.Clamp01(posicaoEspelhoDirViewport.y) == posicaoEspelhoDirViewport.y)
                {
                    camEspDir.SetActive(usarEspelhoDir);
                }
                else
                {
                    camEspDir.SetActive(false);
                }
            }

            // With the middle mirror disabled it was already turned off at the start of this
            // branch, so nothing is left to do.
            if (!usarEspelhoMeio)
            {
                return;
            }

            posicaoEspelhoMeioViewport = cameraAtual.WorldToViewportPoint(camEspMeio.transform.position);
            if (Mathf.Clamp01(posicaoEspelhoMeioViewport.x) == posicaoEspelhoMeioViewport.x && Mathf.Clamp01(posicaoEspelhoMeioViewport.y) == posicaoEspelhoMeioViewport.y)
            {
                camEspMeio.SetActive(usarEspelhoMeio);
            }
            else
            {
                camEspMeio.SetActive(false);
            }
        }
        else
        {
            // Exterior view: all mirror cameras go off whatever the preferences say.
            camEspEsq.SetActive(false);
            camEspDir.SetActive(false);
            camEspMeio.SetActive(false);
        }
    }

    private void FixedUpdate()
    {
        if (scriptCarroTipo == tipoControleCarro.EVP5)
        {
            // speedAbsoluta is written in Update, so this uses the value from the latest Update.
            tahParado = speedAbsoluta <= 0.01f;
        }
        else
        {
            tahParado = speedAbsoluta == 0f;
        }

        podeMoverOrigin = tahParado;
    }

    /// <summary>
    /// Per-frame pipeline: copy the controller into the bus* fields, track brake presses, compute
    /// behaviour flags for passenger voices, handle input, run the half-second light cycle, update
    /// mirrors and sounds, and add travel distance. Reading the controller first means every later
    /// step in the frame sees the same values.
    /// </summary>
    private void Update()
    {
        if (scriptCarroTipo == tipoControleCarro.EVP5)
        {
            speedAbsoluta = Mathf.Abs(corpoRigido.velocity.magnitude);
            speedkmh = Mathf.Abs(speedAbsoluta * 3.6f);
            busRPM = scriptAudio.simulatedEngineRpm;
            busMaxRPM = scriptAudio.engine.maxRpm;
            busSteer = scriptDirigivel.steerInput;
            busAcelerador = scriptDirigivel.throttleInput;
            busFreio = scriptDirigivel.brakeInput;
            busFreioDeMao = scriptDirigivel.handbrakeInput;
            busMarchaAutomatica = scriptAudio.m_gear;
            busMarchaManual = scriptAudio.m_gear;
        }
        else
        {
            // VPPRO values arrive as scaled integers: speed and RPM are divided by 1000 and driver
            // inputs by 10000. Example: a speed channel of 15000 becomes 15 m/s, which is 54 km/h,
            // and a steer channel of -5000 becomes -0.5.
            speedAbsoluta = Mathf.Abs(vpBase.data.Get(1, 0) / 1000f);
            speedkmh = Mathf.Abs(speedAbsoluta * 3.6f);
            busRPM = vpBase.data.Get(1, 1) / 1000f;
            busMaxRPM = 4000f;
            busSteer = vpBase.data.Get(0, 0) / 10000f;
            busAcelerador = vpBase.data.Get(0, 1) / 10000f;
            busFreio = vpBase.data.Get(0, 2) / 10000f;
            busFreioDeMao = vpBase.data.Get(0, 3) / 10000f;
            // busMarchaAutomatica and busMarchaManual come from channels (0,6) and (0,5);
            // ProcessaLuzesLentas compares them with 2 and -1 to detect reverse.
            busMarchaAutomatica = vpBase.data.Get(0, 6);
            busMarchaManual = vpBase.data.Get(0, 5);
            motorTavaLigado = motorLigado;
            motorLigado = vpBase.data.Get(1, 3) == 1;
            // The stop or start sound plays only on the frame where the engine channel changes.
            if (motorTavaLigado && !motorLigado)
            {
                TocaSom(ASsomDesligandoMotor);
            }
            else if (!motorTavaLigado && motorLigado)
            {
                TocaSom(ASsomLigandoMotor);
            }
        }

        // Brake pressed with no throttle marks braking, and a pedal past 0.5 also marks deep
        // braking. Releasing to exactly 0 afterwards plays the brake-air sound once if the press
        // was deep. Any other case, such as brake and throttle together or no braking, clears both
        // flags. Example: brake 0.8 then 0 plays the sound; brake 0.3 then 0 does not.
        if (busFreio > 0f && busAcelerador <= 0f)
        {
            tavaFreiando = true;
            if (busFreio > 0.5f)
            {
                tavaFreiandoFundo = true;
            }
        }
        else if (busFreio == 0f && tavaFreiando)
        {
            if (tavaFreiandoFundo)
            {
                TocaFreioPisada();
                tavaFreiandoFundo = false;
            }

            tavaFreiando = false;
        }
        else
        {
            tavaFreiandoFundo = false;
            tavaFreiando = false;
        }

        if (temScriptVoz)
        {
            try
            {
                // Slow-driving timer: it grows only while speed stays within 7 to 30 km/h and
                // restarts from 0 the moment speed leaves that band.
                veSeTahDevagar = speedkmh >= 7f && speedkmh <= 30f;
                contadorTahDevagar = (veSeTahDevagar ? contadorTahDevagar + Time.deltaTime : 0f);
                float tempoTahDevagarParaFalar = 15f;
                if (contadorTahDevagar > tempoTahDevagarParaFalar)
                {
                    // The ray starts at the bus origin and checks 30 units straight ahead. It runs
                    // only after the 15 s threshold, not every frame. A hit on a collider tagged
                    // AIBus or CYVEVIAForceAIStop gives the slow driving a cause, so tahDevagar
                    // stays false.
                    posicaoCentroRaioBus = transform.TransformPoint(0f, 0f, 0f);
                    forwardRay = transform.TransformDirection(Vector3.forward) * 30f;
                    if (Physics.Raycast(posicaoCentroRaioBus, forwardRay, out hitFrente, 30f))
                    {
                        if (hitFrente.collider.gameObject.CompareTag("AIBus") || hitFrente.collider.gameObject.CompareTag("CYVEVIAForceAIStop"))
                        {
                            temCarroOuSemaforoAFrente = true;
                        }
                        else
                        {
                            temCarroOuSemaforoAFrente = false;
                        }
                    }
                    else
                    {
                        temCarroOuSemaforoAFrente = false;
                    }
                }
                else
                {
                    temCarroOuSemaforoAFrente = false;
                }

                if (temCarroOuSemaforoAFrente)
                {
                    tahDevagar = false;
                }
                else
                {
                    // Example: after 16 s at 20 km/h with no tagged collider within 30 units
                    // ahead, tahDevagar is true. At exactly 15 s it is also true, because the
                    // raycast runs only above 15 while this test uses >=.
                    tahDevagar = contadorTahDevagar >= tempoTahDevagarParaFalar;
                }

                // Fast flag at 70 km/h or more, recomputed every frame.
                tahMuitoRapido = speedkmh >= 70f;
                // Harsh braking means a pedal of 0.95 or more above 20 km/h. The counter grows by
                // frame time, so about 1.5 s of such braking sets the flag, but with the handbrake
                // set it also grows by 1 per frame and passes 1.5 within two frames. Any easing of
                // the pedal or drop below 20 km/h resets it.
                if (busFreio >= 0.95f && speedkmh >= 20f)
                {
                    contadorFreioBrusco += Time.deltaTime;
                    if (freioDeMaoAtivado)
                    {
                        contadorFreioBrusco += 1f;
                    }
                }
                else
                {
                    contadorFreioBrusco = 0f;
                }

                tahFreiandoBruscamente = contadorFreioBrusco >= 1.5f;
            }
            catch
            {
            }
        }

        // Input is handled after the controller snapshot and before this frame's light passes.
        ProcessaInput();
        // Half-second cycle: when the counter reaches 0.5 it resets and the slow passes run; on
        // frames where it is between 0.1 and 0.5 the blink pass runs instead. So the blink pass
        // skips the first 0.1 s of each cycle and the frame of the slow pass, which at 60 fps
        // leaves roughly 24 of every 30 frames.
        contadorSegundosTicTac += Time.deltaTime;
        if (contadorSegundosTicTac >= 0.5f)
        {
            contadorSegundosTicTac = 0f;
            ProcessaLuzesLentas();
            ProcessaAnimacoesLentas();
        }
        else if (contadorSegundosTicTac >= 0.1f)
        {
            ProcessaLuzesRapidas();
        }

        ProcessaCameraInterna();
        ProcessaSom();
        // Travel is the straight-line step since the previous frame. Code that moves the bus by a
        // large jump should call AcertaUltimaPosicao, or the jump is added to both counters.
        float distAteUltimaPosicao = Vector3.Distance(transform.position, ultimaPosicao);
        distPercorrida += distAteUltimaPosicao;
        distPercorridaTotal += distAteUltimaPosicao;
        AcertaUltimaPosicao();
    }

    /// <summary>
    /// Makes the current position the reference point for the next distance step; Start and every
    /// Update call it.
    /// </summary>
    public void AcertaUltimaPosicao()
    {
        ultimaPosicao = transform.position;
    }

    /// <summary>
    /// Stores the velocity when the body is frozen and re-applies it as an instant velocity change
    /// when the body is released, so the bus resumes moving instead of starting from rest.
    /// m_velocity and m_angularVelocity hold the main body's values; each trailer body gets them too.
    /// </summary>
    public void SetRigidBodiesAsKinematic(bool isKinematic)
    {
        if (corpoRigido != null)
        {
            corpoRigido.isKinematic = isKinematic;
            if (isKinematic)
            {
                m_velocity = corpoRigido.velocity;
                m_angularVelocity = corpoRigido.angularVelocity;
            }
            else
            {
                // ForceMode.VelocityChange ignores mass, so the stored vector is applied directly
                // as a change of velocity.
                corpoRigido.AddForce(m_velocity, ForceMode.VelocityChange);
                corpoRigido.AddTorque(m_angularVelocity, ForceMode.VelocityChange);
            }
        }

        if (corpoRigidoT1 != null)
        {
            corpoRigidoT1.isKinematic = isKinematic;
            if (isKinematic)
            {
                m_velocity = corpoRigido.velocity;
                m_angularVelocity = corpoRigido.angularVelocity;
            }
            else
            {
                corpoRigidoT1.AddForce(m_velocity, ForceMode.VelocityChange);
                corpoRigidoT1.AddTorque(m_angularVelocity, ForceMode.VelocityChange);
            }
        }

        if (corpoRigidoT2 != null)
        {
            corpoRigidoT2.isKinematic = isKinematic;
            if (isKinematic)
            {
                m_velocity = corpoRigido.velocity;
                m_angularVelocity = corpoRigido.angularVelocity;
            }
            else
            {
                corpoRigidoT2.AddForce(m_velocity, ForceMode.VelocityChange);
                corpoRigidoT2.AddTorque(m_angularVelocity, ForceMode.VelocityChange);
            }
        }
    }

    /// <summary>
    /// Moves the left outer wiper arm back and forth. A sweep lasts until contadorTmepoLimpador
    /// climbs to tempoLimpador (0.8 s) and the return until it counts back down to 0, so a full
    /// cycle takes about 1.6 s. Each frame the arm eases toward its target by Slerp with t = 0.8 ×
    /// deltaTime, about 0.013 at 60 fps, so it covers a small share of the remaining angle per
    /// frame.
    /// </summary>
    private void ProcessaLimpadores()
    {
        // Local constant set to true, so the targets used are the ones built with rotacaoXpadrao
        // and rotacaoZpadrao.
        bool ehLimpadorDuplo = true;
        if (tiktakLimpador)
        {
            contadorTmepoLimpador += Time.deltaTime;
            if (contadorTmepoLimpador >= tempoLimpador)
            {
                tiktakLimpador = false;
            }

            if (ehLimpadorDuplo)
            {
                targetRotBracoLimpadorEsquerdoExt = Quaternion.Euler(rotacaoXpadrao, grausGirarBracoExtEsq, rotacaoZpadrao);
            }
            else
            {
                targetRotBracoLimpadorEsquerdoExt = Quaternion.Euler(0f, 0f, 0f);
            }

            bracoLimpadorExternoEsq.transform.localRotation = Quaternion.Slerp(bracoLimpadorExternoEsq.transform.localRotation, targetRotBracoLimpadorEsquerdoExt, tempoLimpador * Time.deltaTime);
            return;
        }

        contadorTmepoLimpador -= Time.deltaTime;
        if (contadorTmepoLimpador <= 0f)
        {
            tiktakLimpador = true;
        }

        if (ehLimpadorDuplo)
        {
            targetRotBracoLimpadorEsquerdoExt = Quaternion.Euler(rotacaoXpadrao, rotacaoYpadrao, rotacaoZpadrao);
        }
        else
        {
            targetRotBracoLimpadorEsquerdoExt = Quaternion.Euler(0f, 0f, 0f);
        }

        bracoLimpadorExternoEsq.transform.localRotation = Quaternion.Slerp(bracoLimpadorExternoEsq.transform.localRotation, targetRotBracoLimpadorEsquerdoExt, tempoLimpador * Time.deltaTime);
    }

    /// <summary>
    /// Half-second pass for brake, reverse and door state. The whole body sits in one try, so an
    /// exception ends the pass: on EVP5 a null scriptDirigivel skips everything, while a null door
    /// controller only skips temPortaAberta, which is read last.
    /// </summary>
    private void ProcessaLuzesLentas()
    {
        try
        {
            if (scriptCarroTipo == tipoControleCarro.EVP5)
            {
                // Brake lights come on for brake input, handbrake input or the parked handbrake
                // flag.
                luzDeFreioMaisForteAtivada = scriptDirigivel.brakeInput > 0f || freioDeMaoAtivado || scriptDirigivel.handbrakeInput > 0f;
            }
            else
            {
                luzDeFreioMaisForteAtivada = busFreio > 0f || freioDeMaoAtivado || busFreioDeMao > 0f;
            }

            if (luzDeFreioMaisForteAtivada)
            {
                try
                {
                    objluzFreio.SetActive(true);
                }
                catch
                {
                }

                ProcessaMaterialIluminado(MAtexObjSetasFreio, acende: true, tiposTexturasAcesas.lanternas);
                ProcessaMaterialIluminado(MAtexObjSetasFreio2, acende: true, tiposTexturasAcesas.lanternas);
                ProcessaMaterialIluminado(MAtexObjSetasFreioT1, acende: true, tiposTexturasAcesas.lanternas);
                ProcessaMaterialIluminado(MAtexObjSetasFreio2T1, acende: true, tiposTexturasAcesas.lanternas);
                ProcessaMaterialIluminado(MAtexObjSetasFreioF1, acende: true, tiposTexturasAcesas.lanternas);
                ProcessaMaterialIluminado(MAtexObjSetasFreio2F1, acende: true, tiposTexturasAcesas.lanternas);
            }
            else
            {
                try
                {
                    objluzFreio.SetActive(false);
                }
                catch
                {
                }

                // When not braking, the main brake lamp material works as a tail light lit with
                // the low beam, while the second brake lamp goes dark.
                ProcessaMaterialIluminado(MAtexObjSetasFreio, farolBaixoAceso, tiposTexturasAcesas.lanternas);
                ProcessaMaterialIluminado(MAtexObjSetasFreio2, acende: false, tiposTexturasAcesas.lanternas);
                ProcessaMaterialIluminado(MAtexObjSetasFreioT1, farolBaixoAceso, tiposTexturasAcesas.lanternas);
                ProcessaMaterialIluminado(MAtexObjSetasFreio2T1, acende: false, tiposTexturasAcesas.lanternas);
                ProcessaMaterialIluminado(MAtexObjSetasFreioF1, farolBaixoAceso, tiposTexturasAcesas.lanternas);
                ProcessaMaterialIluminado(MAtexObjSetasFreio2F1, acende: false, tiposTexturasAcesas.lanternas);
            }

            // Reverse detection: EVP5 uses NDR == 2, VPPRO with a manual gearbox uses manual gear
            // -1, and otherwise the automatic gear value 2.
            if (scriptCarroTipo == tipoControleCarro.EVP5)
            {
                luzDeReAtivada = NDR == 2;
            }
            else if (ehCambioManual)
            {
                luzDeReAtivada = busMarchaManual == -1;
            }
            else
            {
                luzDeReAtivada = busMarchaAutomatica == 2;
            }

            if (luzDeReAtivada)
            {
                // The reverse beeper loops while reverse is selected; ProcessContinuousAudio
                // leaves an already playing loop running, and StopAudio ends it otherwise.
                ProcessContinuousAudio(ASsomDeRe);
            }
            else
            {
                StopAudio(ASsomDeRe);
            }

            try
            {
                objluzRe.SetActive(luzDeReAtivada);
            }
            catch
            {
            }

            try
            {
                objluzReF1.SetActive(luzDeReAtivada);
            }
            catch
            {
            }

            ProcessaMaterialIluminado(MAtexObjSetasRe, luzDeReAtivada, tiposTexturasAcesas.lanternas);
            ProcessaMaterialIluminado(MAtexObjSetasReT1, luzDeReAtivada, tiposTexturasAcesas.lanternas);
            ProcessaMaterialIluminado(MAtexObjSetasReF1, luzDeReAtivada, tiposTexturasAcesas.lanternas);
            // temPortaAberta is refreshed here at the end of each slow pass and read every frame
            // by the AC volume in ProcessaSom.
            temPortaAberta = scritptPortas.TemAlgumaPortaAberta();
        }
        catch
        {
        }
    }

    /// <summary>
    /// Blink pass. contadorTimer counts down only while this method runs and restarts at 1 when it
    /// drops below 0, and luzPiscando is on while it is above 0.4. Because the pass runs for about
    /// 0.4 s of every 0.5 s, one on/off period spans roughly 1.25 s of real time, lit for about
    /// three fifths of it. The hazard takes priority over single blinkers, and the cleanup flags
    /// darken lamps once after a switch-off.
    /// </summary>
    private void ProcessaLuzesRapidas()
    {
        contadorTimer -= Time.deltaTime;
        if (contadorTimer < 0f)
        {
            contadorTimer = 1f;
        }

        if (contadorTimer > 0.4f)
        {
            luzPiscando = true;
        }
        else
        {
            luzPiscando = false;
        }

        // Hazard: both sides on every model and on the dashboard follow luzPiscando, then the
        // method returns, leaving the single-blinker branches and the trigger objects as they are.
        if (piscaAlertaAtivado)
        {
            try
            {
                objluzSetaDireita.SetActive(luzPiscando);
                objluzSetaEsquerda.SetActive(luzPiscando);
            }
            catch
            {
            }

            try
            {
                objluzSetaDireitaF1.SetActive(luzPiscando);
                objluzSetaEsquerdaF1.SetActive(luzPiscando);
            }
            catch
            {
            }

            ProcessaMaterialIluminado(MAtexObjSetasD, luzPiscando, tiposTexturasAcesas.lanternas);
            ProcessaMaterialIluminado(MAtexObjSetasE, luzPiscando, tiposTexturasAcesas.lanternas);
            ProcessaMaterialIluminado(MAtexObjSetasDT1, luzPiscando, tiposTexturasAcesas.lanternas);
            ProcessaMaterialIluminado(MAtexObjSetasET1, luzPiscando, tiposTexturasAcesas.lanternas);
            ProcessaMaterialIluminado(MAtexObjSetasDF1, luzPiscando, tiposTexturasAcesas.lanternas);
            ProcessaMaterialIluminado(MAtexObjSetasEF1, luzPiscando, tiposTexturasAcesas.lanternas);
            ProcessaMaterialIluminado(MAtexPaiSetas, luzPiscando, tiposTexturasAcesas.painel);
            ProcessaMaterialIluminado(MAtexPaiSetasD, luzPiscando, tiposTexturasAcesas.painel);
            ProcessaMaterialIluminado(MAtexPaiSetasE, luzPiscando, tiposTexturasAcesas.painel);
            ProcessaMaterialIluminado(MAtexPaiSetasF1, luzPiscando, tiposTexturasAcesas.painel);
            ProcessaMaterialIluminado(MAtexPaiSetasDF1, luzPiscando, tiposTexturasAcesas.painel);
            ProcessaMaterialIluminado(MAtexPaiSetasEF1, luzPiscando, tiposTexturasAcesas.painel);
            return;
        }
        else if (acabouDeDesativarPiscaAlerta)
        {
            // First pass after the hazard was switched off: darken everything once and clear the
            // flag, then continue into the single-blinker logic.
            try
            {
                objluzSetaDireita.SetActive(false);
                objluzSetaEsquerda.SetActive(false);
            }
            catch
            {
            }

            try
            {
                objluzSetaDireitaF1.SetActive(false);
                objluzSetaEsquerdaF1.SetActive(false);
            }
            catch
            {
            }

            ProcessaMaterialIluminado(MAtexObjSetasD, acende: false, tiposTexturasAcesas.lanternas);
            ProcessaMaterialIluminado(MAtexObjSetasE, acende: false, tiposTexturasAcesas.lanternas);
            ProcessaMaterialIluminado(MAtexObjSetasDT1, acende: false, tiposTexturasAcesas.lanternas);
            ProcessaMaterialIluminado(MAtexObjSetasET1, acende: false, tiposTexturasAcesas.lanternas);
            ProcessaMaterialIluminado(MAtexObjSetasDF1, acende: false, tiposTexturasAcesas.lanternas);
            ProcessaMaterialIluminado(MAtexObjSetasEF1, acende: false, tiposTexturasAcesas.lanternas);
            ProcessaMaterialIluminado(MAtexPaiSetas, acende: false, tiposTexturasAcesas.painel);
            ProcessaMaterialIluminado(MAtexPaiSetasD, acende: false, tiposTexturasAcesas.painel);
            ProcessaMaterialIluminado(MAtexPaiSetasE, acende: false, tiposTexturasAcesas.painel);
            ProcessaMaterialIluminado(MAtexPaiSetasF1, acende: false, tiposTexturasAcesas.painel);
            ProcessaMaterialIluminado(MAtexPaiSetasDF1, acende: false, tiposTexturasAcesas.painel);
            ProcessaMaterialIluminado(MAtexPaiSetasEF1, acende: false, tiposTexturasAcesas.painel);
            acabouDeDesativarPiscaAlerta = false;
        }

        // Left is checked before right, and the blinker handlers keep at most one side true. The
        // trigger for the active side is turned on and the other one off.
        if (setaEsquerdaAtivada)
        {
            trgSetaEsquerda.SetActive(true);
            trgSetaDireita.SetActive(false);
            ProcessaMaterialIluminado(MAtexObjSetasE, luzPiscando, tiposTexturasAcesas.lanternas);
            ProcessaMaterialIluminado(MAtexObjSetasET1, luzPiscando, tiposTexturasAcesas.lanternas);
            ProcessaMaterialIluminado(MAtexPaiSetasE, luzPiscando, tiposTexturasAcesas.painel);
            ProcessaMaterialIluminado(MAtexPaiSetas, luzPiscando, tiposTexturasAcesas.painel);
            ProcessaMaterialIluminado(MAtexObjSetasEF1, luzPiscando, tiposTexturasAcesas.lanternas);
            ProcessaMaterialIluminado(MAtexPaiSetasEF1, luzPiscando, tiposTexturasAcesas.painel);
            ProcessaMaterialIluminado(MAtexPaiSetasF1, luzPiscando, tiposTexturasAcesas.painel);
            try
            {
                objluzSetaEsquerda.SetActive(luzPiscando);
            }
            catch
            {
            }

            try
            {
                objluzSetaEsquerdaF1.SetActive(luzPiscando);
            }
            catch
            {
            }
        }
        else if (setaDireitaAtivada)
        {
            trgSetaEsquerda.SetActive(false);
            trgSetaDireita.SetActive(true);
            ProcessaMaterialIluminado(MAtexObjSetasD, luzPiscando, tiposTexturasAcesas.lanternas);
            ProcessaMaterialIluminado(MAtexObjSetasDT1, luzPiscando, tiposTexturasAcesas.lanternas);
            ProcessaMaterialIluminado(MAtexPaiSetasD, luzPiscando, tiposTexturasAcesas.painel);
            ProcessaMaterialIluminado(MAtexPaiSetas, luzPiscando, tiposTexturasAcesas.painel);
            ProcessaMaterialIluminado(MAtexObjSetasDF1, luzPiscando, tiposTexturasAcesas.lanternas);
            ProcessaMaterialIluminado(MAtexPaiSetasDF1, luzPiscando, tiposTexturasAcesas.painel);
            ProcessaMaterialIluminado(MAtexPaiSetasF1, luzPiscando, tiposTexturasAcesas.painel);
            try
            {
                objluzSetaDireita.SetActive(luzPiscando);
            }
            catch
            {
            }

            try
            {
                objluzSetaDireitaF1.SetActive(luzPiscando);
            }
            catch
            {
            }
        }
        else if (acabouDeDesativarAsSetas)
        {
            // A single blinker was just turned off: darken both sides once and clear the flag. The
            // trigger objects are not touched here; a later pass with nothing active turns them
            // off.
            ProcessaMaterialIluminado(MAtexObjSetasE, acende: false, tiposTexturasAcesas.lanternas);
            ProcessaMaterialIluminado(MAtexObjSetasET1, acende: false, tiposTexturasAcesas.lanternas);
            ProcessaMaterialIluminado(MAtexPaiSetasE, acende: false, tiposTexturasAcesas.painel);
            ProcessaMaterialIluminado(MAtexObjSetasD, acende: false, tiposTexturasAcesas.lanternas);
            ProcessaMaterialIluminado(MAtexObjSetasDT1, acende: false, tiposTexturasAcesas.lanternas);
            ProcessaMaterialIluminado(MAtexPaiSetasD, acende: false, tiposTexturasAcesas.painel);
            ProcessaMaterialIluminado(MAtexPaiSetas, acende: false, tiposTexturasAcesas.painel);
            ProcessaMaterialIluminado(MAtexObjSetasEF1, acende: false, tiposTexturasAcesas.lanternas);
            ProcessaMaterialIluminado(MAtexPaiSetasEF1, acende: false, tiposTexturasAcesas.painel);
            ProcessaMaterialIluminado(MAtexObjSetasDF1, acende: false, tiposTexturasAcesas.lanternas);
            ProcessaMaterialIluminado(MAtexPaiSetasDF1, acende: false, tiposTexturasAcesas.painel);
            ProcessaMaterialIluminado(MAtexPaiSetasF1, acende: false, tiposTexturasAcesas.painel);
            try
            {
                objluzSetaDireita.SetActive(false);
                objluzSetaEsquerda.SetActive(false);
            }
            catch
            {
            }

            try
            {
                objluzSetaDireitaF1.SetActive(false);
                objluzSetaEsquerdaF1.SetActive(false);
            }
            catch
            {
            }

            acabouDeDesativarAsSetas = false;
        }
        else
        {
            trgSetaEsquerda.SetActive(false);
            trgSetaDireita.SetActive(false);
        }
    }

    /// <summary>
    /// Smoke emission follows the throttle: rate = max(busAcelerador × 3, 0.3) × 30 particles per
    /// second. Throttle 0 gives 9, 0.5 gives 45 and full throttle 90. With the engine off the smoke
    /// object is deactivated and emission set to 0.
    /// </summary>
    private void ProcessaAnimacoesLentas()
    {
        try
        {
            // The Unity boolean check on fumacaEscapamento also fails for the object destroyed in
            // Awake.
            if (usarParticulas && fumacaEscapamento)
            {
                if (motorLigado)
                {
                    fumacaEscapamento.gameObject.SetActive(true);
                    float eraPercent = busAcelerador * 3f;
                    if (eraPercent < 0.3f)
                    {
                        eraPercent = 0.3f;
                    }

                    eraPercent *= 30f;
                    fumacaEscapamento.emissionRate = eraPercent;
                }
                else
                {
                    fumacaEscapamento.gameObject.SetActive(false);
                    fumacaEscapamento.emissionRate = 0f;
                }
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Per-frame continuous sounds: brake squeal, body rattle, passenger chatter and the AC loop.
    /// The squeal, rattle and chatter blocks run only while their clip field is set, so options
    /// disabled in CriaOsAudioSources are skipped. Volumes are passed as maxVolume with minVolume 0
    /// and ratio 1, which makes ProcessContinuousAudio set exactly that volume.
    /// </summary>
    private void ProcessaSom()
    {
        // Squeal accumulator: throttle zeroes it, firm braking (tavaFreiando with the pedal above
        // 0.25) adds frame time while it is at most 5, and otherwise it decays by frame time down
        // to 0.
        if (somFreioRaspando)
        {
            if (busAcelerador > 0f)
            {
                contadorSomFreio = 0f;
            }
            else if (tavaFreiando && busFreio > 0.25f)
            {
                if (contadorSomFreio <= 5f)
                {
                    contadorSomFreio += Time.deltaTime;
                }
            }
            else if (contadorSomFreio > 0f)
            {
                contadorSomFreio -= Time.deltaTime;
                if (contadorSomFreio < 0f)
                {
                    contadorSomFreio = 0f;
                }
            }
            else
            {
                contadorSomFreio = 0f;
            }

            // Plays after 0.5 s of accumulated braking, between 0.25 and 50 km/h, at volume
            // counter / 8: 2 s of braking gives 0.25, and the limit a little above 5 s keeps it
            // near 0.63 at most.
            vaiTocarFreioRaspando = contadorSomFreio > 0.5f && speedkmh < 50f && speedkmh >= 0.25f;
            if (vaiTocarFreioRaspando)
            {
                volumeFreioRaspando = Mathf.Clamp01(contadorSomFreio / 8f);
                ProcessContinuousAudio(ASsomFreioRaspando, 1f, 1f, 1f, 0f, volumeFreioRaspando);
            }
            else
            {
                StopAudio(ASsomFreioRaspando);
            }
        }

        if (somBarulhosCarroceria1)
        {
            // Rattle 1 volume scales with speed up to half volume at speedkmhMax: 60 of 120 km/h
            // gives 0.25.
            somBarulhosCarroceria1Volume = Mathf.Clamp01(speedkmh / speedkmhMax) * 0.5f;
            // While a bump burst runs, the second rattle's volume is speed / 30 × the seconds
            // left, clamped to 1 and then halved: at 15 km/h with 1 s left it is 0.25. At or below
            // 0.01 the source is neither updated nor stopped on that frame.
            if (contadorBarulheiraBump > 0f)
            {
                contadorBarulheiraBump -= Time.deltaTime;
                if (contadorBarulheiraBump < 0f)
                {
                    contadorBarulheiraBump = 0f;
                }
                else
                {
                    somBarulhosCarroceria2Volume = Mathf.Clamp01(speedkmh / 30f * contadorBarulheiraBump) * 0.5f;
                    if (somBarulhosCarroceria2Volume > 0.01f)
                    {
                        ProcessContinuousAudio(ASsomBarulhosCarroceria2, 1f, 1f, 1f, 0f, somBarulhosCarroceria2Volume);
                    }
                }
            }
            else
            {
                // Without a burst, the second rattle plays continuously at speed / 800, so 80 km/h
                // gives 0.1; at 8 km/h or below the result is at most 0.01 and the sound stops.
                somBarulhosCarroceria2Continuo = Mathf.Clamp01(speedkmh / 800f);
                if (somBarulhosCarroceria2Continuo > 0.01f)
                {
                    ProcessContinuousAudio(ASsomBarulhosCarroceria2, 1f, 1f, 1f, 0f, somBarulhosCarroceria2Continuo);
                }
                else
                {
                    StopAudio(ASsomBarulhosCarroceria2);
                }
            }
        }

        if (somPassageirosConversando)
        {
            // Chatter needs at least 7 passengers; volume is passengers / 150 capped at 0.2, so 15
            // passengers give 0.1 and 30 or more give the cap.
            if (qtdePassageirosNoBusao >= 7)
            {
                somPassageirosConversandoVolume = Mathf.Clamp(qtdePassageirosNoBusao / 150f, 0f, 0.2f);
                ProcessContinuousAudio(ASsomPassageirosConversando, 1f, 1f, 1f, 0f, somPassageirosConversandoVolume);
            }
            else
            {
                StopAudio(ASsomPassageirosConversando);
            }
        }

        // The AC loop gets louder while a door is open: loop 1 plays at 0.3 or 0.5, loop 2 at 0.6
        // or 0.8. State 0 plays nothing here, and ClicouArCondicionado stopped both loops when it
        // changed state.
        float qualVolumeEhOGSomDoArCondicionado = 1f;
        if (ehPraTocarArCondicionado1)
        {
            qualVolumeEhOGSomDoArCondicionado = (temPortaAberta ? 0.5f : 0.3f);
            ProcessContinuousAudio(ASsomArCondicionado1, 1f, 1f, 1f, 0f, qualVolumeEhOGSomDoArCondicionado);
        }
        else if (ehPraTocarArCondicionado2)
        {
            qualVolumeEhOGSomDoArCondicionado = (temPortaAberta ? 0.8f : 0.6f);
            ProcessContinuousAudio(ASsomArCondicionado2, 1f, 1f, 1f, 0f, qualVolumeEhOGSomDoArCondicionado);
        }
    }

    /// <summary>
    /// Adds kg, or removes it when negative, to the main body's mass. Once qtdePassageirosNoBusao
    /// is 0 or less the mass is set back to the empty value instead, so the count has to be updated
    /// before the last removal for the reset to happen. Example: 12000 plus 70 gives 12070; with
    /// the count at 0 any call restores 12000.
    /// </summary>
    public void AlteraMassaBusao(float kg)
    {
        try
        {
            corpoRigido.mass += kg;
            if (qtdePassageirosNoBusao <= 0)
            {
                corpoRigido.mass = massaPadraoDoBusao;
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Starts a body-rattle burst of 1.3 to 3.5 s that ProcessaSom counts down; a new call replaces
    /// whatever time was left.
    /// </summary>
    public void TocaBarulheiraBump()
    {
        contadorBarulheiraBump = Random.Range(1.3f, 3.5f);
    }

    /// <summary>
    /// Toggles the electrics. On EVP5 the engine flag follows them; on VPPRO motorLigado is left to
    /// the data channel read in Update.
    /// </summary>
    public void ClicouLigaDesligaOnibus()
    {
        onibusLigado = !onibusLigado;
        if (scriptCarroTipo == tipoControleCarro.EVP5)
        {
            motorLigado = onibusLigado;
        }

        LigaDesligaOnibus();
    }

    /// <summary>
    /// On EVP5 neutral is taken only while powered, stored in NDR with a click. On VPPRO the
    /// request goes to scriptInputVP, and a null input script is ignored by the catch.
    /// </summary>
    public void ClicouMarchaN()
    {
        if (scriptCarroTipo == tipoControleCarro.EVP5)
        {
            if (onibusLigado)
            {
                NDR = 0;
                TocaSom(ASsomLigaBotaoDeMarcha);
            }
        }
        else
        {
            try
            {
                scriptInputVP.TocaMarchaN();
            }
            catch
            {
            }
        }
    }

    public void TocaSomGenericoPortas()
    {
    }

    /// <summary>
    /// Stops both sources of door 1 before playing its opening sound. Both sources are dereferenced
    /// directly, so both clips of the door must be assigned before Start; the same holds for doors
    /// 2 and 3.
    /// </summary>
    public void TocaSomPorta1Abrindo()
    {
        ASsomPorta1Abre.Stop();
        ASsomPorta1Fecha.Stop();
        TocaSom(ASsomPorta1Abre);
    }

    public void TocaSomPorta2Abrindo()
    {
        ASsomPorta2Abre.Stop();
        ASsomPorta2Fecha.Stop();
        TocaSom(ASsomPorta2Abre);
    }

    public void TocaSomPorta3Abrindo()
    {
        ASsomPorta3Abre.Stop();
        ASsomPorta3Fecha.Stop();
        TocaSom(ASsomPorta3Abre);
    }

    public void TocaSomPorta1Fechando()
    {
        ASsomPorta1Abre.Stop();
        ASsomPorta1Fecha.Stop();
        TocaSom(ASsomPorta1Fecha);
    }

    public void TocaSomPorta2Fechando()
    {
        ASsomPorta2Abre.Stop();
        ASsomPorta2Fecha.Stop();
        TocaSom(ASsomPorta2Fecha);
    }

    public void TocaSomPorta3Fechando()
    {
        ASsomPorta3Abre.Stop();
        ASsomPorta3Fecha.Stop();
        TocaSom(ASsomPorta3Fecha);
    }

    /// <summary>
    /// Drive follows the same rules as ClicouMarchaN, writing NDR = 1 on EVP5 or calling
    /// TocaMarcha1 on VPPRO.
    /// </summary>
    public void ClicouMarchaD()
    {
        if (scriptCarroTipo == tipoControleCarro.EVP5)
        {
            if (onibusLigado)
            {
                NDR = 1;
                TocaSom(ASsomLigaBotaoDeMarcha);
            }
        }
        else
        {
            try
            {
                scriptInputVP.TocaMarcha1();
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Reverse follows the same rules, writing NDR = 2, which ProcessaLuzesLentas turns into the
    /// reverse light and beeper.
    /// </summary>
    public void ClicouMarchaR()
    {
        if (scriptCarroTipo == tipoControleCarro.EVP5)
        {
            if (onibusLigado)
            {
                NDR = 2;
                TocaSom(ASsomLigaBotaoDeMarcha);
            }
        }
        else
        {
            try
            {
                scriptInputVP.TocaMarchaR();
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Ignored while the bus is off. It plays the on or off click plus the light-switch click, then
    /// LigaDesligaPisca applies the new state.
    /// </summary>
    public void ClicouPiscaAlerta()
    {
        if (!onibusLigado)
        {
            return;
        }

        piscaAlertaAtivado = !piscaAlertaAtivado;
        if (piscaAlertaAtivado)
        {
            TocaSom(ASsomLigaBotaoGenerico);
        }
        else
        {
            TocaSom(ASsomDesligaBotaoGenerico);
        }

        TocaSom(ASsomBotoesFaroisESetas);
        LigaDesligaPisca();
    }

    /// <summary>
    /// Ignored while off. Pressing the active side turns it off; pressing while it is off first
    /// clears every blinker and the hazard, then sets this side and records setaFoiProLado = 1.
    /// LigaDesligaSetaDireita then starts the tick or raises the cleanup flag.
    /// </summary>
    public void ClicouSetaDireita()
    {
        if (!onibusLigado)
        {
            return;
        }

        if (setaDireitaAtivada)
        {
            StopAudio(ASsomDasSetas);
            setaDireitaAtivada = false;
        }
        else
        {
            DesligaTodasAsSetas();
            setaDireitaAtivada = true;
            setaFoiProLado = 1f;
            contadorResetSetas = 0f;
        }

        TocaSom(ASsomBotoesFaroisESetas);
        LigaDesligaSetaDireita();
    }

    /// <summary>
    /// Same as ClicouSetaDireita for the left side, with setaFoiProLado = -1.
    /// </summary>
    public void ClicouSetaEsquerda()
    {
        if (!onibusLigado)
        {
            return;
        }

        if (setaEsquerdaAtivada)
        {
            StopAudio(ASsomDasSetas);
            setaEsquerdaAtivada = false;
        }
        else
        {
            DesligaTodasAsSetas();
            setaEsquerdaAtivada = true;
            setaFoiProLado = -1f;
            contadorResetSetas = 0f;
        }

        TocaSom(ASsomBotoesFaroisESetas);
        LigaDesligaSetaEsquerda();
    }

    /// <summary>
    /// Works with the bus off too: the flag and sound change, but ProcessaMaterialIluminado keeps
    /// the dashboard indicator dark until power is on.
    /// </summary>
    public void ClicouFreioDeMao()
    {
        freioDeMaoAtivado = !freioDeMaoAtivado;
        if (freioDeMaoAtivado)
        {
            TocaSom(ASsomFreioDeMaoLigando);
        }
        else
        {
            TocaSom(ASsomFreioDeMaoDesLigando);
        }

        ProcessaMaterialIluminado(MAtexPaiFreioMaoLuz, freioDeMaoAtivado, tiposTexturasAcesas.painel);
        ProcessaMaterialIluminado(MAtexPaiFreioMaoLuzF1, freioDeMaoAtivado, tiposTexturasAcesas.painel);
    }

    /// <summary>
    /// With power off the high beam is forced off and the click still plays, so a press while off
    /// turns it off rather than doing nothing.
    /// </summary>
    public void ClicouFarolAlto()
    {
        if (!onibusLigado)
        {
            farolAltoAceso = false;
        }
        else
        {
            farolAltoAceso = !farolAltoAceso;
        }

        TocaSom(ASsomBotoesFaroisESetas);
        LigaDesligaFarolAlto();
    }

    /// <summary>
    /// Needs both AC clips and power. It cycles 0, 1, 2 and back to 0 and stops both loops, leaving
    /// ProcessaSom to start the selected one on the next frame.
    /// </summary>
    public void ClicouArCondicionado()
    {
        if (!temSomArCondicionado1 || !temSomArCondicionado2)
        {
            return;
        }

        if (!onibusLigado)
        {
            return;
        }

        TocaSom(ASsomLigaBotaoGenerico);
        estadoArCondicionado++;
        if (estadoArCondicionado > 2)
        {
            estadoArCondicionado = 0;
        }

        switch (estadoArCondicionado)
        {
            case 0:
                ehPraTocarArCondicionado1 = false;
                ehPraTocarArCondicionado2 = false;
                break;
            case 1:
                ehPraTocarArCondicionado1 = true;
                ehPraTocarArCondicionado2 = false;
                break;
            case 2:
                ehPraTocarArCondicionado1 = false;
                ehPraTocarArCondicionado2 = true;
                break;
        }

        try
        {
            StopAudio(ASsomArCondicionado1);
            StopAudio(ASsomArCondicionado2);
        }
        catch
        {
        }
    }

    /// <summary>
    /// Same rules as ClicouFarolAlto for the low beam, which also controls the panel backlight and
    /// needles.
    /// </summary>
    public void ClicouFarolBaixo()
    {
        if (!onibusLigado)
        {
            farolBaixoAceso = false;
        }
        else
        {
            farolBaixoAceso = !farolBaixoAceso;
        }

        TocaSom(ASsomBotoesFaroisESetas);
        LigaDesligaFarolBaixo();
    }

    /// <summary>
    /// Powered: toggles group 1 with an on or off click. Unpowered: forces it off without a sound.
    /// In both cases LigaDesligaLuzInterna applies the result.
    /// </summary>
    public void ClicouLuzInterna1()
    {
        if (!onibusLigado)
        {
            luzInterna1Ativada = false;
        }
        else
        {
            luzInterna1Ativada = !luzInterna1Ativada;
            if (luzInterna1Ativada)
            {
                TocaSom(ASsomLigaBotaoGenerico);
            }
            else
            {
                TocaSom(ASsomDesligaBotaoGenerico);
            }
        }

        LigaDesligaLuzInterna(1);
    }

    /// <summary>
    /// Same as ClicouLuzInterna1 for group 2.
    /// </summary>
    public void ClicouLuzInterna2()
    {
        if (!onibusLigado)
        {
            luzInterna2Ativada = false;
        }
        else
        {
            luzInterna2Ativada = !luzInterna2Ativada;
            if (luzInterna2Ativada)
            {
                TocaSom(ASsomLigaBotaoGenerico);
            }
            else
            {
                TocaSom(ASsomDesligaBotaoGenerico);
            }
        }

        LigaDesligaLuzInterna(2);
    }

    /// <summary>
    /// Same as ClicouLuzInterna1 for group 3.
    /// </summary>
    public void ClicouLuzInterna3()
    {
        if (!onibusLigado)
        {
            luzInterna3Ativada = false;
        }
        else
        {
            luzInterna3Ativada = !luzInterna3Ativada;
            if (luzInterna3Ativada)
            {
                TocaSom(ASsomLigaBotaoGenerico);
            }
            else
            {
                TocaSom(ASsomDesligaBotaoGenerico);
            }
        }

        LigaDesligaLuzInterna(3);
    }

    /// <summary>
    /// Sets the stop-request indicators on the dashboard and cabin of every model; switching on
    /// also asks for the bell, which TocaCampainha rings at most once. Switching off does not reset
    /// jaTocouCampainha.
    /// </summary>
    public void LigaParadaSolicitada(bool ehPraLigar)
    {
        if (ehPraLigar)
        {
            TocaCampainha();
        }

        ProcessaMaterialIluminado(MAtexPaiParadaSolicitada, ehPraLigar, tiposTexturasAcesas.painel);
        ProcessaMaterialIluminado(MAtexObjParadaSolicitada, ehPraLigar, tiposTexturasAcesas.paradaSolicitada);
        ProcessaMaterialIluminado(MAtexObjParadaSolicitadaT1, ehPraLigar, tiposTexturasAcesas.paradaSolicitada);
        ProcessaMaterialIluminado(MAtexPaiParadaSolicitadaF1, ehPraLigar, tiposTexturasAcesas.painel);
        ProcessaMaterialIluminado(MAtexObjParadaSolicitadaF1, ehPraLigar, tiposTexturasAcesas.paradaSolicitada);
        try
        {
            objluzParadaSolicitada.SetActive(ehPraLigar);
            objluzParadaSolicitadaT1.SetActive(ehPraLigar);
        }
        catch
        {
        }

        try
        {
            objluzParadaSolicitadaF1.SetActive(ehPraLigar);
        }
        catch
        {
        }
    }

    /// <summary>
    /// Central lamp switch. Power off forces unlit, and a null material is ignored. The texture
    /// pair is chosen by tipo, and the material changes only when its shader differs from the
    /// target, so calling it every frame with an unchanged state costs just a comparison. Because
    /// the texture is set only together with a shader change, a material already on the target
    /// shader keeps its current texture.
    /// </summary>
    private void ProcessaMaterialIluminado(Material materialPraAcender, bool acende, tiposTexturasAcesas tipo)
    {
        if (!onibusLigado)
        {
            acende = false;
        }

        if (materialPraAcender == null)
        {
            return;
        }

        Texture texture = null;
        switch (tipo)
        {
            case tiposTexturasAcesas.paradaSolicitada:
                texture = (acende ? imgParadaSolicitadaAcesa : imgParadaSolicitadaApagada);
                break;
            case tiposTexturasAcesas.painel:
                texture = (acende ? imgPainelAceso : imgPainelApagado);
                break;
            case tiposTexturasAcesas.ponteiros:
                texture = (acende ? imgPonteirosAcesos : imgPonteirosApagados);
                break;
            case tiposTexturasAcesas.interior:
                texture = (acende ? imgInteriorAceso : imgInteriorApagado);
                break;
            case tiposTexturasAcesas.lampadas:
                texture = (acende ? texLampadasAcesa : texLampadasApagadas);
                break;
            case tiposTexturasAcesas.lanternas:
                texture = (acende ? texLanternasExtAcesas : texLanternasExtApagadas);
                break;
        }

        if (acende)
        {
            if (materialPraAcender.shader != shaderLegacyAceso)
            {
                materialPraAcender.shader = shaderLegacyAceso;
                materialPraAcender.SetTexture("_MainTex", texture);
            }
        }
        else if (materialPraAcender.shader != shaderLegacyNormal)
        {
            materialPraAcender.shader = shaderLegacyNormal;
            materialPraAcender.SetTexture("_MainTex", texture);
        }
    }

    /// <summary>
    /// Stops a source if it exists; null sources for disabled sounds are ignored.
    /// </summary>
    private void StopAudio(AudioSource audio)
    {
        if (audio != null)
        {
            audio.Stop();
        }
    }

    /// <summary>
    /// Sets pitch and volume by interpolating between the min and max values with ratio, which
    /// Mathf.Lerp clamps to 0 to 1, starts the source if it is not playing and marks it looping.
    /// With the defaults everything is 1; callers here pass minVolume 0 and ratio 1 to set an exact
    /// volume. Null sources are ignored.
    /// </summary>
    private void ProcessContinuousAudio(AudioSource audio, float ratio = 1f, float minPitch = 1f, float maxPitch = 1f, float minVolume = 1f, float maxVolume = 1f)
    {
        if (audio == null)
        {
            return;
        }

        audio.pitch = Mathf.Lerp(minPitch, maxPitch, ratio);
        audio.volume = Mathf.Lerp(minVolume, maxVolume, ratio);
        if (!audio.isPlaying)
        {
            audio.Play();
        }

        audio.loop = true;
    }

    /// <summary>
    /// Same as ProcessContinuousAudio but leaves the volume as it is.
    /// </summary>
    private void ProcessContinuousAudioPitch(AudioSource audio, float ratio = 1f, float minPitch = 1f, float maxPitch = 1f)
    {
        if (audio == null)
        {
            return;
        }

        audio.pitch = Mathf.Lerp(minPitch, maxPitch, ratio);
        if (!audio.isPlaying)
        {
            audio.Play();
        }

        audio.loop = true;
    }

    /// <summary>
    /// Eases the volume toward a target at a rate picked by direction. Example: volume 0.2, target
    /// 1, changeRateUp 5 and a 0.02 s frame give t = 0.1 and a new volume of 0.28. audio must not
    /// be null, since there is no check.
    /// </summary>
    private void ProcessVolume(AudioSource audio, float volume, float changeRateUp, float changeRateDown)
    {
        float rate = ((volume > audio.volume) ? changeRateUp : changeRateDown);
        audio.volume = Mathf.Lerp(audio.volume, volume, Time.deltaTime * rate);
    }

    /// <summary>
    /// Speed-driven pitch and volume. Below cutoutSpeed a playing source is stopped; between
    /// cutoutSpeed and minSpeed it fades in from silence and cutoutPitch; from minSpeed to maxSpeed
    /// it moves from the min to the max values. Example: cutout 1, min 3 and speed 2 give a factor
    /// of 0.5 and half of minVolume. InverseLerp clamps, so speeds above maxSpeed keep the max
    /// values.
    /// </summary>
    private void ProcessSpeedBasedAudio(AudioSource audio, float speed, float cutoutSpeed, float minSpeed, float maxSpeed, float cutoutPitch, float minPitch, float maxPitch, float minVolume, float maxVolume)
    {
        if (audio == null)
        {
            return;
        }

        // Below the cutout with the source already stopped, nothing changes.
        if (speed < cutoutSpeed)
        {
            if (audio.isPlaying)
            {
                audio.Stop();
                return;
            }
        }
        else
        {
            if (speed < minSpeed)
            {
                float factor = Mathf.InverseLerp(cutoutSpeed, minSpeed, speed);
                audio.pitch = Mathf.Lerp(cutoutPitch, minPitch, factor);
                audio.volume = Mathf.Lerp(0f, minVolume, factor);
            }
            else
            {
                float factor = Mathf.InverseLerp(minSpeed, maxSpeed, speed);
                audio.pitch = Mathf.Lerp(minPitch, maxPitch, factor);
                audio.volume = Mathf.Lerp(minVolume, maxVolume, factor);
            }

            if (!audio.isPlaying)
            {
                audio.Play();
            }

            audio.loop = true;
        }
    }

    /// <summary>
    /// Turns the driver camera 0.5 degrees about its local Y axis: a positive sentido turns by
    /// -0.5, zero or negative by +0.5. The stored value is the quaternion y component, which
    /// SalvaBancoPosicoes can save.
    /// </summary>
    public void SetBancoGiroHoriozntal(int sentido)
    {
        float spinSpeed = 0f;
        if (sentido > 0)
        {
            spinSpeed = -0.5f;
        }
        else
        {
            spinSpeed = 0.5f;
        }

        posicaoCamF1.Rotate(new Vector3(0f, spinSpeed, 0f), Space.Self);
        posicaoMotoristaRotY = posicaoCamF1.localRotation.y;
    }

    /// <summary>
    /// Same for the local X axis, storing the quaternion x component.
    /// </summary>
    public void SetBancoGiroVertical(int sentido)
    {
        float spinSpeed = 0f;
        if (sentido > 0)
        {
            spinSpeed = -0.5f;
        }
        else
        {
            spinSpeed = 0.5f;
        }

        posicaoCamF1.Rotate(new Vector3(spinSpeed, 0f, 0f), Space.Self);
        posicaoMotoristaRotX = posicaoCamF1.localRotation.x;
    }

    /// <summary>
    /// Restores the driver camera to the stored offset and rotation, rebuilding the rotation from
    /// the x and y components the same way LoadBancoPosicoes does.
    /// </summary>
    public void CentralizaPosicaoRotacaoCameraMotorista()
    {
        Vector3 localPosition = Vector3.zero;
        localPosition.x = posicaoMotoristaPosX;
        localPosition.y = posicaoMotoristaPosY;
        localPosition.z = posicaoMotoristaPosZ;
        posicaoCamF1.localPosition = localPosition;
        Quaternion localRotation = Quaternion.identity;
        localRotation.x = posicaoMotoristaRotX;
        localRotation.y = posicaoMotoristaRotY;
        localRotation.w = CyveviaUtils.QuaternionW(localRotation.x, localRotation.y);
        posicaoCamF1.localRotation = localRotation;
    }

    /// <summary>
    /// Moves the camera sideways by 0.05 per unit of sentido. The compound assignment updates
    /// posicaoMotoristaPosX first, so three calls with -1 give -0.15; Y and Z keep their current
    /// values.
    /// </summary>
    public void SetBancoLados(int sentido)
    {
        Vector3 localPosition = posicaoCamF1.localPosition;
        localPosition.x = posicaoMotoristaPosX += sentido * 0.05f;
        posicaoCamF1.localPosition = localPosition;
        posicaoMotoristaPosX = posicaoCamF1.localPosition.x;
    }

    /// <summary>
    /// Adds sentido degrees to the interior FOV and applies it. If that throws, the interior FOV is
    /// set back to its default and applied again.
    /// </summary>
    public void SetBancoAjusteFOV(int sentido)
    {
        try
        {
            MEPCONTROL.tempFOVinterior += sentido;
            scriptMobileControls.SetFovInterno();
        }
        catch
        {
            MEPCONTROL.tempFOVinterior = MEPCONTROL.defaultFOVinterior;
            scriptMobileControls.SetFovInterno();
        }
    }

    /// <summary>
    /// Forward and back along local Z in 0.05 steps, with the same update order as SetBancoLados.
    /// </summary>
    public void SetBancoFrenteTras(int sentido)
    {
        Vector3 localPosition = posicaoCamF1.localPosition;
        localPosition.z = posicaoMotoristaPosZ += sentido * 0.05f;
        posicaoCamF1.localPosition = localPosition;
        posicaoMotoristaPosZ = posicaoCamF1.localPosition.z;
    }

    /// <summary>
    /// Up and down along local Y in 0.05 steps, with the same update order as SetBancoLados.
    /// </summary>
    public void SetBancoCimaBaixo(int sentido)
    {
        Vector3 localPosition = posicaoCamF1.localPosition;
        localPosition.y = posicaoMotoristaPosY += sentido * 0.05f;
        posicaoCamF1.localPosition = localPosition;
        posicaoMotoristaPosY = posicaoCamF1.localPosition.y;
    }

    /// <summary>
    /// Keys are prefixed with this GameObject's name, so each bus model keeps its own seat pose and
    /// FOVs; CyveviaPrefs.Save is called after all seven values.
    /// </summary>
    public void SalvaBancoPosicoes()
    {
        CyveviaPrefs.SetFloat(gameObject.name + "_fovInt", MEPCONTROL.tempFOVinterior);
        CyveviaPrefs.SetFloat(gameObject.name + "_fovExt", MEPCONTROL.tempFOVexterior);
        CyveviaPrefs.SetFloat(gameObject.name + "_posX", posicaoMotoristaPosX);
        CyveviaPrefs.SetFloat(gameObject.name + "_posY", posicaoMotoristaPosY);
        CyveviaPrefs.SetFloat(gameObject.name + "_posZ", posicaoMotoristaPosZ);
        CyveviaPrefs.SetFloat(gameObject.name + "_rotX", posicaoMotoristaRotX);
        CyveviaPrefs.SetFloat(gameObject.name + "_rotY", posicaoMotoristaRotY);
        CyveviaPrefs.Save();
    }

    /// <summary>
    /// Zeroes the pose and restores the default FOVs, saves that, and loads it again so the FOV is
    /// applied through scriptMobileControls.
    /// </summary>
    public void ResetBancoPosicoes()
    {
        posicaoCamF1.localPosition = Vector3.zero;
        posicaoCamF1.localRotation = Quaternion.identity;
        MEPCONTROL.tempFOVinterior = MEPCONTROL.defaultFOVinterior;
        MEPCONTROL.tempFOVexterior = MEPCONTROL.defaultFOVexterior;
        posicaoMotoristaPosX = 0f;
        posicaoMotoristaPosY = 0f;
        posicaoMotoristaPosZ = 0f;
        posicaoMotoristaRotX = 0f;
        posicaoMotoristaRotY = 0f;
        SalvaBancoPosicoes();
        LoadBancoPosicoes();
    }

    /// <summary>
    /// Reads the FOVs and seat pose stored under this GameObject's name, with the default FOVs and
    /// zero offsets when nothing is stored; Start and ResetBancoPosicoes call it. SetFovInterno
    /// runs before the pose is applied, so if it throws, the catch also skips restoring the pose.
    /// </summary>
    public void LoadBancoPosicoes()
    {
        try
        {
            MEPCONTROL.tempFOVinterior = CyveviaPrefs.GetFloat(gameObject.name + "_fovInt", MEPCONTROL.defaultFOVinterior);
            MEPCONTROL.tempFOVexterior = CyveviaPrefs.GetFloat(gameObject.name + "_fovExt", MEPCONTROL.defaultFOVexterior);
            scriptMobileControls.SetFovInterno();
            posicaoMotoristaPosX = CyveviaPrefs.GetFloat(gameObject.name + "_posX", 0f);
            posicaoMotoristaPosY = CyveviaPrefs.GetFloat(gameObject.name + "_posY", 0f);
            posicaoMotoristaPosZ = CyveviaPrefs.GetFloat(gameObject.name + "_posZ", 0f);
            posicaoMotoristaRotX = CyveviaPrefs.GetFloat(gameObject.name + "_rotX", 0f);
            posicaoMotoristaRotY = CyveviaPrefs.GetFloat(gameObject.name + "_rotY", 0f);
            Vector3 localPosition = Vector3.zero;
            localPosition.x = posicaoMotoristaPosX;
            localPosition.y = posicaoMotoristaPosY;
            localPosition.z = posicaoMotoristaPosZ;
            posicaoCamF1.localPosition = localPosition;
            Quaternion localRotation = Quaternion.identity;
            // The stored rotation values are quaternion x and y components recorded by the
            // SetBancoGiro methods, not angles. They are written back into an identity quaternion
            // with z 0 and w rebuilt so that the quaternion stays unit length.
            localRotation.x = posicaoMotoristaRotX;
            localRotation.y = posicaoMotoristaRotY;
            localRotation.w = CyveviaUtils.QuaternionW(localRotation.x, localRotation.y);
            posicaoCamF1.localRotation = localRotation;
        }
        catch
        {
        }
    }
}
