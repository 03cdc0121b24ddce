/*
 * Plays one-shot and looping sounds through AudioSource components added to this GameObject. Play
 * queues one-shot clips per frame with a repeat count, and LateUpdate drains that queue under a
 * per-frame cap, carrying part of what is left into the next frame. PlayAudio reuses an idle
 * source for the same clip or adds a new one, so each clip's pool grows with overlapping plays.
 * Looping sounds are counted per clip: the first PlayLoop starts its source and the StopLoop that
 * brings the count back to zero stops it. String IDs resolve through the AudioLoader created by
 * LoadAudio, so LoadAudio must run before any ID-based call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    private static AudioManager instance;

    /// <summary>
    /// One-shot source pools keyed by the clip's hash code; each list holds every source ever
    /// created for that clip.
    /// </summary>
    private Dictionary<int,List<AudioSource>> audios;

    /// <summary>
    /// Parallel to thisFrameClipNumbers: index i is a clip queued this frame and how many more
    /// times it should play.
    /// </summary>
    private List<AudioClip> thisFrameClips;

    private List<int> thisFrameClipNumbers;

    /// <summary>
    /// Parallel to lastFrameClipNumbers: leftovers carried over from the previous frame, played
    /// only when this frame's queue is empty.
    /// </summary>
    private List<AudioClip> lastFrameClips;

    private List<int> lastFrameClipNumbers;

    /// <summary>
    /// Looping sources keyed by clip hash code, each with the number of outstanding PlayLoop
    /// requests.
    /// </summary>
    Dictionary<int, LoopAudio> loopAudios;

    //每次抛出声音数量限制
    int oneFrameAudioMax = 5;

    private AudioLoader audioLoader;

    /// <summary>
    /// A struct, so every change to askPlayNumber is made on a copy and has to be written back into
    /// loopAudios.
    /// </summary>
    struct LoopAudio
    {
        public AudioSource source;
        public int askPlayNumber;
    }

    public static AudioManager Instance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
        audios = new Dictionary<int, List<AudioSource>>();
        thisFrameClips = new List<AudioClip>();
        thisFrameClipNumbers = new List<int>();
        lastFrameClips = new List<AudioClip>();
        lastFrameClipNumbers = new List<int>();
        loopAudios = new Dictionary<int, LoopAudio>();
    }

    void OnDestroy()
    {
        instance = null;
        audios.Clear();
        if (audioLoader != null)
        {
            audioLoader.Clear();
            audioLoader = null;
        }
    }

    public void LoadAudio()
    {
        audioLoader = new AudioLoader();
    }

    void LateUpdate()
    {
        // The cap is tested before each pass, and a pass plays every queued clip once, so a frame
        // with more distinct clips than the cap still plays each of them once. Example: one clip
        // queued 8 times plays 5 times here and carries a count of 3 into the next frame.
        if (thisFrameClips.Count > 0 || lastFrameClips.Count > 0)
        {
            int playCount = 0;
            while (playCount < oneFrameAudioMax && (thisFrameClips.Count > 0 || lastFrameClips.Count > 0))
            {
                if (thisFrameClips.Count > 0)
                {
                    for (int i = thisFrameClips.Count - 1; i >= 0; i--)
                    {
                        PlayAudio(thisFrameClips[i]);
                        thisFrameClipNumbers[i]--;
                        if (thisFrameClipNumbers[i] <= 0)
                        {
                            thisFrameClips.RemoveAt(i);
                            thisFrameClipNumbers.RemoveAt(i);
                        }
                        playCount++;
                    }
                }
                else
                {
                    for (int i = lastFrameClips.Count - 1; i >= 0; i--)
                    {
                        PlayAudio(lastFrameClips[i]);
                        lastFrameClipNumbers[i]--;
                        if (lastFrameClipNumbers[i] <= 0)
                        {
                            lastFrameClips.RemoveAt(i);
                            lastFrameClipNumbers.RemoveAt(i);
                        }
                        playCount++;
                    }
                }
            }

            // Last-frame entries not played above are dropped here, and at most oneFrameAudioMax
            // of this frame's remaining entries, with their remaining counts, become the new
            // carry-over; the rest are discarded.
            lastFrameClips.Clear();
            lastFrameClipNumbers.Clear();
            if (thisFrameClips.Count > 0)
            {
                int count = Mathf.Min(thisFrameClips.Count, oneFrameAudioMax);
                for (int i = 0; i < count; i++)
                {
                    lastFrameClips.Add(thisFrameClips[i]);
                    lastFrameClipNumbers.Add(thisFrameClipNumbers[i]);
                }
            }
            thisFrameClips.Clear();
            thisFrameClipNumbers.Clear();
        }
    }
    private void PlayAudio(AudioClip clip)
    {
        // The pool key is the clip's hash code, so every request for the same clip object shares
        // one list of sources.
        int code = clip.GetHashCode();

        if (!audios.ContainsKey(code))
        {
            List<AudioSource> tmpList = new List<AudioSource>();
            AudioSource tmpSource = gameObject.AddComponent<AudioSource>();
            tmpSource.playOnAwake = false;
            tmpSource.clip = clip;
            tmpList.Add(tmpSource);
            audios.Add(code, tmpList);
        }
        bool canPlay = false;
        // Takes the first idle source found from the end of the list; Stop before Play restarts it
        // from the beginning.
        for (int i = audios[code].Count - 1; i >= 0; i--)
        {
            if (!audios[code][i].isPlaying)
            {
                audios[code][i].Stop();
                audios[code][i].Play();
                canPlay = true;
                break;
            }
        }

        // Every source for this clip is busy, so a new one is added to the pool and played,
        // letting the same clip overlap itself.
        if (!canPlay)
        {
            AudioSource tmpSource = gameObject.AddComponent<AudioSource>();
            tmpSource.clip = clip;
            audios[code].Add(tmpSource);
            tmpSource.Play();
        }
    }

    public void Play(AudioClip clip)
    {
        // With sound off the request is dropped, not queued for later.
        if(!GameData.GetInstance().soundOn)
        {
            return;
        }

        // A clip requested again in the same frame raises its repeat count instead of getting a
        // second entry.
        if(thisFrameClips.Contains(clip))
        {
            thisFrameClipNumbers[thisFrameClips.IndexOf(clip)]++;
        }
        else
        {
            thisFrameClips.Add(clip);
            thisFrameClipNumbers.Add(1);
        }
    }

    //用audioManager这个信息体播放声音
    public void Play(string audioID)
    {
        // A null or empty ID is ignored silently; an unknown ID is only logged.
        if (!string.IsNullOrEmpty(audioID))
        {
            if (audioLoader.audioClips.ContainsKey(audioID))
            {
                Play(audioLoader.audioClips[audioID]);
            }
            else
            {
                Debug.Log("播放失败,ID不存在：" + audioID);
            }
        }
    }

    //循环播放
    public void PlayLoop(AudioClip clip, bool checkSoundOne = true)
    {
        // Passing checkSoundOne as false starts the loop even when sound is turned off.
        if (checkSoundOne && !GameData.GetInstance().soundOn)
        {
            return;
        }
        int code = clip.GetHashCode();

        if (!loopAudios.ContainsKey(code))
        {
            LoopAudio tmp = new LoopAudio();
            tmp.source = gameObject.AddComponent<AudioSource>();
            tmp.source.clip = clip;
            tmp.source.loop = true;
            tmp.askPlayNumber = 0;
            loopAudios.Add(code, tmp);
        }
        LoopAudio loopAudio = loopAudios[code];
        // Only the first outstanding request starts playback; nested requests just raise the
        // count.
        if (loopAudio.askPlayNumber == 0)
        {
            loopAudio.source.Stop();
            loopAudio.source.Play();
        }
        loopAudio.askPlayNumber++;
        // Stores the modified struct copy back; without this the count change would be lost.
        loopAudios[code] = loopAudio;
    }

    public void PlayLoop(string audioID, bool checkSoundOne = true)
    {
        if (audioLoader.audioClips.ContainsKey(audioID))
        {
            PlayLoop(audioLoader.audioClips[audioID],checkSoundOne);
        }
        else
        {
            Debug.Log("循环播放失败,ID不存在：" + audioID);
        }
    }

    public void StopLoop(AudioClip clip)
    {
        //声音播放的开关由PlayLoop负责
        int code = clip.GetHashCode();

        // An unknown clip, or one whose count is already zero, is ignored, so extra stops never
        // push the count below zero.
        if (loopAudios.ContainsKey(code))
        {
            LoopAudio loopAudio = loopAudios[code];
            if (loopAudio.askPlayNumber > 0)
            {
                loopAudio.askPlayNumber--;
                if (loopAudio.askPlayNumber == 0)
                {
                    loopAudio.source.Stop();
                }
                loopAudios[code] = loopAudio;
            }
        }
    }

    public void StopLoop(string audioID)
    {
        if (audioLoader.audioClips.ContainsKey(audioID))
        {
            StopLoop(audioLoader.audioClips[audioID]);
        }
        else
        {
            Debug.Log("停止循环失败,ID不存在：" + audioID);
        }
    }
}

class AudioLoader
{
    public Dictionary<string, AudioClip> audioClips;
    public AudioLoader()
    {
        // Reads a JSON array from Resources where each entry has an id and a sound path relative
        // to the Sound folder; a missing config asset makes data null and this line throws.
        TextAsset data = Resources.Load<TextAsset>("Sound/_SoundConfig");
        LitJson.JSONArray jsonArray = LitJson.JSON.Parse(data.text).AsArray;
        audioClips = new Dictionary<string, AudioClip>();
        for (int i = 0; i < jsonArray.Count; i++)
        {
            string id = jsonArray[i]["id"].ToString();
            AudioClip tmpClip = Resources.Load<AudioClip>("Sound/" + jsonArray[i]["sound"].ToString());

            // A duplicate id keeps the first clip and logs an error; an entry whose clip fails to
            // load is logged and skipped.
            if (audioClips.ContainsKey(id))
            {
                Debug.LogError("SoundConfig - id:" + id + "已存在");
            }
            else if (tmpClip == null)
            {
                Debug.LogError("SoundConfig - id:" + id + " 音频文件不存在");
            }
            else
            {
                audioClips.Add(id, tmpClip);
            }
        }
    }

    public void Clear()
    {
        audioClips.Clear();
        // After Clear the dictionary is null, so the loader cannot be used again.
        audioClips = null;
    }
}
