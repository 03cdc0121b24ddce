/*
 * Singleton that plays one-shot sounds and background music through AudioSources the caller
 * supplies. InitMusicPlayer and InitSoundPlayer must run first. InitMusicSound or
 * InitMusicSingleSound then loads clips into a dictionary keyed by Resources path, and PlayMusic
 * and OpenMusic look clips up by that path. current_bgm_index and current_bgm_volume keep the last
 * track and volume so muting and reopening can restore them.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager
{
    //music
    private Dictionary<string, AudioClip> music;
	/// <summary>
	/// Preset lists of Resources paths, in the form that InitMusicSound takes.
	/// </summary>
	public string[] title_music = {"Sound/title","Sound/op_final"};
	public string[] main_menu_music = {"Sound/title"};
	public string[] game_music = {"Sound/bonus","Sound/stage"};
	public string[] result_music = {"Sound/result","Sound/stage_fail","Sound/stage_success"};
    //sound
    private AudioClip soundclip;
	private string last_sound_path = string.Empty;

    private AudioSource bgm;
    public AudioSource sound_player;

    //播放控制
    private bool background_music;

	private string current_bgm_index;

	private float current_bgm_volume;

    private SoundManager()
    {
        background_music = true;
    }

    public static readonly SoundManager Instance = new SoundManager();

    public void InitMusicPlayer(AudioSource player)
    {
        bgm = player;
    }

    public void InitSoundPlayer(AudioSource player)
    {
        sound_player = player;
		last_sound_path = string.Empty;
    }

    public void PlaySound(string sound_path)
    {
		// Only a path that differs from the last one reloads: the cached clip is dropped and
		// unused assets are unloaded before the new clip loads, so repeating a sound reuses its
		// clip.
		if (string.Compare (last_sound_path, sound_path) != 0) {
			soundclip = null;
			Resources.UnloadUnusedAssets ();
			soundclip = (AudioClip)Resources.Load (sound_path);
			last_sound_path = sound_path;
		}
        try
        {
			sound_player.pitch = 1f;
			sound_player.PlayOneShot(soundclip,1f);
        }
        catch
        {
            // Any exception from the AudioSource, such as when no sound player was set, falls back
            // to NGUI's own sound playback.
            NGUITools.PlaySound(soundclip, 1f, 1f);
        }
        
    }

	public void InitMusicSound(string[] src_path)
	{
		if (bgm != null) {
			StopMusic();
		}
		bgm.clip = null;
        if (music == null)
		    music = new Dictionary<string,AudioClip>();
        else
        {
            // Clearing the dictionary and unloading lets clips from the previous set be freed
            // before the new set loads.
            music.Clear();
            Resources.UnloadUnusedAssets();
        }
		int len = src_path.Length;
		for (int ii = 0; ii < len; ii++) {
			// Dictionary.Add throws on a path listed twice, and a path that Resources can't load
			// is stored as a null clip.
			music.Add(src_path[ii],(AudioClip)Resources.Load(src_path[ii]));
		}
	}

	public void InitMusicSingleSound(string src_path)
	{
		if (bgm != null) {
			StopMusic();
		}
		bgm.clip = null;
		if (music == null)
			music = new Dictionary<string,AudioClip>();
		else
		{
			music.Clear();
			Resources.UnloadUnusedAssets();
		}
		music.Add(src_path,(AudioClip)Resources.Load(src_path));
	}

	/// <summary>
	/// true mutes the music; false restores the volume last stored by SetMusicVolume or PlayMusic.
	/// </summary>
	public void MusicVolumeCtrl(bool meet)
	{
		if (meet) {
			bgm.volume = 0f;
		}else{
			bgm.volume = current_bgm_volume;
		}
	}
	
	public void SetMusicVolume(float volume)
	{
		bgm.volume = volume;
		current_bgm_volume = volume;
	}

    public void PlayMusic(string music_index, float volume, bool loop = true)
    {
		// Calls with the current index are ignored while a clip is loaded. The index is stored
		// before the mute check so OpenMusic(true) can resume it later.
		if (current_bgm_index == music_index && bgm.clip != null) return;
		current_bgm_index = music_index;
        if (!background_music) return;
        // Throws KeyNotFoundException if music_index was not loaded by InitMusicSound or
        // InitMusicSingleSound.
        bgm.clip = music[music_index];
        bgm.volume = volume;
        bgm.loop = loop;
        bgm.Play();
		current_bgm_index = music_index;
		current_bgm_volume = volume;
    }

    public void StopMusic()
    {
        if (bgm.isPlaying)
            bgm.Stop();
    }

    public void OpenMusic(bool open)
    {
        background_music = open;
        if (open)
        {
            // Needs current_bgm_index to be a key in music, so it must name a loaded clip.
            bgm.clip = music[current_bgm_index];
            bgm.volume = current_bgm_volume;
            bgm.Play();
        }
        else
        {
            bgm.Pause();
        }
    }

}
