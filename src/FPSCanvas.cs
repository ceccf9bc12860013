/*
 * Empty component; GameScenes adds it to the fps_canvas object.
 */
using UnityEngine;

public class FPSCanvas : MonoBehaviour
{
}
