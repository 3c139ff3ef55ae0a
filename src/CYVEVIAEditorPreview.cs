/*
 * Empty component marked ExecuteInEditMode, so it also runs while editing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CYVEVIAEditorPreview : MonoBehaviour
{
}
