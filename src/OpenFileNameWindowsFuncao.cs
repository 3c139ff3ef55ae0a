/*
 * Declares a component class with no fields or methods.
 */
using UnityEngine;

public class OpenFileNameWindowsFuncao : MonoBehaviour
{
}
