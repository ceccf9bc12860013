// Stand-in for the Realistic Car Controller package: its settings, the car controller (inputs,
// lights, indicators, damage switch and speed from the Rigidbody), its camera and the enter/exit
// component that seats and hides the player.
using UnityEngine;

public class RCC_Settings
{
    public enum ControllerType
    {
        Keyboard, Mobile
    }

    public static readonly RCC_Settings Instance = new RCC_Settings();

    public ControllerType controllerType;
    public bool autoReverse = true;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    public enum IndicatorsOn
    {
        Off, Right, Left, All
    }

    public bool useDamage = true;
    public IndicatorsOn indicatorsOn;
    public bool lowBeamHeadLightsOn;
    public bool highBeamHeadLightsOn;
    public float handbrakeInput;
    public float brakeInput;

    /// <summary> Speed in km/h. </summary>
    public float speed { get { return GetComponent<Rigidbody>().velocity.magnitude * 3.6f; } }
}

public class RCC_Camera : MonoBehaviour
{
}

public class RCC_EnterExitCar : MonoBehaviour
{
    public bool isPlayerIn;
    public Transform getOutPosition;

    GameObject player;

    public void Enter(GameObject player)
    {
        this.player = player;
        player.transform.position = transform.position;
        player.SetActive(false);
        isPlayerIn = true;
    }

    public void Exit()
    {
        player.transform.position = getOutPosition.position;
        player.transform.rotation = getOutPosition.rotation;
        player.SetActive(true);
        isPlayerIn = false;
    }
}
