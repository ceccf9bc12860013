// Stand-in for the first-person controller scripts: the motor and the input controller beside it.
using UnityEngine;

public class CharacterMotor : MonoBehaviour
{
    /// <summary> The transform the player's view follows. </summary>
    public Transform FPSmain { get { return transform; } }
}

public class FPSInputController : MonoBehaviour
{
    public CharacterMotor FPSmotor { get { return GetComponent<CharacterMotor>(); } }
}
