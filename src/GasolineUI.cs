using UnityEngine;

/// <summary>
/// The fuel gauge of the car UI; it shows the Gasoline of the car the player is in.
/// </summary>
public class GasolineUI : MonoBehaviour
{
    public Gasoline gasoline;
}
