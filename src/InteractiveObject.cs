using UnityEngine;

/// <summary>
/// Base for world objects the player uses by tapping their InteractiveThumb.
/// </summary>
public class InteractiveObject : MonoBehaviour
{
    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
    }

    public virtual void Interact()
    {
    }
}
