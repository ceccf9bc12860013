using UnityEngine;

/// <summary>
/// Base for scripts that react to the app losing or regaining focus on the device.
/// </summary>
public class MobileBehaviour : MonoBehaviour
{
    protected virtual void OnApplicationFocus(bool focused)
    {
    }
}
