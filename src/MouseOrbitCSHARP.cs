/*
 * Controls the vehicle camera in several modes, held in the static CYVEVIA_SelCamera: driver,
 * passenger, orbit around Target, free flight and dashboard points. Each CameraF* or
 * CameraBotoesPainel call reparents the camera, sets the mode, and sets which vehicle model and
 * driver parts are shown and the field of view, through the two referenced control scripts.
 * LateUpdate reads the mode every frame and runs the matching look or move routine. Update handles
 * number-key and button shortcuts for the dashboard points. Static flags let other code force the
 * driver view to turn or to centre.
 */
using System;
using Cyvevia;
using UnityEngine;
using UnityEngine.UI;

public class MouseOrbitCSHARP : MonoBehaviour
{
    private void Awake()
    {
        // The static instance points at the most recently awakened object and is cleared in
        // OnDestroy.
        instance = this;
        camAtual = GetComponent<Camera>();
        // Found once by type in the loaded scene rather than assigned in the inspector.
        scriptCyveviaMobileCtrls = (CyveviaMobileControls)UnityEngine.Object.FindObjectOfType(typeof(CyveviaMobileControls));
        Vector3 eulerAngles = transform.eulerAngles;
        x = eulerAngles.x;
        y = eulerAngles.y;
        try
        {
            // A Rigidbody on the camera gets frozen rotation so physics does not turn it. Any
            // exception here is swallowed.
            if (GetComponent<Rigidbody>() != null)
            {
                GetComponent<Rigidbody>().freezeRotation = true;
            }
        }
        catch
        {
        }
    }

    private void OnDestroy()
    {
        instance = null;
    }

    /// <summary>
    /// Sets the shared interior flag and swaps the two vehicle models: the F1 object is shown in
    /// interior views and the full model otherwise. The swap is skipped unless both objects are
    /// assigned.
    /// </summary>
    public void AtivaCamF1(bool ehPraAtivar)
    {
        MEPCONTROL.ehCameraInterna = ehPraAtivar;
        if (objBusaoCamF1 && objBusaoCamCompleto)
        {
            try {
                objBusaoCamF1.SetActive(ehPraAtivar);
            } catch { }
            try {
                objBusaoCamCompleto.SetActive(!ehPraAtivar);
            } catch { }
        }
    }

    /// <summary>
    /// Steps through the dashboard camera points. posCameraBotoesPainel is -1 in every other mode,
    /// so the first press picks point 0. Example: with 3 points the sequence is 0, 1, 2, 0.
    /// </summary>
    public void CamerasBotoesPainelAlterna()
    {
        this.posCameraBotoesPainel++;
        if (this.posCameraBotoesPainel > this.scriptCyveviaControlesBus.posicaoCamBotoesPainel.Length - 1)
        {
            this.posCameraBotoesPainel = 0;
        }
        this.CameraBotoesPainel(this.posCameraBotoesPainel);
    }

    public void CameraBotoesPainel(int id)
    {
        try
        {
            // An id past the end falls back to point 0. A negative id throws on the array access
            // and ends in the catch.
            if (id > this.scriptCyveviaControlesBus.posicaoCamBotoesPainel.Length - 1)
            {
                id = 0;
            }
            MouseOrbitCSHARP.CYVEVIA_SelCamera = MouseOrbitCSHARP.ZipoCamera.camBotoesPainel;
            // The camera is parented to the chosen point and takes its position. The local
            // rotation is reset to identity, so the camera looks along the point's forward axis.
            transform.parent = this.scriptCyveviaControlesBus.posicaoCamBotoesPainel[id];
            transform.position = transform.parent.position;
            transform.localRotation = Quaternion.identity;
            this.scriptCyveviaMobileCtrls.MostraPartesExternas(false);
            this.scriptCyveviaMobileCtrls.MostraMotorista(false);
            this.scriptCyveviaMobileCtrls.SetFovExterno();
            this.scriptCyveviaControlesBus.MostraEscondeVolante(false);
            this.AtivaCamF1(true);
        }
        catch
        {
            // Any failure, such as a missing script reference or an empty point array, falls back
            // to the driver view.
            this.CameraF1();
        }
    }

    public void CameraF1()
    {
        // The turn and centring state is reset only when entering from another mode, so calling
        // this again while already in the driver view keeps the forced-turn flags.
        if (MouseOrbitCSHARP.CYVEVIA_SelCamera != MouseOrbitCSHARP.ZipoCamera.camInterna)
        {
            this.rotacaoCamVolante = 0f;
            MouseOrbitCSHARP.forcarRotacaoCamVolanteEsq = false;
            MouseOrbitCSHARP.forcarRotacaoCamVolanteDir = false;
            MouseOrbitCSHARP.forcarCameraCentralizada = false;
        }
        // -1 makes the next cycle press start again at dashboard point 0.
        this.posCameraBotoesPainel = -1;
        this.xAxisInt = 0f;
        this.yAxisInt = 0f;
        MouseOrbitCSHARP.CYVEVIA_SelCamera = MouseOrbitCSHARP.ZipoCamera.camInterna;
        transform.parent = this.PosicaoCamF1;
        transform.position = transform.parent.position;
        // The parent and position are set first. Then the bus script centres the driver point, and
        // only after that is the local rotation zeroed, so the camera faces along the centred
        // point.
        this.scriptCyveviaControlesBus.CentralizaPosicaoRotacaoCameraMotorista();
        transform.localRotation = Quaternion.identity;
        this.AtivaCamF1(true);
        this.scriptCyveviaControlesBus.MostraEscondeVolante(true);
        this.scriptCyveviaMobileCtrls.MostraPartesExternas(false);
        this.scriptCyveviaMobileCtrls.MostraMotorista(false);
        this.scriptCyveviaMobileCtrls.SetFovInterno();
    }

    public void CameraF2()
    {
        this.posCameraBotoesPainel = -1;
        this.x = 0f;
        this.y = 20f;
        transform.parent = this.PosicaoCamF2;
        transform.position = transform.parent.position;
        // The passenger view copies the full pose of PosicaoCamF2, which
        // ClicouSetarPosInternaComoACamLivre can move to the current camera pose.
        transform.rotation = transform.parent.rotation;
        MouseOrbitCSHARP.CYVEVIA_SelCamera = MouseOrbitCSHARP.ZipoCamera.camSalao;
        this.AtivaCamF1(false);
        this.scriptCyveviaControlesBus.MostraEscondeVolante(true);
        this.scriptCyveviaMobileCtrls.MostraPartesExternas(true);
        this.scriptCyveviaMobileCtrls.MostraMotorista(true);
        this.scriptCyveviaMobileCtrls.SetFovInterno();
    }

    public void CameraF3()
    {
        this.posCameraBotoesPainel = -1;
        // Only the parent changes here, because ProcessaGiroCameraExtMobile recomputes the orbit
        // position every frame.
        transform.parent = this.Target;
        MouseOrbitCSHARP.CYVEVIA_SelCamera = MouseOrbitCSHARP.ZipoCamera.camExternaGiro;
        this.AtivaCamF1(false);
        this.scriptCyveviaControlesBus.MostraEscondeVolante(true);
        this.scriptCyveviaMobileCtrls.MostraPartesExternas(true);
        this.scriptCyveviaMobileCtrls.MostraMotorista(true);
        this.scriptCyveviaMobileCtrls.SetFovExterno();
    }

    public void CameraF4()
    {
        this.posCameraBotoesPainel = -1;
        this.xAxisInt = 0f;
        this.yAxisInt = 0f;
        MouseOrbitCSHARP.CYVEVIA_SelCamera = MouseOrbitCSHARP.ZipoCamera.camExternaLivre;
        // Seeding lastMouse with the current pointer keeps the first mouse-look delta near zero.
        this.lastMouse = UnityEngine.Input.mousePosition;
        this.AtivaCamF1(false);
        this.scriptCyveviaControlesBus.MostraEscondeVolante(true);
        this.scriptCyveviaMobileCtrls.SetFovExterno();
        // On mobile the free camera is detached so it no longer follows the vehicle. With mobile
        // controls hidden it stays parented.
        if (!MEPCONTROL.esconderControlesMobile)
        {
            this.LiberaParentDaCamLivre(true);
        }
    }

    /// <summary>
    /// Steps the external zoom slider by half a unit in either direction.
    /// </summary>
    private void ZoomExterno(bool aproximar)
    {
        if (aproximar)
        {
            this.sliderZoomCamera.value += 0.5f;
            return;
        }
        this.sliderZoomCamera.value -= 0.5f;
    }

    /// <summary>
    /// Narrows or widens the field of view by valor degrees. Zooming in stops at 0. Zooming out is
    /// capped at MEPCONTROL.tempFOVinterior, and on reaching the cap the mobile controls reset the
    /// interior camera. Example: at 60 with the default 3, zooming in gives 57.
    /// </summary>
    private void ZoomInterno(bool aproximar, float valor = 3f)
    {
        if (aproximar)
        {
            this.camAtual.fieldOfView -= valor;
            if (this.camAtual.fieldOfView <= 0f)
            {
                this.camAtual.fieldOfView = 0f;
                return;
            }
        }
        else
        {
            this.camAtual.fieldOfView += valor;
            if (this.camAtual.fieldOfView >= MEPCONTROL.tempFOVinterior)
            {
                this.camAtual.fieldOfView = MEPCONTROL.tempFOVinterior;
                this.scriptCyveviaMobileCtrls.ResetCameraInternaAgora();
            }
        }
    }

    private void Update()
    {
        // Every shortcut is ignored while game input is disabled.
        if (!MEPCONTROL.allowGameInput)
        {
            return;
        }
        // With the shared modifier held, keys 1 to 9 pick dashboard points 0 to 8 and key 0 picks
        // point 9. Only the first matching key released in a frame is handled.
        if (MEPCONTROL.apertandoTeclaModificadoraGeral())
        {
            if (Input.GetKeyUp(KeyCode.Alpha1))
            {
                this.CameraBotoesPainel(0);
            }
            else if (Input.GetKeyUp(KeyCode.Alpha2))
            {
                this.CameraBotoesPainel(1);
            }
            else if (Input.GetKeyUp(KeyCode.Alpha3))
            {
                this.CameraBotoesPainel(2);
            }
            else if (Input.GetKeyUp(KeyCode.Alpha4))
            {
                this.CameraBotoesPainel(3);
            }
            else if (Input.GetKeyUp(KeyCode.Alpha5))
            {
                this.CameraBotoesPainel(4);
            }
            else if (Input.GetKeyUp(KeyCode.Alpha6))
            {
                this.CameraBotoesPainel(5);
            }
            else if (Input.GetKeyUp(KeyCode.Alpha7))
            {
                this.CameraBotoesPainel(6);
            }
            else if (Input.GetKeyUp(KeyCode.Alpha8))
            {
                this.CameraBotoesPainel(7);
            }
            else if (Input.GetKeyUp(KeyCode.Alpha9))
            {
                this.CameraBotoesPainel(8);
            }
            else if (Input.GetKeyUp(KeyCode.Alpha0))
            {
                this.CameraBotoesPainel(9);
            }
        }
        // The camera button cycles the dashboard points whether or not the modifier is held.
        if (Input.GetButtonUp(CyveviaInputConstants.strButtonsCamera))
        {
            this.CamerasBotoesPainelAlterna();
        }
    }

    /// <summary>
    /// Stores the main camera's current pose as the passenger point, so the next CameraF2 opens
    /// there. Exceptions, such as a missing main camera, are swallowed.
    /// </summary>
    public void ClicouSetarPosInternaComoACamLivre()
    {
        try
        {
            this.PosicaoCamF2.position = Camera.main.transform.position;
            this.PosicaoCamF2.rotation = Camera.main.transform.rotation;
        }
        catch
        { }
    }

    public void ClicouAlternaParentDaCamLivre()
    {
        if (MouseOrbitCSHARP.CYVEVIA_SelCamera == MouseOrbitCSHARP.ZipoCamera.camExternaLivre)
        {
            this.AlternaParentDaCamLivre();
        }
    }

    /// <summary>
    /// A detached camera is reattached to Target, and an attached one is detached.
    /// </summary>
    private void AlternaParentDaCamLivre()
    {
        if (Camera.main.gameObject.transform.parent == null)
        {
            this.LiberaParentDaCamLivre(false);
            return;
        }
        this.LiberaParentDaCamLivre(true);
    }

    /// <summary>
    /// true detaches the main camera and leaves it in world space. false parents it to Target with
    /// SetParent, which by default keeps its world pose. Errors during reattaching are swallowed.
    /// </summary>
    public void LiberaParentDaCamLivre(bool ehPraLiberar = true)
    {
        if (ehPraLiberar)
        {
            Camera.main.gameObject.transform.parent = null;
            return;
        }
        try
        {
            Camera.main.gameObject.transform.SetParent(this.Target);
        }
        catch
        {
        }
    }

    /// <summary>
    /// Returns early while the modifier is held, so modifier shortcuts do not turn the camera. Yaw
    /// and pitch live in fields and are applied as absolute world angles, which overwrites any
    /// other rotation.
    /// </summary>
    private void RotacionaCameraComMouseLivre()
    {
        if (MEPCONTROL.apertandoTeclaModificadoraGeral())
        {
            return;
        }
        this.yaw += this.speedH * Input.GetAxis(MouseOrbitCSHARP.strMouseX);
        this.pitch -= this.speedV * Input.GetAxis(MouseOrbitCSHARP.strMouseY);
        transform.eulerAngles = new Vector3(this.pitch, this.yaw, 0f);
    }

    /// <summary>
    /// Each key release turns the camera 15 degrees. If both arrows are released in the same frame,
    /// only the left one counts.
    /// </summary>
    private void RotacionaCameraComSetasProsLados()
    {
        if (Input.GetKeyUp(KeyCode.LeftArrow))
        {
            transform.Rotate(new Vector3(0f, -15f, 0f));
            return;
        }
        if (Input.GetKeyUp(KeyCode.RightArrow))
        {
            transform.Rotate(new Vector3(0f, 15f, 0f));
        }
    }

    /// <summary>
    /// Turns the camera's parent 40 degrees about its local y axis, so the camera must have a
    /// parent here.
    /// </summary>
    private void RotacionaParente(bool ehPraEsquerda)
    {
        if (ehPraEsquerda)
        {
            transform.parent.Rotate(new Vector3(0f, -40f, 0f));
            return;
        }
        transform.parent.Rotate(new Vector3(0f, 40f, 0f));
    }

    public void RotacionaPraEsquerda()
    {
    }

    public void RotacionaPraDireita()
    {
    }

    /// <summary>
    /// Acts only in the driver and passenger views, rotating the parent point +5 degrees about its
    /// local x axis.
    /// </summary>
    public void RotacionaPraCima()
    {
        if (MouseOrbitCSHARP.CYVEVIA_SelCamera == MouseOrbitCSHARP.ZipoCamera.camInterna || MouseOrbitCSHARP.CYVEVIA_SelCamera == MouseOrbitCSHARP.ZipoCamera.camSalao)
        {
            transform.parent.Rotate(new Vector3(5f, 0f, 0f));
        }
    }

    public void RotacionaPraBaixo()
    {
        if (MouseOrbitCSHARP.CYVEVIA_SelCamera == MouseOrbitCSHARP.ZipoCamera.camInterna || MouseOrbitCSHARP.CYVEVIA_SelCamera == MouseOrbitCSHARP.ZipoCamera.camSalao)
        {
            transform.parent.Rotate(new Vector3(-5f, 0f, 0f));
        }
    }

    /// <summary>
    /// Each release of Up rotates -15 degrees about x, and each release of Down rotates +15
    /// degrees.
    /// </summary>
    private void RotacionaCameraComSetasPraCimaBaixo()
    {
        if (Input.GetKeyUp(KeyCode.UpArrow))
        {
            transform.Rotate(new Vector3(-15f, 0f, 0f));
            return;
        }
        if (Input.GetKeyUp(KeyCode.DownArrow))
        {
            transform.Rotate(new Vector3(15f, 0f, 0f));
        }
    }

    /// <summary>
    /// The keyboard scheme allows mouse look only while Left Ctrl or the middle mouse button is
    /// held, and ignores the arrows. The keypad and mouse schemes also allow side and up/down arrow
    /// steps. Mouse-and-keyboard allows only the side arrows.
    /// </summary>
    private void ProcessaGiroCamera()
    {
        switch (CyveviaMobileControls.tipoControleEscolhido)
        {
            case CyveviaMobileControls.tdsControles.teclado:
                if (!Input.GetKey(KeyCode.LeftControl) && !Input.GetMouseButton(2))
                {
                    return;
                }
                this.RotacionaCameraComMouseLivre();
                return;
            case CyveviaMobileControls.tdsControles.tecladoNumerico:
                if (Input.GetKey(KeyCode.LeftControl) || Input.GetMouseButton(2))
                {
                    this.RotacionaCameraComMouseLivre();
                }
                this.RotacionaCameraComSetasProsLados();
                this.RotacionaCameraComSetasPraCimaBaixo();
                return;
            case CyveviaMobileControls.tdsControles.mouse:
                if (Input.GetKey(KeyCode.LeftControl) || Input.GetMouseButton(2))
                {
                    this.RotacionaCameraComMouseLivre();
                }
                this.RotacionaCameraComSetasProsLados();
                this.RotacionaCameraComSetasPraCimaBaixo();
                return;
            case CyveviaMobileControls.tdsControles.mouseETeclado:
                if (Input.GetKey(KeyCode.LeftControl) || Input.GetMouseButton(2))
                {
                    this.RotacionaCameraComMouseLivre();
                }
                this.RotacionaCameraComSetasProsLados();
                return;
            default:
                return;
        }
    }

    /// <summary>
    /// Copies the zoom slider value into the orbit distance read by ProcessaGiroCameraExtMobile.
    /// </summary>
    public void AlteraValorDistanciaDaCameraMobile()
    {
        this.valorDistanciaDaCameraExternaMobile = this.sliderZoomCamera.value;
    }

    /// <summary>
    /// In the orbit view, joystick x circles Target and joystick z changes the height above it. The
    /// height offset is kept between 1 and 10.
    /// </summary>
    private void ProcessaGiroCameraExtMobile()
    {
        if (MEPCONTROL.apertandoTeclaModificadoraGeral())
        {
            return;
        }
        // Horizontal input is three times stronger and vertical input three times weaker. Example:
        // a full right push (x = 1) takes 3 degrees off xAxis each frame.
        this.xAxis -= Joystick.InputDirection.x * 3f;
        this.yAxis += Joystick.InputDirection.z / 3f;
        if (this.yAxis > 10f)
        {
            this.yAxis = 10f;
        }
        if (this.yAxis < 1f)
        {
            this.yAxis = 1f;
        }
        // The angle is relative to Target's heading, so the camera keeps its offset when the
        // vehicle turns.
        this.rotationVector.y = this.Target.transform.eulerAngles.y + this.xAxis;
        float alturaAlvo = this.Target.transform.position.y + this.yAxis;
        float anguloY = transform.eulerAngles.y;
        float alturaY = transform.position.y;
        // Mathf.Lerp and LerpAngle clamp t to 1, so factors of 3 and 2 jump straight to the target
        // angle and height each frame.
        anguloY = Mathf.LerpAngle(anguloY, this.rotationVector.y, 3f);
        alturaY = Mathf.Lerp(alturaY, alturaAlvo, 2f);
        Quaternion rotation = Quaternion.Euler(0f, anguloY, 0f);
        // The position is rebuilt from Target each frame: start at Target, step back along the yaw
        // direction by the orbit distance, then replace the height. Example: yaw 0 and distance 10
        // put the camera 10 units along -z from Target.
        transform.position = this.Target.transform.position;
        transform.position -= rotation * Vector3.forward * this.valorDistanciaDaCameraExternaMobile;
        transform.position = new Vector3(transform.position.x, alturaY, transform.position.z);
        transform.LookAt(this.Target.transform);
    }

    private void ProcessaGiroCameraIntMobile()
    {
        float velocidadeGiro = 5f;
        // Forced left or right turns take priority and ease toward ±55 degrees. Otherwise, when
        // steering-follow is on and centring is not forced, the turn follows the steering input
        // times 55 at a slower rate; in any other case it eases back to 0. Example: at 60 fps a
        // forced left turn covers 5/60 of the gap, about 4.6 degrees in the first frame.
        if (forcarRotacaoCamVolanteEsq)
        {
            this.rotacaoCamVolante = Mathf.Lerp(this.rotacaoCamVolante, -55f, Time.deltaTime * velocidadeGiro);
        }
        else if (forcarRotacaoCamVolanteDir)
        {
            this.rotacaoCamVolante = Mathf.Lerp(this.rotacaoCamVolante, 55f, Time.deltaTime * velocidadeGiro);
        }
        else if (MEPCONTROL.girarCamComOVolante && !forcarCameraCentralizada)
        {
            this.rotacaoCamVolante = Mathf.Lerp(this.rotacaoCamVolante, CyveviaMobileControls.inputVolante * 55f, Time.deltaTime);
        }
        else
        {
            this.rotacaoCamVolante = Mathf.Lerp(this.rotacaoCamVolante, 0f, Time.deltaTime * velocidadeGiro);
        }
        // Keeps the point's existing x tilt and drops any roll about z.
        Quaternion localRotation = Quaternion.Euler(this.PosicaoCamF1.localEulerAngles.x, this.rotacaoCamVolante, 0f);
        this.PosicaoCamF1.localRotation = localRotation;
        // The steering turn above still applies while the modifier is held; only the joystick look
        // stops.
        if (MEPCONTROL.apertandoTeclaModificadoraGeral())
        {
            return;
        }
        // Pitch is three times as sensitive as yaw. Both accumulate without limits and are set as
        // local angles relative to the parent point.
        this.xAxisInt += Joystick.InputDirection.x;
        this.yAxisInt -= Joystick.InputDirection.z * 3f;
        transform.localEulerAngles = new Vector3(this.yAxisInt, this.xAxisInt, 0f);
    }

    /// <summary>
    /// LateUpdate runs after every Update, so the camera uses this frame's vehicle position. The
    /// orbit view needs podeMoverCamera and a Target. Dashboard points and camExternaMouseLivre get
    /// no per-frame processing.
    /// </summary>
    private void LateUpdate()
    {
        switch (MouseOrbitCSHARP.CYVEVIA_SelCamera)
        {
            case MouseOrbitCSHARP.ZipoCamera.camInterna:
            case MouseOrbitCSHARP.ZipoCamera.camSalao:
                this.ProcessaGiroCameraIntMobile();
                return;
            case MouseOrbitCSHARP.ZipoCamera.camExternaGiro:
                if (this.podeMoverCamera && this.Target != null)
                {
                    this.ProcessaGiroCameraExtMobile();
                    return;
                }
                break;
            case MouseOrbitCSHARP.ZipoCamera.camExternaLivre:
                this.ProcessaCameraLivre();
                break;
            default:
                return;
        }
    }

    public void ReposicionaOBusNoMeioDaTela()
    {
        RaycastHit raycastHit;
        // Casts from the centre of the screen up to 500 units. Nothing happens if no collider is
        // hit.
        if (Physics.Raycast(Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0f)), out raycastHit, 500f))
        {
            this.LiberaParentDaCamLivre(true);
            // Target is placed 3 units above the hit point and given only a yaw, facing the
            // direction from the camera to the hit.
            this.Target.transform.position = new Vector3(raycastHit.point.x, raycastHit.point.y + 3f, raycastHit.point.z);
            Quaternion rotation = Quaternion.LookRotation(raycastHit.point - transform.position);
            rotation = Quaternion.Euler(0f, rotation.eulerAngles.y, 0f);
            this.Target.transform.rotation = rotation;
        }
    }

    /// <summary>
    /// Alt with a left click relocates the vehicle. The look step runs before the move, so WASD
    /// follows the new facing.
    /// </summary>
    private void ProcessaCameraLivre()
    {
        if (MEPCONTROL.apertandoAlt && UnityEngine.Input.GetMouseButtonDown(0))
        {
            this.ReposicionaOBusNoMeioDaTela();
        }
        if (!MEPCONTROL.esconderControlesMobile)
        {
            this.yawFreeCam += this.speedH * Joystick.InputDirection.x;
            this.pitchFreeCam -= this.speedV * Joystick.InputDirection.z * 3f;
            transform.eulerAngles = new Vector3(this.pitchFreeCam, this.yawFreeCam, 0f);
        }
        else
        {
            this.lastMouse = UnityEngine.Input.mousePosition - this.lastMouse;
            this.lastMouse = new Vector3(-this.lastMouse.y * this.camSens, this.lastMouse.x * this.camSens, 0f);
            this.lastMouse = new Vector3(transform.eulerAngles.x + this.lastMouse.x, transform.eulerAngles.y + this.lastMouse.y, 0f);
            transform.eulerAngles = this.lastMouse;
            this.lastMouse = UnityEngine.Input.mousePosition;
        }
        this.MoveCameraLivre(-1);
    }

    /// <summary>
    /// Codes 2, 4, 6 and 8 move back, left, right and forward, -1 reads WASD, and any other code
    /// gives no motion.
    /// </summary>
    public void MoveCameraLivre(int tipoSentido)
    {
        Vector3 movimento = Vector3.zero;
        if (tipoSentido != -1)
        {
            switch (tipoSentido)
            {
                case 2:
                    movimento += new Vector3(0f, 0f, -1f);
                    break;
                case 4:
                    movimento += new Vector3(-1f, 0f, 0f);
                    break;
                case 6:
                    movimento += new Vector3(1f, 0f, 0f);
                    break;
                case 8:
                    movimento += new Vector3(0f, 0f, 1f);
                    break;
            }
        }
        else
        {
            movimento = this.GetBaseInput();
        }
        // Example: holding Shift for 0.5 s gives totalRun of about 1.5, so forward is 1*1.5*100 =
        // 150 per second after clamping to maxShift. Ctrl would give 0.3, and no modifier gives
        // 10.
        if (MEPCONTROL.apertandoShift)
        {
            this.totalRun += Time.deltaTime;
            movimento = movimento * this.totalRun * this.shiftAdd;
            movimento.x = Mathf.Clamp(movimento.x, -this.maxShift, this.maxShift);
            movimento.y = Mathf.Clamp(movimento.y, -this.maxShift, this.maxShift);
            movimento.z = Mathf.Clamp(movimento.z, -this.maxShift, this.maxShift);
        }
        else if (MEPCONTROL.apertandoCtrl)
        {
            this.totalRun += Time.deltaTime;
            movimento = movimento * this.totalRun * this.ctrlAdd;
            movimento.x = Mathf.Clamp(movimento.x, -this.maxShift, this.maxShift);
            movimento.y = Mathf.Clamp(movimento.y, -this.maxShift, this.maxShift);
            movimento.z = Mathf.Clamp(movimento.z, -this.maxShift, this.maxShift);
        }
        else
        {
            // totalRun halves each frame down to a floor of 1, so the ramp restarts on the next
            // press.
            this.totalRun = Mathf.Clamp(this.totalRun * 0.5f, 1f, 1000f);
            movimento = movimento * this.mainSpeed;
        }
        movimento = movimento * Time.deltaTime;
        Vector3 position = transform.position;
        // With Space held, the height from before the move is restored, so the camera only moves
        // horizontally.
        if (!Input.GetKey(KeyCode.Space))
        {
            transform.Translate(movimento);
            return;
        }
        transform.Translate(movimento);
        position.x = transform.position.x;
        position.z = transform.position.z;
        transform.position = position;
    }

    private Vector3 GetBaseInput()
    {
        Vector3 result = new Vector3();
        if (Input.GetKey(KeyCode.W))
        {
            result += new Vector3(0f, 0f, 1f);
        }
        if (Input.GetKey(KeyCode.S))
        {
            result += new Vector3(0f, 0f, -1f);
        }
        if (Input.GetKey(KeyCode.A))
        {
            result += new Vector3(-1f, 0f, 0f);
        }
        if (Input.GetKey(KeyCode.D))
        {
            result += new Vector3(1f, 0f, 0f);
        }
        return result;
    }

    /// <summary>
    /// A single 360 degree wrap happens before the clamp, so -700 becomes -340.
    /// </summary>
    private float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360f)
        {
            angle += 360f;
        }
        if (angle > 360f)
        {
            angle -= 360f;
        }
        return Mathf.Clamp(angle, min, max);
    }

    /// <summary>
    /// The orbit view runs only while this is true.
    /// </summary>
    public bool podeMoverCamera = true;

    /// <summary>
    /// -1 outside the dashboard views, otherwise an index into posicaoCamBotoesPainel.
    /// </summary>
    public int posCameraBotoesPainel = -1;

    public Cyvevia.CYVEVIAControlesBus scriptCyveviaControlesBus;

    public CyveviaMobileControls scriptCyveviaMobileCtrls;

    public static MouseOrbitCSHARP instance = null;

    public Transform Target;

    public Transform PosicaoCamF1;

    public Transform PosicaoCamF2;

    public float Distance = 5f;

    public float xSpeed = 250f;

    public float ySpeed = 120f;

    public float yMinLimit = -20f;

    public float yMaxLimit = 80f;

    private float rotacaoCamVolante;

    private float sensitivity = 10f;

    public Slider sliderZoomCamera;

    /// <summary>
    /// Orbit distance behind Target, read from the zoom slider.
    /// </summary>
    public float valorDistanciaDaCameraExternaMobile = 10f;

    private float x;

    private float y;

    public float speedH = 2f;

    public float speedV = 2f;

    private float yaw;

    private float pitch;

    private float yawFreeCam;

    private float pitchFreeCam;

    public bool temQueResetarContadorDaCamera;

    private const string strMouseX = "Mouse X";

    private const string strMouseY = "Mouse Y";

    private const string strMouseScrollWheel = "Mouse ScrollWheel";

    private Vector3 rotationVector;

    /// <summary>
    /// Accumulated orbit yaw offset from Target's heading, in degrees.
    /// </summary>
    private float xAxis;

    /// <summary>
    /// Height offset above Target in the orbit view, kept between 1 and 10.
    /// </summary>
    private float yAxis;

    /// <summary>
    /// Accumulated local look angles for the interior views, zeroed by CameraF1 and CameraF4.
    /// </summary>
    private float xAxisInt;

    private float yAxisInt;

    private float mainSpeed = 10f;

    private float shiftAdd = 100f;

    private float ctrlAdd = 0.2f;

    private float maxShift = 1000f;

    private float camSens = 0.25f;

    private Vector3 lastMouse = new Vector3(255f, 255f, 255f);

    private float totalRun = 1f;

    public GameObject objBusaoCamF1;

    public GameObject objBusaoCamCompleto;

    /// <summary>
    /// Static, so other scripts can force the driver-view turn. It is cleared when entering the
    /// driver view from another mode.
    /// </summary>
    public static bool forcarRotacaoCamVolanteEsq = false;

    public static bool forcarRotacaoCamVolanteDir = false;

    public static bool forcarCameraCentralizada = false;

    private Camera camAtual;

    /// <summary>
    /// Shared current mode. It starts as the orbit view.
    /// </summary>
    public static MouseOrbitCSHARP.ZipoCamera CYVEVIA_SelCamera = MouseOrbitCSHARP.ZipoCamera.camExternaGiro;

    /// <summary>
    /// Numbering starts at 1, so the default value 0 matches no mode and LateUpdate does nothing
    /// for it.
    /// </summary>
    public enum ZipoCamera
    {
        camInterna = 1,
        camSalao,
        camExternaGiro,
        camExternaLivre,
        camExternaMouseLivre,
        camBotoesPainel
    }
}
