/*
 * Declares an empty MonoBehaviour with no fields or methods of its own.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public class CameraResolution : MonoBehaviour
{
}
