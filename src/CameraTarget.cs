/*
 * Empty marker component; GameScenes puts one on the victim and on each bandit.
 */
using UnityEngine;

public class CameraTarget : MonoBehaviour
{
}
