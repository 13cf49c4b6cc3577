/*
 * Drives a Unity scene as a set of named modes read from comma-separated text tables. Initialize
 * parses the shared process definition table once and this scene's map, registers flags, creates
 * cameras and canvases, and enters the first mode. SetMode then builds, reuses, reorders or
 * discards process objects to match each mode's row. PreUpdate runs at the start of each frame and
 * PostUpdate at its end; PostUpdate advances mode timers, shakes cameras, raises abort and quit
 * dialogs, and switches mode when ModeExit is set. Buttons feed integer flags through onClick
 * listeners, and the Check methods consume a flag only when the relevant animators are in a given
 * state, then choose ModeNext. Many static fields hold shared state that survives scene loads,
 * such as selections, paging, ranking, marquee and display-value data.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;

/// <summary>
/// シーンコントローラのクラス
/// </summary>
public class SceneController : MonoBehaviour
{
	//
	// インスタンス外変数
	//
	// シーンコントローラのデバッグ情報を表示するか否か
	public static bool debug = true;

	//
	// シーンコントローラのグローバル情報
	//
	// 現在のインスタンス
	public static SceneController Current;

	//
	//
	// プロセスを定義するテーブル
	// キー:モード
	// 値:プロセス群
	public static Dictionary< string, List<string> > SceneProcessDefine;
	/// <summary>
	/// Maps each view element name to the canvas column read beside it in the definition table.
	/// SetMode parents an element under the process's front object only when this value is "Front",
	/// and otherwise under its back object. The first canvas seen for a name is kept.
	/// </summary>
	public static Dictionary<string, string> SceneProcessCanvas;

	//
	// シーンコントローラのインスタンス情報
	//
	// モード遷移テーブル
	// キー:モード
	// 値:プロセス群
	public Dictionary< string, List<string> > SceneMap;
	// モード毎の番地
	// キー:モード
	// 値:番地
	public Dictionary<string,int> ScenePositionByMode;
	// 番地毎のモード
	// キー:番地
	// 値:モード
	public Dictionary<int,string> SceneModeByPosition;

	//
	// インスタンス外変数
	//
	// スピード
	public static float Speed;
	// 直前フレームのスピード
	private float speedOld;

	//
	// 共有変数、様々なゲームオブジェクトの出力値または入力値
	//
	// ロード元シーン名
	public static string EntryMode;
	// 戻り値1
	public static int SelectedValue;
	// 戻り値2
	public static int SelectedValue2;
	// 任意の文字列格納1
	public static string SelectedString;
	// 任意の文字列格納2
	public static string SelectedString2;
	// 入力または選択されたキャラパーティ
	public static DB_t_user_characters SelectedCharacter;
	public static DBC_titanRecord SelectedTitan;
	// 入力または選択された友達
	public static DB_t_user_friends SelectedFriend;
	public static int SelectedStartRank;
	// 入力または選択されたスキル
	public static DB_t_user_skills SelectedSkill;
	// 入力または選択されたプレゼント情報
	public static DBC_present SelectedPresent;
	// 入力または選択されたミッション
	public static DBC_userMissions SelectedMission;
	// ガチャ中の文字列格納
	public static int SelectedGacha;

	//
	// ページング
	//
	// 対象のインデックス
	public static int Grid;
	// 対象のインデックスの最小値
	public static int GridMin;
	// 対象のインデックスの最大値
	public static int GridMax;
	// １ページの項目数
	public static int GridPerPage;
	// 対象のインデックスの最後の値
	public static int GridLast;
	// 対象のページ
	public static int Page;
	// 対象のページの最小値
	public static int PageMin;
	// 対象のページの最大値
	public static int PageMax;
	// グリッドビューの親シーンオブジェクト
	public static GameObject GridParentObject;
	// グリッドビューの子シーンオブジェクトのリスト
	public static List<GameObject> GridObjectList;
	// 最後に押されたグリッドのインデックス
	public static int GridObjectSelected;
	// キャラクター一覧の並ぶ条件
	public static int CharacterListSortCondition;
	// キャラクター一覧の並ぶ順序
	public static int CharacterListSortDirection;
	// キャラクターの初期選択
	public static string DefaultCharacterId;

	//
	// 数値表示
	//
	// 表示数値の始点
	public static List< List<float> > DisplayValueStart;
	// 表示数値の終点
	public static List< List<float> > DisplayValueEnd;
	// 表示数値の増減比
	public static List< List<float> > DisplayValueRatio;
	// 表示数値が増減終了したか
	public static List< List<bool> > DisplayValueCompleted;

	// ワークリストint
	public static List< int > WorkListInt;

	//
	// ループスクロールビュー
	//
	// ループスクロールビュースクロール位置
	public static Vector2 LoopScrollPosition;
	// ループスクロールビュースクロール位置直前値
	public static Vector2 LoopScrollPositionOld;
	// ループスクロールビューフレーム間加算値
	public static int LoopScrollDirection;
	// ループスクロールビュー要素数
	public static int LoopScrollElementCount;
	// ループスクロールビュー要素数番号最小値
	public static int LoopScrollElementNumberMin;
	// ループスクロールビュー要素数番号最大値
	public static int LoopScrollElementNumberMax;
	// ループスクロールビュースクロール要素増加分
	public static Vector3 LoopScrollElementFeed;
	// ループスクロールビュー要素数番号リスト
	public static List<int> LoopScrollElementNumber;
	// ループスクロールビュー要素のTransformリスト
	public static List<Transform> LoopScrollElementTransform;
	// ループスクロールビューの読み込み要求
	public static bool LoopScrollLoadRequest;


	//
	// ランキング
	//
	// ランキングの開始ランク
	public static int RankingRankTarget;
	// ランキングの最大ランク
	public static int RankingRankMax;
	// ランキングリスト
	public static Dictionary<int, DBC_ranking> RankingRegist;
	// ランキングの順次読み込み状態(0:初期、1:必要数未満、2:全員読み込み終了)
	public static int RankingLoadingStatus;
	// ランキングの順次読み込み対象ランク
	public static int RankingLoadingRank;

	// ランキングのゲームオブジェクトリスト(メイン)
	public static List<GameObject> RankingObjectListElement;
	/// <summary>
	/// Parallel lists of ranking row parts, indexed like RankingObjectListElement; this class only
	/// declares them.
	/// </summary>
	public static List<GameObject> RankingObjectListElementRank1;
	public static List<GameObject> RankingObjectListElementRank2;
	public static List<GameObject> RankingObjectListElementRank3;
	public static List<GameObject> RankingObjectListElementRankX;
	public static List<GameObject> RankingObjectListElementRankXNumber;
	public static List<GameObject> RankingObjectListElementName;
	public static List<GameObject> RankingObjectListElementRank;
	// ランキングのゲームオブジェクトリスト(スキル)
	public static List<GameObject> RankingObjectListElementSkillName;
	public static List<GameObject> RankingObjectListElementSkillIcon;
	// ランキングのゲームオブジェクトリスト(ハイスコア)
	public static List<GameObject> RankingObjectListElementHighScore;
	// ランキングのゲームオブジェクトリスト(サポーターアイコン)
	public static List<GameObject> RankingObjectListElementSupporter1Icon;
	public static List<GameObject> RankingObjectListElementSupporter2Icon;

	// ランキングの要素数
	public static int RankingElementCount;
	// ランキングの要素の大きさ
	public static float RankingElementScale;
	// ランキングの要素のオフセット量
	public static float RankingElementOffset;
	// ランキングの要素位置
	public static List<float> RankingElementPosition;
	// ランキングのスワイプ量
	public static float RankingScrollPositionY;
	public static float RankingScrollPositionYOld;

	//
	// モード制御
	//
	// モード
	public string Mode;
	// 直前フレームのモード
	public string ModeOld;
	// 次回予定のモード
	public string ModeNext;
	// 最後に遷移したモードの名前
	public string ModeLast;
	// 戻るモード
	public List<string> ModeRestore;
	// 条件制御の戻り先モード
	public string ModeReturn;
	// モード開始時からのフレーム数
	public int ModeTimer;
	// モード開始直後の時間(制御用")
	public float ModeTime;
	// モード開始直後の時間(表示用：Time.timeScaleの影響を受けない)
	public float ModeTimeOld;
	// モードを終了して次のモードに遷移するための操作フラグ
	public bool ModeExit;
	// モード遷移の待機時間
	public int ModeWait;

	//
	// フラグ制御
	//
	// フラグテーブル本体
	// キー：フラグ名
	// 値：現在の状態
	public Dictionary<string,int> FlagTable;
	// フラグに関わるボタンのゲームオブジェクトを格納する辞書
	public Dictionary<string,int> FlagLabelCount;
	/// <summary>
	/// Maps a flag name to the button object that owns it. Only the three-argument SetFlag writes
	/// here, so a flag set without an object has no entry and ActivateButtonsExclusively cannot
	/// reach it.
	/// </summary>
	public Dictionary<string,GameObject> FlagObject;

	//
	// 二次元プロセス関連
	//
	// ゲームカメラ
	public GameObject CameraGameObject;
	/// <summary>
	/// Static camera component taken from the instance field CameraGameObject in Initialize, so it
	/// always points at the latest controller's camera.
	/// </summary>
	public static Camera CameraGame;
	// フロントUIカメラ
	public static GameObject CameraUIObject;
	public static Camera CameraUI;
	// バックUIカメラ
	public static GameObject CameraUIBackObject;
	public static Camera CameraUIBack;
	// UIよりも下位の親座標系ゲームオブジェクト
	public static GameObject UICanvasObject;
	// UIよりも上位の親座標系ゲームオブジェクト
	public static GameObject UICanvasBackObject;
	// Event System
	public static GameObject UIEventObject;
	// プロセスの名前リスト
	public List<string> ProcessName;
	// プロセスのゲームオブジェクトリスト
	public List<GameObject> ProcessObject;
	/// <summary>
	/// Back-canvas twin of each process, kept at the same index as in ProcessName, ProcessObject
	/// and ProcessScript; SetMode moves all four lists together.
	/// </summary>
	public List<GameObject> ProcessBackObject;
	// プロセスのスクリプトリスト
	public List<SceneProcess> ProcessScript;
	// オーバーレイしているゲームオブジェクトリスト
	public List<GameObject> OverlayObject;
	// アニメーターリストの辞書
	// 親プロセスに属する子ゲームオブジェクトがもつアニメーターのリストを返す
	public Dictionary<GameObject,List<Animator>> ProcessAnimatorList;

	// 確認メッセージのタイトル
	public string ConfirmTitle;
	// 確認メッセージの本文
	public string ConfirmText;
	/// <summary>
	/// World positions of the pointer, read through Camera.main and shifted once per PreUpdate; the
	/// two are equal on the frame the button goes down.
	/// </summary>
	public Vector2 TouchPositionOld;
	public Vector2 TouchPosition;
	/// <summary>
	/// Set true from outside PreUpdate to start measuring a long press. PreUpdate clears it on
	/// release or on a move beyond DeviceTouchRange, and TouchLongPressCount then holds the number
	/// of frames held still.
	/// </summary>
	public bool TouchLongPressEnable;
	public int TouchLongPressCount;
	// 選択中のスクロールビュー
	public static GameObject ScrollRectObject;

	//
	// フリック
	//
	public static Vector3 FlickOn;
	/// <summary>
	/// Pointer position in UI-camera world space, taken at release by CheckFlick or on every held
	/// frame by CheckSlide.
	/// </summary>
	public static Vector3 FlickOff;
	/// <summary>
	/// Frames the button has been held; it is counted only while CheckFlick or CheckSlide is called
	/// each frame.
	/// </summary>
	public static int FlickTimer;

	//
	// プルダウン
	//
	// ゲーム無入力 -> 0、捲れ中 -> 1、捲り量充足 -> 2
	public static int PullState;
	// 指定されたプルダウン操作の始点
	public static GameObject DragObject;
	// 指定されたプルダウン操作の始点
	public static Vector2 DragStart;
	// 指定されたプルダウン操作の終点
	public static Vector2 DragEnd;
	// 指定されたプルダウン操作に必要な距離の識別点１
	public static Vector2 DragTarget1;
	// 指定されたプルダウン操作に必要な距離の識別点２
	public static Vector2 DragTarget2;

	//
	// お知らせ
	//
	public static List<DBC_marquee> MarqueeList;
	/// <summary>
	/// Index into MarqueeList of the entry on show; it wraps to 0 after the last entry.
	/// </summary>
	public static int MarqueeNumber;
	public static float MarqueeFrameWidth;
	public static GameObject MarqueeTextObject;
	/// <summary>
	/// X position of the text object when InitializeMarquee runs; StartMarquee measures the start,
	/// change and end points from it.
	/// </summary>
	public static float MarqueeTextPosition;
	public static float MarqueePositionStart;
	public static float MarqueePositionChange;
	public static float MarqueePositionEnd;
	public static float MarqueePosition;
	/// <summary>
	/// Base step for each ProcessMarquee call, multiplied by a rate between 1 and 9.
	/// </summary>
	public static float MarqueeSpeed;

	//
	// アセットのフェーズ・マネージメント
	//
	// アセット:バージョンチェックフェーズ
	public static int AssetPhase = 0;
	// アセット:バージョンチェックフェーズ直前値
	public static int AssetPhaseOld = 0;
	// アセットのフェーズ変更フレーム内フラグ
	public static bool AssetChange = false;

	//
	// Web View
	//
	// Web View
	public static WebView WebViewControl = null;
	// Web View表示フラグ
	public static bool WebViewDisplay = false;
	// Web Viewを呼んだシーンモード
	public static string WebViewCallMode = null;
	// Web Viewの座標
	public static Vector2 WebViewPosition;
	// Web Viewの当たり判定サイズ
	public static Vector2 WebViewHit;

	//
	// アプリケーション制御
	//
	// 強制終了理由
	public static int AbortCode = 0;
	// アプリ終了通知メッセージ
	public static MobileNativeMessage AbortMessage = null;
	// アプリ終了通知メッセージの文字列
	public static string AbortString = null;
	// アプリ終了確認ダイアログ
	public static MobileNativeDialog QuitDialog = null;
	// チュートリアル進捗
	public static int ProgressLevel = 0;

	//
	// カメラシェイク
	//
	// カメラのシェイクレベル
	public static int ShakeCameraLevel;
	// カメラのシェイクタイマーデフォルト値
	public static int ShakeCameraTimerDefine;
	// カメラのシェイクタイマー現在値
	public static int ShakeCameraTimer = 0;

	//
	// TutorialShortCut
	//
	public static bool TutorialShortCut = false;


	//
	// インスタンス変数
	//
	// シーン開始時からのフレーム数
	public int GlobalTimer;

	// シーン定義ファイル解析用カラム
	const int sceneProcessDefineColumnLayer = 0;
	// マップファイル解析用カラム
	const int sceneMapColumnProcess = 0;
	// １モード当たりのプロセス数
	const int sceneMapProcessCount = 8;
	// プロセスに必要なエントリ数
	const int sceneMapProcessLength = 2;
	// プロセス名オフセット
	const int sceneMapProcessOffsetName = 0;
	// プロセスのパラメータオフセット
	const int sceneMapProcessOffsetParameter = 1;
	// 指令の定義開始カラム
	const int sceneMapColumnCommand = 16;
	// １モードあたりの指令数
	const int sceneMapCommandCount = 8;
	// 指令に必要なエントリ数
	const int sceneMapCommandLength = 3;
	// 指令のtargetフラグオフセット
	const int sceneMapCommandOffsetFlag = 0;
	// 指令のコマンドオフセット
	const int sceneMapCommandOffsetCommand = 1;
	// 指令の比較ラベル、目標値または飛び先オフセット
	const int sceneMapCommandOffsetLabel = 2;
	// 次シーンのシーン名
	const int sceneMapColumnNext = 40;

	// debug message for this class
	private static string debugHeaderProcess = "[SceneController/Process] ";
	private static string debugHeaderSetMode = "[SceneController/SetMode] ";
	private static string debugHeaderFlag = "[SceneController/Flag] ";
	public static string debugHeaderAction = "[SceneController/Action] ";

	//
	// 定数：フリック
	//
	public const int FlickNone = 0;
	/// <summary>
	/// Results of CheckFlick and CheckSlide; FlickNone also covers moves that are too short, too
	/// slow or diagonal.
	/// </summary>
	public const int FlickUp = 1;
	public const int FlickDown = 2;
	public const int FlickLeft = 3;
	public const int FlickRight = 4;

	//
	// 定数：Web View表示処理タイミング
	//
	public const int DefineWebViewDisplayWait = 16;

	//
	// アプリケーション制御
	//
	// 異常終了コード
	public const int AbortCodeInvalidTime = 1;
	/// <summary>
	/// PostUpdate shows the same abort message for each of codes 1 to 6; a value of 0 or any other
	/// value shows nothing.
	/// </summary>
	public const int AbortCodeMaintenance = 2;
	public const int AbortCodeIllegalVersion = 3;
	public const int AbortCodeUserTakeOver = 4;
	public const int AbortCodeUserBanned = 5;
	public const int AbortCodeNoPermission = 6;

	//
	// チュートリアル進捗
	//
	public const int ProgressStartUp = 0;
	/// <summary>
	/// Levels for ProgressLevel; IsTutorial is true for the first three.
	/// </summary>
	public const int ProgressRegulationCompleted = 1;
	public const int ProgressNameRegistCompleted = 2;
	public const int ProgressTutorialCompleted = 3;

	/// <summary>
	/// UnityのAwakeメソッド実行前にコールされる処理
	/// </summary>
	public void PreAwake()
	{
		// Statics outlive Unity scene loads, so the fields reset here start fresh for each
		// controller, while the other statics keep their values from the previous scene.
		Current = this;
		TouchLongPressEnable = false;
		TouchLongPressCount = 0;
		// ModeRestore is a stack of modes read by SetMode, PostUpdate and CheckCloseRestore; it
		// must exist before the first SetMode call.
		ModeRestore = new List<string>();
		AssetPhase = AssetPhaseOld = 0;
		AssetChange = false;
		WebViewControl = null;
		SelectedString = String.Empty;
		SelectedString2 = String.Empty;
		AbortCode = 0;
		ShakeCameraTimer = 0;
	}

	/// <summary>
	/// UnityのAwakeメソッド実行後にコールされる処理
	/// </summary>
	public void PostAwake()
	{
	}

	/// <summary>
	/// UnityのStartメソッド実行前にコールされる処理
	/// </summary>
	public void PreStart()
	{
	}

	/// <summary>
	/// UnityのStartメソッド実行後にコールされる処理
	/// </summary>
	public void PostStart()
	{
	}

	/// <summary>
	/// UnityのUpdateメソッド実行前にコールされる処理
	/// </summary>
	/// フレーム最初に実行する処理
	public void PreUpdate()
	{
		// Forces a full garbage collection on every twentieth frame, for example on frames 20, 40
		// and 60.
		if(Time.frameCount % 20 == 0) GC.Collect();

		// 現在のモードを保存
		ModeOld = this.Mode;
		// デバッグ用にモードを登録する
		Monitor.Mode = Mode;

		// 現在のアセットのフェーズ状態
		AssetPhaseOld = AssetPhase;

		// カーソルの位置を保存
		TouchPositionOld = TouchPosition;

		// カーソルの位置を取得
		TouchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// On the press frame the old position is set equal to the new one. The first frame's
		// movement is therefore zero rather than the distance from the last release.
		if(Input.GetMouseButtonDown(0)) {
			TouchPositionOld = TouchPosition;
		}

		// 長押しチェック
		if(TouchLongPressEnable && Input.GetMouseButton(0)) {
			Vector2 TouchMove = TouchPosition - TouchPositionOld;
			// The squared movement per frame is compared with DeviceTouchRange as it stands. For
			// example, a move of (3, 4) gives 25, and counting continues only if DeviceTouchRange
			// is above 25.
			if(TouchMove.x * TouchMove.x + TouchMove.y * TouchMove.y < CommonController.DeviceTouchRange) {
				TouchLongPressCount++;
			}
			else {
				// One larger move ends the long press, and it does not restart until
				// TouchLongPressEnable is set again.
				TouchLongPressEnable = false;
				TouchLongPressCount = 0;
			}
		}
		else {
			// When the button is not held, or measuring is not enabled, the count is cleared, so
			// each new press needs TouchLongPressEnable set again.
			TouchLongPressEnable = false;
			TouchLongPressCount = 0;
		}


		// スピード操作
		if(Speed != speedOld) SetSpeedAll(Speed);
		// Applies a changed static Speed once to every initialized animator under the processes.
		// SetMode resets both Speed and speedOld to 1, so a mode switch alone does not trigger
		// this.
		speedOld = Speed;

		// Web Viewの制御(EDITORでは表示しない)
		if(!CommonController.RunningOnEditor && WebViewControl != null) {
			// 表示単位の画面を取得する
			string ProcessNameStatic = String.Empty;
			// Keeps the last process name that is not one of the excluded shared ones; ProcessName
			// [Header, Shop, FooterA] gives Shop, and the result stays empty if none remain.
			// OpenWebView stores the mode name, so the view is visible only while this process
			// name equals that mode name and WebViewDisplay is true.
			foreach(String ProcessNameItem in ProcessName) {
				if(ProcessNameItem != "Header" && ProcessNameItem != "FooterA" && ProcessNameItem != "FooterB" && ProcessNameItem != "Loading" && ProcessNameItem != "ComError") {
					ProcessNameStatic = ProcessNameItem;
				}
			}
			// Web Viewの表示非表示を決定する
			WebViewControl.SetVisibility(ProcessNameStatic == WebViewCallMode && WebViewDisplay);
		}
	}

	/// <summary>
	/// UnityのUpdateメソッド終了後にコールされる処理
	/// </summary>
	/// フレーム最後に実行する処理
	public void PostUpdate()
	{
		// 強制終了の場合の処理
		switch(AbortCode) {
		// Each abort code builds the same native message from AbortString, which is read at the
		// moment the message is built. The null check makes this happen once, and closing the
		// message calls OnAbortMessageClose, which quits.
		case AbortCodeInvalidTime:
			// アプリ終了通知メッセージをインスタンス化する
			if(AbortMessage == null) {
				AbortMessage = new MobileNativeMessage("進撃チェンパズ", AbortString);
				AbortMessage.OnComplete += OnAbortMessageClose;
			}
			break;
		case AbortCodeMaintenance:
			// アプリ終了通知メッセージをインスタンス化する
			if(AbortMessage == null) {
				AbortMessage = new MobileNativeMessage("進撃チェンパズ", AbortString);
				AbortMessage.OnComplete += OnAbortMessageClose;
			}
			break;
		case AbortCodeIllegalVersion:
			// アプリ終了通知メッセージをインスタンス化する
			if(AbortMessage == null) {
				AbortMessage = new MobileNativeMessage("進撃チェンパズ", AbortString);
				AbortMessage.OnComplete += OnAbortMessageClose;
			}
			break;
		case AbortCodeUserTakeOver:
			// アプリ終了通知メッセージをインスタンス化する
			if(AbortMessage == null) {
				AbortMessage = new MobileNativeMessage("進撃チェンパズ", AbortString);
				AbortMessage.OnComplete += OnAbortMessageClose;
			}
			break;
		case AbortCodeUserBanned:
			// アプリ終了通知メッセージをインスタンス化する
			if(AbortMessage == null) {
				AbortMessage = new MobileNativeMessage("進撃チェンパズ", AbortString);
				AbortMessage.OnComplete += OnAbortMessageClose;
			}
			break;
		case AbortCodeNoPermission:
			// アプリ終了通知メッセージをインスタンス化する
			if(AbortMessage == null) {
				AbortMessage = new MobileNativeMessage("進撃チェンパズ", AbortString);
				AbortMessage.OnComplete += OnAbortMessageClose;
			}
			break;
		}

		// ESCキーを押した時の処理
		if(QuitDialog == null && CommonController.CheckKeyEscape()) {
			// アプリ終了確認ダイアログをインスタンス化する
			QuitDialog = new MobileNativeDialog("進撃チェンパズ", "アプリを終了しますか？");
			// QuitDialog stays non-null while the dialog is shown, so repeated escape presses open
			// no second dialog; answering NO clears it.
			QuitDialog.OnComplete += OnQuitDialogClose;
		}

		// カメラ・シェイクの処理
		ProcessShakeCamera();

		// モード開始からのフレーム数の処理
		if(Mode != ModeOld) {
			// Mode differs from ModeOld here only if Mode was changed after PreUpdate without
			// SetMode, because SetMode also sets ModeOld.
			ModeTimer = 0;
			ModeTime = ModeTimeOld = 0.0f;
		}
		else {
			ModeTimer++;
			// ModeTimeOld keeps the previous value of ModeTime, which accumulates the scaled
			// Time.deltaTime.
			ModeTimeOld = ModeTime;
			ModeTime += Time.deltaTime;
		}

		// アセットのフェーズ状態をチェック
		if(AssetPhase != AssetPhaseOld) {
			// AssetPhaseOld was captured in PreUpdate, so this catches a phase change made during
			// the frame. AssetChange then stays true until a mode exit consumes it.
			AssetChange = true;
		}

		// 次モードへの強制遷移（現在のモードは放置して次モードでリロードする）
		if(ModeExit) {
			// With a pending asset change, the intended next mode is pushed onto ModeRestore and
			// the "Unload" mode is entered instead. SceneMap must therefore contain an Unload row,
			// and the pushed mode is later used for [maintain] slots and by RestoreModeRestore.
			if(AssetChange) {
				// 一度アンロードしてからロードさせる
				RegistModeRestore(ModeNext);
				ModeNext = "Unload";
				AssetChange = false;
			}
			// SetMode clears ModeExit, so each request causes exactly one switch.
			SetMode(ModeNext);
		}

		// シーン開始時からのフレーム数カウント
		GlobalTimer++;
	}

	/// <summary>
	/// スタティック・ロード(別のシーンへ遷移するときに呼ぶ関数)
	/// </summary>
	/// <param name="scene">シーン名</param>
	/// <param name="entryMode">遷移先シーンの開始モード</param>
	public static void LoadScene(string scene, string entryMode)
	{
		// Finish destroys the listed processes and this controller's object before the new scene
		// loads; Destroy takes effect at the end of the frame.
		if(Current != null) {
			Current.Finish();
		}
		// EntryMode is static, so it is still set when the next scene's controller starts.
		EntryMode = entryMode;
		// load the next scene
		SceneManager.LoadScene(scene);
	}

	/// <summary>
	/// オブジェクト介して初期化(なくてもいい)
	/// </summary>
	/// <param name="name">シーン名</param>
	/// <param name="mode">開始モード名</param>
	/// ゲームオブジェクトに貼り付けしているため、引数付きで初期化する
	public void Initialize(string name, string mode)
	{
		// システム変数の初期化
		CommonController.SystemPauseTemp = CommonController.SystemPause = CommonController.DeviceResumed = CommonController.DevicePaused = CommonController.DevicePause = false;

		//
		// モード遷移定義テーブルの初期化
		//

		// プロセス定義テーブル
		// プロセスのキャンバスを定義するテーブル
		if(SceneProcessDefine == null) {
			// プロセス定義テーブルの初期化
			SceneProcessDefine = new Dictionary< string, List<string> >();
			// プロセスのキャンバスを定義するテーブルの初期化
			SceneProcessCanvas = new Dictionary<string, string>();
			// シーンモード毎のプロセスを定義するファイルをロードする
			TextAsset scenelist = Resources.Load("Table/SceneProcessDefine") as TextAsset;
			// Read once per application run, because the null check on the static table skips this
			// for later scenes. CRLF is normalized to LF, and each line holds a key followed by
			// pairs of element name and canvas. A repeated key throws from Dictionary.Add.
			foreach(String line in scenelist.text.Replace("\r\n", "\n").Split('\n')) {
				// 空行の場合は特に何もしない
				if(line == String.Empty) continue;
				// シーンのデータを区切り文字で分割する
				List<string> CommandBody = new List<string>();
				string scenemode = String.Empty;
				foreach(String part in line.Split(',')) {
					// The first non-empty field becomes the key, so leading empty fields are
					// skipped; after that, empty fields are dropped.
					if(scenemode == String.Empty) {
						scenemode = part;
					}
					else if(part != String.Empty) {
						CommandBody.Add(part);
					}
				}
				// 生成されたシーン定義データからプロセスリストを生成する
				List<string> ProcessList = new List<string>();
				int i = 0;
				// Fields are taken two at a time. For example, fields [A, Front, B, Back, C] give
				// elements A and B, and the odd trailing C is ignored.
				for(int k = 0; k < CommandBody.Count / sceneMapProcessLength; k++) {
					ProcessList.Add(CommandBody[i]);
					// An element name that is already mapped keeps its first canvas even if a
					// later row names a different one.
					if(!SceneProcessCanvas.ContainsKey(CommandBody[i])) {
						SceneProcessCanvas.Add(CommandBody[i], CommandBody[i+1]);
					}
					i += sceneMapProcessLength;
				}
				// シーン定義テーブルに追加
				SceneProcessDefine.Add(scenemode, ProcessList);
			}
			// デバッグ情報の表示
			if(debug) Utility.DebugPrint(debugHeaderProcess + "Scene Process Define Loaded:", "\n   ", SceneProcessDefine);
		}

		// シーンマップの初期化
		SceneMap = new Dictionary< string, List<string> >();
		ScenePositionByMode = new Dictionary<string,int>();
		SceneModeByPosition = new Dictionary<int, string>();
		// シーンマップファイルをロードする
		TextAsset modelist = Resources.Load("Table/SceneMap" + name) as TextAsset;
		// Row counter starting at 0. Each mode's row number is stored both ways so
		// GetModeNextRelative can step through the modes in file order.
		int smc = 0;
		// Unlike in the definition table, empty fields after the mode name are kept, because the
		// row is read by fixed columns. Columns 0 to 15 hold eight process name/parameter pairs,
		// 16 to 39 hold eight flag/command/label triples, and 40 holds the next scene.
		foreach(String line in modelist.text.Replace("\r\n", "\n").Split('\n')) {
			// 空行の場合は特に何もしない
			if(line == String.Empty) continue;
			// モードのデータを区切り文字で分割する
			List<string> ModeBody = new List<string>();
			string SceneMode = String.Empty;
			foreach(String part in line.Split(',')) {
				// The first non-empty field is the mode name; a repeated mode name throws from
				// Dictionary.Add below.
				if(SceneMode == String.Empty) {
					SceneMode = part;
				}
				else {
					ModeBody.Add(part);
				}
			}
			// シーンマップに追加
			SceneMap.Add(SceneMode, ModeBody);
			ScenePositionByMode.Add(SceneMode, smc);
			SceneModeByPosition.Add(smc, SceneMode);
			smc++;
		}
		// デバッグ情報の表示
		if(debug) Utility.DebugPrint(debugHeaderProcess + "Scene Map " + name + " Loaded:", "\n   ", SceneMap);

		//
		// フラグテーブルの初期化
		//
		FlagTable = new Dictionary<string,int>();
		// Every flag name in the command columns of every mode row is registered with the value 0,
		// so each flag exists before any mode checks it. The loop stops at the end of a short row.
		FlagObject = new Dictionary<string,GameObject>();
		// SceneMapの全キーを検索する
		foreach(KeyValuePair< string, List<string> > entry in SceneMap) {
			// 各シーンの定義文字列配列を取得する
			List<string> CommandArray = entry.Value;
			// 各シーンの指令実効文字列配列の範囲を反復する
			for(int i = sceneMapColumnCommand; i < CommandArray.Count && i < sceneMapColumnNext; i += sceneMapCommandLength) {
				// フラグ名
				string FlagName = CommandArray[i];
				// フラグ定義しているか確認する
				if(FlagName != string.Empty && !FlagTable.ContainsKey(FlagName)) {
					// フラグ名を0として登録する
					SetFlag(FlagName, 0);
				}
			}
		}
		// LoadFinished状態を定義しておく（比較演算専用）
		SetFlag("LoadCompleted", 0);
		// Closed状態を定義しておく（比較演算専用）
		SetFlag("Close", 0);
		// デバッグ情報の表示
		if(debug) Utility.DebugPrint<string,int>(debugHeaderFlag + "Flag Defined: ", "\n   ", FlagTable);

		//
		// プロセスの初期化
		//
		// カメラをインスタンス化する
		CameraGameObject = Utility.MakeInstance("Prefab/GameCamera");
		// ゲームカメラ拡張
		CameraGame = CameraGameObject.GetComponent<Camera>();
		// ＵＩカメラをインスタンス化する
		CameraUIObject = Utility.MakeInstance("Prefab/UICamera");
		// ＵＩカメラ拡張
		CameraUI = CameraUIObject.GetComponent<Camera>();
		// バックＵＩカメラをインスタンス化する
		CameraUIBackObject = Utility.MakeInstance("Prefab/UIBackCamera");
		// バックＵＩカメラ拡張
		CameraUIBack = CameraUIBackObject.GetComponent<Camera>();
		// Canvasをインスタンス化する
		UICanvasObject = Utility.MakeInstance("Prefab/Page_Wrapper");
		// BackCanvasをインスタンス化する
		UICanvasBackObject = Utility.MakeInstance("Prefab/Page_Wrapper_Back");
		// EventSystemをインスタンス化する
		UIEventObject = Utility.MakeInstance("Prefab/EventSystem");
		// プロセスの初期化
		ProcessName = new List<string>();
		// These lists must exist before SetMode, which fills them from the first mode's row.
		ProcessObject = new List<GameObject>();
		ProcessBackObject = new List<GameObject>();
		ProcessScript = new List<SceneProcess>();
		OverlayObject = new List<GameObject>();

		// 指定モードに移行する
		SetMode(mode);

		// 選択中のスクロールビュー
		ScrollRectObject = null;

		// 時刻の初期化（SetModeが発火するため、Updateの内部では呼ばない）
		Time.timeScale = 1.0f;

		// シーン開始時点からのフレーム数
		GlobalTimer = 0;
	}

	/// <summary>
	/// シーン終了処理
	/// </summary>
	private void Finish()
	{
		// このシーンが挙動したゲームオブジェクトの破棄(記訳：すべての子プロセスを破棄する)
		foreach(GameObject Process in this.ProcessObject) {
			// Only the objects still listed are destroyed.
			Destroy(Process);
		}
		// このシーンが挙動したバックゲームオブジェクトの破棄(記訳：すべてのバック子プロセスを破棄する)
		foreach(GameObject BackProcess in this.ProcessBackObject) {
			Destroy(BackProcess);
		}
		// このシーンコントローラのゲームオブジェクトを破棄する
		Destroy(gameObject);
	}

	/// <summary>
	/// モードの切り替え(読み込み、コンポーネント直後、２回目以降の遷移)
	/// </summary>
	/// <param name="mode">切り替えを実施するモード名</param>
	/// モード遷移時にのみ、コールバックされる
	public void SetMode(string mode)
	{
		// デバッグ情報の表示
		if(debug) Utility.DebugPrint(debugHeaderSetMode, "Initialize Mode: " + mode);

		// 渡されたシーン情報から設定テーブルを取得する
		List<string> NextProcessList = this.SceneMap[mode];
		// 復路の有無を判定する
		string ModeBranch = mode;
		// When a mode is stacked on ModeRestore, [maintain] slots take their process from the row
		// of the oldest stacked mode (index 0), not from the requested mode.
		if(ModeRestore.Count > 0) {
			// 次モードが定義される前に現在モードが不定だったら現在モードを更新する
			ModeBranch = ModeRestore[0];
		}
		// シーン情報の取得
		List<string> NextSceneInfo = this.SceneMap[ModeBranch];

		// プロセス組替配分の初期化
		int i = 0;
		// j counts the processes placed so far. It is both the insertion index into the four
		// parallel lists and the sibling index under each canvas, so the list order follows the
		// row order.
		int j = 0;

		// ----------

		// ラベルが増えているか判定する
		FlagLabelCount = new Dictionary<string,int>();

		// プロセスのリストを初期化
		List<GameObject> NewProcessNames = new List<GameObject>();

		// プロセスの配置を再構築する
		for(int m = 0; m < sceneMapProcessCount; m++) {
			// プロセス名を取得する
			string TargetProcessName = NextProcessList[i];
			// もし前モードを継続だったら特別な処理を入る
			if(TargetProcessName == "[maintain]") {
				// A [maintain] slot takes its process name from the same column of NextSceneInfo,
				// which is the requested mode itself when nothing is stacked.
				TargetProcessName = NextSceneInfo[i];
				if(debug) Utility.DebugPrint(debugHeaderProcess, "Maintain Process: " + TargetProcessName);
			}
			// シーン情報に含むパラメータを取得する
			string ProcessParam = NextProcessList[i + sceneMapProcessOffsetParameter];
			// プロセス作成
			if(TargetProcessName != string.Empty) {
				// 動的に以下のコンポーネント“群”を生成する
				// プロセスの派生元階層化した二次元座標系のゲームオブジェクト
				// プロセスの派生元非階層化した二次元座標系のゲームオブジェクト
				// プロセスの派生元二次元座標系のスクリプトコンポーネント
				// プロセスの派生先ゲームオブジェクト群
				GameObject Process;
				GameObject ProcessBack;
				SceneProcess TargetProcessScript;
				// A process name that is not yet live is built fresh. One that is already live is
				// reused and moved to position j, so it keeps its objects and state across the
				// switch.
				if(!ProcessName.Contains(TargetProcessName)) {
					// デバッグ情報の表示
					if(debug) Utility.DebugPrint(debugHeaderProcess, "Initialize Process: " + TargetProcessName);
					// プロセスを二次元キャンバスに派生して貼りつける
					Utility.MakeInstance<SceneProcess>("Prefab/SceneProcess", out Process, out TargetProcessScript);
					// The front and back objects share the process name; the back object is an
					// empty GameObject under the back canvas.
					Process.name = TargetProcessName;
					Process.transform.SetParent(UICanvasObject.transform);
					// プロセスのバックを派生して貼り付ける
					ProcessBack = new GameObject(TargetProcessName);
					ProcessBack.transform.SetParent(UICanvasBackObject.transform);
					// プロセスの情報をリストに登録する
					ProcessName.Insert(j, TargetProcessName);
					ProcessObject.Insert(j, Process);
					ProcessBackObject.Insert(j, ProcessBack);
					ProcessScript.Insert(j, TargetProcessScript);
					// プロセスのビュー要素を取得する
					List<string> ProcessChildren = SceneProcessDefine[TargetProcessName];
					// プロセスのビュー要素定義を展開する
					foreach(string ElementName in ProcessChildren) {
						// 名前のついたゲームオブジェクトを生成する
						GameObject Element = Utility.MakeInstance(ElementName);
						// キャンバスに応じて派生元を変える
						if(SceneProcessCanvas[ElementName] == "Front") {
							// By the canvas read from the definition table, front elements go
							// under the process object and all others under its back object.
							Element.transform.SetParent(Process.transform);
						}
						else {
							Element.transform.SetParent(ProcessBack.transform);
						}
						// ビュー要素のゲームオブジェクトを走査
						List<GameObject> GameObjectList = new List<GameObject>();
						// Every descendant of the element is scanned, so each Button inside it
						// gets a flag and a click listener through RegistButton.
						Utility.GetGameObjectChildren(Element, ref GameObjectList);
						// ゲームオブジェクトが持つボタンをフラグ制御に登録する
						foreach(GameObject DeployedElement in GameObjectList) {
							// ゲームオブジェクトが持つボタンをフラグ制御に登録する
							RegistButton(DeployedElement);
						}
					}
					// プロセスのスクリプトを起動する
					TargetProcessScript.Initialize(TargetProcessName, ProcessParam, true);
					// 初期化したプロセスを無効にする
					Utility.SetAnimatorSpeed(Process, 0.0f);
					// Animator and animation speeds start at 0 on both new objects. The script's
					// Initialize has already run with true as its last argument, while reused
					// processes get false.
					Utility.SetAnimationSpeed(Process, 0.0f);
					Utility.SetAnimatorSpeed(ProcessBack, 0.0f);
					Utility.SetAnimationSpeed(ProcessBack, 0.0f);
					// 新規作成したゲームオブジェクトのリストに追加する
					NewProcessNames.Add(Process);
				}
				else {
					// 既にインスタンス化しているプロセスがある場合
					int PreProcessIndex = this.ProcessName.IndexOf(TargetProcessName);
					// プロセスの組替配分の設定値を更新する
					Process = this.ProcessObject[PreProcessIndex];
					// The process is taken out of its old index and reinserted at j in all four
					// lists, which keeps them aligned.
					ProcessBack = this.ProcessBackObject[PreProcessIndex];
					TargetProcessScript = this.ProcessScript[PreProcessIndex];
					// プロセスを組替える
					this.ProcessName.RemoveAt(PreProcessIndex);
					this.ProcessName.Insert(j, TargetProcessName);
					this.ProcessObject.RemoveAt(PreProcessIndex);
					this.ProcessObject.Insert(j, Process);
					this.ProcessBackObject.RemoveAt(PreProcessIndex);
					this.ProcessBackObject.Insert(j, ProcessBack);
					this.ProcessScript.RemoveAt(PreProcessIndex);
					this.ProcessScript.Insert(j, TargetProcessScript);
					// プロセスのスクリプトを起動する
					TargetProcessScript.Initialize(TargetProcessName, ProcessParam, false);
				}
				// 順番階層の担保
				Process.transform.SetSiblingIndex(j);
				// Back objects follow the same sibling order as front objects, so the order under
				// both canvases matches the row order.
				ProcessBack.transform.SetSiblingIndex(j);
				j++;
			}
			// 次の走査に入る
			i += sceneMapProcessLength;
		}
		// プロセスリスト、余剰分を破棄する
		while(this.ProcessName.Count > j) {
			// デバッグ情報の表示
			if(debug) Utility.DebugPrint(debugHeaderProcess, "Remove Process: " + ProcessName[j]);
			// リストから対象をはずす
			this.ProcessName.RemoveAt(j);
			// For each surplus process, the front object is only dropped from the list, the back
			// object is destroyed, and the script's Finish is called.
			this.ProcessObject.RemoveAt(j);
			// バックのゲームオブジェクトを破棄してリストから削除する
			Destroy(this.ProcessBackObject[j]);
			this.ProcessBackObject.RemoveAt(j);
			this.ProcessScript[j].Finish();
			this.ProcessScript.RemoveAt(j);
		}

		// フラグ制御のすべてのボタンをリセットする
		ResetAllButtonFlag();
		// 設定値を直前値に反映させる
		Speed  = speedOld = 1.0f;
		// 現在のモードを直前値に反映させる
		this.ModeLast = this.Mode;
		// 新規モードを現在値に反映させる
		this.Mode = this.ModeOld = this.ModeNext = mode;
		// タイマーを初期化する
		ModeTimer = 0;
		// Speed and speedOld, Mode, ModeOld, ModeNext, ModeTimer, ModeTime and ModeExit are all
		// reset for the new mode; ModeTimeOld is left as it is.
		ModeTime = 0.0f;
		// 離脱フラグを降ろす
		ModeExit = false;

		// モード変化に対する初期操作
		// ゲームオブジェクトの名前を解析するためのコンポーネントを初期化する
		Utility.InitializeGameObjectLookUp();

		// アニメーターリストの生成
		this.ProcessAnimatorList = new Dictionary<GameObject, List<Animator>>();
		// プロセスゲームオブジェクトリストを反復する
		foreach(GameObject Process in ProcessObject) {
			// アニメーターリスト
			List<Animator> Animators = new List<Animator>();
			// プロセスの派生先ゲームオブジェクト群のTransformコンポーネントを全列挙する
			foreach(Transform child in Process.GetComponentsInChildren<Transform>()) {
				// TransformコンポーネントからGameObjectコンポーネントを取得する
				GameObject ProcessChild = child.gameObject;
				// GameObjectからアニメーターコンポーネントを取得する
				Animator ProcessAnimator = ProcessChild.GetComponent<Animator>();
				// ProcessAnimatorList is rebuilt from scratch on every mode switch. Animators
				// added to a process after this point are not listed, so SetAnimatorTrigger and
				// CheckAnimatorState ignore them.
				if(ProcessAnimator != null) {
					// ゲームオブジェクト群のアニメーターコンポーネントを取得する
					Animators.Add(ProcessAnimator);
				}
			}
			// リストに登録する
			ProcessAnimatorList.Add(Process, Animators);
		}

		// デバッグ情報を表示する
		if(debug) Utility.DebugPrint(debugHeaderProcess, "Start Mode: " + Mode);
		if(debug) Utility.DebugPrint<string>(debugHeaderProcess + "Process Name: ", string.Empty, ProcessName);
	}

	// ボタンが持つフラグから操作(記訳：複数のボタンから発火するフラグをカウントする)
	public void RegistButton(GameObject buttonObject)
	{
		// ボタンの操作に割り込む点線
		Button CurrentButton = buttonObject.GetComponent<Button>();
		// FlagLabelCount is created at the start of SetMode, so this works only once SetMode has
		// run or is running; SetMode calls it for the buttons of new processes.
		if(CurrentButton != null) {
			string buttonName = buttonObject.name;
			// フラグ一覧にボタン全てを含ませる(記訳：ボタンが持つフラグを格納する)
			if(!FlagLabelCount.ContainsKey(buttonName)) {
				FlagLabelCount.Add(buttonName, 0);
			}
			else {
				// Buttons with the same name are numbered: the first BtnOk keeps its name, the
				// second becomes BtnOk_1 and the third BtnOk_2. Counts restart at each SetMode,
				// and buttons of reused processes are not counted again.
				FlagLabelCount[buttonName]++;
			}
			if(FlagLabelCount[buttonName] > 0) {
				buttonName = buttonName + "_" + FlagLabelCount[buttonName];
			}

			// ------------------------------

			// デフォルトボタン
			SetFlag(buttonName, 0, buttonObject);
			// ボタンの操作に(記訳：ボタン名のフラグを登録する)
			// ボタンが持つフラグの呼び分け(クリックかタップが来たらフラグが１になる仕様)
			// -  記訳：匿名メソッド
			CurrentButton.onClick.AddListener(() => {
				// The lambda captures the final, possibly suffixed, name. A click sets that flag
				// to 1 until a Check method, CheckFlagOnce or ResetAllButtonFlag clears it.
				SetFlag(buttonName, 1);
			});
		}
	}

	// ボタンが持つフラグから操作(記訳：RegisButtonをオーバーロードしたメソッド(ボタン名を指定して呼びたい))
	public void RegistButton(GameObject buttonObject, string buttonName)
	{
		// Uses the same counting as the first overload, keyed on the given name instead of the
		// object's name.
		Button CurrentButton = buttonObject.GetComponent<Button>();
		if(CurrentButton != null) {
			// フラグ一覧にボタン全てを含ませる(記訳：ボタンが持つフラグを格納する)
			if(!FlagLabelCount.ContainsKey(buttonName)) {
				FlagLabelCount.Add(buttonName, 0);
			}
			else {
				FlagLabelCount[buttonName]++;
			}
			if(FlagLabelCount[buttonName] > 0) {
				buttonName = buttonName + "_" + FlagLabelCount[buttonName];
			}
			// デフォルトボタン
			SetFlag(buttonName, 0, buttonObject);
			// ボタンの操作に(記訳：ボタン名のフラグを登録する)
			// ボタンが持つフラグの呼び分け(クリックかタップが来たらフラグが１になる仕様)
			// -  記訳：匿名メソッド
			CurrentButton.onClick.AddListener(() => {
				// The captured name is again the suffixed one when the count is above 0.
				SetFlag(buttonName, 1);
			});
		}
	}

	// ボタンが持つフラグから操作を解除する
	public void RemoveButton(GameObject buttonObject)
	{
		// Only the base name is removed from FlagTable and FlagLabelCount. The FlagObject entry,
		// the suffixed names and the onClick listener stay, so a later click sets the flag again.
		Button CurrentButton = buttonObject.GetComponent<Button>();
		if(CurrentButton != null) {
			string buttonName = buttonObject.name;
			FlagTable.Remove(buttonName);
			FlagLabelCount.Remove(buttonName);
		}
	}

	// ボタンが持つフラグから操作を解除する
	public void RemoveButton(string buttonName)
	{
		// Removes the name from both tables; names that are missing are ignored by
		// Dictionary.Remove.
		FlagTable.Remove(buttonName);
		FlagLabelCount.Remove(buttonName);
	}

	// ボタンの有効/無効を制御する
	public void ActivateButton(GameObject buttonObject, bool active)
	{
		// 対象になっているボタンゲームオブジェクトの保存
		bool state = buttonObject.activeSelf;
		// ボタンを無効にしていては操作が出来ないため一時的に有効化する
		buttonObject.SetActive(true);
		// ボタンをプログラム的に有効/無効にする
		Button CurrentButton = buttonObject.GetComponent<Button>();
		// Only the Button component's enabled state changes; the object's own active state is
		// restored to what it was.
		if(CurrentButton != null) {
			CurrentButton.enabled = active;
		}
		// 対象になっているボタンゲームオブジェクトの復元
		buttonObject.SetActive(state);
	}

	// ボタンの有効/無効を制御する
	public void ActivateButton(string buttonName, bool active)
	{
		// GameObject.Find returns only active objects, so the button must be active to be found by
		// name.
		ActivateButton(GameObject.Find(buttonName), active);
	}

	// カード型ＵＩを使用できるようにする
	public void ActivateButtonsAll()
	{
		foreach(KeyValuePair<string, GameObject> Entry in FlagObject) {
			// Entries whose object was destroyed compare equal to null in Unity and are skipped.
			if(Entry.Value != null) ActivateButton(Entry.Value, true);
		}
	}

	// カード型ＵＩを使用を排他的に制御する
	public void ActivateButtonsExclusively(string[] buttonNameArray)
	{
		// すべてのカード型ＵＩを使用不可にする
		foreach(KeyValuePair<string, GameObject> Entry in FlagObject) {
			if(Entry.Value != null) ActivateButton(Entry.Value, false);
		}
		// 指定されたカード型ＵＩを使用可能にする
		foreach(string ButtonName in buttonNameArray) {
			// Each name must be a key of FlagObject or the lookup throws. A listed button is
			// re-enabled after all buttons were disabled.
			ActivateButton(FlagObject[ButtonName], true);
		}
	}

	// prefixで始まるフラグをすべて削除する
	public void CleanUpFlags(string prefix)
	{
		List<string> clean = new List<string>();
		// Can not modify a Dictionary collection while being iterated on.
		foreach(KeyValuePair<string, int> entry in FlagLabelCount) {
			// Keys of FlagLabelCount are matched, and these are base button names. Suffixed flags
			// such as BtnOk_1 exist only in FlagTable and are not removed, and FlagObject is left
			// unchanged.
			if(entry.Key.StartsWith(prefix)) {
				clean.Add(entry.Key);
			}
		}
		// Delete the collected dictionary.
		foreach(string key in clean) {
			FlagTable.Remove(key);
			FlagLabelCount.Remove(key);
		}
	}

	//
	// プロセス制御
	//

	// プロセスのクローズ処理
	public void Close(string processName)
	{
		// Fires the Close trigger on those animators of the named process that have that
		// parameter.
		SetAnimatorTrigger(processName, "Close");
	}

	// モードを抜ける
	public void ExitMode(string modeNext)
	{
		ModeNext = modeNext;
		// The switch itself happens in PostUpdate, at the end of this frame or a later one.
		ModeExit = true;
	}

	//
	// チェック
	//

	// プロセスがクローズされ、指定されたボタンが押されている場合に指定モード終了フラグをＯＮにして真を返す
	public bool CheckClose(string processName, string buttonName, string modeNext)
	{
		// もう終わったモードだったら無視する
		if(ModeNext != Mode) return false;
		// プロセスのクローズ処理が完了していない場合は何もしない
		if(!CheckAnimatorState(processName, "Idle")) return false;
		// Checks are open only while ModeNext still equals Mode. Once a check picks a target the
		// two differ, and further checks return false until SetMode aligns them again. The flag is
		// consumed only after the process's animators that have a Close parameter are in Idle.
		bool Result = CheckFlagOnce(buttonName);
		// ボタンが押されていたら終了処理に掛かる
		if(Result) {
			// Only ModeNext is set and Close fired. ModeExit is not raised here, so the switch
			// waits for ExitMode or another setter of ModeExit.
			ModeNext = modeNext;
			SetAnimatorTrigger(processName, "Close");
		}
		// ボタンの状態を返す
		return Result;
	}

	// プロセスがクローズされ、指定されたボタンが押されている場合に指定モード終了フラグをＯＮにして真を返す
	public bool CheckClose(string processName, string buttonName, string modeNext, bool ok)
	{
		bool Result = CheckClose(processName, buttonName, modeNext);
		// ボタンが押されていたらSEを鳴らす
		if(Result) {
			// ok picks the confirm sound and false picks the cancel sound; a sound plays only when
			// the check succeeded, and the result is passed through unchanged.
			if(ok) {
				// okのSE
				SoundController.PlayOneShot("se001");
			}
			else {
				// cancelのSE
				SoundController.PlayOneShot("se002");
			}
		}
		return Result;
	}

	// プロセスがクローズされ、指定されたボタンが押されている場合に復路指定での指定を飛ばして終了フラグを立てて真を返す
	public bool CheckCloseRestore(string processName, string buttonName)
	{
		// Uses the same guard as CheckClose: a target that has already been chosen blocks further
		// checks.
		if(ModeNext != Mode) return false;
		// Unlike CheckClose, every process must be Idle, not just the named one.
		if(!CheckAnimatorStateAll("Idle")) return false;
		bool Result = CheckFlagOnce(buttonName);
		if(Result) {
			// The target is popped from the end of ModeRestore; on an empty stack the index is -1
			// and the call throws.
			ModeNext = RestoreModeRestore();
			SetAnimatorTrigger(processName, "Close");
		}
		return Result;
	}

	// プロセスがクローズされ、指定されたボタンが押されている場合に復路指定での指定を飛ばして終了フラグを立てて真を返す
	public bool CheckCloseRestore(string processName, string buttonName, bool ok)
	{
		bool Result = CheckCloseRestore(processName, buttonName);
		if(Result) {
			if(ok) {
				// okのSE
				SoundController.PlayOneShot("se001");
			}
			else {
				// cancelのSE
				SoundController.PlayOneShot("se002");
			}
		}
		return Result;
	}

	// すべてがクローズされ、指定されたボタンが押されている場合に指定モード終了フラグをＯＮにして真を返す
	public bool CheckCloseAll(string buttonName, string modeNext)
	{
		if(ModeNext != Mode) return false;
		if(!CheckAnimatorStateAll("Idle")) return false;
		bool Result = CheckFlagOnce(buttonName);
		if(Result) {
			ModeNext = modeNext;
			// Close fires on every process, and again ModeExit is left to be set later.
			SetAnimatorTriggerAll("Close");
		}
		return Result;
	}

	// すべてがクローズされ、指定されたボタンが押されている場合に指定モード終了フラグをＯＮにして真を返す
	public bool CheckCloseAll(string buttonName, string modeNext, bool ok)
	{
		bool Result = CheckCloseAll(buttonName, modeNext);
		if(Result) {
			if(ok) {
				// okのSE
				SoundController.PlayOneShot("se001");
			}
			else {
				// cancelのSE
				SoundController.PlayOneShot("se002");
			}
		}
		return Result;
	}

	// プロセスがクローズされ、指定されたボタンが押されている場合に指定モード終了フラグをＯＮにして真を返す
	public bool CheckOverlay(string buttonName, string modeNext)
	{
		// 現在のモードが次のモードに遷移しようとしている最中だったら何もしない
		if(ModeNext != Mode) return false;
		// プロセスのクローズ処理が完了していない場合は何もしない
		if(!CheckAnimatorStateAll("Idle")) return false;
		bool Result = CheckFlagOnce(buttonName);
		// ボタンが押されていたら終了処理に掛かる
		if(Result) {
			// No Close animation runs: ModeExit is set at once, so PostUpdate switches at the end
			// of this frame.
			ModeNext = modeNext;
			ModeExit = true;
		}
		// ボタンの状態を返す
		return Result;
	}

	// プロセスがクローズされ、指定されたボタンが押されている場合に指定モード終了フラグをＯＮにして真を返す
	public bool CheckOverlay(string buttonName, string modeNext, bool ok)
	{
		bool Result = CheckOverlay(buttonName, modeNext);
		// ボタンが押されていたらSEを鳴らす
		if(Result) {
			if(ok) {
				// okのSE
				SoundController.PlayOneShot("se001");
			}
			else {
				// cancelのSE
				SoundController.PlayOneShot("se002");
			}
		}
		return Result;
	}

	// ESCかBackキーが押された時の処理
	public void CheckKeyEscape(string flag)
	{
		// Sets the flag to 1, so an escape press passes the same flag checks as a button press.
		if(CommonController.CheckKeyEscape()) {
			SetFlag(flag, 1);
		}
	}

	// ESCかBackキーが押された時の処理
	public void FlashKeyEscape()
	{
		CommonController.CheckKeyEscape();
	}

	//
	// 遷移モードに関わる情報取得系メソッド
	//

	// 前後のモードを全体から求める
	public string GetModeNextRelative(int offset)
	{
		// 現在のモードの番地を取得する
		int number = ScenePositionByMode[Mode];
		// オフセットを加算する
		number += offset;
		// 末尾を超えたら先頭に戻す
		if(number >= SceneMap.Count) {
			// The wrap is a single jump, not modular. With 5 modes, position 4 plus 1 gives 0, and
			// position 3 plus 3 also gives 0, not 1.
			number = 0;
		}
		// 先頭を下回ったら末尾に回す
		if(number < 0) {
			// Likewise, any result below 0 goes to the last mode; for example, with 5 modes,
			// position 0 minus 2 gives 4.
			number = SceneMap.Count - 1;
		}
		// 番地に対応するモードの名前を取得する
		return SceneModeByPosition[number];
	}

	// 前後のモードを全体から求める
	public string GetModeNextRelative(string mode, int offset)
	{
		// 指定されたモードの番地を取得する
		int number = ScenePositionByMode[mode];
		// オフセットを加算する
		number += offset;
		// 末尾を超えたら先頭に戻す
		if(number >= SceneMap.Count) {
			// Wraps the same way as the overload above, starting from the given mode; an unknown
			// mode throws KeyNotFoundException.
			number = 0;
		}
		// 先頭を下回ったら末尾に回す
		if(number < 0) {
			number = SceneMap.Count - 1;
		}
		// 番地に対応するモードの名前を取得する
		return SceneModeByPosition[number];
	}


	//
	// 遷移モードが関わる定義系メソッド
	//

	// 前後のモードを定義して離脱フラグを立てる
	public void SetModeNextRelative(int offset)
	{
		ExitMode(GetModeNextRelative(offset));
	}

	// 作成したモードをpublic変数に退避する
	public void RegistModeRestore(string modeRestore)
	{
		// Modes are pushed onto the end; PostUpdate pushes the deferred target here before
		// entering Unload.
		ModeRestore.Add(modeRestore);
	}

	// 作成したモードをpublic変数から取り出す
	public string RestoreModeRestore()
	{
		// 最後に追加したものを取り出す
		string RestoredMode = this.ModeRestore[this.ModeRestore.Count - 1];
		// 取り出したモードをリストから削除する
		this.ModeRestore.RemoveAt(this.ModeRestore.Count - 1);
		// Entries come off last in, first out, while SetMode reads index 0, the oldest entry.
		return RestoredMode;
	}


	// アニメーション操作の完全修飾定義なのでプロセスのリストx２を反復しなくてはいけない
	public void SetSpeedAll(float speed)
	{
		// プロセスゲームオブジェクトリストを反復する
		foreach(GameObject Process in ProcessObject) {
			// プロセスの派生先ゲームオブジェクト群のTransformコンポーネントを全列挙する
			foreach(Transform child in Process.GetComponentsInChildren<Transform>()) {
				// TransformコンポーネントからGameObjectコンポーネントを取得する
				GameObject ProcessChild = child.gameObject;
				// GameObjectからアニメーターコンポーネントを取得する
				Animator ProcessAnimator = ProcessChild.GetComponent<Animator>();
				// Every descendant Transform is walked on each call, so the cost grows with the
				// object count. Uninitialized animators are skipped and keep their old speed.
				if(ProcessAnimator != null && ProcessAnimator.isInitialized) {
					// ゲームオブジェクト群のアニメーターコンポーネントに値を設定する
					ProcessAnimator.speed = speed;
				}
			}
		}
	}

	// アニメーション操作の完全修飾定義なのでプロセスのリストx２を反復しなくてはいけない
	public void SetAnimatorTrigger(string processName, string parameter)
	{
		// An unknown process name makes IndexOf return -1, and the indexer throws.
		SetAnimatorTrigger(ProcessObject[ProcessName.IndexOf(processName)], parameter);
	}

	// アニメーション操作の完全修飾定義なのでプロセスのリストx２を反復しなくてはいけない
	public void SetAnimatorTrigger(GameObject processObject, string parameter)
	{
		// プロセスのアニメーターリストを反復する
		foreach(Animator Animator in ProcessAnimatorList[processObject]) {
			if(Animator.isInitialized) {
				bool parameterExists = false;
				// The parameter list is searched first, so animators that lack the trigger are
				// skipped instead of being asked to set it.
				foreach(AnimatorControllerParameter animationParameter in Animator.parameters) {
					if(animationParameter.name == parameter) {
						parameterExists = true;
					}
				}
				if(parameterExists) {
					Animator.SetTrigger(parameter);
				}
			}
		}
	}

	// アニメーション操作の完全修飾定義なのでプロセスのリストx２を反復しなくてはいけない
	public void SetAnimatorTriggerAll(string parameter)
	{
		// プロセスゲームオブジェクトリストを反復する
		foreach(GameObject Process in ProcessObject) {
			SetAnimatorTrigger(Process, parameter);
		}
	}

	// プロセスの状態が指定値と一致するか(記訳：アニメーションの状態を取得する)
	public bool CheckAnimatorState(string processName, string state)
	{
		return CheckAnimatorState(ProcessObject[ProcessName.IndexOf(processName)], state);
	}

	// プロセスの状態が指定値と一致するか(記訳：アニメーションの状態を取得する)
	public bool CheckAnimatorState(GameObject processObject, string state)
	{
		// アニメーターリスト
		foreach(Animator Animator in ProcessAnimatorList[processObject]) {
			// Animators without a Close parameter, and uninitialized ones, are not compared. A
			// process with no such animator therefore counts as being in any state.
			if(Animator.isInitialized) {
				// アニメータークローズステートがあるか
				bool parameterExists = false;
				foreach(AnimatorControllerParameter animationParameter in Animator.parameters) {
					if(animationParameter.name == "Close") {
						parameterExists = true;
					}
				}
				// クローズステートを持つアニメーターのみ状態を比較する
				if(parameterExists) {
					// Only layer 0 is compared, by the hash of the state's short name, so "Idle"
					// matches a state named Idle regardless of its path.
					AnimatorStateInfo StateInfo = Animator.GetCurrentAnimatorStateInfo(0);
					if(StateInfo.shortNameHash != Animator.StringToHash(state)) {
						return false;
					}
				}
			}
		}
		return true;
	}

	// プロセスがすべて指定値と一致するか
	public bool CheckAnimatorStateAll(string state)
	{
		// プロセスゲームオブジェクトリストを反復する
		foreach(GameObject Process in ProcessObject) {
			// An empty process list gives true.
			if(!CheckAnimatorState(Process, state)) {
				return false;
			}
		}
		return true;
	}

	// プロセスが終了状態を返すか
	public bool CheckAnimatorFinish(string processName)
	{
		// Finish is tested in the same way, so again only animators with a Close parameter count.
		return CheckAnimatorState(processName, "Finish");
	}

	// プロセスが終了状態を返すか
	public bool CheckAnimatorFinish(GameObject processObject)
	{
		return CheckAnimatorState(processObject, "Finish");
	}

	// プロセスがすべて終了状態か
	public bool CheckAnimatorFinishAll()
	{
		return CheckAnimatorStateAll("Finish");
	}

	//
	// フラグの生成と操作
	//

	// フラグの戻り値の取得
	public int GetFlag(string flag)
	{
		// Unknown flags read as 0, so checks on names that were never registered are simply false.
		if(FlagTable.ContainsKey(flag))
			return FlagTable[flag];
		else
			return 0;
	}

	// フラグの値をセットする(ゲームオブジェクト付き値セット)
	public void SetFlag(string flag, int value, GameObject gob)
	{
		// Creates the flag if it is absent and stores the object in FlagObject under the same
		// name.
		if(debug) Debug.Log(debugHeaderFlag + "Set Flag <" + flag + "> -> " + value);
		// フラグの状態に to を登録する
		if(!FlagTable.ContainsKey(flag))
			FlagTable.Add(flag, value);
		else
			FlagTable[flag] = value;
		// フラグの状態に gob を登録する
		if(!FlagObject.ContainsKey(flag))
			FlagObject.Add(flag, gob);
		else
			FlagObject[flag] = gob;
	}

	// フラグの値をセットする(ゲームオブジェクト無し値セット)
	public void SetFlag(string flag, int value)
	{
		// Leaves FlagObject untouched, so a button's object link survives changes of its value.
		if(debug) Debug.Log(debugHeaderFlag + "Set Flag <" + flag + "> -> " + value);
		// フラグの状態に to を登録する
		if(!FlagTable.ContainsKey(flag))
			FlagTable.Add(flag, value);
		else
			FlagTable[flag] = value;
	}

	// 指定されたフラグのＯＮ/ＯＦＦ状態をチェックする
	public bool CheckFlag(string flag)
	{
		return GetFlag(flag) != 0;
	}

	// 指定されたフラグがＯＮの場合フラグをＯＦＦにしてＯＮ/ＯＦＦ状態をチェックする
	public bool CheckFlagOnce(string flag)
	{
		if(GetFlag(flag) != 0) {
			// Consumes the flag: one click passes exactly one CheckFlagOnce, and later calls
			// return false until the next click.
			SetFlag(flag, 0);
			return true;
		}
		else {
			return false;
		}
	}

	// フラグ制御のすべてのボタンをリセットする
	public void ResetAllButtonFlag()
	{
		// イテレータの構築
		List<string> FlagKeys = new List<string>(FlagTable.Keys);
		// Can not modify a Dictionary collection while being iterated on.
		foreach(string key in FlagKeys) {
			// The keys are copied first because a Dictionary cannot be changed during enumeration.
			// Only names starting with Btn are cleared; other flags keep their values across the
			// switch.
			if(key.StartsWith("Btn")) {
				FlagTable[key] = 0;
			}
		}
	}

	//
	// フリックの動作確認
	//

	// フリック状態のリセットを行う
	public void ResetFlick()
	{
		// PullState returns to 0 and the frame counter restarts.
		FlickTimer = 0;
		PullState = 0;
	}

	// フリック状態のテストを行う
	public int CheckFlick(float minimumDistance, int minimumFrame, int maxFrame)
	{
		// 押している間はタイマーを進める
		if(Input.GetMouseButton(0)) FlickTimer++;
		// カーソルから「ＯＮ状態の位置」を取得する(一度押した瞬間の位置を記憶しておく)
		if(Input.GetMouseButtonDown(0)) FlickOn = CameraUI.ScreenToWorldPoint(Input.mousePosition);
		// 指が離れた瞬間
		if(Input.GetMouseButtonUp(0)) {
			// カーソルから「ＯＦＦ状態の位置」を取得する(指を話した瞬間の位置を記憶しておく)
			FlickOff = CameraUI.ScreenToWorldPoint(Input.mousePosition);
			// 押していたフレーム数
			int frame = FlickTimer;
			// カウンタを初期化する
			FlickTimer = 0;
			// フレーム数が制限以内だった場合とんだ状態をフリックと認める
			if(frame >= minimumFrame && frame <= maxFrame) {
				// 移動距離
				float distance = Vector2.Distance(FlickOff, FlickOn);
				// A flick needs a release after minimumFrame to maxFrame held frames, both bounds
				// inclusive. Press and release must also be at least minimumDistance apart in
				// UI-camera world space.
				if(distance < minimumDistance) {
					// 移動距離が閾値に届いていない場合は何もしないで終了
					return FlickNone;
				}
				else {
					// ２点間の角度を取得する
					float angle = Mathf.Atan2(FlickOff.x - FlickOn.x, FlickOff.y - FlickOn.y) / Mathf.PI;
					// angle is atan2(dx, dy)/π, so 0 is straight up, 0.5 right, -0.5 left and ±1
					// down, and each direction accepts ±0.1, which is ±18 degrees. For example, dx
					// 0 and dy 5 give 0, which is Up; dx 5 and dy 5 give 0.25, which matches no
					// direction.
					if(angle > -0.1f && angle < 0.1f) return FlickUp;
					if(angle < -0.9f || angle > 0.9f) return FlickDown;
					if(angle > -0.6f && angle < -0.4f) return FlickLeft;
					if(angle > 0.4f && angle < 0.6f) return FlickRight;
					return FlickNone;
				}
			}
		}
		// そのほか：何もしないで終了
		return FlickNone;
	}

	// スライド状態のテストを行う
	public int CheckSlide(float minimumDistance, int minimumFrame)
	{
		// カーソルから「ＯＮ状態の位置」を取得する(一度押した瞬間の位置を記憶しておく)
		if(Input.GetMouseButtonDown(0)) FlickOn = CameraUI.ScreenToWorldPoint(Input.mousePosition);
		// 指が押されている時間だけタイマーを増加させる
		if(Input.GetMouseButton(0)) {
			// FlickOff follows the pointer while it is held. Once minimumFrame is reached and the
			// distance is met, a slide reports a direction on every held frame.
			FlickTimer++;
			FlickOff = CameraUI.ScreenToWorldPoint(Input.mousePosition);
			// フレーム数が足りていた場合スライドと認める
			if(FlickTimer >= minimumFrame) {
				// 移動距離
				float distance = Vector2.Distance(FlickOff, FlickOn);
				if(distance < minimumDistance) {
					// 移動距離が閾値に届いていない場合は何もしないで終了
					return FlickNone;
				}
				else {
					// ２点間の角度を取得する
					float angle = Mathf.Atan2(FlickOff.x - FlickOn.x, FlickOff.y - FlickOn.y) / Mathf.PI;
					if(angle > -0.1f && angle < 0.1f) return FlickUp;
					if(angle < -0.9f || angle > 0.9f) return FlickDown;
					if(angle > -0.6f && angle < -0.4f) return FlickLeft;
					if(angle > 0.4f && angle < 0.6f) return FlickRight;
					return FlickNone;
				}
			}
		}
		else {
			// カウンタを初期化する
			FlickTimer = 0;
		}
		// そのほか：何もしないで終了
		return FlickNone;
	}

	// 対象リストを左に移動させる
	public void ScrollPageLeft(string parentName, string elementName)
	{
		// The content moves one display width right and the page index drops by one; Page is not
		// clamped to PageMin or PageMax.
		ScrollPageMove(parentName, elementName, UICamera.DisplayWidth);
		Page--;
	}

	// 対象リストを右に移動させる
	public void ScrollPageRight(string parentName, string elementName)
	{
		ScrollPageMove(parentName, elementName, -UICamera.DisplayWidth);
		Page++;
	}

	// 対象リストをＸ方向に移動させる
	public void ScrollPageMove(string parentName, string elementName, float offset)
	{
		Vector3 currentPosition;
		// Children named elementName plus each index from PageMin to PageMax must exist under the
		// parent, for example Item0 to Item2; a missing child throws.
		GameObject parentObject = GameObject.Find(parentName);
		// ページの要素を反復する
		for(int i = PageMin; i <= PageMax; i++) {
			GameObject gob = parentObject.transform.Find(elementName + i).gameObject;
			currentPosition = gob.transform.position;
			currentPosition.x += offset;
			gob.transform.position = currentPosition;
		}
		currentPosition = ScrollRectObject.transform.position;
		// The scroll view's x is set to minus the offset, not shifted by it.
		currentPosition.x = - offset;
		ScrollRectObject.transform.position = currentPosition;
	}

	// 対象リストを左に移動させる
	public void ScrollGridLeft(string parentName, string elementName)
	{
		ScrollGridMove(parentName, elementName, UICamera.DisplayWidth);
		Page--;
	}

	// 対象リストを右に移動させる
	public void ScrollGridRight(string parentName, string elementName)
	{
		ScrollGridMove(parentName, elementName, -UICamera.DisplayWidth);
		Page++;
	}

	// 対象リストを先頭に移動させる
	public void ScrollGridHome(string parentName, string elementName)
	{
		Grid = 0;
		ScrollGridTarget(parentName, elementName);
	}

	// 対象インデックスにあるページを表示させる
	public void ScrollGridTarget(string parentName, string elementName)
	{
		int PageOld = Page;
		// Integer division finds the page: with GridPerPage 10 and Grid 25, Page becomes 2.
		// Starting from page 0, the elements shift by DisplayWidth × (0 − 2), which is two widths
		// left. A GridPerPage of 0 throws.
		Page = Grid / GridPerPage;
		ScrollGridMove(parentName, elementName, UICamera.DisplayWidth * (PageOld - Page));
	}

	// 対象リストをＸ方向に移動させる
	public void ScrollGridMove(string parentName, string elementName, float offset)
	{
		Vector3 currentPosition;
		GameObject parentObject = GameObject.Find(parentName);
		// グリッドの要素を反復する
		for(int i = GridMin; i <= GridMax; i++) {
			// Works like ScrollPageMove, but over the indices GridMin to GridMax.
			GameObject gob = parentObject.transform.Find(elementName + i).gameObject;
			currentPosition = gob.transform.position;
			currentPosition.x += offset;
			gob.transform.position = currentPosition;
		}
		currentPosition = ScrollRectObject.transform.position;
		currentPosition.x = - offset;
		ScrollRectObject.transform.position = currentPosition;
	}

	// マーキースクロールの初期化
	public static void InitializeMarquee(string frameName, string textName, List<DBC_marquee> marqueeList)
	{
		// マーキースクロールゲームオブジェクトの取得
		MarqueeList = marqueeList;
		MarqueeNumber = 0;
		// The list must hold at least one entry, because StartMarquee reads index 0 at once.
		MarqueeTextObject = Utility.FindGameObject(textName);
		// 制御に必要な情報を取得する
		MarqueeFrameWidth = Utility.GetGameObjectRectWidth(frameName);
		// The frame width and the text's starting x are read once here and reused for every entry.
		MarqueeTextPosition = Utility.GetGameObjectPositionX(textName);

		// 制御を開始する
		StartMarquee();
	}

	// マーキースクロールの開始
	public static void StartMarquee()
	{
		// マーキースクロール表示
		string market = MarqueeList[MarqueeNumber].marquee_text;
		Utility.SetGameObjectText(MarqueeTextObject, market);
		// The text object is resized to its preferred width before it is measured. For example,
		// frame 600, text 200 and base x 0 give a start of 400, a speed change point of 400 − 540
		// = −140 and an end of 400 − 800 = −400.
		Utility.AdjustGameObjectTextWidthPreferred(MarqueeTextObject);
		// 設定された文章の幅を取得
		float marqueeTextWidth = Utility.GetGameObjectTextWidth(MarqueeTextObject);
		// 表示するマーキー文章の制御変数
		MarqueePosition = MarqueePositionStart = MarqueeTextPosition + (MarqueeFrameWidth + marqueeTextWidth) / 2.0f;
		// 速度調整ポイント
		MarqueePositionChange = MarqueePositionStart - MarqueeFrameWidth * 0.9f;
		// スクロールの終了ポイント
		MarqueePositionEnd = MarqueePositionStart - MarqueeFrameWidth - marqueeTextWidth;
		// 速度調整値
		MarqueeSpeed = 1.5f;
		// 制御を開始
		ProcessMarquee();
	}

	// マーキースクロールの制御
	public static void ProcessMarquee()
	{
		// マーキースクロールの制御
		// slide marquee text
		MarqueeTextObject.transform.position = new Vector3(MarqueePosition, MarqueeTextObject.transform.position.y, MarqueeTextObject.transform.position.z);
		// calculate speed
		float marqueeRate = 1.0f;
		// Beyond the change point the step is boosted: rate2 is the distance past that point
		// divided by 400, capped at 1, and the rate is 1 + (1 − cos(rate2·π))·4, falling from 9 to
		// 1. At 400 in the example, 540/400 is capped at 1, giving rate 9 and a step of 1.5 × 9 =
		// 13.5; at −140 the step is 1.5.
		if(MarqueePosition > MarqueePositionChange) {
			float marqueeRate2 = (MarqueePosition - MarqueePositionChange) / 400.0f;
			if(marqueeRate2 > 1.0f) marqueeRate2 = 1.0f;
			marqueeRate += (1.0f - Mathf.Cos(marqueeRate2 * Mathf.PI)) * 4.0f;
		}
		// move text while the speed
		MarqueePosition -= MarqueeSpeed * marqueeRate;
		// reset position
		if(MarqueePosition <= MarqueePositionEnd) {
			// Past the end point the next entry starts, wrapping to the first after the last.
			MarqueeNumber++;
			if(MarqueeNumber == MarqueeList.Count) MarqueeNumber = 0;
			StartMarquee();
		}
	}

	// ゲームオブジェクトの数値を数えて動的にアニメーションを作る仕組みの初期化
	public static void InitializeDisplayValue(int kindCount)
	{
		// Four parallel lists per kind; the [kind][number] indices must match across all four.
		DisplayValueStart = new List< List<float> >();
		DisplayValueEnd = new List< List<float> >();
		DisplayValueRatio = new List< List<float> >();
		DisplayValueCompleted = new List< List<bool> >();
		for(int i = 0; i < kindCount; i++) {
			DisplayValueStart.Add(new List<float>());
			DisplayValueEnd.Add(new List<float>());
			DisplayValueRatio.Add(new List<float>());
			DisplayValueCompleted.Add(new List<bool>());
		}
	}

	// 表示数値を追加する
	public static void AddDisplayValue(int kind, float startValue, float endValue)
	{
		// The ratio starts at 0, and this class only reads DisplayValueRatio after this point.
		DisplayValueStart[kind].Add(startValue);
		DisplayValueEnd[kind].Add(endValue);
		DisplayValueRatio[kind].Add(0.0f);
		DisplayValueCompleted[kind].Add(false);
	}

	// 表示数値を得る
	public static float GetDisplayValue(int kind, int number)
	{
		// Linear blend between start and end: start 100, end 200 and ratio 0.25 give 125.
		float GameObjectValue = DisplayValueStart[kind][number] + (DisplayValueEnd[kind][number] - DisplayValueStart[kind][number]) * DisplayValueRatio[kind][number];
		// Completion means exact float equality with the end value, which is reached at ratio 1.
		// It is updated only when the value is read here.
		DisplayValueCompleted[kind][number] = (GameObjectValue == DisplayValueEnd[kind][number]);
		return GameObjectValue;
	}

	// すべての表示数値が増減終了したか
	public static bool CheckDisplayValueCompletedAll(int kind)
	{
		bool Result = true;
		// A kind with no values reports completed, and a value that was never read stays false.
		foreach(bool DisplayValueComplete in DisplayValueCompleted[kind]) {
			Result &= DisplayValueComplete;
		}
		return Result;
	}

	// カメラ・シェイクの開始処理
	public static void ShakeCamera(int level, int time)
	{
		ShakeCameraLevel = level;
		// Sets both the timer and its initial value, replacing any shake in progress.
		ShakeCameraTimerDefine = ShakeCameraTimer = time;
	}

	// カメラの座標を計算してシェイクさせる
	public void ProcessShakeCamera()
	{
		float shakeLevelX = 0.0f;
		float shakeLevelY = 0.0f;
		// After the decrement the bell is 1 − cos(timer / initial) in radians, starting near 1 −
		// cos(1) ≈ 0.46 and falling to 0. For example, initial 30 and timer 29 give 1 − cos(0.967)
		// ≈ 0.43.
		if(ShakeCameraTimer > 0) {
			ShakeCameraTimer--;
			float shakeBell = 1.0f - Mathf.Cos((float)ShakeCameraTimer / (float)ShakeCameraTimerDefine);
			shakeLevelX = shakeBell * ShakeCameraLevel * UnityEngine.Random.Range(0.8f, 1.2f);
			// X alternates sign with the parity of the timer and Y takes a random sign. Each
			// magnitude ranges from 80% to 120% of bell × level.
			if(ShakeCameraTimer % 2 == 1) {
				shakeLevelX *= -1.0f;
			}
			shakeLevelY = shakeBell * ShakeCameraLevel * UnityEngine.Random.Range(0.8f, 1.2f);
			if(UnityEngine.Random.Range(0,2) == 0) {
				shakeLevelY *= -1.0f;
			}
		}
		// Positions are set outright, so with no shake x and y return to 0. Passing through
		// Vector2 also sets each camera's z to 0.
		Vector2 positionCameraUI = CameraUI.transform.position;
		positionCameraUI.x = shakeLevelX;
		positionCameraUI.y = shakeLevelY;
		CameraUI.transform.position = positionCameraUI;
		positionCameraUI = CameraUIBack.transform.position;
		positionCameraUI.x = shakeLevelX;
		positionCameraUI.y = shakeLevelY;
		CameraUIBack.transform.position = positionCameraUI;
		Vector2 positionCameraGame = CameraGame.transform.position;
		// The game camera moves one hundredth as far as the UI cameras.
		positionCameraGame.x = shakeLevelX / 100.0f;
		positionCameraGame.y = shakeLevelY / 100.0f;
		CameraGame.transform.position = positionCameraGame;
	}

	// Web Viewを開く
	public void OpenWebView(string URL, Vector2 position, Vector2 hit)
	{
		if(!CommonController.RunningOnEditor) {
			// The view is not created in the editor. The calling mode is recorded for PreUpdate's
			// visibility test.
			WebViewControl = Utility.MakeInstance<WebView>("Prefab/WebView");
			WebViewControl.Initialize(URL, position, hit, false);
			WebViewCallMode = Mode;
			WebViewDisplay = true;
		}
	}

	// Web Viewを閉じる
	public void CloseWebView()
	{
		if(!CommonController.RunningOnEditor) {
			WebViewControl.SetVisibility(false);
			// Destroys the view object and clears the static, so PreUpdate stops touching it.
			Destroy(WebViewControl.gameObject);
			WebViewControl = null;
		}
	}

	// チュートリアルが終了したか確認する
	public bool IsTutorial()
	{
		// True for levels 0 to 2 and false from ProgressTutorialCompleted on.
		return ProgressLevel < ProgressTutorialCompleted;
	}
	
	
	//
	// MobileNative各種あれこれ
	//
	
	// アプリケーション異常終了時のメッセージの受信
	private void OnAbortMessageClose() {
		// アプリケーション終了
		Application.Quit();
	}

	// モバイルネイティブプラグインから返される値に応じて処理を振り分ける
	private void OnQuitDialogClose(MNDialogResult result) {
		// YES quits and NO clears QuitDialog so a later escape can open a new dialog. Any other
		// result leaves QuitDialog set, so no new quit dialog opens.
		switch(result) {
		case MNDialogResult.YES:
				// アプリケーション終了
				Application.Quit();
		    	break;
		case MNDialogResult.NO:
				// アプリケーション終了ダイアログをインスタンス解放
				QuitDialog = null;
		    	break;
		}
	}

}
