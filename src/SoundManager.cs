/*
 * Plays every clip in AllAudioClips by index, in two ways. One-shot effects get a throwaway object
 * that SoundLifeTime is left to remove. Music and looping sounds are kept in AllBackGroundSounds,
 * keyed by clip index, so they can later be resumed, paused or stopped. The music and sound
 * settings in DataCenter gate and scale playback. lastPausedMusic remembers the one track paused
 * by hand so EnableBackgroundSound leaves it alone, and playing that index again clears the mark.
 * Callers reach the manager through the static Instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour
{
    public AudioClip[] AllAudioClips;

    /// <summary>
    /// Set in the constructor, so the most recently created manager is the one callers reach.
    /// </summary>
    public static SoundManager Instance;

    public GameObject audioobj;

    public int FireSound { get; set; }

    public SoundManager()
    {
        Instance = this;
    }

    private void Start()
    {
        FireSound = 0;
        // PlayUISoundIfEnabled plays UI sounds only while this is true.
        uiSoundEnabled = true;
    }

    /// <summary>
    /// One AudioSource per clip index; a second play request for the same index reuses the entry
    /// instead of creating another object.
    /// </summary>
    public Dictionary<int, AudioSource> AllBackGroundSounds = new Dictionary<int, AudioSource>();
    /// <summary>
    /// -1 means no track is held paused.
    /// </summary>
    private int lastPausedMusic = -1;

    public void PlayMainUIMusic()
    {
        PlayBackgroundSound(35);
    }

    public void StopMainUIMusic()
    {
        StopBackgroundSound(35);
    }

    public void PlayGameMusic()
    {
        // Level tracks sit in consecutive clip slots starting at 36, so level 2 plays clip 38.
        PlayBackgroundSound(36+DataCenter.Instance.Selectedlevel);
    }

    public void StopPlayGameMusic()
    {
        StopBackgroundSound(36+ DataCenter.Instance.Selectedlevel);
    }

    public bool uiSoundEnabled { get; set; }

    public void PlayUISoundIfEnabled(int i)
    {
        if(uiSoundEnabled)
        PlayUISound(i);
    }

    public void PlayGameEndMusic(bool playOrStop)
    {
        if(playOrStop)
       PlayBackgroundSound(87,false);
        else
            StopBackgroundSound(87);
    }

    public void PlayShortSound(Vector3 position, int soundIndex)
    {
        // Returns at once when sound volume is 0, so no object is created.
        if (DataCenter.Instance.SoundValue == 0)
        {
            return;
        }
        // 创建一个空物体并添加一个AudioSource组件
        GameObject soundGameObject = new GameObject();
        // 设置声音位置
        soundGameObject.transform.position = position;

        AudioSource newAudioSource = soundGameObject.AddComponent<AudioSource>();
        newAudioSource.clip = AllAudioClips[soundIndex];
        // Linear rolloff fades the clip to silence with distance from the listener instead of
        // following Unity's default logarithmic curve.
        newAudioSource.rolloffMode = AudioRolloffMode.Linear;
        newAudioSource.volume = DataCenter.Instance.SoundValue;
        newAudioSource.Play();

        // Removing the object after playback is left to SoundLifeTime.
        soundGameObject.AddComponent<SoundLifeTime>();
    }

    public void PlayShortSound(int soundIndex, GameObject parent)
    {
        if (DataCenter.Instance.SoundValue == 0)
        {
            return;
        }
        // 创建一个空物体并添加一个AudioSource组件
        GameObject soundGameObject = new GameObject();
        // 设置声音位置
        soundGameObject.transform.localPosition = parent.transform.localPosition;
        soundGameObject.transform.localPosition = Vector3.zero;

        AudioSource newAudioSource = soundGameObject.AddComponent<AudioSource>();
        newAudioSource.clip = AllAudioClips[soundIndex];
        newAudioSource.rolloffMode = AudioRolloffMode.Linear;
        newAudioSource.volume = DataCenter.Instance.SoundValue;
        newAudioSource.Play();

        soundGameObject.AddComponent<SoundLifeTime>();
    }

    public void PlayBackgroundSound(int soundIndex)
    {
        PlayBackgroundSound(soundIndex, true);
    }

    public void PlayBackgroundSound(int soundIndex, bool loop)
    {
        // An index that is already tracked is replayed only if the saved music volume is above 0,
        // and no new object is made; loop and volume keep the values first given.
        if (AllBackGroundSounds.ContainsKey(soundIndex))
        {
            if (soundIndex == lastPausedMusic)
            {
                lastPausedMusic = -1;
            }
            if (DataCenter.Instance.GetData().Musicvalue > 0)
            {
                AllBackGroundSounds[soundIndex].Play();
            }
            return;
        }
        GameObject soundGameObject = new GameObject();

        AudioSource newAudioSource = soundGameObject.AddComponent<AudioSource>();
        newAudioSource.clip = AllAudioClips[soundIndex];
        newAudioSource.loop = loop;
        newAudioSource.volume = DataCenter.Instance.MusicValue;
        newAudioSource.Play();

        // Stored so that pause, stop and EnableBackgroundSound can find the source by its index.
        AllBackGroundSounds.Add(soundIndex, newAudioSource);
    }
    public void PlaySkillSound(int soundIndex)
    {
        // Returns early when the index already has a source, so repeated skill calls do not stack
        // copies of a looping sound.
        if (AllBackGroundSounds.ContainsKey(soundIndex))
        {
            if (soundIndex == lastPausedMusic)
            {
                lastPausedMusic = -1;
            }
            return;
        }

        PlaySound(soundIndex, true);
    }
    public void PlaySound(int soundIndex, bool loop)
    {
        if (AllBackGroundSounds.ContainsKey(soundIndex))
        {
            if (soundIndex == lastPausedMusic)
            {
                lastPausedMusic = -1;
            }
            return;
        }
        GameObject soundGameObject = new GameObject();

        AudioSource newAudioSource = soundGameObject.AddComponent<AudioSource>();
        newAudioSource.clip = AllAudioClips[soundIndex];
        newAudioSource.loop = loop;
        // Unlike music, these looping sounds take the sound-effect volume.
        newAudioSource.volume = DataCenter.Instance.SoundValue;
        newAudioSource.Play();

        AllBackGroundSounds.Add(soundIndex, newAudioSource);
    }
    public void PauseBackgroundSound(int soundIndex)
    {
        // Toggles the track: a playing track is paused and a paused one resumed, and either way it
        // is marked as the held track.
        if (AllBackGroundSounds.ContainsKey(soundIndex))
        {
            if (AllBackGroundSounds[soundIndex].isPlaying)
            {
                AllBackGroundSounds[soundIndex].Pause();
            }
            else
            {
                AllBackGroundSounds[soundIndex].Play();
            }
            lastPausedMusic = soundIndex;
        }
    }

    public void StopBackgroundSound(int soundIndex)
    {
        if (AllBackGroundSounds.ContainsKey(soundIndex) && AllBackGroundSounds[soundIndex] != null)
        {
            // Destroying the object also removes its AudioSource, and the key is dropped so the
            // next play builds a fresh source.
            Destroy(AllBackGroundSounds[soundIndex].gameObject);
            AllBackGroundSounds.Remove(soundIndex);
        }
    }

    /// <summary>
    /// Mutes or unmutes all tracked sounds; the track paused by hand stays in whatever state
    /// PauseBackgroundSound left it.
    /// </summary>
    public void EnableBackgroundSound(bool enable)
    {
        foreach (int index in AllBackGroundSounds.Keys)
        {
            if (lastPausedMusic == index)
            {
                continue;
            }

            if (enable)
            {
                AllBackGroundSounds[index].Play();
            }
            else
            {
                AllBackGroundSounds[index].Pause();
            }
        }
    }

    private void PlayUISound(int soundIndex)
    {
        if (DataCenter.Instance.GetData().Soundvalue == 0)
        {
            return;
        }
        // 创建一个空物体并添加一个AudioSource组件
        GameObject soundGameObject = new GameObject();

        AudioSource newAudioSource = soundGameObject.AddComponent<AudioSource>();
        newAudioSource.clip = AllAudioClips[soundIndex];
        newAudioSource.volume = DataCenter.Instance.SoundValue;
        newAudioSource.Play();

        soundGameObject.AddComponent<SoundLifeTime>();
    }

    public void PlayOpenUISound(bool Open)
    {
        if (Open)
        {
            PlayUISound(3);
        }
        else
        {
            PlayUISound(10);
        }
    }

    public void PlayUnlockSound()
    {
        PlayUISound(78);
    }

    public void StopGameSound()
    {
        // The current level's track and every other tracked sound are destroyed, so later calls
        // create new sources for those indices.
        StopPlayGameMusic();
        foreach (AudioSource source in AllBackGroundSounds.Values)
        {
            if (source != null)
            {
                Destroy(source.gameObject);
            }
        }
        AllBackGroundSounds.Clear();
    }
}

/// <summary>
/// Fire sounds: Fire1 plus the gun's FireSound (0-7 equipment, 17/18 the heroes' own guns) is the clip index.
/// </summary>
public enum MusicAudioType
{
    Fire1 = 44
}

public static class SoundType
{
    // The score screen's track.
    public const int GameOverUI = 7;
}
