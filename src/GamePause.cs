using UnityEngine;

public class GamePause : MobileBehaviour
{
    public delegate void PauseDelegate(bool isGamePaused);
    /// <summary> Global game static event that get raise every time game either enter pause or return from it </summary>
    public static event PauseDelegate onGamePaused;

    /// <summary> Read only field tracks the game pause state </summary>
    public static bool Paused { get; private set; }

    public RectTransform pauseUI;

    [Space, Range(0, 1)]
    public float audioVolumeAtPause = 0;

    [Space]
    public bool pauseInMultiplayer = false;

    [Space]
    public bool OnLostFocusInEditor = true;

    void Awake()
    {
        SetPause(false);
    }

    /// <summary>
    /// Sets the pause flag, time scale, pause UI and audio volume together, then notifies
    /// listeners.
    /// </summary>
    public void SetPause(bool value)
    {
        Paused = value;

        // Online, time is frozen only when pauseInMultiplayer is set, because stopping time
        // locally would not stop the other players.
        if (PhotonNetwork.connected)
            Time.timeScale = value && pauseInMultiplayer ? 0 : 1;
        else
            Time.timeScale = value ? 0 : 1;
        
        pauseUI.gameObject.SetActive(value);
        AudioListener.volume = value ? audioVolumeAtPause : 1;

        if (onGamePaused != null)
            onGamePaused(value);
    }

    protected override void OnApplicationFocus(bool focused)
    {
        base.OnApplicationFocus(focused);

        // Auto-pauses when focus is lost, except while the on-screen keyboard is open, since it
        // takes focus itself.
        if (!focused && !Paused && !TouchScreenKeyboard.visible)
            SetPause(true);
    }
}
