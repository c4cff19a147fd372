using UnityEngine;

/// <summary>
/// One click, buy or cash sound is played through this object's AudioSource.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class GUISoundPool : MonoBehaviour
{
    // References to each array of sounds that may be played
    public AudioClip[] clickSounds;
    public AudioClip[] buySounds;
    public AudioClip[] cashSounds;

    /// <summary>
    /// Object tagged GUIMusic; may be absent, so every use checks for null.
    /// </summary>
    static GameObject guiMusic;

    // Singleton instance
    public static GUISoundPool instance;

    // Default volume of all sounds
    public float defaultVolume = 0.8f;

    public static bool soundsEnabled = true;
    static bool musicEnabled = true;

    void Awake()
    {
        // The first instance wins; later ones do not replace it, but they still reapply the music
        // setting.
        if (instance == null)
        {
            instance = this;
        }

        // Missing preference defaults to 1, meaning music on.
        musicEnabled = PlayerPrefs.GetInt("music", 1) != 0;

        guiMusic = GameObject.FindWithTag("GUIMusic");
        if (guiMusic != null)
        {
            if (musicEnabled)
                guiMusic.audio.Play();
            else
                guiMusic.audio.Stop();
        }
    }

    public static void SetMusicStatus(bool enabled)
    {
        musicEnabled = enabled;
        if (guiMusic != null)
        {
            if (musicEnabled)
                guiMusic.audio.Play();
            else
                guiMusic.audio.Stop();
        }
    }

    // Pick a random clip from the given array and return it.
    AudioClip PickRandom(AudioClip[] array)
    {
        // Return null if the array is empty
        if (array == null || array.Length == 0) return null;

        // Pick a random index
        return array[Random.Range(0, array.Length)];
    }

    /// <summary>
    /// A volume of exactly 0 means the default, so a silent one-shot cannot be requested; an empty
    /// array with no clip plays nothing.
    /// </summary>
    public void PlayClip(AudioClip[] array, AudioClip clip = null, float volume = 0f)
    {
        if (!soundsEnabled)
            return;

        // If the volume is zero, use the default volume instead
        if (volume == 0f) volume = defaultVolume;

        // If the clip was not specified, pick a random clip
        if (clip == null) clip = PickRandom(array);

        // If we have a valid clip to play, play it!
        if (clip) audio.PlayOneShot(clip, volume);
    }

    public void PlayClick(AudioClip clip = null)
    {
        PlayClip(clickSounds, clip);
    }

    public void PlayBuy(AudioClip clip = null)
    {
        PlayClip(buySounds, clip);
    }

    public void PlayCash(AudioClip clip = null)
    {
        PlayClip(cashSounds, clip);
    }
}
