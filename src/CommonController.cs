/*
 * App-wide static state and startup for the game, held by an object kept across scene loads. Awake
 * resets the clocks and flags, reads device info and settings, gets the intent URL, builds the
 * shared materials, loads the master and lookup tables from CSV text assets and creates the
 * monitor objects. Start activates the Fox tracking and then loads the game scene. Update advances
 * the application clock in steps of at least 0.1 seconds, recovers hp from that clock and records
 * the Escape key state. Many static helpers read or write this shared state, and some reach
 * Android through Java calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Galtavex;

public class CommonController : MonoBehaviour
{
	/// <summary>
	/// Accumulates real time in steps of at least 0.1 seconds; the Old fields hold the value at the
	/// last step.
	/// </summary>
	public static float ApplicationTime = 0; 
	public static float ApplicationTimeOld = 0; 
	public static float ApplicationTimeMeasure = 0; 
	public static float ApplicationTimeMeasureOld = 0; 
	
	public static bool DevicePause   = false;//Update1周の世界中の事象で一つでもAppPause-Resumeのタイミングが切り替わったことがあったかどうか
	public static bool DevicePaused  = false;//Update1周の世界中の事象でAppPause-Resumeのどちらかのタイミングが切り替わったことがあったかどうか
	public static bool DeviceResumed = false;
	
	/// <summary>
	/// Count of Update calls since Awake reset it.
	/// </summary>
	public static int Timer = 0;
	
	// システム停止
	public static bool SystemPause = false;	
	
	//SystemPauseを、DevicePause立ってるフレームの結果を翌フレームに送るprevフラグ
	public static bool SystemPauseTemp = false;	
	
	// デバイス（機種）			
	public static string DeviceModel;
	
	// OS	
	public static string OperatingSystem;
	
	// 指の検出範囲
	public static float DeviceTouchRange;
	
	/// <summary>
	/// True only in the Windows or macOS editor; GetVersion uses it to skip the Android calls.
	/// </summary>
	public static bool RunningOnEditor = false;
	
	/// <summary>
	/// True only when both read and write external storage are granted; set in Awake and again on
	/// each resume.
	/// </summary>
	public static bool PermissionStorage = false;
	
	public static string ExternalStorageDirectory;
	
	// intentのURL
	public static string IntentURL;

	#region Core Settings
	// Version
	public static string BuildVersion = "1.0.6";
	public static string BinaryVersion = "20170802";
	public static string UIAssetVersion = "20170713";
	
	// AssetBundle Phase
	public static string ServerPhase = "Real"; //  "Alpha","Beta","Real"
	public static bool   EnableAssetBundleUI     = true;
	public static bool   EnableAssetBundleFX     = true;
	public static bool   EnableAssetBundleBanner = true;
	public static bool   EnableAssetBundleBgm    = true;
	public static bool   EnableAssetBundleSE     = true;
	public static bool   EnableAssetBundleVoice  = true;
	
	//Debug
	public static bool debug = true;
	public static bool debugPrimon = false;
	public static bool debugAI = true;
	public static bool debugFox = true;

	// Material
	public static string[] MaterialName = new string[]
	{
		"Sprites/Default",		// SpriteRendererで実質デフォルトになる
		"Sprites/Add",
		"Sprites/Mask",
		"Sprites/WithMask",
		"Particles/Additive",
	};
	/// <summary>
	/// Built in Awake in MaterialName order, so an index from the MaterialType constants below
	/// picks the matching shader; MaterialList[MaterialTypeSpritesAdd] uses "Sprites/Add".
	/// </summary>
	public static List<Material> MaterialList;

	public const int MaterialTypeSpritesDefault	= 0; // デフォルト
	public const int MaterialTypeSpritesAdd		= 1; // 加算
	public const int MaterialTypeSpritesMask	= 2; // テストのみ（Stencil値下げ）
	public const int MaterialTypeSpritesWithMask= 3; // テストのみ（Stencil値上げ）
	public const int MaterialTypeParticlesAdditive	= 4; // 加算（ついでにParticleも）
	
	// Master Table
	public static bool DefineLoaded = true;
	/// <summary>
	/// Each table maps a row's first CSV field to the fields after it.
	/// </summary>
	public static Dictionary<string, List<string>> MasterCharacters = null;
	public static Dictionary<string, List<string>> MasterSkills = null;
	public static Dictionary<string, List<string>> MasterAbilities = null;
	public static Dictionary<string, List<string>> MasterTitanDetails = null;
	public static Dictionary<string, List<string>> MasterSkin = null;
	/// <summary>
	/// Keys join the row id with a header column name.
	/// </summary>
	public static Dictionary<string, List<string>> LookUpVoice = null;
	#endregion
	
	// Android
	public static bool KeyEscape = false;
	/// <summary>
	/// Escape state from the previous Update, which lets CheckKeyEscape detect a release.
	/// </summary>
	public static bool KeyEscapeOld = false;
	
	// NextLogin
	public static System.DateTime NextLoginTime;
	
	// Hp timestamp
	public static double HpTimeStamp = 0;
	/// <summary>
	/// Seconds until the next hp point; 0 means no countdown is running.
	/// </summary>
	public static double HpRecoverTimeLeft = 0;
	
	// Fox
	public static bool FoxActivated = false;
	
	// For Debug
	private static string debugHeaderInformation  = "[CommonController/Information] ";
	private static string debugHeaderTimeMeasure  = "[CommonController/TimeMeasure] ";
	private static string debugHeaderLifeCycle  = "[CommonController/LifeCycle] ";
	private static string debugHeaderFox = "[CommonController/Fox] ";
	
	//---------------------------------------------------------------------------
	// Awake()
	//---------------------------------------------------------------------------
	private void Awake()
	{
		// Keeps this object alive across scene loads, so its Update keeps driving the clock and
		// the hp recovery.
		DontDestroyOnLoad( gameObject );
		
		// 目標は60fps
		Application.targetFrameRate = 60;

		// マルチタッチ無効
		Input.multiTouchEnabled = false;	
		
		// All clocks start at the same real time, so the first step in Update measures only time
		// since Awake.
		ApplicationTimeMeasureOld = ApplicationTimeMeasure = ApplicationTimeOld = ApplicationTime = Time.realtimeSinceStartup;
		DevicePause = DevicePaused = DeviceResumed = SystemPause = SystemPauseTemp = false;
		KeyEscape = KeyEscapeOld = false;
		Timer = 0;
		
		// システム情報取得。
		DeviceModel     = SystemInfo.deviceModel;
		OperatingSystem = SystemInfo.operatingSystem;
		
		// 一応表示のテスト用に置いておく
		DeviceTouchRange = 4f;
		// One device model gets a wider touch range; all others keep 4.
		if( DeviceModel == "Sony SO-01H" )
		{
			DeviceTouchRange = 64.0f;
		}
		
		RunningOnEditor = (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor );
		GetPermissionStorage();
		
		// デバッグ
		debug = false;
		debugAI = false;
		Config.debug = false;
		SceneController.debug = false;
		SceneProcess.debug = false;
		ServerAPIController.debug = false;
		ServerAPI.debug = false;
		GameController.debug = false;
		Monitor.debug = false;
		Monitor.debugMeasure = false;
		Debug.debug = false;
		
		// ゲーム設定
		string settingJson = string.Empty;
		// A missing or empty settings asset leaves Config untouched.
		TextAsset banner = Resources.Load( "Table/setting" ) as TextAsset;
		if( banner != null )
		{
			settingJson = banner.text;
		}
		if( settingJson != string.Empty )
		{
			Config.ReadSetting( settingJson );
		}
		
		// ゲーム内設定
		Preferences.Load();
		
		// intentのURLを取得
		IntentURL = string.Empty;
		// Reads the URL from a Java static, maps null to empty, then clears the static so it is
		// not read again.
		AndroidJavaClass jc = new AndroidJavaClass("jp.co.connote.IntentDrivenActivity");
		if( jc != null )
		{
			IntentURL = jc.GetStatic<string>("url");
			if( IntentURL == null )
			{
				IntentURL = string.Empty;
			}
	    	jc.SetStatic<string>("url", string.Empty);
	    }
		
		if( debug == true ) Utility.DebugPrint( debugHeaderInformation, "Intent URL: " + IntentURL );
		
		// 事前用意
		MaterialList = new List<Material>();
		// Shader.Find uses each name in order, which fixes the indexes the MaterialType constants
		// rely on.
		for( int i = 0; i < MaterialName.Length; i++ )
		{
			MaterialList.Add( new Material( Shader.Find( MaterialName[ i ] ) ) );
		}		
		
		//マスタテーブル取得
		MasterAbilities   = MakeMasterTable ( "m_abilities" );
		MasterCharacters  = MakeMasterTable ( "m_characters" );
		MasterSkills      = MakeMasterTable ( "m_skills" );
		MasterTitanDetails= MakeMasterTable ( "m_titan_details" );
		MasterSkin		  = MakeMasterTable ( "m_skin" );
		LookUpVoice		  = MakeLookUp      ( "lookup_voice" );
		
		// そこらへんで使ってないと処理は軽くならないがビルドに持って行かれてしまうフォントたちを生存させる
		Utility.InitializeFontList();
		
		// Effect Routine
		Utility.MakeInstance( "Prefab/MonitorCamera" );
		Utility.MakeInstance( "Prefab/Monitor" );

		// VoiceとSEの一部をメモリに常駐させる
		SoundController.PrepareResident();
	}
	
	//---------------------------------------------------------------------------
	// Start()
	//---------------------------------------------------------------------------
	private void Start()
	{
		// Activation comes first; the track calls return early while FoxActivated is false.
		FoxActivate();
		FoxTrackInstall();
		FoxTrackSession();
		
		// With debug on, the game scene loads at once; otherwise it loads after StartWait's
		// three-second delay.
		if( debug == true )
		{
			SceneController.LoadScene( "SceneGame", "" );
		}
		else
		{
			StartCoroutine( StartWait() );
		}
	}
	
	//---------------------------------------------------------------------------
	// Update()
	//---------------------------------------------------------------------------
	private void Update()
	{
		// Time is added only once at least 0.1 seconds have passed. At about 0.016 seconds per
		// frame, the seventh frame measures about 0.112, adds it to ApplicationTime and passes the
		// same delta to CheckRecoverHp.
		ApplicationTimeMeasure = Time.realtimeSinceStartup;
		float measure = ApplicationTimeMeasure - ApplicationTimeMeasureOld;
		if( measure >= 0.1f )
		{
			ApplicationTimeMeasureOld = ApplicationTimeMeasure;
			ApplicationTime += measure;
			measure = ApplicationTime - ApplicationTimeOld;
			ApplicationTimeOld = ApplicationTime;
			
			CheckRecoverHp( measure );
		}
		
		// Escapeキーをチェック
		KeyEscapeOld = KeyEscape;
		KeyEscape = Input.GetKey(KeyCode.Escape);
		
		Timer++;
	}
	
	//---------------------------------------------------------------------------
	// StartWait()
	//---------------------------------------------------------------------------
	IEnumerator StartWait()
	{
		// WaitForSeconds uses scaled game time.
		yield return new WaitForSeconds(3f);

		SceneController.LoadScene( "SceneGame", "" );
	}
	
	//---------------------------------------------------------------------------
	// SetNextLoginTime()
	//---------------------------------------------------------------------------
	public static void SetNextLoginTime()
	{
		System.DateTime now = System.DateTime.Now;
		// Midnight at the start of the next local day; a call at 23:59 sets a time one minute
		// later.
		NextLoginTime = new System.DateTime( now.Year, now.Month, now.Day ).AddDays( 1 );
		
		if( debug == true ) Utility.DebugPrint( debugHeaderTimeMeasure, "Now: " + now );
		if( debug == true ) Utility.DebugPrint( debugHeaderTimeMeasure, "Set Next Login Time: " + NextLoginTime );
	}
	
	//---------------------------------------------------------------------------
	// CheckNextLogin()
	//---------------------------------------------------------------------------
	public static bool CheckNextLogin()
	{
		System.DateTime now = System.DateTime.Now;
		bool result = ( now >= NextLoginTime );

		if( result == true )
		{
			if( debug == true ) Utility.DebugPrint( debugHeaderTimeMeasure, "Now: " + now );
			if( debug == true ) Utility.DebugPrint( debugHeaderTimeMeasure, "Excessed Next Login Time: " + NextLoginTime );
		}
		else
		{
			if( debug == true ) Utility.DebugPrint( debugHeaderTimeMeasure, "Now: " + now );
			if( debug == true ) Utility.DebugPrint( debugHeaderTimeMeasure, "Not Excessed Next Login Time: " + NextLoginTime );
		}
		
		return result;
	}
	
	//---------------------------------------------------------------------------
	// CheckRecoverHp()
	//---------------------------------------------------------------------------
	private static void CheckRecoverHp( float deltaTime )
	{
		DB_t_users user = ResponseMypages.TUser;
		
		if( DefineLoaded == false || user == null ) 
		{
			return;
		}
		
		// Five is the hp cap; at or above it, no countdown runs.
		if( user.hp >= 5 )
		{
			HpRecoverTimeLeft = 0;
		}
		else
		{
			// A zero value starts a full recovery period.
			if( HpRecoverTimeLeft == 0 )
			{
				HpRecoverTimeLeft = (float)Config.DefineHpRecoverTime;
			}
			
			HpRecoverTimeLeft -= deltaTime;
			// Catches up several points when deltaTime spans several periods. With a period of
			// 300, hp 2, 100 left and deltaTime 750, the value goes to −650, then hp 3 at −350, hp
			// 4 at −50, and hp 5 at 250, which resets it to 0.
			while( user.hp < 5 && HpRecoverTimeLeft <= 0 )
			{
				user.hp++;
				HpRecoverTimeLeft += (float)Config.DefineHpRecoverTime;
				if( user.hp >= 5 )
				{
					HpRecoverTimeLeft = 0;
				}
			}
		}
	}
	
	//---------------------------------------------------------------------------
	// SetHpTimeStamp()
	//---------------------------------------------------------------------------
	public static void SetHpTimeStamp( double hpTimeStamp )
	{
		if( debug == true ) Utility.DebugPrint( debugHeaderTimeMeasure, "DefineHpRecoverTime: " + Config.DefineHpRecoverTime + " Now: " + Utility.DateTimeToUnixTime( System.DateTime.Now.ToLocalTime() ) );
		HpTimeStamp = hpTimeStamp;
		// Remaining time is the timestamp plus one period minus now. With period 300 and timestamp
		// 1000, a current time of 1200 leaves 100.
		HpRecoverTimeLeft = HpTimeStamp + Config.DefineHpRecoverTime - Utility.DateTimeToUnixTime( System.DateTime.Now );
		if( debug == true ) Utility.DebugPrint( debugHeaderTimeMeasure, "HpTimeStamp: " + (int)HpTimeStamp + " " + Utility.UnixTimeToDateTime( (long)HpTimeStamp ) );
		
		if( debug == true ) Utility.DebugPrint( debugHeaderTimeMeasure, "(Before) Hp: " + ResponseMypages.TUser.hp + " HpRecoverTimeLeft: " + (int)HpRecoverTimeLeft );
		// A timestamp older than one period clamps to 0, and the CheckRecoverHp call that follows
		// treats 0 as a fresh full period without adding hp.
		if( HpRecoverTimeLeft < 0 ) 
		{
			HpRecoverTimeLeft = 0;
		}
		CheckRecoverHp( 0 );
		if( debug == true ) Utility.DebugPrint( debugHeaderTimeMeasure, " (After) Hp: " + ResponseMypages.TUser.hp + " HpRecoverTimeLeft: " + (int)HpRecoverTimeLeft );
	}
	
	//---------------------------------------------------------------------------
	// GetVersion()	
	//---------------------------------------------------------------------------
	public static string GetVersion()
	{
		// In the editor this returns BuildVersion; elsewhere it returns versionName from Android's
		// PackageManager.
		string version = BuildVersion;
		
		if( RunningOnEditor == false )
		{
			AndroidJavaClass UnityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = UnityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject appContext = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
			AndroidJavaObject pacMan = appContext.Call<AndroidJavaObject>( "getPackageManager" );
			AndroidJavaObject pkgInfo = pacMan.Call<AndroidJavaObject>( "getPackageInfo", appContext.Call<string>( "getPackageName" ), pacMan.GetStatic<int>( "GET_ACTIVITIES" ) );
			version = pkgInfo.Get<string>( "versionName" );
		}

		return version;
	}

	//---------------------------------------------------------------------------
	// GetUsingMemorySize()	
	//---------------------------------------------------------------------------
	public static long GetUsingMemorySize()
	{
		float value = 0f;
		using (AndroidJavaClass jc = new AndroidJavaClass("com.veniegames.memorychecker.Main"))
		{
			// The count from the Java helper is multiplied by 1024 before it is returned.
			value = jc.CallStatic<long>("getUsedMemorySize") * 1024;
		}

		return (long)value;
	}

	//---------------------------------------------------------------------------
	// GetAvailableDiskSize()	
	//---------------------------------------------------------------------------
	public static long GetAvailableDiskSize()
	{
		float value = 0f;
		
		AndroidJavaObject statFs = new AndroidJavaObject("android.os.StatFs", Application.temporaryCachePath );
		// Free space is block size times available blocks: 4096 × 1000 gives 4,096,000.
		value = (float)statFs.Call<int>("getBlockSize") * (float)statFs.Call<int>("getAvailableBlocks");

		return (long)value;
	}
	
	//---------------------------------------------------------------------------
	// GetPermissionStorage()	
	//---------------------------------------------------------------------------
	public static void GetPermissionStorage()
	{
		PermissionStorage = ( CheckPermission( "android.permission.READ_EXTERNAL_STORAGE" ) && ( CheckPermission( "android.permission.WRITE_EXTERNAL_STORAGE" ) ) );
	}
	
	//---------------------------------------------------------------------------
	// CheckPermission()	
	//---------------------------------------------------------------------------
	public static bool CheckPermission( string permission )
	{
		AndroidJavaClass UnityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = UnityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");

		AndroidJavaClass ContextCompat = new AndroidJavaClass("android.support.v4.content.ContextCompat");
		int check = ContextCompat.CallStatic<int>( "checkSelfPermission", currentActivity, permission );
                        
		if( debug == true ) Utility.DebugPrint( debugHeaderInformation, "Permission " + permission + ": " + check );
		
		// Android's checkSelfPermission returns 0 (PERMISSION_GRANTED) when the permission is
		// held.
		return check == 0;
	}

	//---------------------------------------------------------------------------
	// MakeMasterTable()
	//---------------------------------------------------------------------------
	public static Dictionary<string, List<string>> MakeMasterTable( string filename )
	{
		Dictionary<string, List<string>> masterTable = new Dictionary<string, List<string>>();

		TextAsset tableFile = Resources.Load( "Table/" + filename ) as TextAsset;
		// Lines split on '\n' only, so a '\r' from CRLF text stays on the last field.
		// Dictionary.Add throws on a repeated id. The row "101,abc,3" becomes key "101" with
		// ["abc","3"].
		foreach( string line in tableFile.text.Split( '\n' ) )
		{
			if( line == string.Empty )
			{
				continue;
			}

			List<string>	data = new List<string>();
			int 			count = 0;
			string 			tableId = string.Empty;
			foreach( string item in line.Split( ',' ) )
			{
				if( count == 0 )
				{
					tableId = item;
				}
				else
				{
					data.Add( item );
				}
				count++;
			}
			masterTable.Add( tableId, data );
		}

		return masterTable;
	}

	/// <summary>
	/// The header row names the columns. Commas inside quoted fields become ':' so the later comma
	/// split keeps each such field whole, and ':' then splits it into a list. With the header
	/// "id,v" and the row 7,"x,y", the result is key "7v" with ["x","y"].
	/// </summary>
	public static Dictionary<string, List<string>> MakeLookUp( string filename )
	{
		Dictionary<string, List<string>> targetTable = new Dictionary<string, List<string>>();
		
		TextAsset tableFile = Resources.Load( "Table/" + filename ) as TextAsset;

		string[] lineTable = tableFile.text.Split( '\n' );
		string[] tableHead = lineTable[ 0 ].Split( ',' );

		for( int y = 1; y < lineTable.Length; y++ )
		{
			if( lineTable[ y ] == string.Empty )
			{
				continue;
			}

			int i = 0;
			bool flg = false;
			// Walks the line one character at a time. It removes each quote without advancing,
			// which toggles the inside-quotes flag, and it swaps a comma inside quotes for ':'.
			while( true )
			{
				if( lineTable[ y ].Substring( i, 1 ) == "\"" )
				{
					lineTable[ y ] = lineTable[ y ].Remove( i, 1 );
					flg = !flg;
				}
				else
				{
					if( flg == true && lineTable[ y ].Substring( i, 1 ) == ","  )
					{
						lineTable[ y ] = lineTable[ y ].Remove( i, 1 );
						lineTable[ y ] = lineTable[ y ].Insert( i, ":" );
					}

					i++;
				}
			
				if( i == lineTable[ y ].Length )
				{
					break;
				}
			}

			string[] lineDatas = lineTable[ y ].Split( ',' );
			string tableId = lineDatas[ 0 ];

			for( int x = 1; x < tableHead.Length; x++ )
			{
				List<string>	data = new List<string>();
				if( lineDatas[ x ].StartsWith( "\"" ) )
				{
					lineDatas[ x ].Replace( "\"", string.Empty );
				}

				foreach( string item in lineDatas[ x ].Split( ':' ) )
				{
					data.Add( item );
				}
				// A repeated id and header pair makes Add throw.
				targetTable.Add( tableId + tableHead[ x ], data );
			}
		}
		
		return targetTable;
	}

	//---------------------------------------------------------------------------
	// SetLayer()
	//---------------------------------------------------------------------------
	public static void SetLayer( GameObject gob, int layer, bool setChildren )
	{
		// With setChildren true, this recurses through every descendant.
		gob.layer = layer;

		if( setChildren )
		{
			foreach( Transform child in gob.transform )
			{
				SetLayer( child.gameObject, layer, setChildren );
			}
		}
	}

	//---------------------------------------------------------------------------
	// DecodeValue()
	//---------------------------------------------------------------------------
	public static int DecodeValue( int value )
	{
		// Returns the value unchanged; each Encode and Decode overload below does the same for its
		// type.
		return value;
	}

	//---------------------------------------------------------------------------
	// EncodeValue()
	//---------------------------------------------------------------------------
	public static int EncodeValue( int value )
	{
		return value;
	}

	//---------------------------------------------------------------------------
	// DecodeValue()
	//---------------------------------------------------------------------------
	public static float DecodeValue( float value )
	{
		return value;
	}

	//---------------------------------------------------------------------------
	// EncodeValue()
	//---------------------------------------------------------------------------
	public static float EncodeValue( float value )
	{
		return value;
	}

	//---------------------------------------------------------------------------
	// DecodeValue()
	//---------------------------------------------------------------------------
	public static long DecodeValue( long value )
	{
		return value;
	}

	//---------------------------------------------------------------------------
	// EncodeValue()
	//---------------------------------------------------------------------------
	public static long EncodeValue( long value )
	{
		return value;
	}

	//---------------------------------------------------------------------------
	// DecodeValue()
	//---------------------------------------------------------------------------
	public static string DecodeValue( string value )
	{
		return value;
	}

	//---------------------------------------------------------------------------
	// EncodeValue()
	//---------------------------------------------------------------------------
	public static string EncodeValue( string value )
	{
		return value;
	}

	//---------------------------------------------------------------------------
	// CheckKeyEscape()
	//---------------------------------------------------------------------------
	public static bool CheckKeyEscape()
	{
		// Reports true once for a release of Escape, when it was down last frame and is up now.
		// Clearing both flags makes a second call in the same frame return false.
		bool result = false;
		
		if( KeyEscape == false )
		{
			if( KeyEscapeOld == true )
			{
				KeyEscape = KeyEscapeOld = false;
				result = true;
			}
		}
		
		return result;
	}
	
	//---------------------------------------------------------------------------
	// FoxActivate()
	//---------------------------------------------------------------------------
	public void FoxActivate()
	{
		// FoxActivated makes repeated calls do nothing.
		if( FoxActivated == true )
		{
			return;
		}

		Galtavex.FoxConfig config = new Galtavex.FoxConfig();
		config.iOSAppId = 0;
		config.iOSAppKey = "YOUR_IOS_APP_KEY";
		config.iOSAppSalt = "YOUR_IOS_APP_SALT";
		config.androidAppId = 0;
		config.androidAppKey = "YOUR_ANDROID_APP_KEY";
		config.androidAppSalt = "YOUR_ANDROID_APP_SALT";
		
		// The Fox debug mode follows debugFox.
		if( debugFox == true )
		{
			config.isDebug = true;
		}
		
		Galtavex.Fox.activate( config );
		FoxActivated = true;
		if( debugFox == true ) Utility.DebugPrint( debugHeaderFox, "Activate" );
	}

	//---------------------------------------------------------------------------
	// FoxTrackInstall()
	//---------------------------------------------------------------------------
	public static void FoxTrackInstall()
	{
		if( FoxActivated == false )
		{
			return;
		}
		
		Galtavex.Fox.trackInstall();
		if( debugFox == true ) Utility.DebugPrint( debugHeaderFox, "Track Install" );
	}

	//---------------------------------------------------------------------------
	// FoxTrackInstall()
	//---------------------------------------------------------------------------
	public static void FoxTrackInstall( string userId )
	{
		if( FoxActivated == false )
		{
			return;
		}
		
		Galtavex.FoxTrackOption option = new Galtavex.FoxTrackOption();
		// Attaches the given user id to the install event.
		option.buid = userId;
		
		Galtavex.Fox.trackInstall( option );
		if( debugFox == true ) Utility.DebugPrint( debugHeaderFox, "Track Install" );
	}

	//---------------------------------------------------------------------------
	// FoxTrackSession()
	//---------------------------------------------------------------------------
	public static void FoxTrackSession()
	{
		if( FoxActivated == false )
		{
			return;
		}
		
		Galtavex.Fox.trackSession();
		if( debugFox == true ) Utility.DebugPrint( debugHeaderFox, "Track Session" );
	}

	//---------------------------------------------------------------------------
	// FoxTrackEventTutorial()
	//---------------------------------------------------------------------------
	public static void FoxTrackEventTutorial( string userId, int eventId )
	{
		if( FoxActivated == false )
		{
			return;
		}
		
		// Sends the tutorial-completion event under the given event id for this user.
		Galtavex.FoxEvent foxEvent = new Galtavex.FoxEvent( "_tutorial_comp", eventId );
		foxEvent.buid = userId;
		
		Galtavex.Fox.trackEvent( foxEvent );
		if( debugFox == true ) Utility.DebugPrint( debugHeaderFox, "Track Tutorial" );
	}

	//---------------------------------------------------------------------------
	// FoxTrackEventPurchase()
	//---------------------------------------------------------------------------
	public static void FoxTrackEventPurchase( string userId, int eventId, double price, string currency, string orderId, string itemName, string sku, int quantity )
	{
		if( FoxActivated == false )
		{
			return;
		}
		
		// Builds a purchase event from price and currency, then adds the order, item, SKU and
		// quantity details.
		Galtavex.FoxEvent foxEvent = Galtavex.FoxEvent.makePurchase( "_purchase", eventId, price, currency );
		foxEvent.buid = userId;
		foxEvent.orderId = orderId;
		foxEvent.itemName = itemName;
		foxEvent.sku = sku;
		foxEvent.quantity = quantity;
		
		Galtavex.Fox.trackEvent( foxEvent );
		if( debugFox == true ) Utility.DebugPrint( debugHeaderFox, "Track Purchase" );
	}
	
	#region Executed Event Callback
	//---------------------------------------------------------------------------
	// OnOpenUrlSchemes()
	//---------------------------------------------------------------------------
	private void OnOpenUrlSchemes( string url )
	{
		// Replaces the URL that Awake read.
		IntentURL = url;
		
		if( debug == true ) Utility.DebugPrint( debugHeaderInformation, "Intent URL: " + IntentURL );
	}
	
	//---------------------------------------------------------------------------
	// OnApplicationPause()
	//---------------------------------------------------------------------------
	private void OnApplicationPause( bool pauseStatus )
	{
		// True means the app is going to the background, false means it is resuming. DevicePaused
		// and DeviceResumed are only set here; Awake is what clears them.
		if( pauseStatus == true )
		{
			if( debug == true ) Utility.DebugPrint( debugHeaderLifeCycle, "Paused" );
			DevicePause = DevicePaused = true;
		}
		else
		{
			if( debug == true ) Utility.DebugPrint( debugHeaderLifeCycle, "Resumed" );
			DevicePause = false;
			DeviceResumed = true;
			// Permissions are checked again on resume, so a change made while the app was in the
			// background is picked up.
			GetPermissionStorage();
			
			FoxTrackSession();
		}
	}
	#endregion
}
