/*
 * Empty component; GameScenes uses its object as the fuel gauge's parent.
 */
using UnityEngine;

public class CarCanvas : MonoBehaviour
{
}
