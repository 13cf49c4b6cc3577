/*
 * Frees unused assets, runs garbage collection and reports when both are done through a static
 * flag. Start sets Mode to ModeUnload and starts a coroutine that waits for
 * Resources.UnloadUnusedAssets and then sets ModeGCCollect. Update then runs GC.Collect once and
 * moves Mode to 2, which CheckCompleted reports as done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Asset解放用クラス</summary>
public class AssetUnloader : MonoBehaviour
{
	/* 解放モード */
	public const int ModeUnload			= 0;	//アンロード中
	public const int ModeGCCollect		= 1;	//GC実行中

	/// <summary>モード</summary>
	public static int Mode;

	/// <summary>デバッグ</summary>
	public static bool debug = true;

	/// <summary>デバッグヘッダー</summary>
	public static string debugHeader = "[AssetUnloader] ";

	void Awake()
	{
	}

	void Start()
	{
		/* モード設定 */
		AssetUnloader.Mode = AssetUnloader.ModeUnload;

		/* アセットのアンロード */
		StartCoroutine(this.UnloadAssets());
	}

	void Update()
	{
		switch (AssetUnloader.Mode)
		{
			/* アンロード中 */
			case AssetUnloader.ModeUnload:
				break;

			/* GC実行中 */
			case AssetUnloader.ModeGCCollect:
				// Runs on one frame only; after the increment, Update has no matching case.
				GC.Collect();
				AssetUnloader.Mode++;
				break;
		}
	}

	/// <summary>アセットのアンロードプロセス</summary>
	IEnumerator UnloadAssets()
	{
		/* 未使用のアセットを解放*/
		var unloader = Resources.UnloadUnusedAssets();

		/* アンロードが完了するまで待つ */
		while (unloader.isDone == false)
			yield return null;

		/* モード設定 */
		AssetUnloader.Mode = AssetUnloader.ModeGCCollect;
	}

	/// <summary>アセットのアンロード完了フラグ</summary>
	public static bool CheckCompleted()
	{
		return AssetUnloader.Mode == AssetUnloader.ModeGCCollect + 1;
	}
}
