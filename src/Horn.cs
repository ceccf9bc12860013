/*
 * Plays and stops the AudioSource in source, which must be assigned first.
 */
using UnityEngine;

public class Horn : MonoBehaviour
{
    public AudioSource source;

    public void Play()
    {
        source.Play();
    }

    public void Stop()
    {
        source.Stop();
    }
}
