/*
 * Keeps one menu music and effects player alive across scene loads. The first instance to wake
 * becomes the static instance and survives through DontDestroyOnLoad, and any later copy destroys
 * its own object. It uses its first two AudioSources for looping music and for one-shot cheer and
 * cash sounds, checked against PlayerData's switches.
 */
using UnityEngine;

// 菜单的音乐和音效，全游戏只有一个
public class BGM_SFX_Controller : MonoBehaviour
{
    private static BGM_SFX_Controller instance;

    public AudioClip bgmClip;
    public AudioClip cheerClip;
    public AudioClip cashClip;

    private AudioSource bgmAudioSource;
    private AudioSource sfxAudioSource;

    public static BGM_SFX_Controller GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        AudioSource[] audioSources = GetComponents<AudioSource>();
        bgmAudioSource = audioSources[0];
        sfxAudioSource = audioSources[1];
        bgmAudioSource.clip = bgmClip;
        bgmAudioSource.loop = true;
    }

    void Start()
    {
        // The instance check keeps a copy that is being destroyed, whose sources were never
        // assigned, from starting music.
        if (instance == this && PlayerData.GetBGMOn())
        {
            playBGM();
        }
    }

    public void playBGM()
    {
        // Skipping Play while the track is playing keeps a return to the menu from restarting it.
        if (!bgmAudioSource.isPlaying)
        {
            bgmAudioSource.Play();
        }
    }

    public void stopBGM()
    {
        bgmAudioSource.Stop();
    }

    public void PlayCheerSound()
    {
        PlaySFX(cheerClip);
    }

    public void PlayCashSound()
    {
        PlaySFX(cashClip);
    }

    private void PlaySFX(AudioClip clip)
    {
        if (PlayerData.GetSFXOn())
        {
            sfxAudioSource.PlayOneShot(clip);
        }
    }
}
