/*
 * Holds references to an input field and two canvas objects. It has no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class CyveviaConsole : MonoBehaviour
{
    public InputField txtField;
    public GameObject objCanvasAeroForce;
    public GameObject objCanvasInspector;
}
