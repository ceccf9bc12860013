using UnityEngine;

/// <summary>
/// The tappable marker over a world object; it is shown only while its action is offered.
/// </summary>
public class InteractiveThumb : MonoBehaviour
{
}
