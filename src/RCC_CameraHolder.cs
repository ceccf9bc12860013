/*
 * Holds a reference to an RCC_Camera.
 */
using UnityEngine;

public class RCC_CameraHolder : MonoBehaviour
{
	public RCC_Camera Camera;
}
