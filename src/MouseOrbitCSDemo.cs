/*
 * Drives a free-flying camera. Each frame, Update moves it from the WASD keys through
 * MoveCameraLivre. LateUpdate then turns it, using the on-screen joystick when mobile controls are
 * shown and mouse movement since the last frame otherwise. Speed depends on the shared MEPCONTROL
 * Shift and Ctrl flags. Holding Space keeps the camera's height unchanged.
 */
using UnityEngine;

public class MouseOrbitCSDemo : MonoBehaviour
{
    private void Update()
    {
        // -1 selects WASD input instead of a keypad direction code.
        this.MoveCameraLivre(-1);
    }

    private void LateUpdate()
    {
        this.ProcessaCameraLivre();
    }

    private void ProcessaCameraLivre()
    {
        if (!MEPCONTROL.esconderControlesMobile)
        {
            // Joystick input accumulates into separate yaw and pitch fields, and pitch moves three
            // times as fast as yaw for the same deflection.
            this.yawFreeCam += this.speedH * Joystick.InputDirection.x;
            this.pitchFreeCam -= this.speedV * Joystick.InputDirection.z * 3f;
            transform.eulerAngles = new Vector3(this.pitchFreeCam, this.yawFreeCam, 0f);
        }
        else
        {
            // lastMouse is reused in four steps: the pixel delta since the last frame, then angle
            // deltas, then the new absolute angles, and finally the current pointer position kept
            // for the next frame. On the first frame the delta is taken from the field's initial
            // value, not from a previous pointer position.
            this.lastMouse = UnityEngine.Input.mousePosition - this.lastMouse;
            // Example: moving the pointer 8 pixels right and 4 up gives (-4*0.25, 8*0.25) = (-1,
            // 2) degrees, a small tilt up and a 2 degree turn right.
            this.lastMouse = new Vector3(-this.lastMouse.y * this.camSens, this.lastMouse.x * this.camSens, 0f);
            this.lastMouse = new Vector3(transform.eulerAngles.x + this.lastMouse.x, transform.eulerAngles.y + this.lastMouse.y, 0f);
            transform.eulerAngles = this.lastMouse;
            this.lastMouse = UnityEngine.Input.mousePosition;
        }
    }

    /// <summary>
    /// Codes 2, 4, 6 and 8 move back, left, right and forward, laid out like a numeric keypad. Any
    /// other code except -1 gives no motion, and -1 reads WASD.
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
        // Shift ramps the speed: totalRun grows with the time it is held, and each axis is clamped
        // to maxShift. Example: after 0.5 s totalRun is about 1.5, so forward becomes 1*1.5*100 =
        // 150 before the frame-time scale.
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
            // With no modifier, totalRun halves each frame but never drops below 1, so the next
            // Shift press ramps up again from about 1.
            this.totalRun = Mathf.Clamp(this.totalRun * 0.5f, 1f, 1000f);
            movimento = movimento * this.mainSpeed;
        }
        // Scaling by frame time makes the speed per second rather than per frame, and Translate
        // moves along the camera's own axes.
        movimento = movimento * Time.deltaTime;
        Vector3 position = transform.position;
        // With Space held, x and z are taken from the moved position while the old height is kept,
        // so the camera flies level.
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
    /// Shifts the angle by a single 360 degree turn when it lies beyond ±360, then clamps it.
    /// Example: -700 becomes -340 before the clamp.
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

    public float speedH = 2f;

    public float speedV = 2f;

    private float yawFreeCam;

    private float pitchFreeCam;

    /// <summary>
    /// Degrees of rotation per pixel of mouse movement.
    /// </summary>
    private float camSens = 0.25f;

    private Vector3 lastMouse = new Vector3(255f, 255f, 255f);

    /// <summary>
    /// Ramp factor for Shift and Ctrl speed. It starts at 1 and falls back toward 1 when neither
    /// key is held.
    /// </summary>
    private float totalRun = 1f;

    private float mainSpeed = 10f;

    private float shiftAdd = 100f;

    private float ctrlAdd = 0.2f;

    private float maxShift = 1000f;
}
