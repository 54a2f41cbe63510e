/*
 * Plays looping music and one-shot effects through two AudioSources added by Create, which must
 * run before any other call and adds them only once. Music plays only while MusicEnabled is set,
 * and PauseBackGround pauses only when the given clip is the loaded one.
 */
using UnityEngine;

public class SoundManager : Singleton<SoundManager>
{
    public bool MusicEnabled;

    AudioSource music, effects;

    public void Create()
    {
        if (music == null)
        {
            music = gameObject.AddComponent<AudioSource>();
            music.loop = true;
            effects = gameObject.AddComponent<AudioSource>();
        }
    }

    public void PlayBackgroundMusic(AudioClip clip)
    {
        if (MusicEnabled)
        {
            music.clip = clip;
            music.Play();
        }
    }

    public void PauseBackGround(AudioClip clip)
    {
        if (music.clip == clip)
        {
            music.Pause();
        }
    }

    public void StopbackGroundMusic()
    {
        music.Stop();
    }

    public void PlayEffect(AudioClip clip)
    {
        effects.PlayOneShot(clip);
    }
}
