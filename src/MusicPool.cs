using UnityEngine;

/// <summary>
/// The level's music, one in each level scene; it plays only while music is on.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class MusicPool : MonoBehaviour
{
    public static bool musicEnabled = true;

    void Update()
    {
        if (musicEnabled && !audio.isPlaying)
            audio.Play();
        else if (!musicEnabled && audio.isPlaying)
            audio.Stop();
    }
}
