/*
 * Pools a fixed set of inspector-assigned AudioSources and wraps each in an AudioInfo that can run
 * a linear fade-in, a fade-out to stop or a fade-out to pause. Update advances every fading entry
 * once per frame against the shared master volume, so fades only progress while this component
 * updates. Play calls without an index choose a source through GetAudio and return that source's
 * index, which the indexed Play, Stop, Pause and UnPause overloads then accept. audioInfoList
 * keeps a fixed index order, while playedList is reordered on every pick so it acts as a
 * least-recently-picked queue.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// fadeType NONE means no fade is running, and Update skips the entry in that state.
    /// </summary>
    private class AudioInfo
    {
        public enum FadeType
        {
            NONE,
            FADE_IN,
            FADE_OUT,
            FADE_OUT_PAUSE
        }

        public AudioSource source { get; private set; }
        public FadeType fadeType { get; private set; }

        /// <summary>
        /// Both are in seconds; the elapsed time grows by Time.deltaTime on each FadeProcess call.
        /// </summary>
        private float fadeTime;
        private float fadeElapsedTime;

        public AudioInfo(AudioSource source)
        {
            this.source = source;
            this.fadeType = FadeType.NONE;
        }

        /// <summary>
        /// Clearing the fade stops an older fade from changing the volume later, and assigning clip
        /// lets GetAudioOneShot find this source again by clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip,float volume,float volumeScale)
        {
            fadeType = FadeType.NONE;
            source.volume = volume;
            source.clip = clip;
            source.PlayOneShot(clip,volumeScale);
        }

        /// <summary>
        /// With a positive fadeTime, SetFadeIn drops the volume just assigned to 0 and Update
        /// raises it again.
        /// </summary>
        public void Play(AudioClip clip, bool loop, float volume, float fadeTime)
        {
            fadeType = FadeType.NONE;

            source.volume = volume;
            source.clip = clip;
            source.loop = loop;

            if (fadeTime > 0)
            {
                SetFadeIn(fadeTime);
            }

            source.Play();
        }

        public void PlayDelayed(AudioClip clip, bool loop, float volume, float delay)
        {
            fadeType = FadeType.NONE;

            source.volume = volume;
            source.clip = clip;
            source.loop = loop;
            source.PlayDelayed(delay);
        }

        /// <summary>
        /// A source that is not playing cannot fade, so it is paused at once.
        /// </summary>
        public void Pause(float fadeTime = 0)
        {
            if (fadeTime > 0 && source.isPlaying)
            {
                SetFadeOutPause(fadeTime);
            }
            else
            {
                fadeType = FadeType.NONE;
                source.Pause();
            }
        }

        /// <summary>
        /// The volume is reset to the master level first because a fade-out pause left it near 0.
        /// </summary>
        public void UnPause(float volume, float fadeTime = 0)
        {
            fadeType = FadeType.NONE;
            source.volume = volume;
            if (fadeTime > 0)
            {
                SetFadeIn(fadeTime);
            }
            source.UnPause();
        }

        public void Stop(float fadeTime)
        {
            if (fadeTime > 0 && source.isPlaying)
            {
                SetFadeOut(fadeTime);
            }
            else
            {
                fadeType = FadeType.NONE;
                source.Stop();
            }
        }

        /// <summary>
        /// If the clip has ended or was stopped elsewhere, the fade is cancelled and the volume
        /// restored so the next play is not silent.
        /// </summary>
        public void FadeProcess(float volume)
        {
            if (source.isPlaying == false)
            {
                fadeType = FadeType.NONE;
                source.volume = volume;
                return;
            }

            if (fadeType == FadeType.FADE_IN)
            {
                fadeElapsedTime += Time.deltaTime;
                if (fadeElapsedTime >= fadeTime)
                {
                    fadeType = FadeType.NONE;
                    source.volume = volume;
                }
                else
                {
                    // Example: master 1.0, fadeTime 2 s and 0.5 s elapsed give a volume of 0.25.
                    float fadeVolume = volume * (fadeElapsedTime / fadeTime);
                    source.volume = fadeVolume;
                }
            }
            else if(fadeType == FadeType.FADE_OUT || fadeType == FadeType.FADE_OUT_PAUSE)
            {
                fadeElapsedTime += Time.deltaTime;
                if (fadeElapsedTime >= fadeTime)
                {
                    // The type is saved because fadeType is cleared before choosing between Stop
                    // and Pause.
                    FadeType endedFadeType = fadeType;
                    fadeType = FadeType.NONE;
                    if (endedFadeType == FadeType.FADE_OUT)
                    {
                        source.Stop();
                    }
                    else
                    {
                        source.Pause();
                    }
                }
                else
                {
                    // Example: master 0.8, fadeTime 2 s and 1.5 s elapsed give 0.8 × 0.25 = 0.2.
                    float fadeVolume = volume * (1.0f - (fadeElapsedTime / fadeTime));
                    source.volume = fadeVolume;
                }
            }
        }

        private void SetFadeIn(float fadeTime)
        {
            this.fadeType = FadeType.FADE_IN;
            this.fadeTime = fadeTime;
            this.fadeElapsedTime = 0;
            source.volume = 0.0f;
        }

        private void SetFadeOut(float fadeTime)
        {
            this.fadeType = FadeType.FADE_OUT;
            this.fadeTime = fadeTime;
            this.fadeElapsedTime = 0;
        }

        private void SetFadeOutPause(float fadeTime)
        {
            this.fadeType = FadeType.FADE_OUT_PAUSE;
            this.fadeTime = fadeTime;
            this.fadeElapsedTime = 0;
        }
    }

    /// <summary>
    /// The array length fixes the valid index range, 0 to audioSourcesLength − 1, for every indexed
    /// overload.
    /// </summary>
    [SerializeField]
    private AudioSource[] audioSources;

    private List<AudioInfo> audioInfoList = new List<AudioInfo>();
    /// <summary>
    /// Holds the same objects as audioInfoList; GetAudio moves each picked entry to the end.
    /// </summary>
    private List<AudioInfo> playedList    = new List<AudioInfo>();
    
    private float _volume;
    public  float volume
    {
        get{ return _volume; }
        set
        {
            // Example: 1.5 becomes 1. The value is also written to sources that are mid-fade, and
            // their next FadeProcess frame overwrites it.
            _volume = Mathf.Clamp01(value);
            foreach (AudioSource audioSource in audioSources)
            {
                audioSource.volume = _volume;
            }
        }
    }

    public bool mute
    {
        get
        {
            // The getter reports true only when every source is muted; an empty array also gives
            // true.
            bool value = true;
            foreach (AudioSource audioSource in audioSources)
            {
                if(audioSource.mute == false)
                {
                    value = false;
                    break;
                }
            }
            return value;
        }
        set
        {
            foreach (AudioSource audioSource in audioSources)
            {
                audioSource.mute = value;
            }
        }
    }

    public int audioSourcesLength
    {
        get{ return audioSources.Length; }
    }

    #region Unity functions

    void Awake()
    {
        // Set through the property so every source starts at full volume before the wrappers are
        // built.
        volume = 1;
        for (int i = 0; i < audioSources.Length; i++)
        {
            AudioInfo audioInfo = new AudioInfo (audioSources[i]);
            audioInfoList.Add (audioInfo);
            playedList.Add (audioInfo);
        }
    }

    void Update()
    {
        foreach(AudioInfo audioInfo in audioInfoList)
        {
            if(audioInfo.fadeType != AudioInfo.FadeType.NONE)
            {
                audioInfo.FadeProcess(volume);
            }
        }
    }

    #endregion

    #region SE play functions ------------------------------

    /// <summary>
    /// Returns -1 only when there are no sources. Otherwise a source is always taken, which can cut
    /// off the oldest playing sound.
    /// </summary>
    public int Play(AudioClip clip, bool loop ,float fadeTime = 0)
    {
        int ret = -1;
        AudioInfo audioInfo = GetAudio ();
        if(audioInfo != null)
        {
            audioInfo.Play(clip, loop, volume, fadeTime);
            ret = audioInfoList.IndexOf(audioInfo);
        }
        return ret;
    }
    /// <summary>
    /// Indexed calls do not reorder playedList, so GetAudio can later give this source to another
    /// caller once it is idle.
    /// </summary>
    public void Play(int index, AudioClip clip, bool loop, float fadeTime = 0)
    {
        AudioInfo audioInfo = audioInfoList [index];
        audioInfo.Play(clip, loop, volume, fadeTime);
    }
    /// <summary>
    /// Replays the source's last clip and loop setting; nothing happens if no clip was ever
    /// assigned.
    /// </summary>
    public void Play(int index, float fadeTime = 0)
    {
        AudioInfo audioInfo = audioInfoList [index];
        if(audioInfo.source.clip != null)
        {
            audioInfo.Play(audioInfo.source.clip, audioInfo.source.loop, volume, fadeTime);
        }
    }

    public int PlayDelaly(AudioClip clip, bool loop, float delay)
    {
        int ret = -1;
        AudioInfo audioInfo = GetAudio ();
        if(audioInfo != null)
        {
            audioInfo.PlayDelayed(clip, loop, volume, delay);
            ret = audioInfoList.IndexOf(audioInfo);
        }
        return ret;
    }
    public void PlayDelaly(int index, AudioClip clip, bool loop, float delay)
    {
        AudioInfo audioInfo = audioInfoList [index];
        audioInfo.PlayDelayed(clip, loop, volume, delay);
    }
    public void PlayDelaly(int index, float delay)
    {
        AudioInfo audioInfo = audioInfoList [index];
        if(audioInfo.source.clip != null)
        {
            audioInfo.PlayDelayed(audioInfo.source.clip, audioInfo.source.loop, volume, delay);
        }
    }

    /// <summary>
    /// A source already holding the same clip is reused even while it plays, so repeated shots of
    /// one clip overlap on a single source.
    /// </summary>
    public void PlayOneShot(AudioClip clip, float volumeScale = 1)
    {
        AudioInfo audioInfo = GetAudioOneShot (clip);
        if(audioInfo != null)
        {
            audioInfo.PlayOneShot(clip,volume,volumeScale);
        }
    }

    #endregion

    #region SE status functions ----------------------

    public bool isPlaying()
    {
        bool value = false;
        foreach(AudioInfo audioInfo in audioInfoList)
        {
            if(audioInfo.source.isPlaying)
            {
                value = true;
                break;
            }
        }
        return value;
    }

    public bool isPlaying(AudioClip clip)
    {
        bool value = false;
        foreach(AudioInfo audioInfo in audioInfoList)
        {
            if(audioInfo.source.clip == clip && audioInfo.source.isPlaying)
            {
                value = true;
                break;
            }
        }
        return value;
    }

    public bool isPlaying(int index)
    {
        bool value = false;
        AudioInfo audioInfo = audioInfoList [index];
        if(audioInfo.source.isPlaying)
        {
            value = true;
        }
        return value;
    }

    #endregion

    #region SE stop functions --------------------------

    /// <summary>
    /// Every source whose last clip matches is stopped, and idle ones stop at once without a fade.
    /// </summary>
    public void Stop(AudioClip clip, float fadeTime = 0)
    {
        foreach (AudioInfo audioInfo in audioInfoList)
        {
            if (audioInfo.source.clip == clip)
            {
                audioInfo.Stop(fadeTime);
            }
        }
    }

    public void Stop(int index,float fadeTime = 0)
    {
        AudioInfo audioInfo = audioInfoList [index];
        audioInfo.Stop (fadeTime);
    }

    public void StopAll(float fadeTime = 0)
    {
        foreach (AudioInfo audioInfo in audioInfoList)
        {
            audioInfo.Stop(fadeTime);
        }
    }

    #endregion

    #region SE Pause functions --------------------------

    public void Pause(AudioClip clip, float fadeTime = 0)
    {
        foreach (AudioInfo audioInfo in audioInfoList)
        {
            if (audioInfo.source.clip == clip)
            {
                audioInfo.Pause(fadeTime);
            }
        }
    }

    public void Pause(int index, float fadeTime = 0)
    {
        AudioInfo audioInfo = audioInfoList [index];
        audioInfo.Pause (fadeTime);
    }

    /// <summary>
    /// Sources that are not playing are paused immediately, with no fade.
    /// </summary>
    public void PauseAll(float fadeTime = 0)
    {
        foreach (AudioInfo audioInfo in audioInfoList)
        {
            audioInfo.Pause(fadeTime);
        }
    }

    #endregion

    #region SE UnPause functions --------------------------

    /// <summary>
    /// Each matching source returns to the master volume, with an optional fade-in from 0.
    /// </summary>
    public void UnPause(AudioClip clip, float fadeTime = 0)
    {
        foreach (AudioInfo audioInfo in audioInfoList)
        {
            if (audioInfo.source.clip == clip)
            {
                audioInfo.UnPause(volume,fadeTime);
            }
        }
    }

    public void UnPause(int index, float fadeTime = 0)
    {
        AudioInfo audioInfo = audioInfoList [index];
        audioInfo.UnPause (volume, fadeTime);
    }

    public void UnPauseAll(float fadeTime = 0)
    {
        foreach (AudioInfo audioInfo in audioInfoList)
        {
            audioInfo.UnPause(volume,fadeTime);
        }
    }

    #endregion

    #region Other Methods

    /// <summary>
    /// Example: playedList A, B, C with only B idle picks B and gives A, C, B; if all play, A is
    /// picked and the list becomes B, C, A.
    /// </summary>
    private AudioInfo GetAudio()
    {
        AudioInfo ret = null;
        foreach (AudioInfo audioInfo in playedList)
        {
            if(audioInfo.source.isPlaying == false)
            {
                ret = audioInfo;
                break;
            }
        }
        if(ret == null && playedList.Count > 0)
        {
            ret = playedList [0];
        }
        if(ret != null)
        {
            playedList.Remove(ret);
            playedList.Add(ret);
        }
        return ret;
    }
    /// <summary>
    /// When no source holds the clip, selection falls back to GetAudio and its idle-first order.
    /// </summary>
    private AudioInfo GetAudioOneShot(AudioClip clip)
    {
        AudioInfo ret = null;
        foreach (AudioInfo audioInfo in playedList)
        {
            if(audioInfo.source.clip == clip)
            {
                ret = audioInfo;
                break;
            }
        }
        if(ret != null)
        {
            playedList.Remove(ret);
            playedList.Add(ret);
        }
        else
        {
            ret = GetAudio();
        }
        return ret;
    }

    #endregion
}
