using UnityEngine;
using System.Timers;
using System;

public class GameTimer : MonoBehaviour
{
    static string PrefsTag { get { return "first_launch_date".GetHashCode().ToString(); } }

    public static long TimeSinceFirstLaunch { get { return Now - FirstLaunchDate; } }

    public static long Now { get { return DateTime.UtcNow.Ticks; } }

    public static long FirstLaunchDate
    {
        get
        {
            if (!PlayerPrefs.HasKey(PrefsTag))
            {
                ExtendedPrefs.SetLong(PrefsTag, Now);
                mFirstLaunchDate = Now;
            }
            else mFirstLaunchDate = ExtendedPrefs.GetLong(PrefsTag);
            return mFirstLaunchDate;
        }
    }

    static long mFirstLaunchDate = 0;

    void Awake()
    {
#if !UNITY_EDITOR

        if (!PlayerPrefs.HasKey(PrefsTag))
            ExtendedPrefs.SetLong(PrefsTag, Now);
#endif
    }
}
