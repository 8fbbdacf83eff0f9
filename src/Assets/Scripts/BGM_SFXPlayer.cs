/*
 * Plays the game scene's looping music and one-shot effects through the first two AudioSources on
 * its object, each gated by PlayerData's saved switches. Awake stores the latest instance in a
 * static field and binds the music clip, so both sources must exist before it runs. playSlillSound
 * plays a clip and sets both volumes back to 1 once the clip's length has passed.
 */
using System.Collections;
using UnityEngine;

// 游戏场景的声音播放器
public class BGM_SFXPlayer : MonoBehaviour
{
    public static BGM_SFXPlayer playerInstance;

    public AudioClip bgmClip;
    private AudioSource bgmAudioSource;
    private AudioSource sfxAudioSource;

    void Awake()
    {
        playerInstance = this;
        AudioSource[] audioSources = GetComponents<AudioSource>();
        bgmAudioSource = audioSources[0];
        sfxAudioSource = audioSources[1];
        bgmAudioSource.clip = bgmClip;
        bgmAudioSource.loop = true;
    }

    void Start()
    {
        if (PlayerData.GetBGMOn())
        {
            bgmAudioSource.Play();
        }
    }

    public void PlaySound(AudioClip clip)
    {
        if (PlayerData.GetSFXOn())
        {
            sfxAudioSource.PlayOneShot(clip);
        }
    }

    public void setBgmVolume(float volume)
    {
        bgmAudioSource.volume = volume;
    }

    public void setSFXVolume(float volume)
    {
        sfxAudioSource.volume = volume;
    }

    // 播放技能语音，播完之后音量恢复
    public void playSlillSound(AudioClip clip)
    {
        PlaySound(clip);
        StartCoroutine(RestoreVolume(clip ? clip.length : 0));
    }

    IEnumerator RestoreVolume(float delay)
    {
        yield return new WaitForSeconds(delay);
        setBgmVolume(1);
        setSFXVolume(1);
    }
}
