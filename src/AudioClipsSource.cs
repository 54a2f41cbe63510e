/*
 * Keeps one holder of Inspector-assigned audio clips alive across scene loads, reachable through
 * the static Instance; a later copy destroys its own GameObject on Awake.
 */
using UnityEngine;

public class AudioClipsSource : MonoBehaviour
{

    // Awake is called when the script instance is being loaded.
    void Awake()
    {
        // This runs on every Awake, including a duplicate's Awake just before that duplicate is
        // destroyed.
        Singleton<SoundManager>.Instance.Create();
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }

    }
    public static AudioClipsSource Instance
    {
        get;
        private set;
    }
    public AudioClip _BackGroundMusicMainMenu;
    public AudioClip _BackGroundMusicGP;
    public AudioClip _ButtonPressed;
    public AudioClip _LevelFailed;
    public AudioClip _LevelPass;
    public AudioClip typewritterEfect;
    public AudioClip Shoot;
    public AudioClip Punch;
    public AudioClip Convert;
    public AudioClip Death;
}
