/*
 * Plays background music and sound effects through one persistent AudioManager. Its first instance
 * survives scene loads and is stored in the static ADUM field, which every static helper reads. On
 * Awake that instance loads an SFX list from a JSON resource into a key-to-SFX map and starts the
 * normal BGM. Each play call then looks a key up in that map, builds a Resources path from the
 * key's prefix and plays the clip. Music always uses the first AudioSource on the object and
 * effects the second, so the component order matters. Saved volume levels come from PlayerPrefs
 * and are turned into decibels on two AudioMixer parameters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

[Serializable]
public class SFXData
{
	/// <summary>
	/// Filled from JSON; SFXMap is rebuilt from this list in LoadSFXData because JsonUtility does
	/// not serialize dictionaries.
	/// </summary>
	public List<SFX> SFXs;
	public Dictionary<string, SFX> SFXMap = new Dictionary<string, SFX>();
}
[Serializable]
public class SFX
{
	public string Key;
	/// <summary>
	/// Copied onto the AudioSource before each play; PlayOneShotAudio can replace it with an
	/// override.
	/// </summary>
	public float volume = 1f;
	public float speed = 1f;
}
public class AudioManager : MonoBehaviour
{
	public static AudioManager ADUM;
	/// <summary>
	/// Static, so it survives scene loads along with the singleton; playBGMByKey compares against
	/// it to avoid restarting the track already playing.
	/// </summary>
	public static string currentBGMKey = String.Empty;

	public SFXData SFXData;

	public AudioMixerGroup SFXMixerGroup;
	public AudioMixerGroup BGMMixerGroup;
	private void Awake()
	{
		MakeThisTheOnlyGameManager();
	}

	private void MakeThisTheOnlyGameManager()
	{
		// The first instance persists, registers itself, loads the SFX map and starts music; a
		// duplicate brought in by a later scene destroys its own GameObject, so the playing track
		// is not interrupted.
		if (ADUM == null)
		{
			DontDestroyOnLoad(gameObject);
			ADUM = this;

			LoadSFXData();
			playBGMByKey("BGM_NORMAL");
		}
		else
		{
			if (ADUM != this)
			{
				Destroy(gameObject);
			}
		}
	}

	private void Start()
	{
		adjustBGMLevel();
		adjustSFXLevel();
	}

	// Can't find by key here, need sfx here
	public static AudioClip getAudioClipBySFX(SFX sfx)
	{
		// audio folder structure: Audio/BGM/BGM_CHAR_SELECT
		// key structure: BGM_CHAR_SELECT, key.Split("_")[0] => BGM
		try
		{
			// For key "BGM_CHAR_SELECT" this gives folder "BGM" and path
			// "Audio/BGM/BGM_CHAR_SELECT"; a key with no underscore makes IndexOf return -1,
			// Substring throws, and the catch returns null.
			string folderName = sfx.Key.Substring(0, sfx.Key.IndexOf("_"));
			string audioPath = $"Audio/{folderName}/{sfx.Key}";
			AudioClip sfxClip = Resources.Load<AudioClip>(audioPath);

			return sfxClip;
		}
		catch (Exception e)
		{
			Debug.Log("Failed to load AudioFile: " + e.Message);
			return null;
		}
	
	}

	public static AudioClip getAudioClipByKey(string Key)
	{
		// An unknown key returns null before any path is built.
		SFX sfx = getSFXByKey(Key);
		if (sfx == null)
		{
			return null;
		}

		try
		{
			string folderName = sfx.Key.Substring(0, sfx.Key.IndexOf("_"));
			string audioPath = $"Audio/{folderName}/{sfx.Key}";
			AudioClip sfxClip = Resources.Load<AudioClip>(audioPath);


			return sfxClip;
		}
		catch (Exception e)
		{
			Debug.Log("Failed to load AudioFile: " + e.Message);
			return null;
		}

	}

	public static void pauseSFX()
	{
		// -80 dB is the mixer's floor and silences effects; resumeSFX restores the saved level
		// from PlayerPrefs, not a remembered value.
		ADUM.SFXMixerGroup.audioMixer.SetFloat("SFXVolume", -80f);
	}

	public static void resumeSFX()
	{
		// Default level 0.34 becomes about -9.4 dB after the log conversion below.
		float SFXLevel = PlayerPrefs.HasKey(OtherGameDataController.SFX_LEVEL)
			? PlayerPrefs.GetFloat(OtherGameDataController.SFX_LEVEL)
			: 0.34f;
		ADUM.SFXMixerGroup.audioMixer.SetFloat("SFXVolume",
			Mathf.Log10(SFXLevel) * 20); //log10 is used to convert raw volume (determined by slider handle position) into decibels

	}

	public void playBGMByKey(string Key)
	{
		// Calling again with the key already recorded returns here without restarting the clip.
		if (currentBGMKey == Key)
		{
			return;
		}

		currentBGMKey = Key;
		// Index 0 is the music source; index 1 is used for effects.
		AudioSource audioSource = ADUM.GetComponents<AudioSource>()[0];
		SFX sfx = getSFXByKey(Key);
		if (sfx == null)
		{
			return;
		}

		AudioClip singleAudioClip = getAudioClipBySFX(sfx);
        if (singleAudioClip == null)
		{
			return;
		}

		audioSource.clip = singleAudioClip;
		audioSource.volume = sfx.volume;
		audioSource.Play();
	}

	public void stopBGM()
	{
		AudioSource audioSource = ADUM.GetComponents<AudioSource>()[0];
		audioSource.Stop();
		// Clearing the key lets the next playBGMByKey with the same key play again.
		currentBGMKey = String.Empty;
	}

	public void adjustBGMLevel()
	{
		// Default 0.26 becomes about -11.7 dB; a level of 1 gives 0 dB, the mixer's unchanged
		// volume.
		float bgmLevel = PlayerPrefs.HasKey(OtherGameDataController.BGM_LEVEL)
			? PlayerPrefs.GetFloat(OtherGameDataController.BGM_LEVEL)
			: 0.26f;
		BGMMixerGroup.audioMixer.SetFloat("musicVolume",
			Mathf.Log10(bgmLevel) *
			20); //log10 is used to convert raw volume (determined by slider handle position) into decibels
                 
	}

	public void adjustSFXLevel()
	{
		float SFXLevel = PlayerPrefs.HasKey(OtherGameDataController.SFX_LEVEL)
			? PlayerPrefs.GetFloat(OtherGameDataController.SFX_LEVEL)
			: 0.34f;
		SFXMixerGroup.audioMixer.SetFloat("SFXVolume",
			Mathf.Log10(SFXLevel) * 20); //log10 is used to convert raw volume (determined by slider handle position) into decibels
		
	}

	public void LoadSFXData()
	{
		// Reads the TextAsset at Resources/GameData/SFX/SFXData as JSON text.
		string txt = Resources.Load("GameData/SFX/SFXData").ToString();
		ADUM.SFXData = JsonUtility.FromJson<SFXData>(txt);
        // map setup
        foreach (SFX sfx in ADUM.SFXData.SFXs)
		{
			// A key listed twice keeps the later entry.
			SFXData.SFXMap[sfx.Key] = sfx;
		}	
	}
	public static SFX getSFXByKey(string Key)
	{
		// Reads the static ADUM, so it needs the first Awake to have run.
		if (ADUM.SFXData.SFXMap.ContainsKey(Key))
		{
			return ADUM.SFXData.SFXMap[Key];
		}
		
		return null;
	}

	public void playSFX(string Key)
	{
		// Play on this source replaces whatever effect it was playing.
		AudioSource audioSource = ADUM.GetComponents<AudioSource>()[1];
		SFX sfx = getSFXByKey(Key);
		if (sfx == null)
		{
			return;
		}


		AudioClip singleAudioClip = getAudioClipBySFX(sfx);
		if (singleAudioClip == null)
		{
			return;
		}
		audioSource.clip = singleAudioClip;
		audioSource.volume = sfx.volume;
		audioSource.Play();
	}
    /// <summary>
    /// The -1 volume default means "use the SFX entry's volume"; usePlay chooses Play, which
    /// replaces the source's clip, over PlayOneShot, which lets clips overlap.
    /// </summary>
    public static void PlayOneShotAudio(AudioSource audioSource, string key, float sfxVolumnOverride = -1f, bool usePlay = false)
    {
        if (audioSource == null)
        {
            return;
        }

        SFX sfx = getSFXByKey(key);
        if (sfx == null)
        {
            return;
        }


        AudioClip singleAudioClip = getAudioClipBySFX(sfx);
        if (singleAudioClip == null)
        {
            return;
        }

        float sfxVolumn = sfx.volume;

        // Exact comparison with the sentinel, so any other value, including 0, overrides.
        if (sfxVolumnOverride != -1f)
        {
            sfxVolumn = sfxVolumnOverride;
        }

        // Volume is set on the whole source, so it also scales any one-shots still playing on it.
        audioSource.volume = sfxVolumn;
        if (usePlay)
        {
            audioSource.clip = singleAudioClip;
            audioSource.Play();
        }
        else
        {
            audioSource.PlayOneShot(singleAudioClip);
        }

    }

    public static void PlayOneShotAudio(string key, float sfxVolumnOverride = -1f, bool usePlay = false)
    {
        // This overload always uses the singleton's effects source instead of a caller-supplied
        // one.
        AudioSource audioSource = ADUM.GetComponents<AudioSource>()[1];
        SFX sfx = getSFXByKey(key);
        if (sfx == null)
        {
            return;
        }


        AudioClip singleAudioClip = getAudioClipBySFX(sfx);
        if (singleAudioClip == null)
        {
            return;
        }
        float sfxVolumn = sfx.volume;

        if (sfxVolumnOverride != -1f)
        {
            sfxVolumn = sfxVolumnOverride;
        }

        audioSource.volume = sfxVolumn;
        if (usePlay)
        {
            audioSource.clip = singleAudioClip;
            audioSource.Play();
        }
        else
        {
            audioSource.PlayOneShot(singleAudioClip);
        }

    }
}
