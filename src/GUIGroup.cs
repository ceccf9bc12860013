using UnityEngine;

/// <summary>
/// A UI panel shown and hidden through its object's active state.
/// </summary>
public class GUIGroup : MonoBehaviour
{
    public bool IsShown { get { return gameObject.activeSelf; } }

    public void Show()
    {
        SetVisible(true);
    }

    public void Hide()
    {
        SetVisible(false);
    }

    public void SetVisible(bool visible)
    {
        gameObject.SetActive(visible);
    }
}
