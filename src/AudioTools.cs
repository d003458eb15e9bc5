/*
 * Plays sounds and music on two AudioSource objects, each made on first use under one shared
 * "AudioTools" game object. PlaySound and PlayMusic pass their source to Play, which asks
 * ResourceManager for the clip and only sets up and starts the source in the load callback.
 */
using UnityEngine;

/// <summary>
/// Plays sounds and music; each clip loads through ResourceManager.
/// </summary>
public class AudioTools
{
    private static AudioSource m_sound;
    private static AudioSource m_music;

    private static AudioSource CreateSource(string name)
    {
        // Reusing a root that already exists keeps both sources under one parent.
        GameObject root = GameObject.Find("AudioTools");
        if (root == null)
        {
            root = new GameObject("AudioTools");
        }
        GameObject go = new GameObject(name);
        go.transform.parent = root.transform;
        return go.AddComponent<AudioSource>();
    }

    private static void Play(AudioSource source, string name, float volume, float pitch, bool loop)
    {
        // Playback waits for this callback, so the clip is read from ResourceManager only after
        // its name has been stored there. A new clip replaces the one on the shared source.
        ResourceManager.Instance.CreateResource(name, (int resid, object param) =>
        {
            source.clip = ResourceManager.Instance.GetObjectResource(name) as AudioClip;
            source.volume = volume;
            source.pitch = pitch;
            source.loop = loop;
            source.Play();
        });
    }

    public static void PlaySound(string name, float volume, float pitch)
    {
        if (m_sound == null)
        {
            m_sound = CreateSource("sound");
        }
        Play(m_sound, name, volume, pitch, false);
    }

    public static void PlayMusic(string name, float volume, bool loop)
    {
        if (m_music == null)
        {
            m_music = CreateSource("music");
        }
        // Music always plays at pitch 1.
        Play(m_music, name, volume, 1f, loop);
    }

    public static void StopMusic()
    {
        if (m_music != null)
        {
            m_music.Stop();
        }
    }
}
