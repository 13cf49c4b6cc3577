/*
 * Loads sound effects into a shared name-keyed table and plays and stops them through static
 * methods, scaling volume by the player's setting. PrepareResident must run first because it
 * creates SoundList. Prepare then adds se004 to se113 from the SE folder. Playback and stop only
 * act on names found in the table. Voices are kept out of the table: each one is generated on
 * demand and held in LastVoiceSound until the next voice replaces it. Overloads taking seconds are
 * coroutines that wait and then call the immediate version.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundController : MonoBehaviour {
  private static bool debug = true;
  private static string debugHeader = "[SoundController] ";

  // SEサウンド 番号範囲
  public const int                SeNumberStart = 1;
  public const int                SeNumberEnd   = 113;

  // マスターボリューム
  public const float              MasterVolumeBgm = 0.5f;
  public const float              MasterVolumeSE = 0.5f;
  public const float              MasterVolumeVoice = 1.0f;

  // サウンドリスト
  public static Dictionary<string, Sound> SoundList;

  // 追加的なサウンドリストその他
  public static string LastVoiceName;
  public static Sound LastVoiceSound;

  // 常駐サウンド
  public static string[] ResidentSEName = new string[] {
    "se001", "se002", "se003"
  };

  void Awake () {
    DontDestroyOnLoad(this.gameObject);
  }

  void Start () {
  }

  void Update () {
  }

  // 常駐サウンドぷれぱれ
  public static void PrepareResident () {
    // A new dictionary replaces any earlier table, so calling this again drops every sound that
    // Prepare added.
    SoundList = new Dictionary<string, Sound>();

    foreach (string seName in ResidentSEName) {
      string path = "RS_SE/" + seName;
      Sound tempSe = Sound.Generate(path, false, false);
      if (!SoundList.ContainsKey(seName)) {
        SoundList.Add(seName, tempSe);
      }
    }
  }

  // 戦闘前ぷれぱれ
  public static void Prepare () {
    // Starts at 4 because se001 to se003 are the resident names that PrepareResident loads from
    // RS_SE, and it relies on SoundList already existing.
    for (int i = 4 ; i <= SeNumberEnd ; i++) {
      // SE名生成
      string seName = string.Format("se{0:000}", i);

      // The format pads to three digits, so i = 7 gives "se007" and the path "SE/se007".
      string path = "SE/" + seName;
      Sound tempSe = Sound.Generate(path, false, false);

      // An entry that already has this name is kept, so a second call does not replace sounds
      // already in the table.
      if (!SoundList.ContainsKey(seName)) {
        SoundList.Add(seName, tempSe);
      }
    }

    LastVoiceName = string.Empty;
    LastVoiceSound = null;
  }

  // ワンショット音再生
  public static void  PlayOneShot (string name) {
    if (debug) {
      Utility.DebugPrint(debugHeader, "Play One Shot " + name);
    }

    // A name that is not in the table is ignored, so requesting a sound that was never prepared
    // plays nothing.
    if (!SoundList.ContainsKey(name)) {
      return;
    }

    // Volume is set on every play: with Preferences.SoundVolume 0.8 and MasterVolumeSE 0.5, the
    // source plays at 0.4.
    SoundList[name].audioSource.volume = Preferences.SoundVolume * MasterVolumeSE;
    SoundList[name].Play();
  }

  // ワンショット音再生（ ディレイ指定付き ）
  public static IEnumerator PlayOneShot (string name, float seconds) {
    // As an iterator this does nothing until a MonoBehaviour runs it with StartCoroutine, and the
    // wait uses scaled game time.
    yield return new WaitForSeconds(seconds);
    PlayOneShot(name);
  }

  // ボイスワンショット音再生
  public static void PlayOneShotVoice (string name) {
    if (debug) {
      Utility.DebugPrint(debugHeader, "Play One Shot Voice " + name);
    }

    // An empty name means no voice and leaves the current voice playing.
    if (name == string.Empty) {
      return;
    }

    // Only one voice exists at a time: destroying the previous voice's GameObject cuts it off
    // before the new one starts.
    if (LastVoiceSound != null) {
      Destroy(LastVoiceSound.gameObject);
    }

    LastVoiceName = name;
    LastVoiceSound = Sound.Generate("Voice/" + name, false, false);
    LastVoiceSound.audioSource.volume = Preferences.SoundVolume * MasterVolumeVoice;
    LastVoiceSound.Play();
  }

  // ボイスワンショット音再生（ ディレイ指定付き ）
  public static IEnumerator PlayOneShotVoice (string name, float seconds) {
    yield return new WaitForSeconds(seconds);
    PlayOneShotVoice(name);
  }

  // ボイスワンショット音再生
  public static void PlayOneShotVoiceResident (string name) {
    if (debug) {
      Utility.DebugPrint(debugHeader, "Play One Shot Voice " + name);
    }

    if (name == string.Empty) {
      return;
    }

    if (LastVoiceSound != null) {
      Destroy(LastVoiceSound.gameObject);
    }

    LastVoiceName = name;
    LastVoiceSound = Sound.Generate("RSGroup/" + name, false, false);
    LastVoiceSound.audioSource.volume = Preferences.SoundVolume * MasterVolumeVoice;
    LastVoiceSound.Play();
  }

  // ボイスワンショット音再生（ ディレイ指定付き ）
  public static IEnumerator PlayOneShotVoiceResident (string name, float seconds) {
    yield return new WaitForSeconds(seconds);
    PlayOneShotVoiceResident(name);
  }

  // サウンド停止
  public static void Stop (string name) {
    if (!SoundList.ContainsKey(name)) {
      return;
    }

    SoundList[name].Stop();
  }

  // サウンド全停止
  public static void StopAll () {
    // Stops every numbered effect from se001 to se113, residents included, and leaves the current
    // voice playing.
    for (int i = SeNumberStart ; i <= SeNumberEnd ; i++) {
      // SE名生成
      string seName = string.Format("se{0:000}", i);
      Stop(seName);
    }
  }

  // 状況ボイス再生
  public static void PlayVoiceSituation (string situationId) {
    PlayVoiceSituation(situationId, ResponseMypages.TUser.MainCharaInfo.character_id);
  }

  // 状況ボイス再生（ ディレイ付き ）
  public static IEnumerator PlayVoiceSituation (string situationId, float seconds) {
    yield return new WaitForSeconds(seconds);
    // The character id is read after the wait, so it reflects the main character at the moment the
    // voice plays.
    PlayVoiceSituation(situationId, ResponseMypages.TUser.MainCharaInfo.character_id);
  }

  // 状況ボイス再生
  public static void PlayVoiceSituation (string situationId, string characterId) {
    if (debug) {
      Utility.DebugPrint(debugHeader, "Play Voice Situation " + situationId + " " + characterId);
    }

    string key = situationId + characterId;
    // The key joins the two strings with no separator, so situation "a" with character "12" looks
    // up "a12". That key must already exist in LookUpVoice, because the dictionary indexer throws
    // on a missing key.
    List<string> voiceList = CommonController.LookUpVoice[key];
    // An empty list plays nothing. Range with int bounds excludes the upper one, so three entries
    // give index 0, 1 or 2.
    if (voiceList.Count > 0) {
      int randomNumber = UnityEngine.Random.Range(0, voiceList.Count);
      PlayOneShotVoice(voiceList[randomNumber]);
    }
  }

  // 状況ボイス再生（ ディレイ付き ）
  public static IEnumerator PlayVoiceSituation (string situationId, string characterId, float seconds) {
    yield return new WaitForSeconds(seconds);
    PlayVoiceSituation(situationId, characterId);
  }
}
