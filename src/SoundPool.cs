using UnityEngine;

/// <summary>
/// Sound effects of a level, one pool in each level scene; the newest one is the instance. Clips
/// are played through GUISoundPool, whose sound switch is kept in step with this one.
/// </summary>
public class SoundPool : MonoBehaviour
{
    // References to each array of sounds that may be played
    public AudioClip[] heroJump;
    public AudioClip[] heroHurt;
    public AudioClip[] enemyAttack;
    public AudioClip[] enemyHurt;
    public AudioClip[] enemyDeath;
    public AudioClip[] coinPickup;

    public static SoundPool instance;

    public static bool soundsEnabled = true;

    void Awake()
    {
        instance = this;
    }

    public void PlayClip(AudioClip[] array, AudioClip clip = null, float volume = 0f)
    {
        if (!soundsEnabled)
            return;

        GUISoundPool.instance.PlayClip(array, clip, volume);
    }

    public void PlayHeroHurt(AudioClip clip = null)
    {
        PlayClip(heroHurt, clip);
    }

    public void PlayEnemyAttack(AudioClip clip = null)
    {
        PlayClip(enemyAttack, clip);
    }

    public void PlayEnemyHurt(AudioClip clip = null)
    {
        PlayClip(enemyHurt, clip);
    }

    public void PlayEnemyDeath(AudioClip clip = null)
    {
        PlayClip(enemyDeath, clip);
    }

    public void PlayCoinPickup()
    {
        PlayClip(coinPickup);
    }
}
