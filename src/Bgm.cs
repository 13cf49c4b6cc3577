using System.Collections.Generic;
using UnityEngine;

/* サウンドを演奏するコンポーネント */
public class Bgm : MonoBehaviour
{
	static Bgm instance;
	static AudioSource audioSource;
	static string audioName;
	static Dictionary<string, AudioClip> audioClips;

	void Awake()
	{
		// Only the first Bgm object is kept; one from a later load of its scene is destroyed.
		if (Bgm.instance != null)
		{
			Destroy(this.gameObject);
			return;
		}
		Bgm.instance = this;

		// The object persists across scenes, so the music keeps playing through scene loads.
		DontDestroyOnLoad(this.gameObject);

		/* 初期化 */
		Bgm.audioSource = this.GetComponent<AudioSource>();
		// The static fields point to this instance's components.
		Bgm.audioClips = new Dictionary<string, AudioClip>();
	}

	void Start()
	{
	}

    void Update()
	{
		/* 音量調節 */
		var volume = Preferences.BgmVolume * SoundController.MasterVolumeBgm;
		// Scales the preference volume on every frame, so changes to the setting apply while the
		// music plays.
		if (audioSource.volume != volume)
			audioSource.volume = volume;
	}

	/// <summary>サウンド再生</summary>
	public static void Play(string name)
	{
		/* 同じクリップの場合はスルー */
		if (name == Bgm.audioName)
			return;

		/* 再生中のクリップを停止 */
		Bgm.Stop();

		/* AudioClip */
		audioSource.clip = Utility.LoadAudioClip("Bgm/" + name);

		/* LoopFlag */
		audioSource.loop = true;

		/* PlayOnAwakeFlag */
		audioSource.playOnAwake = false;

		/* Volume */
		audioSource.volume = Preferences.BgmVolume * SoundController.MasterVolumeBgm;

		/* 再生開始 */
		audioSource.Play();

		/* 再生中の音を保存 */
		Bgm.audioName = name;
	}

	/// <summary>
	/// Same as Play but loads from the RS_Bgm folder.
	/// </summary>
	public static void PlayResident(string name)
	{
		/* 同じクリップの場合はスルー */
		if (name == Bgm.audioName)
			return;

		/* 再生中のクリップを停止 */
		Bgm.Stop();

		/* AudioClip */
		audioSource.clip = Utility.LoadAudioClip("RS_Bgm/" + name);

		/* LoopFlag */
		audioSource.loop = true;

		/* PlayOnAwakeFlag */
		audioSource.playOnAwake = false;

		/* Volume */
		audioSource.volume = Preferences.BgmVolume * SoundController.MasterVolumeBgm;

		/* 再生開始 */
		audioSource.Play();

		/* 再生中の音を保存 */
		Bgm.audioName = name;
	}

	/// <summary>
	/// Throws KeyNotFoundException unless Preload was called first with the same name.
	/// </summary>
	public static void PlayPreload(string name)
	{
		/* 同じクリップの場合はスルー */
		if (name == Bgm.audioName)
			return;

		/* 再生中のクリップを停止 */
		Bgm.Stop();

		/* AudioClip */
		audioSource.clip = Bgm.audioClips[name];

		/* LoopFlag */
		audioSource.loop = true;

		/* PlayOnAwakeFlag */
		audioSource.playOnAwake = false;

		/* Volume */
		audioSource.volume = Preferences.BgmVolume * SoundController.MasterVolumeBgm;

		/* 再生開始 */
		audioSource.Play();

		/* 再生中の音を保存 */
		Bgm.audioName = name;
	}

	/// <summary>
	/// Preload always loads from the Bgm folder, never from RS_Bgm.
	/// </summary>
	public static void Preload(string name)
	{
		/* 未登録の場合 */
		if (Bgm.audioClips.ContainsKey(name) == false)
		{
			/* プリロードに保存 */
			var audioClip = Utility.LoadAudioClip("Bgm/" + name);
			Bgm.audioClips.Add(name, audioClip);
		}
	}

	public static void ClearPreload()
	{
		/* 保存を削除 */
		Bgm.audioClips.Clear();
	}

	public static void Stop()
	{
		/* サウンドプレイヤー */
		if (Bgm.audioSource != null)
		{
			/* 再生中の場合は停止 */
			if (Bgm.audioSource.isPlaying == true)
			{
				Bgm.audioSource.Stop();
				// The name is cleared only if the music was playing; if playback has already
				// stopped, the name stays set and Play with the same name returns without playing.
				Bgm.audioName = string.Empty;
			}
		}
	}

	/// <summary>再生中かどうかを取得</summary>
	public static bool CheckPlaying()
	{
		return Bgm.audioSource.isPlaying;
	}
}
