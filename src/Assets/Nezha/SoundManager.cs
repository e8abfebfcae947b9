/*
 * Plays looping background music and one-shot effects through two AudioSources handed in by Init,
 * and keeps both volumes in PlayerPrefs. Other code reaches the first-awakened component through
 * Instance, calls Init once with both sources, then plays clips either by Resources name or by
 * AudioClip. The volume properties write straight to the sources, so they must not be set before
 * Init has supplied them.
 */
using System;
using UnityEngine;

/// <summary>
/// 声音管理
/// </summary>
public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// 背景音乐的音量键
    /// </summary>
    public const string MusicVolumeKey = "MusicVolume";

    /// <summary>
    /// 音效的音量键
    /// </summary>
    public const string SoundVolumeKey = "SoundVolume";

    /// <summary>
    /// 声音管理
    /// </summary>
    private static SoundManager _instance;

    /// <summary>
    /// 背景音乐的音频源
    /// </summary>
    private AudioSource m_MusicSoure;

    /// <summary>
    /// 音效的音频源
    /// </summary>
    private AudioSource m_SoundSoure;

    /// <summary>
    /// 背景音乐
    /// </summary>
    public AudioClip bgMusic;

    /// <summary>
    /// 开关声音音效
    /// </summary>
    public AudioClip bgSound;

    /// <summary>
    /// 开关音效数量
    /// </summary>
    private int EfSound = 1;

    /// <summary>
    /// 背景音乐的音量大小
    /// </summary>
    private float m_MusicVolume = 1.0f;

    /// <summary>
    /// 音效的音量大小
    /// </summary>
    private float m_SoundVolume = 1.0f;

    /// <summary>
    /// 声音音量
    /// </summary>
    public float MusicVolume
    {
        get { return m_MusicVolume; }
        // Assigning stores the value, applies it to the music source and saves it under
        // MusicVolumeKey, so the level is restored by the next Init.
        set
        {
            m_MusicVolume = value;
            ChangeMusicVolume(value);
        }
    }

    /// <summary>
    /// 音效音量
    /// </summary>
    public float SoundVolume
    {
        get { return m_SoundVolume; }
        // Same path as MusicVolume: field, then sound source, then PlayerPrefs under
        // SoundVolumeKey.
        set
        {
            m_SoundVolume = value;
            ChangeSoundVolume(value);
        }
    }

    public static SoundManager Instance { get { return _instance; } }

    void Awake()
    {
        // Only the first instance to awake is registered; later copies still run, but Instance
        // keeps returning the first one.
        if (_instance == null)
        {
            _instance = this;
        }

    }

    void Start()
    {

    }

    void OnGUI()
    {

    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="music">背景音乐</param>
    /// <param name="sound">音效</param>
    public void Init(AudioSource music, AudioSource sound)
    {
        // Sources are stored before the volume setters run, because those setters write to the
        // sources.
        m_MusicSoure = music;
        m_SoundSoure = sound;
        try
        {
            // A missing key yields 1.0, full volume, and setting the property writes the value
            // back to PlayerPrefs.
            float volume = PlayerPrefs.GetFloat(MusicVolumeKey, 1.0f);
            MusicVolume = volume;
        }
        catch (Exception)
        {
            float volume = 1.0f;
            MusicVolume = volume;
        }
        finally
        {
            // Runs whether or not the volume restore succeeded, starting the clip at Resources
            // path Sound/bg_plaza on loop.
            this.PlayMusic("bg_plaza");
        }

        try
         {
            float volume = PlayerPrefs.GetFloat(SoundVolumeKey, 1.0f);
            SoundVolume = volume;
        }
        catch(Exception)
        {
            float volume = 1.0f;
            SoundVolume = volume;
        }
    }


    /// <summary>
    /// 循环播放音乐
    /// </summary>
    /// <param name="music"></param>
    public void PlayMusic(string music)
    {
        // The name is a path inside a Resources folder, e.g. "Button" loads Sound/Button.
        AudioClip audioClip = Resources.Load<AudioClip>("Sound/" + music);
        PlayMusic(audioClip);
    }


    /// <summary>
    /// 循环播放音乐
    /// </summary>
    /// <param name="music"></param>
    public void PlayMusic(AudioClip music)
    {
        // Without Init there is no source, so the call only logs a warning and returns.
        if (m_MusicSoure == null)
        {
            Debug.LogWarning("没找到音乐源");
            return;
        }
        // Stopping first lets a new track replace the current one from its start.
        m_MusicSoure.Stop();
        m_MusicSoure.clip = music;
        m_MusicSoure.loop = true;
        m_MusicSoure.Play();
    }

    /// <summary>
    /// 播放一次的音效
    /// </summary>
    /// <param name="sound"></param>
    public void PlaySound(string sound)
    {
        AudioClip audioClip = Resources.Load<AudioClip>("Sound/" + sound);
        PlaySound(audioClip);
    }

    /// <summary>
    /// 播放一次的音效
    /// </summary>
    /// <param name="sound"></param>
    public void PlaySound(AudioClip sound)
    {
        if (m_SoundSoure == null)
        {
            Debug.LogWarning("没找到音效源");
            return;
        }
        // With a single effect source, each new effect cuts off the one still playing.
        m_SoundSoure.Stop();
        m_SoundSoure.clip = sound;
        m_SoundSoure.loop = false;
        m_SoundSoure.Play();
    }


    /// <summary>
    /// 修改音量
    /// </summary>
    /// <param name="volume"></param>
    private void ChangeMusicVolume(float volume)
    {
        m_MusicSoure.volume = volume;
        PlayerPrefs.SetFloat(MusicVolumeKey, volume);
    }

    /// <summary>
    /// 修改音量
    /// </summary>
    /// <param name="volume"></param>
    private void ChangeSoundVolume(float volume)
    {
        m_SoundSoure.volume = volume;
        PlayerPrefs.SetFloat(SoundVolumeKey, volume);
    }

    /// <summary>
    /// 播放button 声音
    /// </summary>
    public void PlayButtonSound()
    {
        PlaySound("Button");
    }
}
