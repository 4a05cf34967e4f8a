/*
 * Keeps one clip per game sound, plus a set of hit clips, and plays them through the AudioSource
 * on its own object. Each public method passes its clip to MakeSound, which uses PlayOneShot, so a
 * new sound overlaps any sound still playing instead of cutting it off.
 */
using UnityEngine;

/// <summary>
/// Plays each game sound once through this object's AudioSource.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;
    public AudioClip[] hitSounds;
    public AudioClip hit1Sound;
    public AudioClip missSound;
    public AudioClip clickSound;
    public AudioClip switchSound;
    public AudioClip unlockSound;
    public AudioClip healSound;
    public AudioClip swordSound;
    public AudioClip explosionSound;
    public AudioClip blastSound;
    public AudioClip smallBlastSound;
    public AudioClip skillSound;
    AudioSource source;

    void Awake()
    {
        Instance = this;
        // This is read once. On an object without an AudioSource it stays null, and every play
        // call then throws.
        source = GetComponent<AudioSource>();
    }

    void MakeSound(AudioClip clip)
    {
        source.PlayOneShot(clip);
    }

    public void MakeRandomHitSound()
    {
        // Random.Range on ints excludes max, so with the three clips Scenes gives, the index is 0,
        // 1 or 2.
        MakeSound(hitSounds[Random.Range(0, hitSounds.Length)]);
    }

    public void MakeHit1Sound()
    {
        MakeSound(hit1Sound);
    }

    public void MakeMissSound()
    {
        MakeSound(missSound);
    }

    public void MakeClickSound()
    {
        MakeSound(clickSound);
    }

    public void MakeSwitchSound()
    {
        MakeSound(switchSound);
    }

    public void MakeUnlockSound()
    {
        MakeSound(unlockSound);
    }

    public void MakeHealSound()
    {
        MakeSound(healSound);
    }

    public void MakeSwordSound()
    {
        MakeSound(swordSound);
    }

    public void MakeExplosionSound()
    {
        MakeSound(explosionSound);
    }

    public void MakeBlastSound()
    {
        MakeSound(blastSound);
    }

    public void MakeSmallBlastSound()
    {
        MakeSound(smallBlastSound);
    }

    public void MakeSkillSound()
    {
        MakeSound(skillSound);
    }
}
