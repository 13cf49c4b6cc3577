/*
 * Downloads and caches the game's AssetBundles through a state machine driven by each frame. Awake
 * clears the static bundle dictionary and enters ModeAssetListDownLoad. Each Update acts on Mode,
 * recomputes LoadedRatio and resets modeTimer to 0 when Mode changed, so most states do their
 * setup on their first frame. The downloaded list is compared with the one saved by the previous
 * run: new or higher-version entries form the update phase, the rest the retain phase, and
 * DownloadAndCache fetches each bundle into AssetBundleList. Error states wait for SetModeRetry,
 * and ModeFinish saves the list, writes the movie file and unloads bundles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WWWKit;

#pragma warning disable 0618, 0219

/// <summary>Asset読み込みコントローラー用クラス</summary>
public class AssetController : MonoBehaviour
{
	/* 読み込みモード */
	public const int ModeIdle						= 0;	//待機（完了）
	public const int ModeAssetListDownLoad			= 10;	//AssetListのダウンロード
	/// <summary>
	/// Error and low-disk modes only record modeRetry and wait for SetModeRetry. For modes 11, 23
	/// and 34 the retry target is the download mode just below. For 32 it is the cache wait at 31,
	/// which checks disk space again.
	/// </summary>
	public const int ModeAssetListCommunicationError= 11;	//通信エラー
	public const int ModeRetainStart				= 20;	//リテインアセットの読込開始
	public const int ModeRetainCacheWait			= 21;	//リテインアセットのキャッシュ待ち
	public const int ModeRetainDownload				= 22;	//リテインアセットのロード
	public const int ModeRetainCommunicationError	= 23;	//通信エラー
	public const int ModeUpdateStart				= 30;	//アップデートアセットの読込開始
	public const int ModeUpdateCacheWait			= 31;	//アップデートアセットのキャッシュ待ち
	public const int ModeUpdateOutOfStorage			= 32;	//ディスク容量が足りない
	public const int ModeUpdateDownload				= 33;	//アップデートアセットのロード
	public const int ModeUpdateCommunicationError	= 34;	//通信エラー
	public const int ModeFinish						= 40;	//読込完了

	/// <summary>AssetBundleディクショナリー</summary>
	public static Dictionary<string, AssetBundle> AssetBundleList;

	/* 読み込み状態 */
	bool completed;								//読み込み完了
	bool error;									//エラー
	int assetNumber;							//アセット番号
	/// <summary>
	/// Counts finished bundles across both phases. Unlike assetNumber it is not reset at
	/// ModeUpdateStart, so LoadedRatio gets a running total from it.
	/// </summary>
	int assetOffset;							//アセット番号オフセット
	/// <summary>
	/// When true, MakeAssetListUpdate decrypts the list text with AssetFileIV before parsing it.
	/// </summary>
	bool encode;								//暗号化

	/// <summary>進行率</summary>
	public static int LoadedRatio;

	/* AssetList */
	Dictionary<string, int> assetList;							//今回のAssetList
	Dictionary<string, int> assetListOld;						//前回のAssetList
	List<KeyValuePair<string, int>> assetUpdate;				//アップデートアセット
	List<KeyValuePair<string, int>> assetRetain;				//リテインアセット
	/// <summary>
	/// Text of the new list after any decryption, held until ModeFinish saves it as the base for
	/// the next run's comparison.
	/// </summary>
	string assetListTextUpdate;									//今回のAssetListテキスト

	/// <summary>モード</summary>
	public static int Mode;

	/* モード管理 */
	static int modeOld;							//前回のモード
	/// <summary>
	/// Frames spent in the current mode. Update sets it to 0 after Mode changes, so a state's
	/// modeTimer == 0 block runs once, on that state's first frame.
	/// </summary>
	static int modeTimer;						//モードタイマー
	/// <summary>
	/// Mode that SetModeRetry returns to; each error state writes it.
	/// </summary>
	static int modeRetry;						//リトライモード

	/* タイマー */
	int timer;

	/* 経過時間 */
	float elapsedTime;

	/// <summary>ムービー更新フラグ</summary>
	public static bool MovieUpdated;

	/// <summary>全て完了フラグ</summary>
	public static bool CompletedAll;

	/* WWW */
	WWW wwwCurrent;
	float wwwProgress;
	float wwwProgressOld;
	/// <summary>
	/// Frames in a row in which the current download's progress did not change. Above 600 the
	/// download state moves to its error mode.
	/// </summary>
	int wwwProgressTimer;

	/// <summary>デバッグ</summary>
	public static bool debug = true;

	/// <summary>デバッグヘッダー</summary>
	public static string debugHeader = "[AssetController] ";

	/// <summary>暗号化鍵</summary>
	public static string AssetFileIV = "AES_IV_PLACEHOLD";

	/// <summary>
	/// Initialize runs first, so bundles left from an earlier load are unloaded before the list
	/// download starts.
	/// </summary>
	void Awake()
	{
		/* 初期化 */
		Initialize();

		/* 進行率 */
		AssetController.LoadedRatio = 0;

		/* タイマー */
		timer = 0;

		/* ムービー更新フラグ */
		MovieUpdated = false;

		/* 全て完了フラグ */
		CompletedAll = false;

		/* WWW */
		wwwProgress = 0.0f;

		/* WWW進行タイマー */
		wwwProgressTimer = 0;

		/* モード設定 */
		AssetController.SetMode(AssetController.ModeAssetListDownLoad);
	}

	void Start()
	{
	}

	void Update()
	{
		// Compared with Mode after the switch to decide whether modeTimer restarts at 0.
		modeOld = AssetController.Mode;

		switch (AssetController.Mode)
		{
			/* 待機（完了） */
			case AssetController.ModeIdle:
				break;

			/* AssetListのダウンロード */
			case AssetController.ModeAssetListDownLoad:
				// The request is sent only on this mode's first frame; later frames just poll the
				// flags that the callbacks set. The time query makes the URL differ each second.
				if (modeTimer == 0)
				{
					/* URL */
					var assetListURL = ServerAPIController.AssetURL + "assetlist" + CommonController.GetVersion() + "?time=" + DateTime.Now.ToString("yyyyMMddHHmmss");

					/* デバッグ表示 */
					if (AssetController.debug)
						Utility.DebugPrint(AssetController.debugHeader, "Download Asset List: " + assetListURL);

					//WWWクライアント作成
					var client = new WWWClient(this, assetListURL);

					//終端処理デリゲート設定
					client.OnDone = (www) => {

						/* AssetListの更新解釈 */
						MakeAssetListUpdate(www.text);

						//WWW完了
						this.completed = true;
					};

					//通信失敗時処理デリゲート設定
					client.OnFail = (www) => {
						this.error = true;
					};

					//破棄された場合処理デリゲート設定
					client.OnDisposed = () => { 						
						this.error = true;
					};

					//タイムアウト時間を設定
					client.Timeout = 10.0f;

					//通信完了・失敗フラグを初期化
					completed = error = false;

					//リクエスト送信（指定したURLからWWW取得）
					client.Request();
				}

				// Failure or disposal moves to ModeAssetListCommunicationError. completed is set
				// only after MakeAssetListUpdate has filled assetRetain and assetUpdate, which the
				// next states read.
				if (error == true)
					AssetController.Mode++;

				if (completed == true)
					AssetController.Mode = AssetController.ModeRetainStart;

				break;

			/* 通信エラー */
			case AssetController.ModeAssetListCommunicationError:
				// Retrying re-enters ModeAssetListDownLoad with modeTimer 0, so a fresh request is
				// sent.
				modeRetry = AssetController.Mode - 1;
				break;

			/* リテインアセット読込開始 */
			case AssetController.ModeRetainStart:
				// Starts timing the retain phase. With no retain entries the state jumps straight
				// to ModeUpdateStart.
				if (modeTimer == 0)
				{
					/* 時間計測 */
					elapsedTime = Time.realtimeSinceStartup;

					/* デバッグ出力 */
					if (AssetController.debug)
						Utility.DebugPrint(AssetController.debugHeader, "Asset Retain Start...");

					/* リテインAssetなしの場合 */
					if (assetRetain.Count == 0)
					{
						AssetController.Mode = AssetController.ModeUpdateStart;
						break;
					}

					/* アセット番号 */
					assetNumber = 0;

					/* アセットオフセット */
					assetOffset = 0;

					/* 次のモードへ */
					AssetController.Mode++;
				}

				break;

			/* リテインアセットのキャッシュ待ち */
			case AssetController.ModeRetainCacheWait:
				// Waits until Unity's cache system is ready before any cached download is tried.
				if (Caching.ready == true)
					AssetController.Mode++;
				break;

			/* リテインアセットのロード */
			case AssetController.ModeRetainDownload:
				// On the first frame this starts the entry at assetNumber. If that name is already
				// in AssetBundleList, it is marked complete at once, which also keeps
				// DownloadAndCache from adding it twice.
				if (modeTimer == 0)
				{
					/* バンドル数が足りない場合 */
					if (assetNumber == assetRetain.Count)
					{
						AssetController.Mode = AssetController.ModeUpdateStart;
						break;
					}

					//WWW進行タイマー
					wwwProgress = 0.0f;
					wwwProgressTimer = 0;

					/* フラグ */
					completed = error = false;

					/* アセット */
					var kvp = assetRetain[assetNumber];

					/* 既に読み込まれている場合 */
					if (AssetBundleList.ContainsKey(kvp.Key) == true)
					{
						/* 完了フラグは立てておく */
						completed = true;
					}

					/* 未取得の場合 */
					else
					{
						/* 名前 */
						var name = kvp.Key;

						/* URL */
						var url = ServerAPIController.AssetURL + kvp.Value + "/" + kvp.Key;

						/* バージョン */
						var version = kvp.Value;

						/* デバッグ出力 */
						if (AssetController.debug)
							Utility.DebugPrint(AssetController.debugHeader, "Retain Asset : " + name + " URL: " + url + " Versoin: " + version);

						/* 読み込み開始 */
						StartCoroutine(DownloadAndCache(name, url, version));
					}			
				}

				// On later frames, an error moves to ModeRetainCommunicationError. A completion
				// starts the next entry within this same mode, because modeTimer is not 0 again.
				// Otherwise wwwCurrent's progress is compared with the previous frame to count
				// stalled frames.
				if (error == true)
					AssetController.Mode++;
				else if (completed == true)
				{
					//WWW進行タイマー
					wwwProgress = 0.0f;
					wwwProgressTimer = 0;

					/* アセット番号 */
					assetNumber++;
					// assetOffset grows with assetNumber, so LoadedRatio rises by one entry's
					// share per finished bundle.
					assetOffset++;

					/* フラグ */
					completed = false;

					/* バンドル数が足りない場合 */
					if (assetNumber == assetRetain.Count)
					{
						AssetController.Mode = AssetController.ModeUpdateStart;
						break;
					}

					/* フラグ */
					completed = error = false;

					/* アセット */
					var kvp = assetRetain[assetNumber];

					/* 既に読み込まれている場合 */
					if (AssetBundleList.ContainsKey(kvp.Key) == true)
					{
						/* 完了フラグは立てておく */
						completed = true;
					}

					/* 未取得の場合 */
					else
					{
						/* 名前 */
						var name = kvp.Key;

						/* URL */
						var url = ServerAPIController.AssetURL + kvp.Value + "/" + kvp.Key;

						/* バージョン */
						var version = kvp.Value;

						/* デバッグ出力 */
						if (AssetController.debug)
							Utility.DebugPrint(AssetController.debugHeader, "Retain Asset : " + name + " URL: " + url + " Versoin: " + version);

						/* 読み込み開始 */
						StartCoroutine(DownloadAndCache(name, url, version));
					}			
				}
				else
				{
					//前フレーム処理済み進捗取得
					wwwProgressOld = wwwProgress;

					//現フレーム処理済み進捗取得
					wwwProgress = wwwCurrent.progress;

					//前フレームと現フレームを比較し進捗に変化があればタイマーを0に
					//なければタイマーを1加算
					if (wwwProgress != wwwProgressOld)
						wwwProgressTimer = 0;
					else
						wwwProgressTimer++;

					//タイマーが600を超えたら通信中断
					if (wwwProgressTimer > 600)
						AssetController.Mode++;
				}

				break;

			/* 通信エラー */
			case AssetController.ModeRetainCommunicationError:
				// Retry re-enters ModeRetainDownload with modeTimer 0, so the entry at the same
				// assetNumber is requested again.
				modeRetry = AssetController.Mode - 1;
				break;

			/* アップデートアセット読込開始 */
			case AssetController.ModeUpdateStart:
				// Turns the start stamp into the retain duration, logs it, then restamps
				// elapsedTime for the update phase.
				if (modeTimer == 0)
				{
					/* 時間計測 */
					elapsedTime = Time.realtimeSinceStartup - elapsedTime;

					/* デバッグ出力 */
					if (AssetController.debug)
						Utility.DebugPrint(AssetController.debugHeader, "Retain Time : " + elapsedTime);

					/* 時間計測 */
					elapsedTime = Time.realtimeSinceStartup;

					/* デバッグ出力 */
					if (AssetController.debug)
						Utility.DebugPrint(AssetController.debugHeader, "Asset Update Start...");

					/* アップデートAssetなしの場合 */
					if (assetUpdate.Count == 0)
					{
						AssetController.Mode = AssetController.ModeFinish;
						break;
					}

					/* アセット番号 */
					assetNumber = 0;

					/* 次のモードへ */
					AssetController.Mode++;
				}

				break;

			/* アップデートアセットのキャッシュ待ち */
			case AssetController.ModeUpdateCacheWait:
				// Disk space is checked before every update bundle. Below 524288000 bytes (500 ×
				// 1024 × 1024) the state goes to ModeUpdateOutOfStorage; otherwise it skips two
				// modes to ModeUpdateDownload.
				if (Caching.ready == true)
				{
					/* ディスク空き容量が500MB以下の場合 */
					if (CommonController.GetAvailableDiskSize() < 524288000)
						AssetController.Mode++;
					/* 問題ない場合 */
					else
						AssetController.Mode +=2;
				}
				break;

			/* ディスク容量が足りない */
			case AssetController.ModeUpdateOutOfStorage:
				// Retry returns to ModeUpdateCacheWait, which checks the disk space again.
				modeRetry = AssetController.Mode - 1;
				break;

			/* アセットディスクのロード */
			case AssetController.ModeUpdateDownload:
				// Same start logic as the retain download, applied to assetUpdate.
				if (modeTimer == 0)
				{
					/* バンドル数が足りない場合 */
					if (assetNumber == assetUpdate.Count)
					{
						AssetController.Mode = AssetController.ModeFinish;
						break;
					}

					//WWW進行タイマー
					wwwProgress = 0.0f;
					wwwProgressTimer = 0;

					/* フラグ */
					completed = error = false;

					/* アセット */
					var kvp = assetUpdate[assetNumber];

					/* 既に読み込まれている場合 */
					if (AssetBundleList.ContainsKey(kvp.Key) == true)
					{
						/* 完了フラグは立てておく */
						completed = true;
					}

					/* 未取得の場合 */
					else
					{
						/* 名前 */
						var name = kvp.Key;

						/* URL */
						var url = ServerAPIController.AssetURL + kvp.Value + "/" + kvp.Key;

						/* バージョン */
						var version = kvp.Value;

						/* デバッグ出力 */
						if (AssetController.debug)
							Utility.DebugPrint(AssetController.debugHeader, "Update Asset : " + name + " URL: " + url + " Versoin: " + version);

						/* 読み込み開始 */
						StartCoroutine(DownloadAndCache(name, url, version));
						// Leaves on the starting frame so the progress check below does not run
						// before the coroutine has assigned wwwCurrent.
						break;
					}
				}	

				// An error or a stall of more than 600 frames moves to
				// ModeUpdateCommunicationError. A finished entry named res07 sets MovieUpdated, so
				// ModeFinish rewrites the movie file.
				if (error == true)
					AssetController.Mode++;
				else if (completed == true)
				{
					/* ムービー更新 */
					if (assetUpdate[assetNumber].Key == "res07")
						MovieUpdated = true;

					//WWW進行タイマー
					wwwProgress = 0.0f;
					wwwProgressTimer = 0;

					/* アセット番号 */
					assetNumber++;
					// After the count, Mode -= 2 goes back to ModeUpdateCacheWait. From there
					// ModeUpdateDownload is entered again as a changed mode, so its modeTimer == 0
					// block starts the next entry.
					assetOffset++;

					/* フラグ */
					completed = false;

					/* ディスク容量チェックへ戻る */
					AssetController.Mode -= 2;
				}
				else
				{
					//前フレーム処理済み進捗取得
					wwwProgressOld = wwwProgress;

					//現フレーム処理済み進捗取得
					wwwProgress = wwwCurrent.progress;

					//前フレームと現フレームを比較し進捗に変化があればタイマーを0に
					//なければタイマーを1加算
					if (wwwProgress != wwwProgressOld)
						wwwProgressTimer = 0;
					else
						wwwProgressTimer++;

					//タイマーが600を超えたら通信中断
					if (wwwProgressTimer > 600)
						AssetController.Mode++;
				}

				break;

			/* 通信エラー */
			case AssetController.ModeUpdateCommunicationError:
				// Retry re-enters ModeUpdateDownload and requests the same entry again.
				modeRetry = AssetController.Mode - 1;
				break;

			/* 読込完了 */
			case AssetController.ModeFinish:
				// Runs once: it logs the update duration and saves the new list, so the next run
				// compares against it.
				if (modeTimer == 0)
				{
					/* 時間計測 */
					elapsedTime = Time.realtimeSinceStartup - elapsedTime;

					/* デバッグ出力 */
					if (AssetController.debug)
						Utility.DebugPrint(AssetController.debugHeader, "Update Time : " + elapsedTime);

					/* AssetListの保存 */
					SaveAssetList(assetListTextUpdate);

					/* ムービー */
					if (MovieUpdated == true || Utility.CheckFileExists(Application.persistentDataPath, "movie.mp4") == false)
					{
						// The movie is written out when its bundle was updated or the file is
						// missing. This needs res07 to be present in AssetBundleList.
						var ta = AssetBundleList["res07"].LoadAsset("movie", typeof(TextAsset)) as TextAsset;
						Utility.SaveFile(Application.persistentDataPath, "movie.mp4", ta.bytes);
					}

					/* UI素材 */
					if (CommonController.EnableAssetBundleUI == false)
					{
						// For each category whose CommonController flag is off, its bundles are
						// unloaded and removed from the dictionary.
						AssetController.UnloadAsset("res00");
						AssetController.UnloadAsset("res01");
						AssetController.UnloadAsset("res08");
					}
					/* FX素材 */
					if (CommonController.EnableAssetBundleFX == false)
					{
						AssetController.UnloadAsset("res02");
						AssetController.UnloadAsset("res03");
					}
					/* Bgm素材 */
					if (CommonController.EnableAssetBundleBgm == false)
						AssetController.UnloadAsset("res04");

					/* SE素材 */
					SoundController.PrepareResident();
					SoundController.Prepare();

					/* Voice素材 */
					if (CommonController.EnableAssetBundleVoice == false)
						AssetController.UnloadAsset("res06");

					/* Movie素材 */
					AssetController.UnloadAsset("res07");

					/* 完了フラグ */
					CompletedAll = true;
				}

				// After the switch, once Mode is at least ModeRetainStart, LoadedRatio = 100 /
				// (retain + update count) × (assetOffset + wwwProgress). For example, with 4
				// retain and 6 update entries, 3 finished and the current one at 0.5, it is 10 ×
				// 3.5 = 35.
				break;
		}

		/* 進行率 */
		AssetController.LoadedRatio =
			AssetController.Mode >= AssetController.ModeRetainStart ?
			(int)(100.0f / (assetRetain.Count + assetUpdate.Count) * (assetOffset + wwwProgress)) : 0;

		/* モード更新 */
		if (AssetController.Mode != modeOld)
			modeTimer = 0;
		else
			modeTimer++;

		/* タイマーカウンター */
		timer++;
	}

	/// <summary>静的データの初期化</summary>
	public static void Initialize()
	{
		/* 旧AssetBundleが存在する場合 */
		if (AssetBundleList != null)
		{
			// Unloads every bundle from an earlier load, together with objects loaded from it,
			// before the dictionary is replaced.
			foreach (var kvp in AssetBundleList)
				kvp.Value.Unload(true);
		}

		/* AssetBundleディクショナリーの初期化 */
		AssetBundleList = new Dictionary<string, AssetBundle>();
	}

	/// <summary>モードを設定</summary>
	public static void SetMode(int mode)
	{
		// With modeTimer at 0, the next Update runs this mode's first-frame work.
		AssetController.Mode = AssetController.modeOld = mode;
		AssetController.modeTimer = 0;
	}

	/// <summary>モードを設定（リトライモード）</summary>
	public static void SetModeRetry()
	{
		// Returns to the mode stored by the last error state, with modeTimer 0 so that state
		// starts over.
		AssetController.Mode = AssetController.modeOld = AssetController.modeRetry;
		AssetController.modeTimer = 0;
	}

	/// <summary>読み込みと解凍を行う</summary>
	IEnumerator DownloadAndCache(string name, string URL, int version)
	{
		/* キャッシュの準備が完了していない場合 */
		while (Caching.ready == false)
			yield return null;
     
		// LoadFromCacheOrDownload uses the cached bundle for this URL when the cached version
		// matches and downloads it otherwise. The version number comes from the list.
		using (var www = WWW.LoadFromCacheOrDownload(URL, version))
		{
			// Shared with Update, which polls its progress for the stall check.
			wwwCurrent = www;

			//前フレーム  www.progress 値取得
			wwwProgress = wwwCurrent.progress;

			// Suspends until the download ends; Update reads the flags set below on a later frame.
			yield return www;

			if (www.error != null)
			{
				error = true;
			}
			else
			{
				AssetBundle assetBundle = www.assetBundle;
				// completed and the Add happen in the same step, so when Update sees the flag, the
				// bundle is already in the dictionary.
				completed = true;

				/* AssetBundleディクショナリーに追加 */
				AssetBundleList.Add(name, assetBundle);
			}
 		}
	}

	/// <summary>指定したアセットの Assetを解放</summary>
	public static void UnloadAsset(string name)
	{
		// Unload(true) also destroys objects loaded from the bundle. The indexer throws
		// KeyNotFoundException for a name not in the dictionary.
		AssetController.AssetBundleList[name].Unload(true);
		AssetController.AssetBundleList.Remove(name);
	}

	/// <summary>AssetList取得</summary>
	string LoadAssetList()
	{
		// Reads the list that SaveAssetList stored in the previous run.
		var text = Utility.LoadFile(Application.persistentDataPath, "AssetList");

		/* デバッグ出力 */
		if (AssetController.debug)
			Utility.DebugPrint(AssetController.debugHeader, "Load Asset List:\n" + text);

		return text;
	}

	/// <summary>Assetバージョン情報保存</summary>
	void SaveAssetList(string text)
	{
		/* デバッグ出力 */
		if (AssetController.debug)
			Utility.DebugPrint(AssetController.debugHeader, "Save Asset List:\n" + text);

		// Overwrites the saved list that LoadAssetList reads next time.
		Utility.SaveFile(Application.persistentDataPath, "AssetList", text);
	}

	/// <summary>AssetList解釈</summary>
	void AnalyzeAssetList(Dictionary<string, int> dictionary, string text)
	{
		/* 1行単位でCSVを分解 */
		var lines = text.Split('\n');
		// Each non-empty line is name,version; for example res01,3 adds key res01 with value 3.
		foreach (var line in lines)
		{
			/* 空の行である場合 */
			if (line == string.Empty)
				continue;

			/* アセットデータ解釈 */
			var n = 0;
			// A line with only a name keeps version 0.
			var name = string.Empty;
			var version = 0;

			/* 順にAssetListを分解 */
			var values = line.Split(',');
			// Fields after the second are ignored, and int.Parse throws on a version that is not a
			// number.
			foreach (var value in values)
			{
				/* 名前 */
				if (n == 0)
					name = value;

				/* バージョン */
				else if (n == 1)
					version = int.Parse(value);

				/* その他要素 */
				else
					break;

				n++;
			}

			// Add throws if a name appears twice in the same list.
			dictionary.Add(name, version);
		}

	}

	/// <summary>AssetListの更新解釈</summary>
	public void MakeAssetListUpdate(string text)
	{
		/* 暗号化解除 */
		if (encode)
			text = Encoder.AesDecrypt(text, AssetController.AssetFileIV);

		/* 今回のAssetListの解釈（更新） */
		assetList = new Dictionary<string, int>();
		// Parses the new list and keeps its text for saving at ModeFinish.
		AnalyzeAssetList(assetList, text);
		assetListTextUpdate = text;

		/* 前回のAssetList取得（鋳型） */
		var text_old = LoadAssetList();

		/* 前回のAssetListの解釈（鋳型） */
		assetListOld = new Dictionary<string, int>();
		// The previous run's list is parsed into assetListOld, which is used only for the
		// comparison below.
		AnalyzeAssetList(assetListOld, text_old);

		/* 変更が必要か判定 */
		assetUpdate = new List<KeyValuePair<string, int>>();
		assetRetain = new List<KeyValuePair<string, int>>();

		// Example: with old entries res01,3 and res03,2, a new list of res01,4, res02,1 and
		// res03,2 sends res01 (higher) and res02 (new) to assetUpdate and res03 to assetRetain. An
		// equal or lower version is retained.
		foreach (var kvp in assetList)
		{
			var update = false;

			/* 鋳型のキーに存在しなければ */
			if (assetListOld.ContainsKey(kvp.Key) == false)
				update = true;
			/* 鋳型より新しければ */
			else if (assetListOld[kvp.Key] < kvp.Value)
				update = true;

			if (update == true)
				/* 更新リストに追加 */
				assetUpdate.Add(kvp);
			else
				/* 保存リストに追加 */
				assetRetain.Add(kvp);
		}
	}
}
