/*
 * Holds the CarState of its car; GameScenes sets it to the sedan.
 */
using UnityEngine;

public class CarStateHolder : MonoBehaviour
{
    public CarState state;
}
