/*
 * Moves a walker toward its waypoint on each physics step. Three forward rays from
 * posicaoDosRaycast, at the centre and 1.3 units to each side, look 30 units ahead. The walker
 * slows when the centre ray hits an AIBus, Player or CYVEVIAForceAIStop closer than 3, or when a
 * side ray hits a Player closer than 7. Otherwise it turns toward the waypoint and speeds up.
 * currentSpeed drives the Animator's "Speed" parameter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CYVEVIATraffic_PedWalk : MonoBehaviour
{
    /// <summary>
    /// Accell adds accel squared per fixed step, so 0.8 adds 0.64 each step until the speed reaches
    /// speedLimit.
    /// </summary>
    public float accel = 0.8f;
    /// <summary>
    /// Slow multiplies speed by this factor per call; from 10 at 0.9, the speed falls below
    /// minSpeed 1 after 22 calls (10 × 0.9^22 ≈ 0.98).
    /// </summary>
    public float inertia = 0.9f;
    public float speedLimit = 10f;
    public float minSpeed = 1f;
    /// <summary>
    /// Pause in seconds inside Slow after the walker comes to a full stop.
    /// </summary>
    float stopTime = 1f;

    Animator anim;
    public float rotationDamping = 6f;


    float currentSpeed;
    float functionState;

    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();

    }

    void Awake()
    {
        functionState = 0.0f;

    }

    void OnDestroy()
    {

    }

    public Transform waypoint;
    bool temAlguemNaFrente;
    public Transform[] Wheels;

    /// <summary>
    /// Origin and orientation of the three obstacle rays.
    /// </summary>
    public Transform posicaoDosRaycast;

    void FixedUpdate()
    {

        //First off set the speed of the animator
        anim.SetFloat("Speed", currentSpeed);

        RaycastHit hit, hitEsquerda, hitDireita;
        // 999 stands for no blocking hit on the centre ray, so only a real hit can pass the 3-unit
        // check below.
        float distancia = 999f;

        var coxa1 = posicaoDosRaycast.transform.TransformPoint(0f, 0f, 0f);
        var coxa2 = posicaoDosRaycast.transform.TransformPoint(-1.3f, 0f, 0f);
        var coxa3 = posicaoDosRaycast.transform.TransformPoint(1.3f, 0f, 0f);
        // Raycast uses only this vector's direction; the 30-unit reach comes from the maxDistance
        // argument.
        Vector3 forward = posicaoDosRaycast.transform.TransformDirection(Vector3.forward) * 30;

        bool batemVeiculoDeFrente = false;

        // Only the centre ray reacts to buses and forced-stop markers; the side rays react only to
        // the player.
        if (Physics.Raycast(coxa1, forward, out hit, 30))
        {
            if (hit.collider.gameObject.CompareTag("AIBus") || hit.collider.gameObject.CompareTag("Player") || hit.collider.gameObject.CompareTag("CYVEVIAForceAIStop"))
                distancia = hit.distance;
        }

        if (Physics.Raycast(coxa2, forward, out hitEsquerda, 30))
        {
            if (hitEsquerda.collider.gameObject.CompareTag("Player"))
                if (hitEsquerda.distance < 7f)
                {
                    batemVeiculoDeFrente = true;
                    functionState = 1.0f;
                    Slow();
                }
        }
        if (Physics.Raycast(coxa3, forward, out  hitDireita, 30))
        {
            if (hitDireita.collider.gameObject.CompareTag("Player"))
                if (hitDireita.distance < 7f)
                {

                    batemVeiculoDeFrente = true;
                    functionState = 1.0f;
                    Slow();
                }
        }


        // Accelerating is the default whenever nothing blocks within these thresholds.
        if (distancia < 3f || batemVeiculoDeFrente)
        {
            functionState = 1.0f;
            StartCoroutine(Slow());
        }
        else
        {
            functionState = 0.0f;
            Accell();
        }


    }


    void Accell()
    {
        if (waypoint)
        {
            // Rotation eases toward the waypoint at rotationDamping × fixedDeltaTime per step
            // instead of snapping.
            var rotation = Quaternion.LookRotation(waypoint.position - transform.position);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.fixedDeltaTime * rotationDamping);
        }
        currentSpeed = currentSpeed + accel * accel;
        transform.Translate(0, 0, Time.fixedDeltaTime * currentSpeed);
        if (currentSpeed >= speedLimit)
            currentSpeed = speedLimit;

    }

    IEnumerator Slow()
    {
        currentSpeed = currentSpeed * inertia;
        transform.Translate(0, 0, Time.fixedDeltaTime * currentSpeed);
        // Speeds at or below minSpeed are zeroed, so the decay ends in a full stop instead of
        // creeping forward.
        if (currentSpeed <= minSpeed)
        {
            currentSpeed = 0f;
            functionState = 0.0f;
            yield return new WaitForSeconds(stopTime);
        }
        functionState = 0.0f;
        yield return new WaitForSeconds(0f);
    }

    /// <summary>
    /// Spins each wheel about its local x axis by currentSpeed × 10 × fixedDeltaTime degrees.
    /// </summary>
    IEnumerator AnimaRodas()
    {
        if (Wheels.Length > 0)
            foreach (var wheel in Wheels)
            {
                wheel.Rotate(currentSpeed * 10f * Time.fixedDeltaTime, 0f, 0f);
            }
        yield return new WaitForSeconds(0f);
    }

}
