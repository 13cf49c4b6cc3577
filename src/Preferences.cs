/*
 * Keeps user settings in static fields and copies them to and from PlayerPrefs under keys named
 * like the fields. Initialize sets defaults and saves, Remove clears only the two ids and saves,
 * and Load reads every key back.
 */
using UnityEngine;

public static class Preferences {
	public static string UserId;
	public static string DeviceId;
	public static float BgmVolume;
	public static float SoundVolume;
	public static int NewsMaskDate;
	public static int AiSwitch;

	public static void Initialize(string userId, string deviceId) {
		Preferences.UserId = userId;
		Preferences.DeviceId = deviceId;
		Preferences.BgmVolume = 1.0f;
		Preferences.SoundVolume = 1.0f;
		Preferences.NewsMaskDate = 0;
		Preferences.AiSwitch = 0;
		Save();
	}

	public static void Remove() {
		Preferences.UserId = string.Empty;
		Preferences.DeviceId = string.Empty;
		Save();
	}
	
	public static void Load() {
		// Missing keys come back as PlayerPrefs defaults, empty strings and zeros, so both volumes
		// load as 0.0 when nothing was saved.
		UserId = PlayerPrefs.GetString("UserId");
		DeviceId = PlayerPrefs.GetString("DeviceId");
		BgmVolume = PlayerPrefs.GetFloat("BgmVolume");
		SoundVolume = PlayerPrefs.GetFloat("SoundVolume");
		NewsMaskDate = PlayerPrefs.GetInt("NewsMaskDate");
		AiSwitch = PlayerPrefs.GetInt("AiSwitch");
	}
	
	public static void Save() {
		PlayerPrefs.SetString("UserId", UserId);
		PlayerPrefs.SetString("DeviceId", DeviceId);
		PlayerPrefs.SetFloat("BgmVolume", BgmVolume);
		PlayerPrefs.SetFloat("SoundVolume", SoundVolume);
		PlayerPrefs.SetInt("NewsMaskDate", NewsMaskDate);
		PlayerPrefs.SetInt("AiSwitch", AiSwitch);
	}

	public static void SaveLight() {
		// Writes the same keys as Save except UserId and DeviceId.
		PlayerPrefs.SetFloat("BgmVolume", BgmVolume);
		PlayerPrefs.SetFloat("SoundVolume", SoundVolume);
		PlayerPrefs.SetInt("NewsMaskDate", NewsMaskDate);
		PlayerPrefs.SetInt("AiSwitch", AiSwitch);
	}

	public static void BgmOn() {
		BgmVolume = 1.0f;
	}

	public static void BgmOff() {
		BgmVolume = 0.0f;
	}
	
	public static bool CheckBgmOn() {
		// The comparison is exact, so only the 1.0 set by BgmOn or Initialize counts as on.
		return BgmVolume == 1.0f;
	}
	
	public static void SoundOn() {
		SoundVolume = 1.0f;
	}
	
	public static void SoundOff() {
		SoundVolume = 0.0f;
	}
	
	public static bool CheckSoundOn() {
		return SoundVolume == 1.0f;
	}
	
	public static void ResetNewsMaskDate() {
		NewsMaskDate = 0;
	}
	
	public static void SetNewsMaskDate() {
		NewsMaskDate = Utility.DateTimeToDate(System.DateTime.Now);
	}
	
	public static bool CheckNewsMaskDate() {
		// True only while DateTimeToDate of the current time equals the value stored by
		// SetNewsMaskDate.
		return NewsMaskDate == Utility.DateTimeToDate(System.DateTime.Now);
	}
}
