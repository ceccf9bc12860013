using UnityEngine;

/// <summary>
/// A car's fuel tank, shown by GasolineUI while the player drives the car.
/// </summary>
public class Gasoline : MonoBehaviour
{
}
