using UnityEngine;

/// <summary>
/// A map centred on its target: the player on foot or the car being driven.
/// </summary>
public class InteractiveMap : MonoBehaviour
{
    public Transform target;
}
