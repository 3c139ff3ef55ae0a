/*
 * Declares a plain class with no fields or methods.
 */
using UnityEngine;

public class OpenFileNameWindows
{
}
