using UnityEngine;
using Xunit;

// The engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays on a freshly loaded scene 0, the player on foot, driven by the example's commands.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        GameState.IsPlayerInCar = false;
        PhotonNetwork.connected = false;
        TouchScreenKeyboard.visible = false;
        GameScenes.Load();
    }

    protected const string EnterCar = "call GlobalEvents OnPlayerInCarStateChanged true car";
    protected const string Frame = "wait 0.015625";

    protected static string Run(params string[] lines)
    {
        string output = null;
        foreach (var line in lines) output = Commands.Run(line);
        return output;
    }

    protected static GameObject Find(string name) { return Commands.Find(name); }
    protected static T Get<T>(string name) { return Find(name).GetComponent<T>(); }
    protected static string Text(string name) { return Get<UnityEngine.UI.Text>(name).text; }
    protected static int Money { get { return Get<PlayerMoney>("money").Money; } }
    protected static int Stage(string name) { return Get<Animator>(name).GetInteger("stage"); }
}
