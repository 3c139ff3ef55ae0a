/*
 * Plays ambient clips from sons one at a time on a repeating timer, in array order. It never plays
 * over a sound already playing on this source or on audioDemo.ass. The object destroys itself when
 * ambient sound is turned off.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SomTerminal : MonoBehaviour
{
    public AudioClip[] sons;
    public float intervalo = 60;

    private int idTotal = 0;
    private int idAtual = 0;

    AudioSource ass;

    void Awake()
    {
        if (MEPCONTROL.usarSomAmbiente)
        {
            idTotal = sons.Length - 1;
            ass = GetComponent<AudioSource>();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void OnEnable()
    {
        // The first play comes after a random 10 to 30 second delay, then one every intervalo
        // seconds. OnDisable cancels the timer, so enabling the object again does not stack a
        // second one.
        InvokeRepeating("TocaSom", UnityEngine.Random.Range(10.0f,30.0f), intervalo);
    }

    void OnDisable()
    {
        CancelInvoke("TocaSom");
    }

    void TocaSom()
    {
        bool tocar = true;
        try
        {
            if (audioDemo.ass != null && audioDemo.ass.isPlaying == true)
            {
                tocar = false;
            }
        }
        catch
        {
            // If reading audioDemo.ass throws, the clip is skipped for this tick.
            tocar = false;
        }
        
        if (tocar == false)
        {
            return;
        }

        try
        {
            if (ass.isPlaying == true)
            {
                return;
            }
            ass.PlayOneShot(sons[idAtual]);
            idAtual++;
            // Wraps back to the first clip: with 3 clips idTotal is 2, so the order is 0, 1, 2, 0.
            if (idAtual > idTotal)
            {
                idAtual = 0;
            }
        }
        catch
        {
        }
    }
}
