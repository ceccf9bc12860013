using UnityEngine;

/// <summary>
/// Shows the car on the map while it projects.
/// </summary>
public class CarMapProjectable : MonoBehaviour
{
    public bool IsProjecting { get; private set; } = true;

    public void StopProjection()
    {
        IsProjecting = false;
    }
}
