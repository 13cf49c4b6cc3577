/*
 * Sends every server request and turns each decoded reply into static result holders. A request
 * method packs the caller's user and device ids and its own fields into a dictionary, serializes
 * it with MiniJSON and passes it to CommunicationBegin. CommunicationBegin encrypts the body, sets
 * headers and a timeout on a WWW client tied to a new ServerAPI object, and clears the status
 * flags. A reply ends in CommunicationSucceeded, which decrypts and parses it into the shared
 * Response dictionary and raises Completed, or in the error or time-out handler, which only raise
 * a flag. The caller then runs the matching Post method, which reads Response with hard casts and
 * fills one or more Response* holders, usually ending with that holder's Loaded flag. All state
 * here is static and shared, so each new request resets the flags and each reply replaces
 * Response.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// A MonoBehaviour only for its Awake and Start hooks. Every request, callback and parser member is
/// static, so callers reach them through the class name and never need a reference to this
/// component.
/// </summary>
public class ServerAPIController : MonoBehaviour
{
	/// <summary>
	/// Base address that each endpoint path is appended to. It is set in Start from the server
	/// phase; a request made before Start has assigned it concatenates onto null, which C# string
	/// concatenation treats as empty, so the URL would be the bare path.
	/// </summary>
	public static string ServerAPIURL;
	/// <summary>
	/// Asset base for the selected phase, with the platform folder "Android/" added in Start. No
	/// other member of this class reads it.
	/// </summary>
	public static string AssetURL;
	
	/// <summary>
	/// Raised by CommunicationSucceeded only after the reply parsed into a dictionary, and by
	/// CommunicationSkip. A caller waits for it before running a Post method, since every Post
	/// method reads Response. CommunicationBegin lowers it again for the next request.
	/// </summary>
	public static bool Completed;
	/// <summary>
	/// Raised by CommunicationFailedWithError for a transport failure and by CommunicationSucceeded
	/// when the reply does not parse; in the second case ErrorCode and ErrorMessage are filled as
	/// well. Completed is not raised alongside it in either path.
	/// </summary>
	public static bool Error;
	/// <summary>
	/// Raised only by CommunicationFailedWithTimeOut; CommunicationBegin and CommunicationSkip both
	/// lower it.
	/// </summary>
	public static bool TimeOut;	
	/// <summary>
	/// Stop and Retry are only ever lowered in this class, at the start of each request; nothing
	/// here raises either of them.
	/// </summary>
	public static bool Stop;
	public static bool Retry;
	
	/// <summary>
	/// Decrypted, parsed reply of the latest finished transfer. MiniJSON fills it with Dictionary,
	/// List, string, long, double, bool or null values, which is why every integer is read as
	/// (int)(long). It becomes null when a reply does not parse, and CommunicationSkip leaves the
	/// previous reply in place.
	/// </summary>
	public static Dictionary<string, object> Response;
	/// <summary>
	/// Written here only on the parse-failure path, where it becomes false; no member of this class
	/// sets it true.
	/// </summary>
	public static bool Result;
	/// <summary>
	/// Reset to 0 by each CommunicationBegin and set to 997 when a reply cannot be read as a JSON
	/// object; no other value is written in this class.
	/// </summary>
	public static int ErrorCode;	
	/// <summary>
	/// Zeroed by CommunicationSkip; no other member here writes it.
	/// </summary>
	public static int Count;
	public static List<object> Data;
	public static string SessionId;
	/// <summary>
	/// Filled here only on the parse-failure path. The transport-failure log prints whatever text
	/// this field holds when that handler runs.
	/// </summary>
	public static string ErrorMessage;
	
	/// <summary>
	/// Request path plus, for requests with a body, the JSON text before encryption, each followed
	/// by a dashed separator line, so the readable request stays available after the body has been
	/// encrypted.
	/// </summary>
	public static string DebugMessage;
	/// <summary>
	/// Path alone, without the body; the success log prints this instead of the full DebugMessage.
	/// </summary>
	public static string DebugMessageShort;
	
	public static long SACLoginTime;
	public static float SACApplicationTime;
	public static float HpTimeStamp;

	/// <summary>
	/// Every DebugPrint call in this class is guarded by this flag, and each one passes debugHeader
	/// as the prefix.
	/// </summary>
	public static bool debug = true;
	const string debugHeader = "[ServerAPIController] ";

	//-----------------------------------------------------	
	
	void Awake()
	{
		// Keeps this GameObject alive across scene loads, so this instance, and the URL setup its
		// Start performed, is not rebuilt or lost when the game changes scenes.
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		// Picks the API and asset bases by exact, case-sensitive match on
		// CommonController.ServerPhase: "Real", "QA" or "Dev". Any other value, including null,
		// matches no case and leaves both URLs as they were, which before any assignment is null.
		switch( CommonController.ServerPhase )
		{
			case "Real" :
				ServerAPIURL = "https://app.game-api.example/";
				AssetURL = "https://assets.game-cdn.example/";
				break;
			case "QA" :
				ServerAPIURL = "https://qa.game-api.example/";
				AssetURL = "https://qa-assets.game-cdn.example/";
				break;
			case "Dev" :
				ServerAPIURL = "https://devapp.game-api.example/";
				AssetURL = "https://dev-assets.game-cdn.example/";
				break;
		}

		// The platform folder is appended after the switch, for whichever phase matched. If no
		// phase matched, AssetURL was null and ends up as just "Android/", because concatenating a
		// string onto null yields the string.
		AssetURL += "Android/";
		
		if(debug) Utility.DebugPrint(debugHeader, "Server URL: "+ServerAPIURL);
		if(debug) Utility.DebugPrint(debugHeader, "Asset URL: "+AssetURL);
	}

	void Update()
	{
	
	}
	
	//-----------------------------------------------------
	
	public static void CommunicationBegin(String parameter)
	{
		// Body-less start of a transfer: shows the loading indicator, creates a ServerAPI from the
		// "Prefab/ServerAPI" resource, builds a WWW client for ServerAPIURL plus the path and
		// resets the status flags. The success, error and time-out handlers each call Loading.Off,
		// so the indicator stays up until one of them runs. Only Entries uses this overload.
		if(debug) Utility.DebugPrint(debugHeader, "Communication Begin:\n"+parameter);

		Loading.On();

		// A new ServerAPI object is made for every request. It is handed to the client's
		// constructor and then given that client through Initialize, tying the pair together for
		// this one transfer.
		ServerAPI serverAPI = Utility.MakeInstance<ServerAPI>("Prefab/ServerAPI");
		DebugMessage = parameter+"\n--------------------\n";
		DebugMessageShort = parameter;
		// The URL is the phase base with the endpoint path appended verbatim. Most paths end in a
		// slash, but a few, such as "Missions/getListDaily" and "GamesTitanOnslaughts/result", do
		// not, and no slash is added here.
		WWWKit.WWWClient client = new WWWKit.WWWClient(serverAPI, ServerAPIURL+parameter);
		
		// The same three headers go on every request in both overloads: device model and operating
		// system from CommonController, and "Titan-Encode" with the value "On".
		client.AddHeader("Device",CommonController.DeviceModel);
		client.AddHeader("OS",CommonController.OperatingSystem);
		client.AddHeader("Titan-Encode","On");

		client.Timeout = 10.0f;
		
		serverAPI.Initialize(client);
		// Both overloads also clear Retry and Stop.
		Retry = Stop = Error = TimeOut = Completed = false;
		// ErrorCode returns to 0 here, so a 997 left by an earlier unreadable reply does not
		// appear to belong to this request.
		ErrorCode = 0;
	}

	/// <summary>
	/// Start of a transfer that carries a body. It matches the body-less overload but also encrypts
	/// the JSON with Encoder.AesEncrypt2, encodes the result as UTF-8 and attaches it as binary
	/// data. Every request method except Entries goes through this overload.
	/// </summary>
	public static void CommunicationBegin(String parameter, String json)
	{
		if(debug) Utility.DebugPrint(debugHeader, "Communication Begin:\n"+parameter);
		
		Loading.On();

		ServerAPI serverAPI = Utility.MakeInstance<ServerAPI>("Prefab/ServerAPI");
		// DebugMessage is built before json is reassigned to its encrypted form a few steps later,
		// so it keeps the readable request text with a separator after both the path and the body.
		DebugMessage = parameter+"\n--------------------\n"+json+"\n--------------------\n";
		DebugMessageShort = parameter;
		WWWKit.WWWClient client = new WWWKit.WWWClient(serverAPI, ServerAPIURL+parameter);
		
		client.AddHeader("Device",CommonController.DeviceModel);
		client.AddHeader("OS",CommonController.OperatingSystem);
		client.AddHeader("Titan-Encode","On");
		
		// json now holds the encrypted text; the plaintext survives only in DebugMessage. It is
		// this encrypted string, not the original JSON, that is turned into UTF-8 bytes for the
		// body.
		json = Encoder.AesEncrypt2(json);
		
		client.Timeout = 10.0f;
		// The body and timeout are set on the client before Initialize hands it over to the
		// ServerAPI object, so the client carries headers, timeout and payload at that point.
		client.AddBinaryData(System.Text.Encoding.UTF8.GetBytes(json));
		
		serverAPI.Initialize(client);
		// Like the body-less overload, this clears Retry and Stop too, so a retry asked by an
		// earlier reply does not carry over.
		Retry = Stop = Error = TimeOut = Completed = false;
		ErrorCode = 0;
	}

	/// <summary>
	/// Success path of a transfer. The reply text is decrypted, the loading indicator is hidden and
	/// the text is parsed into Response. Completed is raised only when the parse yields a JSON
	/// object; otherwise the call is turned into an error with code 997, so a caller that waits for
	/// Completed never runs a Post method over a null Response.
	/// </summary>
	public static void CommunicationSucceeded(WWW www)
	{
		String temp = www.text;
		
		// The reply text goes through AesDecrypt2 before parsing, the counterpart of the
		// AesEncrypt2 applied to request bodies in CommunicationBegin.
		temp = Encoder.AesDecrypt2(temp);
		
		if(debug) Utility.DebugPrint(debugHeader, "Communication Succeeded:\n"+DebugMessageShort+"\n--------------------\n");
		
		Loading.Off();

		// The "as" cast gives null both when Json.Deserialize returns null for text it cannot
		// parse and when the top-level JSON value is an array, string or number rather than an
		// object.
		Response = Json.Deserialize(temp) as Dictionary<string, object>;
		
		if(Response == null)
		{
			Result = false;
			// 997 marks a reply that arrived but could not be read as an object. ErrorMessage gets
			// a fixed user-facing text, Error is raised and the method returns before Completed is
			// set.
			ErrorCode = 997;
			ErrorMessage = "通信エラーが発生しました。";
			Error = true;
			return;
		}
		
		Completed = true;
	}
	
	/// <summary>
	/// Transport-failure path: hides the loading indicator and raises Error. The www argument is
	/// not read, ErrorCode stays at the 0 set by CommunicationBegin, and Response keeps whatever
	/// the last finished reply left in it.
	/// </summary>
	public static void CommunicationFailedWithError(WWW www)
	{
		if(debug) Utility.DebugPrint(debugHeader, "Communcation Failed: "+ErrorMessage);
		
		Loading.Off();

		Error = true;
	}
	
	/// <summary>
	/// Time-out path: hides the loading indicator and raises TimeOut, leaving Error and Completed
	/// false as CommunicationBegin set them, and Response untouched.
	/// </summary>
	public static void CommunicationFailedWithTimeOut()
	{
		if(debug) Utility.DebugPrint(debugHeader, "Communcation Time Out");
		
		Loading.Off();

		TimeOut = true;
	}
	
	/// <summary>
	/// Reports a finished call without any transfer: Completed is raised and Error and TimeOut are
	/// lowered. Response is not touched, so a Post method run after a skip parses the previous
	/// reply. Loading is neither shown nor hidden here.
	/// </summary>
	public static void CommunicationSkip()
	{
		if(debug) Utility.DebugPrint(debugHeader, "Communication skipped");
		// Count is zeroed so a reader of it sees no items for the skipped call.
		Count = 0;
		Completed = true;
		Error = TimeOut = false;
	}
	
	//-----------------------------------------------------
	
	public static String Param(int value)
	{
		// The numeric overloads turn the value into text by concatenating it onto an empty string,
		// which calls its default ToString, then reuse the string overload, so every form is
		// encrypted the same way. For example 42 becomes "42" before encryption.
		return Param(String.Empty+value);
	}
	
	//-----------------------------------------------------
	
	public static String Param(float value)
	{
		// A float's text comes from its default ToString, which follows the current culture, so
		// the decimal separator of the result depends on the device locale.
		return Param(String.Empty+value);
	}
	
	//-----------------------------------------------------
	
	public static String Param(long value)
	{
		// A long is converted the same way as an int, with no range limit, e.g. 5000000000 becomes
		// "5000000000".
		return Param(String.Empty+value);
	}
	
	//-----------------------------------------------------
	
	public static String Param(string value)
	{
		// Returns only the encrypted text; Param does not add anything to a request by itself, and
		// no request method in this class calls it.
		value = Encoder.AesEncrypt2(value);
		
		return value;
	}

	//-----------------------------------------------------	
	
	public static void Entries()
	{
		// Entries is the only request sent without a body, so no user or device id goes with it;
		// PostEntries then reads both ids from the reply.
		CommunicationBegin("Entries/");
	}
	
	/// <summary>
	/// Reads the user and device ids from the Entries reply into a new ResponseEntries.TUser and
	/// passes them to Preferences.Initialize before Loaded is raised. As in every Post method here,
	/// a missing key throws KeyNotFoundException and a value of the wrong type throws
	/// InvalidCastException, and nothing catches them, so Loaded is not raised.
	/// </summary>
	public static void PostEntries()
	{
		ResponseEntries.TUser = new DB_t_users();
		Dictionary<string, object> infoTUser = (Dictionary<string, object>)Response["TUser"];
		
		ResponseEntries.TUser.user_id = (string)infoTUser["user_id"];
		ResponseEntries.TUser.device_id	= (string)infoTUser["device_id"];		
		
		Preferences.Initialize(ResponseEntries.TUser.user_id, ResponseEntries.TUser.device_id);
		
		ResponseEntries.Loaded = true;
	}
	
	//-----------------------------------------------------	
	
	public static void Logins(String userId, String deviceId)
	{
		// Every request builder in this class starts the same way: a fresh dictionary keyed by the
		// server's field names holding the caller's user and device ids. MiniJSON serializes it,
		// and the dictionary is dropped once the text is built.
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		String json = Json.Serialize(param);
		
		CommunicationBegin("Logins/", json);
	}
	
	/// <summary>
	/// Fills ResponseLogins from the login reply: user stats and balances, progression, main and
	/// sub characters, then the login-bonus and ranking-bonus lists. It also assigns the parsed
	/// user to ResponseMypages.TUser, so the many later Post methods that write sale flags into
	/// ResponseMypages.TUser find it set even before PostMypages has run. No Loaded flag is raised
	/// here.
	/// </summary>
	public static void PostLogins()
	{
		ResponseLogins.TUser = new DB_t_users();
		Dictionary<string, object> infoTUser = (Dictionary<string, object>)Response["TUser"];
		
		// Integers are unboxed as long first because MiniJSON stores every JSON integer as a boxed
		// long, and unboxing that directly as int would throw InvalidCastException. A number
		// written with a decimal point arrives as double and also throws here. The narrowing to
		// int is unchecked by default, so 2147483648 would become -2147483648.
		ResponseLogins.TUser.hp	= (int)(long)infoTUser["hp"];
		ResponseLogins.TUser.hp_timestamp = (int)(long)infoTUser["hp_timestamp"];
		ResponseLogins.TUser.hp_sale_flg = (int)(long)infoTUser["hp_sale_flg"];
		ResponseLogins.TUser.coin_sale_flg = (int)(long)infoTUser["coin_sale_flg"];
		ResponseLogins.TUser.diamond_sale_flg = (int)(long)infoTUser["diamond_sale_flg"];
		ResponseLogins.TUser.name = (string)infoTUser["name"];
		ResponseLogins.TUser.level = (int)(long)infoTUser["level"];
		ResponseLogins.TUser.exp = (int)(long)infoTUser["exp"];
		ResponseLogins.TUser.coin = (int)(long)infoTUser["coin"];
		ResponseLogins.TUser.diamond = (int)(long)infoTUser["diamond"];
		
		ResponseLogins.TUser.ProgressInfo = new DBC_progressInfo();
		Dictionary<string, object> infoProgress = (Dictionary<string, object>)infoTUser["ProgressInfo"];
		{
			ResponseLogins.TUser.ProgressInfo.progression_id = (string)infoProgress["progression_id"];
			ResponseLogins.TUser.ProgressInfo.progression_value = (int)(long)infoProgress["progression_value"];
			ResponseLogins.TUser.ProgressInfo.complete_flg = (int)(long)infoProgress["complete_flg"];
			
			// Only the progression entry with id "pr001" is copied into
			// SceneController.ProgressLevel; other ids are stored on the user and nothing else.
			// PostProgressesSaveData applies the same rule.
			if(ResponseLogins.TUser.ProgressInfo.progression_id == "pr001")
			{
				SceneController.ProgressLevel = ResponseLogins.TUser.ProgressInfo.progression_value;
			}
		}
		
		ResponseLogins.TUser.MainCharaInfo = new DB_t_user_characters();
		Dictionary<string, object> infoMainChara = (Dictionary<string, object>)infoTUser["MainCharaInfo"];
		{
			// One chained assignment stores the main character id on both MainCharaInfo and the
			// user's main_character_id, so the two never differ after this parse; the sub
			// character below is handled the same way.
			ResponseLogins.TUser.main_character_id = ResponseLogins.TUser.MainCharaInfo.character_id = (string)infoMainChara["character_id"];
			ResponseLogins.TUser.MainCharaInfo.level = (int)(long)infoMainChara["level"];
		}
		
		ResponseLogins.TUser.SubCharaInfo = new DB_t_user_characters();
		Dictionary<string, object> infoSubChara	= (Dictionary<string, object>)infoTUser["SubCharaInfo"];
		{
			ResponseLogins.TUser.sub_character_id = ResponseLogins.TUser.SubCharaInfo.character_id = (string)infoSubChara["character_id"];
			ResponseLogins.TUser.SubCharaInfo.level = (int)(long)infoSubChara["level"];
		}
		
		// ResponseMypages.TUser takes the login user, so Post methods that write sale flags,
		// balances or supporter ids into the Mypages user can run right after login.
		ResponseMypages.TUser = ResponseLogins.TUser;
		
		ResponseLogins.LoginBonusArray = new List<DBC_loginBonus>();
		
		// The four named slots are cleared before the loop, so a bonus type missing from this
		// reply leaves its slot null instead of keeping the previous login's entry.
		ResponseLogins.LoginBonusDaily = null;
		ResponseLogins.LoginBonusTotal = null;
		ResponseLogins.LoginBonusLimited = null;
		ResponseLogins.LoginBonusMonthly = null;
		
		List<object> infoLoginBonusArray = (List<object>)Response["LoginBonusArray"];		
		
		foreach(object infoLoginBonus in infoLoginBonusArray)
		{
			DBC_loginBonus loginBonus = new DBC_loginBonus();
			Dictionary<string, object> data = (Dictionary<string, object>)infoLoginBonus;
			
			loginBonus.login_bonus_id = (string)data["login_bonus_id"];
			
			// Picks the named slot as soon as the id is known. If an id appears twice, the later
			// entry takes the slot; every entry, including unknown ids, is still appended to
			// LoginBonusArray in reply order.
			switch(loginBonus.login_bonus_id)
			{
				case "dlb": // デイリーログイン
					ResponseLogins.LoginBonusDaily = loginBonus;
					break;
				case "tlb": // トータルログイン
					ResponseLogins.LoginBonusTotal = loginBonus;
					break;
				case "llb": // 限定ログインボーナス
					ResponseLogins.LoginBonusLimited = loginBonus;
					break;
				case "mlb": // 月替わり
					ResponseLogins.LoginBonusMonthly = loginBonus;
					break;
					
				// These two ids are recognized but get no named slot; like any unmatched id, they
				// are still fully parsed and added to LoginBonusArray.
				case "clb": // キャラログイン
				case "wsb": // weeklyスコアボーナス
					break;
			}
			
			loginBonus.bonus_count = (int)(long)data["bonus_count"];
			
			loginBonus.BonusItemArray = new List<DBC_bonusItem>();
			
			List<object> infoBonusItemArray = (List<object>)data["BonusItemArray"];
			
			foreach(object infoBonusItem in infoBonusItemArray)
			{
				DBC_bonusItem bonusItem = new DBC_bonusItem();
				Dictionary<string, object> bonusItemData = (Dictionary<string, object>)infoBonusItem;
				
				bonusItem.present_id = (string)bonusItemData["present_id"];
				bonusItem.present_category = (string)bonusItemData["present_category"];
				bonusItem.present_num = (int)(long)bonusItemData["present_num"];
				bonusItem.count = (int)(long)bonusItemData["count"];
				
				loginBonus.BonusItemArray.Add(bonusItem);
			}
			
			ResponseLogins.LoginBonusArray.Add(loginBonus);
		}
		
		// The ranking-bonus list is rebuilt from scratch on every login: an empty array in the
		// reply leaves an empty list, while a missing "RankingBonusArray" key throws.
		ResponseLogins.RankingBonusArray = new List<DBC_rankingBonus>();
		
		List<object> infoRankingBonusArray = (List<object>)Response["RankingBonusArray"];		
		
		foreach(object infoRankingBonus in infoRankingBonusArray)
		{
			DBC_rankingBonus rankingBonus = new DBC_rankingBonus();
			Dictionary<string, object> rbData = (Dictionary<string, object>)infoRankingBonus;			
			
			rankingBonus.ranking_id = (string)rbData["ranking_id"];
			rankingBonus.ranking_name = (string)rbData["ranking_name"];
			rankingBonus.ranking_k = (int)(long)rbData["ranking_k"];
			// start_date and end_date are stored as plain integers, narrowed to int like every
			// other number here.
			rankingBonus.start_date = (int)(long)rbData["start_date"];
			rankingBonus.end_date = (int)(long)rbData["end_date"];
			rankingBonus.rank = (int)(long)rbData["rank"];
			rankingBonus.user_level = (int)(long)rbData["user_level"];
			rankingBonus.score = (int)(long)rbData["score"];
			rankingBonus.main_chara_id = (string)rbData["main_chara_id"];
			rankingBonus.sub_chara_id = (string)rbData["sub_chara_id"];
			rankingBonus.skill_type_id = (string)rbData["skill_type_id"];
			
			
			rankingBonus.BonusItemArray = new List<DBC_bonusItem>();
			
			// Each ranking bonus has its own item list with the same four fields as a login-bonus
			// item, in reply order.
			List<object> infoBonusItemArray = (List<object>)rbData["BonusItemArray"];
			
			foreach(object infoBonusItem in infoBonusItemArray)
			{
				DBC_bonusItem bonusItem = new DBC_bonusItem();
				Dictionary<string, object> bonusItemData = (Dictionary<string, object>)infoBonusItem;
				
				bonusItem.present_id = (string)bonusItemData["present_id"];
				bonusItem.present_category = (string)bonusItemData["present_category"];
				bonusItem.present_num = (int)(long)bonusItemData["present_num"];
				bonusItem.count = (int)(long)bonusItemData["count"];
				
				rankingBonus.BonusItemArray.Add(bonusItem);
			}
			ResponseLogins.RankingBonusArray.Add(rankingBonus);
		}
	}
	//-----------------------------------------------------	
	
	public static void Toppages(String userId, String deviceId)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		String json = Json.Serialize(param);
		
		CommunicationBegin("Toppages/", json);
	}
	
	/// <summary>
	/// Fills ResponseToppages from the top-page reply: user stats and sound settings, friend and
	/// unopened-present counts, the onslaught list and the banners. Loaded is raised only after
	/// both lists are complete.
	/// </summary>
	public static void PostToppages()
	{
		ResponseToppages.TUser = new DB_t_users();
		Dictionary<string, object> infoTUser = (Dictionary<string, object>)Response["TUser"];
		
		ResponseToppages.TUser.hp = (int)(long)infoTUser["hp"];
		ResponseToppages.TUser.hp_timestamp = (int)(long)infoTUser["hp_timestamp"];
		// The three sale flags are written to ResponseMypages.TUser, not to
		// ResponseToppages.TUser; many later Post methods do the same, so ResponseMypages.TUser
		// must already be set by PostLogins or PostMypages before any of them runs.
		ResponseMypages.TUser.hp_sale_flg = (int)(long)infoTUser["hp_sale_flg"];
		ResponseMypages.TUser.coin_sale_flg = (int)(long)infoTUser["coin_sale_flg"];
		ResponseMypages.TUser.diamond_sale_flg = (int)(long)infoTUser["diamond_sale_flg"];
		ResponseToppages.TUser.name = (string)infoTUser["name"];
		ResponseToppages.TUser.level = (int)(long)infoTUser["level"];
		ResponseToppages.TUser.exp = (int)(long)infoTUser["exp"];
		ResponseToppages.TUser.coin = (int)(long)infoTUser["coin"];
		ResponseToppages.TUser.diamond = (int)(long)infoTUser["diamond"];
		ResponseToppages.TUser.sound_bgm = (int)(long)infoTUser["sound_bgm"];
		ResponseToppages.TUser.sound_se = (int)(long)infoTUser["sound_se"];
		
		// These counts sit at the top level of the reply, beside TUser rather than inside it.
		ResponseToppages.friend_count_app = (int)(long)Response["friend_count_app"];
		ResponseToppages.present_count_close = (int)(long)Response["present_count_close"];
		
		
		ResponseToppages.TitanOnslaughtArray = new List<DBC_titanOnslaught>();
		
		// Each onslaught entry keeps its ids, its cut-in and first-access flags, its chain count
		// and its selection probability, in reply order.
		List<object> infoTitanOnslaughtArray = (List<object>)Response["TitanOnslaughtArray"];		
		
		foreach(object infoTitanOnslaught in infoTitanOnslaughtArray)
		{
			DBC_titanOnslaught titanOnslaught = new DBC_titanOnslaught();
			Dictionary<string, object> toData = (Dictionary<string, object>)infoTitanOnslaught;
			
			titanOnslaught.titan_onslaught_id = (string)toData["titan_onslaught_id"];
			titanOnslaught.titan_onslaught_icon_id = (string)toData["titan_onslaught_icon_id"];
			titanOnslaught.titan_id = (string)toData["titan_id"];
			titanOnslaught.cutin_flg = (int)(long)toData["cutin_flg"];
			titanOnslaught.first_access_flg = (int)(long)toData["first_access_flg"];
			titanOnslaught.first_drop_flg = (int)(long)toData["first_drop_flg"];
			titanOnslaught.confirm_flg = (int)(long)toData["confirm_flg"];
			titanOnslaught.chain_count = (int)(long)toData["chain_count"];
			titanOnslaught.select_probability = (int)(long)toData["select_probability"];
			
			ResponseToppages.TitanOnslaughtArray.Add(titanOnslaught);
		}
		
		
		// Banners keep their id, a numeric kind and a free-form param string, unchanged from the
		// reply.
		ResponseToppages.BannerArray = new List<DBC_banner>();
		
		List<object> infoBannerArray = (List<object>)Response["BannerArray"];		
		
		foreach(object infoBanner in infoBannerArray)
		{
			DBC_banner banner = new DBC_banner();
			Dictionary<string, object> data = (Dictionary<string, object>)infoBanner;
			
			banner.banner_id = (string)data["banner_id"];
			banner.banner_k = (int)(long)data["banner_k"];
			banner.param = (string)data["param"];
			
			ResponseToppages.BannerArray.Add(banner);
		}
		
		
		ResponseToppages.Loaded = true;
	}
	
	//-----------------------------------------------------	
	
	public static void Mypages(String userId, String deviceId)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		String json = Json.Serialize(param);
		
		CommunicationBegin("Mypages/", json);
	}
	
	/// <summary>
	/// Builds a new ResponseMypages.TUser from the my-page reply, replacing what PostLogins or
	/// earlier calls left there, so values this reply does not carry, such as dia_count or
	/// coin_count, are not kept. It also passes hp_timestamp to CommonController, reads characters,
	/// skill, balances and top-level flags, and groups abilities by supporter. No Loaded flag is
	/// raised here.
	/// </summary>
	public static void PostMypages()
	{
		ResponseMypages.TUser = new DB_t_users();
		Dictionary<string, object> infoTUser = (Dictionary<string, object>)Response["TUser"];
		
		ResponseMypages.TUser.hp = (int)(long)infoTUser["hp"];
		ResponseMypages.TUser.hp_timestamp = (int)(long)infoTUser["hp_timestamp"];
		// The HP timestamp goes to CommonController right after it is parsed. In this class only
		// PostMypages, the three present handlers and PostGamesCore make this call.
		CommonController.SetHpTimeStamp(ResponseMypages.TUser.hp_timestamp);
		
		ResponseMypages.TUser.hp_sale_flg = (int)(long)infoTUser["hp_sale_flg"];
		ResponseMypages.TUser.coin_sale_flg = (int)(long)infoTUser["coin_sale_flg"];
		ResponseMypages.TUser.diamond_sale_flg = (int)(long)infoTUser["diamond_sale_flg"];
		ResponseMypages.TUser.name = (string)infoTUser["name"];
		ResponseMypages.TUser.level = (int)(long)infoTUser["level"];
		ResponseMypages.TUser.exp = (int)(long)infoTUser["exp"];
		ResponseMypages.TUser.weekly_high_score = (int)(long)infoTUser["weekly_high_score"];
		
		ResponseMypages.TUser.MainCharaInfo = new DB_t_user_characters();
		Dictionary<string, object> infoMainChara = (Dictionary<string, object>)infoTUser["MainCharaInfo"];
		{
			ResponseMypages.TUser.MainCharaInfo.character_id = ResponseMypages.TUser.main_character_id = (string)infoMainChara["character_id"];
			ResponseMypages.TUser.MainCharaInfo.level = (int)(long)infoMainChara["level"];
		}
		
		ResponseMypages.TUser.SubCharaInfo = new DB_t_user_characters();
		Dictionary<string, object> infoSubChara	= (Dictionary<string, object>)infoTUser["SubCharaInfo"];
		{
			ResponseMypages.TUser.SubCharaInfo.character_id = ResponseMypages.TUser.sub_character_id = (string)infoSubChara["character_id"];
			ResponseMypages.TUser.SubCharaInfo.level = (int)(long)infoSubChara["level"];
		}
		
		// The skill block here reads skill_max_lv, a different key from the skill_max_level read
		// by the skill list parsers.
		ResponseMypages.TUser.SkillInfo = new DB_t_user_skills();
		Dictionary<string, object> infoSkill = (Dictionary<string, object>)infoTUser["SkillInfo"];
		{
			ResponseMypages.TUser.SkillInfo.skill_id = (string)infoSkill["skill_id"];
			ResponseMypages.TUser.SkillInfo.skill_level = (int)(long)infoSkill["skill_level"];
			ResponseMypages.TUser.SkillInfo.skill_max_lv = (int)(long)infoSkill["skill_max_lv"];
			ResponseMypages.TUser.SkillInfo.special_skill_level = (int)(long)infoSkill["special_skill_level"];
			ResponseMypages.TUser.SkillInfo.special_skill_flg = (int)(long)infoSkill["special_skill_flg"];
			ResponseMypages.TUser.SkillInfo.skill_exp = (int)(long)infoSkill["skill_exp"];			
		}
		
		ResponseMypages.TUser.skin_id = (string)infoTUser["skin_id"];
		ResponseMypages.TUser.coin = (int)(long)infoTUser["coin"];
		ResponseMypages.TUser.diamond = (int)(long)infoTUser["diamond"];
		ResponseMypages.TUser.sound_bgm = (int)(long)infoTUser["sound_bgm"];
		ResponseMypages.TUser.sound_se = (int)(long)infoTUser["sound_se"];
		



		// These counts and flags are read from the top level of the reply, outside TUser.
		ResponseMypages.friend_count_app = (int)(long)Response["friend_count_app"];
		ResponseMypages.present_count_close = (int)(long)Response["present_count_close"];
		ResponseMypages.mission_flg = (int)(long)Response["mission_flg"];
		ResponseMypages.daily_mission_flg = (int)(long)Response["daily_mission_flg"];
		ResponseMypages.event_flg = (int)(long)Response["event_flg"];

		ResponseMypages.store_review_flg = (int)(long)Response["store_review_flg"];
		
		ResponseMypages.AbilityArray = new List<DBC_ability>();
		// AbilityArraySupporter always holds exactly two inner lists, created before the loop so
		// indexing into them never finds a missing list.
		ResponseMypages.AbilityArraySupporter = new List<List<DBC_ability>>();
		
		for(int i = 0; i < 2; i++)
		{
			ResponseMypages.AbilityArraySupporter.Add(new List<DBC_ability>());
		}
		
		List<object> infoAbilityArray = (List<object>)Response["AbilityArray"];
		
		foreach(object infoAbility in infoAbilityArray)
		{
			DBC_ability ability = new DBC_ability();
			Dictionary<string, object> data = (Dictionary<string, object>)infoAbility;
			
			ability.supporter_no = (int)(long)data["supporter_no"];
			ability.ability_id = (string)data["ability_id"];
			ability.ability_type_id = (string)data["ability_type_id"];
			ability.ability_level = (int)(long)data["ability_level"];
			ability.ability_max_level = (int)(long)data["ability_max_level"];
			
			ResponseMypages.AbilityArray.Add(ability);
			// supporter_no is 1-based: 1 files the ability at index 0 and 2 at index 1. Any other
			// number throws ArgumentOutOfRangeException partway through the loop, after the
			// earlier abilities were already added. Every ability also goes into the flat
			// AbilityArray in reply order.
			ResponseMypages.AbilityArraySupporter[ability.supporter_no-1].Add(ability);
		}
		
		ResponseMypages.MarqueeArray = new List<DBC_marquee>();
		
		List<object> infoMarqueeArray = (List<object>)Response["MarqueeArray"];		
		
		// Marquee entries are bare strings in the reply, each wrapped in its own DBC_marquee; a
		// non-string entry throws InvalidCastException, while a JSON null is kept as a null text.
		foreach(object infoMarquee in infoMarqueeArray)
		{
			DBC_marquee marquee = new DBC_marquee();
			marquee.marquee_text = (string)infoMarquee;
			ResponseMypages.MarqueeArray.Add(marquee);
		}
	}
	
	//-----------------------------------------------------	
	
	public static void SkillsGetList(String userId, String deviceId)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		String json = Json.Serialize(param);
		
		CommunicationBegin("Skills/getList/", json);
	}
	
	/// <summary>
	/// Rebuilds ResponseSkillsGetList from the skill list reply: HP data, the Mypages sale flags
	/// and one entry per skill in reply order. PostSkillsChange fills this same holder from the
	/// same fields, so readers of it see the post-change list without another list call.
	/// </summary>
	public static void PostSkillsGetList()
	{
		ResponseSkillsGetList.TUser = new DB_t_users();
		Dictionary<string, object> infoTUser = (Dictionary<string, object>)Response["TUser"];
		
		ResponseSkillsGetList.TUser.hp = (int)(long)infoTUser["hp"];
		ResponseSkillsGetList.TUser.hp_timestamp = (int)(long)infoTUser["hp_timestamp"];
		ResponseMypages.TUser.hp_sale_flg = (int)(long)infoTUser["hp_sale_flg"];
		ResponseMypages.TUser.coin_sale_flg = (int)(long)infoTUser["coin_sale_flg"];
		ResponseMypages.TUser.diamond_sale_flg = (int)(long)infoTUser["diamond_sale_flg"];

		
		ResponseSkillsGetList.SkillArray = new List<DB_t_user_skills>();
		
		List<object> infoSkillArray = (List<object>)Response["SkillArray"];		
		
		foreach(object infoSkill in infoSkillArray)
		{
			DB_t_user_skills skill = new DB_t_user_skills();
			Dictionary<string, object> sData = (Dictionary<string, object>)infoSkill;
			{
				skill.skill_type_id = (string)sData["skill_type_id"];
				skill.value_low = (int)(long)sData["value_low"];
				skill.value_high = (int)(long)sData["value_high"];
				skill.skill_term = (int)(long)sData["skill_term"];
				skill.release_flg = (int)(long)sData["release_flg"];
				skill.skill_open_level = (int)(long)sData["skill_open_level"];
				skill.skill_level = (int)(long)sData["skill_level"];
				skill.skill_max_level = (int)(long)sData["skill_max_level"];
				skill.skill_exp = (int)(long)sData["skill_exp"];
				skill.set_flg = (int)(long)sData["set_flg"];
				skill.new_flg = (int)(long)sData["new_flg"];
				skill.special_skill_level = (int)(long)sData["special_skill_level"];
			}
			
			ResponseSkillsGetList.SkillArray.Add(skill);
		}

		
		ResponseSkillsGetList.Loaded = true;
	}
	
	//-----------------------------------------------------	
	
	public static void SkillsFirstView(String userId, String deviceId, String skillTypeId)
	{
		// No Post method in this class reads this reply, so finishing it changes no result holder.
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		param["skill_type_id"] = skillTypeId;
		String json = Json.Serialize(param);
		CommunicationBegin("Skills/firstView/", json);
	}
	
	//-----------------------------------------------------	
	
	public static void SkillsChange(String userId, String deviceId, String skillTypeId)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		param["skill_type_id"] = skillTypeId;
		String json = Json.Serialize(param);
		
		CommunicationBegin("Skills/change/", json);
	}
	
	/// <summary>
	/// Parses the change reply exactly like a skill list and writes into ResponseSkillsGetList,
	/// replacing its TUser and SkillArray and raising that holder's Loaded flag.
	/// </summary>
	public static void PostSkillsChange()
	{
		ResponseSkillsGetList.TUser = new DB_t_users();
		Dictionary<string, object> infoTUser = (Dictionary<string, object>)Response["TUser"];
		
		ResponseSkillsGetList.TUser.hp = (int)(long)infoTUser["hp"];
		ResponseSkillsGetList.TUser.hp_timestamp = (int)(long)infoTUser["hp_timestamp"];
		ResponseMypages.TUser.hp_sale_flg = (int)(long)infoTUser["hp_sale_flg"];
		ResponseMypages.TUser.coin_sale_flg = (int)(long)infoTUser["coin_sale_flg"];
		ResponseMypages.TUser.diamond_sale_flg = (int)(long)infoTUser["diamond_sale_flg"];

		
		ResponseSkillsGetList.SkillArray = new List<DB_t_user_skills>();
		
		List<object> infoSkillArray = (List<object>)Response["SkillArray"];		
		
		foreach(object infoSkill in infoSkillArray)
		{
			DB_t_user_skills skill = new DB_t_user_skills();
			Dictionary<string, object> sData = (Dictionary<string, object>)infoSkill;
			{
				skill.skill_type_id = (string)sData["skill_type_id"];
				skill.value_low = (int)(long)sData["value_low"];
				skill.value_high = (int)(long)sData["value_high"];
				skill.skill_term = (int)(long)sData["skill_term"];
				skill.release_flg = (int)(long)sData["release_flg"];
				skill.skill_open_level = (int)(long)sData["skill_open_level"];
				skill.skill_level = (int)(long)sData["skill_level"];
				skill.skill_max_level = (int)(long)sData["skill_max_level"];
				skill.skill_exp = (int)(long)sData["skill_exp"];
				skill.set_flg = (int)(long)sData["set_flg"];
				skill.new_flg = (int)(long)sData["new_flg"];
				skill.special_skill_level = (int)(long)sData["special_skill_level"];
			}
			
			ResponseSkillsGetList.SkillArray.Add(skill);
		}

		
		ResponseSkillsGetList.Loaded = true;
	}
	
	//-----------------------------------------------------
	
	public static void MissionsGetListDaily(String userId, String deviceId)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		String json = Json.Serialize(param);
		
		// Unlike the other mission paths, this one has no trailing slash; it is appended to the
		// base exactly as written.
		CommunicationBegin("Missions/getListDaily", json);
	}
	
	/// <summary>
	/// Fills ResponseMissionsGetListDaily: HP data and first_access_flg, the total and cleared
	/// mission counts, and each daily mission with its rewards. Daily entries carry no mission_id
	/// or accept_status, unlike those parsed by PostMissionsGetListCore.
	/// </summary>
	public static void PostMissionsGetListDaily()
	{
		ResponseMissionsGetListDaily.TUser = new DB_t_users();
		Dictionary<string, object> infoTUser = (Dictionary<string, object>)Response["TUser"];
		
		ResponseMissionsGetListDaily.TUser.hp = (int)(long)infoTUser["hp"];
		ResponseMissionsGetListDaily.TUser.hp_timestamp = (int)(long)infoTUser["hp_timestamp"];
		ResponseMypages.TUser.hp_sale_flg = (int)(long)infoTUser["hp_sale_flg"];
		ResponseMypages.TUser.coin_sale_flg = (int)(long)infoTUser["coin_sale_flg"];
		ResponseMypages.TUser.diamond_sale_flg = (int)(long)infoTUser["diamond_sale_flg"];
		ResponseMissionsGetListDaily.TUser.first_access_flg = (int)(long)infoTUser["first_access_flg"];
		
		
		// The total and cleared counts are top-level values taken as given; they are not derived
		// from the list length.
		ResponseMissionsGetListDaily.mission_total_count = (int)(long)Response["mission_total_count"];
		ResponseMissionsGetListDaily.mission_clear_count = (int)(long)Response["mission_clear_count"];
		
		ResponseMissionsGetListDaily.DailyMissionArray = new List<DBC_userMissions>();
		
		List<object> infoMissionArray = (List<object>)Response["DailyMissionArray"];		
		
		foreach(object infoMission in infoMissionArray)
		{
			DBC_userMissions mission = new DBC_userMissions();
			Dictionary<string, object> mData = (Dictionary<string, object>)infoMission;
			
			mission.status = (int)(long)mData["status"];
			
			mission.progress_value = (int)(long)mData["progress_value"];
			mission.border_value = (int)(long)mData["border_value"];
			mission.border_percent = (int)(long)mData["border_percent"];
			
			mission.mission_text = (string)mData["mission_text"];
			
			mission.MissionRewardArray = new List<DBC_missionReward>();
			
			List<object> infoRewardArray = (List<object>)mData["MissionRewardArray"];		
			
			foreach(object infoReward in infoRewardArray)
			{
				DBC_missionReward missionReward = new DBC_missionReward();
				Dictionary<string, object> rData = (Dictionary<string, object>)infoReward;
				{
					missionReward.present_id = (string)rData["present_id"];
					missionReward.present_category = (string)rData["present_category"];
					missionReward.present_num = (int)(long)rData["present_num"];
				}
				
				mission.MissionRewardArray.Add(missionReward);
			}

			
			ResponseMissionsGetListDaily.DailyMissionArray.Add(mission);
		}

		
		ResponseMissionsGetListDaily.Loaded = true;
	}
	
	//-----------------------------------------------------	
	
	public static void MissionsGetList(String userId, String deviceId)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		String json = Json.Serialize(param);
		
		CommunicationBegin("Missions/getList/", json);
	}
	
	/// <summary>
	/// Runs the shared core first because the core creates ResponseMissionsGetList.TUser; setting
	/// first_access_flg before that call would be lost when the core replaces the user. The flag is
	/// read from the same TUser object of the reply that the core parsed.
	/// </summary>
	public static void PostMissionsGetList()
	{
		PostMissionsGetListCore();
		
		Dictionary<string, object> Info = (Dictionary<string, object>)Response["TUser"];
		ResponseMissionsGetList.TUser.first_access_flg = (int)(long)Info["first_access_flg"];
		ResponseMissionsGetList.Loaded = true;
	}
	
	/// <summary>
	/// Shared by the mission list and reward handlers: replaces ResponseMissionsGetList.TUser and
	/// MissionArray from Response and already raises Loaded itself, which each caller sets again
	/// after it returns. first_access_flg is not read here.
	/// </summary>
	public static void PostMissionsGetListCore()
	{
		ResponseMissionsGetList.TUser = new DB_t_users();
		Dictionary<string, object> infoTUser = (Dictionary<string, object>)Response["TUser"];
		
		ResponseMissionsGetList.TUser.hp = (int)(long)infoTUser["hp"];
		ResponseMissionsGetList.TUser.hp_timestamp = (int)(long)infoTUser["hp_timestamp"];
		ResponseMypages.TUser.hp_sale_flg = (int)(long)infoTUser["hp_sale_flg"];
		ResponseMypages.TUser.coin_sale_flg = (int)(long)infoTUser["coin_sale_flg"];
		ResponseMypages.TUser.diamond_sale_flg = (int)(long)infoTUser["diamond_sale_flg"];

		
		ResponseMissionsGetList.MissionArray = new List<DBC_userMissions>();
		
		List<object> infoMissionArray = (List<object>)Response["MissionArray"];		
		
		foreach(object infoMission in infoMissionArray)
		{
			DBC_userMissions mission = new DBC_userMissions();
			Dictionary<string, object> mData = (Dictionary<string, object>)infoMission;
			{
				mission.mission_id = (string)mData["mission_id"];
				mission.mission_text = (string)mData["mission_text"];
				mission.status = (int)(long)mData["status"];
				mission.progress_value = (int)(long)mData["progress_value"];
				mission.border_value = (int)(long)mData["border_value"];
				mission.border_percent = (int)(long)mData["border_percent"];
				mission.accept_status = (int)(long)mData["accept_status"];
				
				mission.MissionRewardArray = new List<DBC_missionReward>();
			
				List<object> infoRewardArray = (List<object>)mData["MissionRewardArray"];		
				
				foreach(object infoReward in infoRewardArray)
				{
					DBC_missionReward missionReward = new DBC_missionReward();
					Dictionary<string, object> rData = (Dictionary<string, object>)infoReward;
					{
						missionReward.present_id = (string)rData["present_id"];
						missionReward.present_category = (string)rData["present_category"];
						missionReward.present_num = (int)(long)rData["present_num"];
					}
					
					mission.MissionRewardArray.Add(missionReward);
				}
			}
			
			ResponseMissionsGetList.MissionArray.Add(mission);
		}
		
		ResponseMissionsGetList.Loaded = true;
	}
	
	//-----------------------------------------------------	
	
	public static void MissionsGetReward(String userId, String deviceId, String missionId)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		param["mission_id"] = missionId;
		String json = Json.Serialize(param);
		
		CommunicationBegin("Missions/getReward/", json);
	}
	
	/// <summary>
	/// A reward claim replies with the mission list, so the core refreshes ResponseMissionsGetList.
	/// first_access_flg is not read for this reply, so the TUser the core created keeps its default
	/// for that field.
	/// </summary>
	public static void PostMissionsGetReward()
	{		
		PostMissionsGetListCore();
		ResponseMissionsGetList.Loaded = true;
	}
	
	//-----------------------------------------------------	
	
	public static void PresentsGetList(String userId, String deviceId)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		String json = Json.Serialize(param);
		
		CommunicationBegin("Presents/getList/", json);
	}
	
	/// <summary>
	/// Refreshes the present-box holder and mirrors coin, diamond and hp into
	/// ResponseMypages.TUser, then passes the HP timestamp to CommonController. PresentArray is
	/// optional: without the key the list stays empty, but present_count is still required.
	/// </summary>
	public static void PostPresentsGetList()
	{
		ResponsePresentsGetList.TUser = new DB_t_users();
		Dictionary<string, object> infoTUser = (Dictionary<string, object>)Response["TUser"];
		{
			ResponsePresentsGetList.TUser.coin = (int)(long)infoTUser["coin"];
			// The diamond balance is read from the "dia" key in all three present handlers, while
			// the my-page, login and gacha replies use "diamond".
			ResponsePresentsGetList.TUser.diamond = (int)(long)infoTUser["dia"]; // トータルで０ の場合があるのでフォーマットが違う
			ResponsePresentsGetList.TUser.hp = (int)(long)infoTUser["hp"];
			ResponsePresentsGetList.TUser.hp_timestamp = (int)(long)infoTUser["hp_timestamp"];
			ResponseMypages.TUser.hp_sale_flg = (int)(long)infoTUser["hp_sale_flg"];
			ResponseMypages.TUser.coin_sale_flg = (int)(long)infoTUser["coin_sale_flg"];
			ResponseMypages.TUser.diamond_sale_flg = (int)(long)infoTUser["diamond_sale_flg"];
			ResponseMypages.TUser.coin = ResponsePresentsGetList.TUser.coin;
			ResponseMypages.TUser.diamond = ResponsePresentsGetList.TUser.diamond;
			ResponseMypages.TUser.hp = ResponsePresentsGetList.TUser.hp;
			CommonController.SetHpTimeStamp(ResponsePresentsGetList.TUser.hp_timestamp);
		}
		
		ResponsePresentsGetList.PresentArray = new List<DBC_present>();
		
		// ContainsKey guards only the array as a whole; a present entry missing any of its ten
		// fields still throws.
		if(Response.ContainsKey("PresentArray"))
		{
			List<object> infoPresentArray = (List<object>)Response["PresentArray"];
			
			foreach(object infoPresent in infoPresentArray)
			{
				DBC_present present = new DBC_present();
				Dictionary<string, object> prData= (Dictionary<string, object>)infoPresent;
				{
					present.user_present_box_id = (int)(long)prData["user_present_box_id"];
					present.present_id = (string)prData["present_id"];
					present.present_num = (int)(long)prData["present_num"];
					present.present_text_id = (string)prData["present_text_id"];
					present.user_name = (string)prData["user_name"];
					present.created = (int)(long)prData["created"];
					present.limit_timestamp = (int)(long)prData["limit_timestamp"];
					present.coin_incentive = (int)(long)prData["coin_incentive"];
					present.present_text = (string)prData["present_text"];
					present.reward_text = (string)prData["reward_text"];
				}
				
				ResponsePresentsGetList.PresentArray.Add(present);
			}
		}
		
		// present_count is taken from the reply as given, separately from the number of entries
		// parsed above.
		ResponsePresentsGetList.present_count = (int)(long)Response["present_count"];
		ResponsePresentsGetList.Loaded = true;
	}
	
	//-----------------------------------------------------	
	
	public static void PresentsOpen(String userId, String deviceId, int userPresentBoxId)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		param["user_present_box_id"] = userPresentBoxId;
		String json = Json.Serialize(param);
		
		CommunicationBegin("Presents/open/", json);
	}
	
	/// <summary>
	/// Refreshes ResponsePresentsGetList and the Mypages balances just as the list handler does,
	/// but raises ResponsePresentsOpen.Loaded instead of the list's flag and reads no
	/// present_count.
	/// </summary>
	public static void PostPresentsOpen()
	{
		ResponsePresentsGetList.TUser = new DB_t_users();
		Dictionary<string, object> infoTUser = (Dictionary<string, object>)Response["TUser"];
		{
			ResponsePresentsGetList.TUser.coin = (int)(long)infoTUser["coin"];
			ResponsePresentsGetList.TUser.diamond = (int)(long)infoTUser["dia"]; // トータルで０ の場合があるのでフォーマットが違う
			ResponsePresentsGetList.TUser.hp = (int)(long)infoTUser["hp"];
			ResponsePresentsGetList.TUser.hp_timestamp = (int)(long)infoTUser["hp_timestamp"];
			ResponseMypages.TUser.hp_sale_flg = (int)(long)infoTUser["hp_sale_flg"];
			ResponseMypages.TUser.coin_sale_flg = (int)(long)infoTUser["coin_sale_flg"];
			ResponseMypages.TUser.diamond_sale_flg = (int)(long)infoTUser["diamond_sale_flg"];
			ResponseMypages.TUser.coin = ResponsePresentsGetList.TUser.coin;
			ResponseMypages.TUser.diamond = ResponsePresentsGetList.TUser.diamond;
			ResponseMypages.TUser.hp = ResponsePresentsGetList.TUser.hp;
			CommonController.SetHpTimeStamp(ResponsePresentsGetList.TUser.hp_timestamp);
		}
		
		ResponsePresentsGetList.PresentArray = new List<DBC_present>();
		
		if(Response.ContainsKey("PresentArray"))
		{
			List<object> infoPresentArray = (List<object>)Response["PresentArray"];
			
			foreach(object infoPresent in infoPresentArray)
			{
				DBC_present present = new DBC_present();
				Dictionary<string, object> prData= (Dictionary<string, object>)infoPresent;
				{
					present.user_present_box_id = (int)(long)prData["user_present_box_id"];
					// Entries here skip present_id, present_text and reward_text, so those fields
					// keep the defaults of a new DBC_present.
					present.present_num = (int)(long)prData["present_num"];
					present.present_text_id = (string)prData["present_text_id"];
					present.user_name = (string)prData["user_name"];
					present.coin_incentive = (int)(long)prData["coin_incentive"];
					present.limit_timestamp = (int)(long)prData["limit_timestamp"];
					present.created = (int)(long)prData["created"];
				}
				
				ResponsePresentsGetList.PresentArray.Add(present);
			}
		}
		
		ResponsePresentsOpen.Loaded = true;
	}
	
	//-----------------------------------------------------	
	
	public static void PresentsAllOpen(String userId, String deviceId)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		String json = Json.Serialize(param);
		
		CommunicationBegin("Presents/allOpen/", json);
	}
	
	/// <summary>
	/// Same balance, timestamp and list refresh as PostPresentsOpen, writing into
	/// ResponsePresentsGetList and ResponseMypages.TUser; this handler raises no Loaded flag on any
	/// holder.
	/// </summary>
	public static void PostPresentsAllOpen()
	{
		ResponsePresentsGetList.TUser = new DB_t_users();
		Dictionary<string, object> infoTUser = (Dictionary<string, object>)Response["TUser"];
		{
			ResponsePresentsGetList.TUser.coin = (int)(long)infoTUser["coin"];
			ResponsePresentsGetList.TUser.diamond = (int)(long)infoTUser["dia"]; // トータルで０ の場合があるのでフォーマットが違う
			ResponsePresentsGetList.TUser.hp = (int)(long)infoTUser["hp"];
			ResponsePresentsGetList.TUser.hp_timestamp = (int)(long)infoTUser["hp_timestamp"];
			
			ResponseMypages.TUser.hp_sale_flg = (int)(long)infoTUser["hp_sale_flg"];
			ResponseMypages.TUser.coin_sale_flg = (int)(long)infoTUser["coin_sale_flg"];
			ResponseMypages.TUser.diamond_sale_flg = (int)(long)infoTUser["diamond_sale_flg"];
			ResponseMypages.TUser.coin = ResponsePresentsGetList.TUser.coin;
			ResponseMypages.TUser.diamond = ResponsePresentsGetList.TUser.diamond;
			ResponseMypages.TUser.hp = ResponsePresentsGetList.TUser.hp;
			CommonController.SetHpTimeStamp(ResponsePresentsGetList.TUser.hp_timestamp);
		}
		
		ResponsePresentsGetList.PresentArray = new List<DBC_present>();
		
		if(Response.ContainsKey("PresentArray"))
		{
			List<object> infoPresentArray = (List<object>)Response["PresentArray"];
			
			foreach(object infoPresent in infoPresentArray)
			{
				DBC_present present = new DBC_present();
				Dictionary<string, object> prData= (Dictionary<string, object>)infoPresent;
				{
					present.user_present_box_id = (int)(long)prData["user_present_box_id"];
					present.present_num = (int)(long)prData["present_num"];
					present.present_text_id = (string)prData["present_text_id"];
					present.user_name = (string)prData["user_name"];
					present.coin_incentive = (int)(long)prData["coin_incentive"];
					present.limit_timestamp = (int)(long)prData["limit_timestamp"];
					present.created = (int)(long)prData["created"];
				}
				
				ResponsePresentsGetList.PresentArray.Add(present);
			}
		}
	}
	
	//-----------------------------------------------------
	
	public static void ExchangesGetListCoin(String userId, String deviceId)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		String json = Json.Serialize(param);
		
		CommunicationBegin("Exchanges/getListCoin/", json);
	}
	
	/// <summary>
	/// Fills ResponseExchangesGetListCoin with HP data, the diamond and coin counts and each
	/// exchange offer with its sale window. PostExchangesExchangeCoin parses the same fields into
	/// its own holder.
	/// </summary>
	public static void PostExchangesGetListCoin()
	{		
		ResponseExchangesGetListCoin.TUser = new DB_t_users();
		Dictionary<string, object> infoTUser = (Dictionary<string, object>)Response["TUser"];
		
		ResponseExchangesGetListCoin.TUser.hp = (int)(long)infoTUser["hp"];
		ResponseExchangesGetListCoin.TUser.hp_timestamp = (int)(long)infoTUser["hp_timestamp"];
		ResponseMypages.TUser.hp_sale_flg = (int)(long)infoTUser["hp_sale_flg"];
		ResponseMypages.TUser.coin_sale_flg = (int)(long)infoTUser["coin_sale_flg"];
		ResponseMypages.TUser.diamond_sale_flg = (int)(long)infoTUser["diamond_sale_flg"];
		// dia_count and coin_count are stored only in this holder; nothing here copies them into
		// ResponseMypages.TUser.
		ResponseExchangesGetListCoin.TUser.dia_count = (int)(long)infoTUser["dia_count"];
		ResponseExchangesGetListCoin.TUser.coin_count = (int)(long)infoTUser["coin_count"];
		
		ResponseExchangesGetListCoin.ExchangeListArray = new List<DBC_exchangeList>();
		
		List<object> infoExchangeListArray = (List<object>)Response["ExchangeListArray"];		
		
		foreach(object infoExchangeList in infoExchangeListArray)
		{
			DBC_exchangeList exchangeList = new DBC_exchangeList();
			Dictionary<string, object> elData = (Dictionary<string, object>)infoExchangeList;
			{
				exchangeList.exchange_id = (string)elData["exchange_id"];
				exchangeList.prize_count = (int)(long)elData["prize_count"];
				exchangeList.bonus_count = (int)(long)elData["bonus_count"];
				exchangeList.price = (int)(long)elData["price"];
				exchangeList.sale_id = (string)elData["sale_id"];
				exchangeList.sale_flg = (int)(long)elData["sale_flg"];
				exchangeList.ex_sale_message = (string)elData["ex_sale_message"];
				// The sale window start and end are integers narrowed to int. The offer fields are
				// the same in all four exchange replies.
				exchangeList.ex_sale_term_start = (int)(long)elData["ex_sale_term_start"];
				exchangeList.ex_sale_term_end = (int)(long)elData["ex_sale_term_end"];
			}
			
			ResponseExchangesGetListCoin.ExchangeListArray.Add(exchangeList);
		}

		ResponseExchangesGetListCoin.Loaded = true;
	}
	
	//-----------------------------------------------------
	
	public static void ExchangesGetListAp(String userId, String deviceId)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		String json = Json.Serialize(param);
		
		CommunicationBegin("Exchanges/getListAp/", json);
	}
	
	/// <summary>
	/// Same as the coin variant except that coin_count is not read, so this holder's TUser carries
	/// dia_count but no coin_count.
	/// </summary>
	public static void PostExchangesGetListAp()
	{		
		ResponseExchangesGetListAp.TUser = new DB_t_users();
		Dictionary<string, object> infoTUser = (Dictionary<string, object>)Response["TUser"];
		
		ResponseExchangesGetListAp.TUser.hp = (int)(long)infoTUser["hp"];
		ResponseExchangesGetListAp.TUser.hp_timestamp = (int)(long)infoTUser["hp_timestamp"];
		ResponseMypages.TUser.hp_sale_flg = (int)(long)infoTUser["hp_sale_flg"];
		ResponseMypages.TUser.coin_sale_flg = (int)(long)infoTUser["coin_sale_flg"];
		ResponseMypages.TUser.diamond_sale_flg = (int)(long)infoTUser["diamond_sale_flg"];
		ResponseExchangesGetListAp.TUser.dia_count = (int)(long)infoTUser["dia_count"];
		
		ResponseExchangesGetListAp.ExchangeListArray = new List<DBC_exchangeList>();
		
		List<object> infoExchangeListArray = (List<object>)Response["ExchangeListArray"];		
		
		foreach(object infoExchangeList in infoExchangeListArray)
		{
			DBC_exchangeList exchangeList = new DBC_exchangeList();
			Dictionary<string, object> elData = (Dictionary<string, object>)infoExchangeList;
			{
				exchangeList.exchange_id = (string)elData["exchange_id"];
				exchangeList.prize_count = (int)(long)elData["prize_count"];
				exchangeList.bonus_count = (int)(long)elData["bonus_count"];
				exchangeList.price = (int)(long)elData["price"];
				exchangeList.sale_id = (string)elData["sale_id"];
				exchangeList.sale_flg = (int)(long)elData["sale_flg"];
				exchangeList.ex_sale_message = (string)elData["ex_sale_message"];
				exchangeList.ex_sale_term_start = (int)(long)elData["ex_sale_term_start"];
				exchangeList.ex_sale_term_end = (int)(long)elData["ex_sale_term_end"];
			}
			
			ResponseExchangesGetListAp.ExchangeListArray.Add(exchangeList);
		}

		ResponseExchangesGetListAp.Loaded = true;
	}
	
	//-----------------------------------------------------
	
	public static void ExchangesExchangeCoin(String userId, String deviceId, String exchangeId, String saleId)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		param["exchange_id"] = exchangeId;
		param["sale_id"] = saleId;
		String json = Json.Serialize(param);
		
		CommunicationBegin("Exchanges/exchangeCoin/", json);
	}
	
	/// <summary>
	/// The exchange reply carries a full updated offer list, so it is parsed like the coin list
	/// into ResponseExchangesExchangeCoin, with refreshed dia_count and coin_count.
	/// </summary>
	public static void PostExchangesExchangeCoin()
	{		
		ResponseExchangesExchangeCoin.TUser = new DB_t_users();
		Dictionary<string, object> infoTUser = (Dictionary<string, object>)Response["TUser"];
				
		ResponseExchangesExchangeCoin.TUser.hp = (int)(long)infoTUser["hp"];
		ResponseExchangesExchangeCoin.TUser.hp_timestamp = (int)(long)infoTUser["hp_timestamp"];
		ResponseMypages.TUser.hp_sale_flg = (int)(long)infoTUser["hp_sale_flg"];
		ResponseMypages.TUser.coin_sale_flg = (int)(long)infoTUser["coin_sale_flg"];
		ResponseMypages.TUser.diamond_sale_flg = (int)(long)infoTUser["diamond_sale_flg"];
		ResponseExchangesExchangeCoin.TUser.dia_count = (int)(long)infoTUser["dia_count"];
		ResponseExchangesExchangeCoin.TUser.coin_count = (int)(long)infoTUser["coin_count"];
		
		ResponseExchangesExchangeCoin.ExchangeListArray = new List<DBC_exchangeList>();
		
		List<object> infoExchangeListArray = (List<object>)Response["ExchangeListArray"];		
		
		foreach(object infoExchangeList in infoExchangeListArray)
		{
			DBC_exchangeList exchangeList = new DBC_exchangeList();
			Dictionary<string, object> elData = (Dictionary<string, object>)infoExchangeList;
			{
				exchangeList.exchange_id = (string)elData["exchange_id"];
				exchangeList.prize_count = (int)(long)elData["prize_count"];
				exchangeList.bonus_count = (int)(long)elData["bonus_count"];
				exchangeList.price = (int)(long)elData["price"];
				exchangeList.sale_id = (string)elData["sale_id"];
				exchangeList.sale_flg = (int)(long)elData["sale_flg"];
				exchangeList.ex_sale_message = (string)elData["ex_sale_message"];
				exchangeList.ex_sale_term_start = (int)(long)elData["ex_sale_term_start"];
				exchangeList.ex_sale_term_end = (int)(long)elData["ex_sale_term_end"];
			}
			
			ResponseExchangesExchangeCoin.ExchangeListArray.Add(exchangeList);
		}

		ResponseExchangesExchangeCoin.Loaded = true;
	}
	
	//-----------------------------------------------------
	
	public static void ExchangesExchangeAp(String userId, String deviceId, String exchangeId, String saleId)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		param["exchange_id"] = exchangeId;
		param["sale_id"] = saleId;
		String json = Json.Serialize(param);
		
		CommunicationBegin("Exchanges/exchangeAp/", json);
	}
	
	/// <summary>
	/// Parsed like the AP list into ResponseExchangesExchangeAp, with dia_count but no coin_count.
	/// </summary>
	public static void PostExchangesExchangeAp()
	{		
		ResponseExchangesExchangeAp.TUser = new DB_t_users();
		Dictionary<string, object> infoTUser = (Dictionary<string, object>)Response["TUser"];
		
		ResponseExchangesExchangeAp.TUser.hp = (int)(long)infoTUser["hp"];
		ResponseExchangesExchangeAp.TUser.hp_timestamp = (int)(long)infoTUser["hp_timestamp"];
		ResponseMypages.TUser.hp_sale_flg = (int)(long)infoTUser["hp_sale_flg"];
		ResponseMypages.TUser.coin_sale_flg = (int)(long)infoTUser["coin_sale_flg"];
		ResponseMypages.TUser.diamond_sale_flg = (int)(long)infoTUser["diamond_sale_flg"];
		ResponseExchangesExchangeAp.TUser.dia_count = (int)(long)infoTUser["dia_count"];
		
		ResponseExchangesExchangeAp.ExchangeListArray = new List<DBC_exchangeList>();
		
		List<object> infoExchangeListArray = (List<object>)Response["ExchangeListArray"];		
		
		foreach(object infoExchangeList in infoExchangeListArray)
		{
			DBC_exchangeList exchangeList = new DBC_exchangeList();
			Dictionary<string, object> elData = (Dictionary<string, object>)infoExchangeList;
			{
				exchangeList.exchange_id = (string)elData["exchange_id"];
				exchangeList.prize_count = (int)(long)elData["prize_count"];
				exchangeList.bonus_count = (int)(long)elData["bonus_count"];
				exchangeList.price = (int)(long)elData["price"];
				exchangeList.sale_id = (string)elData["sale_id"];
				exchangeList.sale_flg = (int)(long)elData["sale_flg"];
				exchangeList.ex_sale_message = (string)elData["ex_sale_message"];
				exchangeList.ex_sale_term_start = (int)(long)elData["ex_sale_term_start"];
				exchangeList.ex_sale_term_end = (int)(long)elData["ex_sale_term_end"];
			}
			
			ResponseExchangesExchangeAp.ExchangeListArray.Add(exchangeList);
		}

		ResponseExchangesExchangeAp.Loaded = true;
	}
	
	//-----------------------------------------------------
	
	public static void StoresGetList(String userId, String deviceId)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		String json = Json.Serialize(param);
		
		CommunicationBegin("Stores/getList/", json);
	}
	
	/// <summary>
	/// Reads the store list from the "StoreListArray" key into
	/// ResponseStoresGetList.ExchangeListArray, reusing DBC_exchangeList.
	/// </summary>
	public static void PostStoresGetList()
	{		
		ResponseStoresGetList.TUser = new DB_t_users();
		Dictionary<string, object> infoTUser = (Dictionary<string, object>)Response["TUser"];
		
		ResponseStoresGetList.TUser.hp = (int)(long)infoTUser["hp"];
		ResponseStoresGetList.TUser.hp_timestamp = (int)(long)infoTUser["hp_timestamp"];
		ResponseMypages.TUser.hp_sale_flg = (int)(long)infoTUser["hp_sale_flg"];
		ResponseMypages.TUser.coin_sale_flg = (int)(long)infoTUser["coin_sale_flg"];
		ResponseMypages.TUser.diamond_sale_flg = (int)(long)infoTUser["diamond_sale_flg"];
		
		ResponseStoresGetList.ExchangeListArray = new List<DBC_exchangeList>();
		
		List<object> infoExchangeListArray = (List<object>)Response["StoreListArray"];		
		
		foreach(object infoExchangeList in infoExchangeListArray)
		{
			DBC_exchangeList exchangeList = new DBC_exchangeList();
			Dictionary<string, object> elData = (Dictionary<string, object>)infoExchangeList;
			{
				// Store entries are keyed by product_id instead of exchange_id, so exchange_id
				// keeps the DBC_exchangeList default.
				exchangeList.product_id = (string)elData["product_id"];
				exchangeList.prize_count = (int)(long)elData["prize_count"];
				exchangeList.bonus_count = (int)(long)elData["bonus_count"];
				exchangeList.price = (int)(long)elData["price"];
				exchangeList.sale_id = (string)elData["sale_id"];
				exchangeList.sale_flg = (int)(long)elData["sale_flg"];
				exchangeList.ex_sale_message = (string)elData["ex_sale_message"];
				exchangeList.ex_sale_term_start = (int)(long)elData["ex_sale_term_start"];
				exchangeList.ex_sale_term_end = (int)(long)elData["ex_sale_term_end"];
			}
			
			ResponseStoresGetList.ExchangeListArray.Add(exchangeList);
		}

		ResponseStoresGetList.Loaded = true;
	}
	
	//-----------------------------------------------------
	
	public static void Games(String userId, String deviceId)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		String json = Json.Serialize(param);
	
		CommunicationBegin("Games/", json);
	}

	/// <summary>
	/// Runs the shared pre-game parse and then raises ResponseGames.Loaded;
	/// PostGamesTitanOnslaughts reuses the same core and reads its onslaught block before raising
	/// that flag.
	/// </summary>
	public static void PostGames()
	{
		PostGamesCore();
		ResponseGames.Loaded = true;
	}

	/// <summary>
	/// Parses the pre-game reply into ResponseGames and copies hp, hp_timestamp, counts, level and
	/// exp into ResponseMypages.TUser, so the my-page user matches this reply. It also reads the
	/// item sale window and the item list, pairing each item with a starting selection flag.
	/// </summary>
	public static void PostGamesCore()
	{
		ResponseGames.TUser = new DB_t_users();
		Dictionary<string, object> infoTUser = (Dictionary<string, object>)Response["TUser"];
		
		ResponseGames.TUser.hp = (int)(long)infoTUser["hp"];
		ResponseGames.TUser.hp_timestamp = (int)(long)infoTUser["hp_timestamp"];
		CommonController.SetHpTimeStamp(ResponseGames.TUser.hp_timestamp);
		
		ResponseGames.TUser.dia_count = (int)(long)infoTUser["dia_count"];
		ResponseGames.TUser.coin_count = (int)(long)infoTUser["coin_count"];
		ResponseMypages.TUser.hp_sale_flg = (int)(long)infoTUser["hp_sale_flg"];
		ResponseMypages.TUser.coin_sale_flg = (int)(long)infoTUser["coin_sale_flg"];
		ResponseMypages.TUser.diamond_sale_flg = (int)(long)infoTUser["diamond_sale_flg"];
		
		ResponseGames.TUser.level = (int)(long)infoTUser["level"];
		ResponseGames.TUser.exp = (int)(long)infoTUser["exp"];
		
		// ResponseGames.TUser.coin is never set here; the coin balance comes as coin_count and is
		// mirrored into the Mypages user as both coin and coin_count.
		ResponseMypages.TUser.coin = ResponseGames.TUser.coin_count;
		
		ResponseMypages.TUser.hp = ResponseGames.TUser.hp;
		ResponseMypages.TUser.hp_timestamp = ResponseGames.TUser.hp_timestamp;
		CommonController.SetHpTimeStamp(ResponseMypages.TUser.hp_timestamp);
		
		ResponseMypages.TUser.dia_count = ResponseGames.TUser.dia_count;
		ResponseMypages.TUser.coin_count = ResponseGames.TUser.coin_count;
		ResponseMypages.TUser.level = ResponseGames.TUser.level;
		ResponseMypages.TUser.exp = ResponseGames.TUser.exp;
		
		ResponseGames.SaleInfo = new DBC_saleInfo();
		Dictionary<string, object> infoSaleInfo = (Dictionary<string, object>)Response["SaleInfo"];
		{
			ResponseGames.SaleInfo.item_sale_message = (string)infoSaleInfo["item_sale_message"];
			ResponseGames.SaleInfo.item_sale_term_start = (int)(long)infoSaleInfo["item_sale_term_start"];
			ResponseGames.SaleInfo.item_sale_term_end = (int)(long)infoSaleInfo["item_sale_term_end"];
		}
		
		ResponseGames.ItemArray = new List<DB_t_user_items>();
		// ItemSelected is built in step with ItemArray, one bool per item at the same index, so
		// the two lists always have equal length.
		ResponseGames.ItemSelected = new List<bool>();
		
		List<object> infoItemArray = (List<object>)Response["ItemArray"];		
		
		foreach(object infoItem in infoItemArray)
		{
			DB_t_user_items item = new DB_t_user_items();
			Dictionary<string, object> data = (Dictionary<string, object>)infoItem;
			
			item.item_id = (string)data["item_id"];
			item.quantity = (int)(long)data["quantity"];
			item.item_view_k = (int)(long)data["item_view_k"];
			item.normal_price = (int)(long)data["normal_price"];
			item.sale_price = (int)(long)data["sale_price"];
			item.sale_percent = (int)(long)data["sale_percent"];
			item.explanation = (string)data["explanation"];
			item.disable_flg = (int)(long)data["disable_flg"];
			
			ResponseGames.ItemArray.Add(item);
			// An item starts selected only when disable_flg is 2; any other value starts it
			// unselected. For example flags 0, 2 and 1 give selections false, true and false.
			ResponseGames.ItemSelected.Add(item.disable_flg == 2);
		}
	}

	//-----------------------------------------------------

	public static void GamesTitanOnslaughts(string userId, string deviceId, string titan_onslaught_id)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;	
		param["titan_onslaught_id"] = titan_onslaught_id;
		String json = Json.Serialize(param);
	
		// The onslaught variant posts to its own endpoint with titan_onslaught_id added; its reply
		// is read by PostGamesTitanOnslaughts.
		CommunicationBegin("GamesTitanOnslaughts/", json);
	}


	/// <summary>
	/// Reuses PostGamesCore, then stores the chosen onslaught's id, first_drop_flg, chain_count and
	/// select_probability in ResponseGames.TitanOnslaught before raising the shared
	/// ResponseGames.Loaded, so the flag is raised only after both parts are in.
	/// </summary>
	public static void PostGamesTitanOnslaughts()
	{
		PostGamesCore();

		ResponseGames.TitanOnslaught = new DBC_titanOnslaught();
		Dictionary<string, object> infoTitanOnslaught = (Dictionary<string, object>)Response["TitanOnslaught"];
		{
			ResponseGames.TitanOnslaught.titan_onslaught_id = (string)infoTitanOnslaught["titan_onslaught_id"];		
			ResponseGames.TitanOnslaught.first_drop_flg = (int)(long)infoTitanOnslaught["first_drop_flg"];
			
			ResponseGames.TitanOnslaught.chain_count = (int)(long)infoTitanOnslaught["chain_count"];
			ResponseGames.TitanOnslaught.select_probability = (int)(long)infoTitanOnslaught["select_probability"];
		}
		
		ResponseGames.Loaded = true;
	}
	
	//-----------------------------------------------------
	
	public static void GamesStart(String userId, String deviceId, int playMode, List<string> itemList)
	{
		// play_mode is sent as a JSON integer taken straight from the caller.
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		param["play_mode"] = playMode;

		// Each chosen item id becomes an object with a single "item_id" field inside ItemArray, so
		// two ids a and b give [{"item_id":a},{"item_id":b}]. An empty list sends an empty array;
		// a null list throws at the foreach before anything is sent.
		List<Dictionary<string, object>> itemArray = new List<Dictionary<string, object>>();
		
		foreach(string item in itemList)
		{
			Dictionary<string, object> temp = new Dictionary<string, object>();
			temp.Add("item_id", item);
			itemArray.Add(temp);
		}
		
		param["ItemArray"] = itemArray;
		
		String json = Json.Serialize(param);
		
		CommunicationBegin("Games/start/", json);
	}
	
	/// <summary>
	/// Parses the shared start data, then clears ResponseGamesStart.OnslaughtTitan so a regular
	/// game holds no onslaught titan from an earlier onslaught start. GamesTitanOnslaughtsResult
	/// reads that field, so after this handler it would find it null.
	/// </summary>
	public static void PostGamesStart()
	{		
		PostGamesStartCore();
		
		ResponseGamesStart.OnslaughtTitan = null;
		ResponseGamesStart.Loaded = true;
	}

	/// <summary>
	/// Fills ResponseGamesStart from the start reply: a new user with counts and scores, both
	/// characters with full ability lists, the skill, the block layout, item effects and puzzle
	/// timings. Only the three sale flags reach ResponseMypages.TUser here; hp and dia_count stay
	/// in the start holder.
	/// </summary>
	public static void PostGamesStartCore()
	{
		ResponseGamesStart.TUser = new DB_t_users();
		Dictionary<string, object> infoTUser = (Dictionary<string, object>)Response["TUser"];
		
		ResponseGamesStart.TUser.hp = (int)(long)infoTUser["hp"];
		ResponseGamesStart.TUser.hp_timestamp = (int)(long)infoTUser["hp_timestamp"];
		ResponseMypages.TUser.hp_sale_flg = (int)(long)infoTUser["hp_sale_flg"];
		ResponseMypages.TUser.coin_sale_flg = (int)(long)infoTUser["coin_sale_flg"];
		ResponseMypages.TUser.diamond_sale_flg = (int)(long)infoTUser["diamond_sale_flg"];
		
		ResponseGamesStart.TUser.dia_count = (int)(long)infoTUser["dia_count"];
		// time_extend_count is later overwritten by PostGamesPlayTimeExtendCore after each time
		// extension.
		ResponseGamesStart.TUser.time_extend_count = (int)(long)infoTUser["time_extend_count"];
		ResponseGamesStart.TUser.weekly_high_score = (int)(long)infoTUser["weekly_high_score"];
		ResponseGamesStart.TUser.high_score = (int)(long)infoTUser["high_score"];
		
		ResponseGamesStart.TUser.MainCharaInfo = new DB_t_user_characters();
		Dictionary<string, object> infoMainChara = (Dictionary<string, object>)infoTUser["MainCharaInfo"];
		{
			ResponseGamesStart.TUser.main_character_id = ResponseGamesStart.TUser.MainCharaInfo.character_id = (string)infoMainChara["character_id"];
			
			ResponseGamesStart.TUser.MainCharaInfo.AbilityArray = new List<DBC_ability>();
			// LoadAbilityArray appends into the list created just above, so each character's list
			// holds exactly the abilities of this reply.
			LoadAbilityArray(ref ResponseGamesStart.TUser.MainCharaInfo.AbilityArray, (List<object>)infoMainChara["AbilityArray"]);
		}
		
		{
			ResponseGamesStart.TUser.SubCharaInfo = new DB_t_user_characters();
			Dictionary<string, object> infoSubChara	= (Dictionary<string, object>)infoTUser["SubCharaInfo"];

			ResponseGamesStart.TUser.sub_character_id = ResponseGamesStart.TUser.SubCharaInfo.character_id = (string)infoSubChara["character_id"];
			
			ResponseGamesStart.TUser.SubCharaInfo.AbilityArray = new List<DBC_ability>();
			LoadAbilityArray(ref ResponseGamesStart.TUser.SubCharaInfo.AbilityArray, (List<object>)infoSubChara["AbilityArray"]);
		}

		{
			ResponseGamesStart.TUser.SkillInfo = new DB_t_user_skills();
			Dictionary<string, object> infoSkill = (Dictionary<string, object>)infoTUser["SkillInfo"];
			
			ResponseGamesStart.TUser.SkillInfo.skill_id = (string)infoSkill["skill_id"];
			ResponseGamesStart.TUser.SkillInfo.skill_type_id = (string)infoSkill["skill_type_id"];
			ResponseGamesStart.TUser.SkillInfo.skill_level = (int)(long)infoSkill["skill_level"];
			ResponseGamesStart.TUser.SkillInfo.skill_point = (int)(long)infoSkill["skill_point"];
			ResponseGamesStart.TUser.SkillInfo.skill_term = (int)(long)infoSkill["skill_term"];
			ResponseGamesStart.TUser.SkillInfo.value_low = (int)(long)infoSkill["value_low"];
			ResponseGamesStart.TUser.SkillInfo.value_high = (int)(long)infoSkill["value_high"];
			ResponseGamesStart.TUser.SkillInfo.special_skill_level = (int)(long)infoSkill["special_skill_level"];
		}
		
		ResponseGamesStart.Block = new DBC_block();
		ResponseGamesStart.Block.CharaBlockInfo = new DBC_charaBlockInfo();
		ResponseGamesStart.Block.TitanBlockInfo = new DBC_titanBlockInfo();
		
		// The block layout has a character part, with normal and special lists, and a titan part,
		// with normal and special lists; all four lists are required.
		Dictionary<string, object> infoBlock = (Dictionary<string, object>)Response["Block"];
		Dictionary<string, object> infoCharaBlock = (Dictionary<string, object>)infoBlock["CharaBlockInfo"];
		Dictionary<string, object> infoTitanBlock = (Dictionary<string, object>)infoBlock["TitanBlockInfo"];
		
		ResponseGamesStart.Block.CharaBlockInfo.CharaArray = new List<DB_t_user_characters>();
		
		List<object> infoCharaArray = (List<object>)infoCharaBlock["CharaArray"];		
		
		foreach(object infoChara in infoCharaArray)
		{
			DB_t_user_characters chara = new DB_t_user_characters();
			Dictionary<string, object> data = (Dictionary<string, object>)infoChara;
			
			chara.character_id = (string)data["character_id"];
			chara.score = (int)(long)data["score"];
			
			ResponseGamesStart.Block.CharaBlockInfo.CharaArray.Add(chara);
		}
		
		ResponseGamesStart.Block.CharaBlockInfo.SpCharaArray = new List<DB_t_user_characters>();
		
		List<object> infoSpCharaArray = (List<object>)infoCharaBlock["SpCharaArray"];		
		
		foreach(object infoSpChara in infoSpCharaArray)
		{
			DB_t_user_characters spChara = new DB_t_user_characters();
			Dictionary<string, object> data = (Dictionary<string, object>)infoSpChara;
			
			spChara.character_id = (string)data["character_id"];
			spChara.score = (int)(long)data["score"];
			
			ResponseGamesStart.Block.CharaBlockInfo.SpCharaArray.Add(spChara);
		}
		
		
		// Titan entries reuse DB_t_user_characters but fill only titan_id and titan_score, leaving
		// the character fields at their defaults.
		ResponseGamesStart.Block.TitanBlockInfo.TitanArray = new List<DB_t_user_characters>();
		
		List<object> infoTitanArray = (List<object>)infoTitanBlock["TitanArray"];		
		
		foreach(object infoTitan in infoTitanArray)
		{
			DB_t_user_characters titan = new DB_t_user_characters();
			Dictionary<string, object> data = (Dictionary<string, object>)infoTitan;
			
			titan.titan_id = (string)data["titan_id"];
			titan.titan_score = (int)(long)data["titan_score"];
			
			ResponseGamesStart.Block.TitanBlockInfo.TitanArray.Add(titan);
		}
		
		
		ResponseGamesStart.Block.TitanBlockInfo.SpTitanArray = new List<DB_t_user_characters>();
		
		List<object> infoSpTitanArray = (List<object>)infoTitanBlock["SpTitanArray"];		
		
		foreach(object infoSpTitan in infoSpTitanArray)
		{
			DB_t_user_characters spTitan = new DB_t_user_characters();
			Dictionary<string, object> data = (Dictionary<string, object>)infoSpTitan;
			
			spTitan.titan_id = (string)data["titan_id"];
			spTitan.titan_score = (int)(long)data["titan_score"];
			// Special titans also carry a size and an hp value, which the normal titan list does
			// not read.
			spTitan.titan_size = (int)(long)data["titan_size"];
			spTitan.titan_hp = (int)(long)data["titan_hp"];
			
			ResponseGamesStart.Block.TitanBlockInfo.SpTitanArray.Add(spTitan);
		}
		
		
		ResponseGamesStart.ItemArray = new List<DB_t_user_items>();
		
		List<object> infoItemArray = (List<object>)Response["ItemArray"];		
		
		foreach(object infoItem in infoItemArray)
		{
			DB_t_user_items item = new DB_t_user_items();
			Dictionary<string, object> data = (Dictionary<string, object>)infoItem;
			
			item.item_id = (string)data["item_id"];
			// Start-reply items carry only item_id and effect_value; prices and flags come from
			// the pre-game reply parsed by PostGamesCore.
			item.effect_value = (int)(long)data["effect_value"];
			
			ResponseGamesStart.ItemArray.Add(item);
		}
		
		
		ResponseGamesStart.Puzzle = new DBC_puzzle();
		Dictionary<string, object> infoPuzzle = (Dictionary<string, object>)Response["Puzzle"];
		{
			ResponseGamesStart.Puzzle.time_training_mode = (int)(long)infoPuzzle["time_training_mode"];
			ResponseGamesStart.Puzzle.time_titan_mode = (int)(long)infoPuzzle["time_titan_mode"];
			ResponseGamesStart.Puzzle.feaver_block_count = (int)(long)infoPuzzle["feaver_block_count"];
		}
	}
	
	//-----------------------------------------------------
	
	public static void LoadAbilityArray(ref List<DBC_ability> AbilityArray, List<object> abilityArray)
	{
		// Appends one DBC_ability per reply entry to AbilityArray in reply order; the list is not
		// cleared first, so callers create it before the call. Each entry needs all eleven keys,
		// and ability_target must be a string or a JSON null.
		foreach(object infoAbility in abilityArray)
		{
			DBC_ability ability = new DBC_ability();
			Dictionary<string, object> data = (Dictionary<string, object>)infoAbility;
			
			ability.ability_id = (string)data["ability_id"];
			ability.ability_type_id = (string)data["ability_type_id"];
			ability.ability_mode_k = (int)(long)data["ability_mode_k"];
			ability.ability_trigger = (int)(long)data["ability_trigger"];
			ability.ability_probability = (int)(long)data["ability_probability"];
			ability.ability_effect_value1 = (int)(long)data["ability_effect_value1"];
			ability.ability_effect_value2 = (int)(long)data["ability_effect_value2"];
			ability.ability_target =(string)data["ability_target"];	
			ability.ability_effect_term = (int)(long)data["ability_effect_term"];
			ability.ability_count = (int)(long)data["ability_count"];
			ability.active_flg = (int)(long)data["active_flg"];
			
			AbilityArray.Add(ability);
		}
	}
	
	//-----------------------------------------------------
	
	public static void GamesTitanOnslaughtsStart(String userId, String deviceId, String titan_onslaught_id, List<string> itemList)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;		
		param["titan_onslaught_id"] = titan_onslaught_id;
		
		// Items are packed exactly as in GamesStart, one object per id under "ItemArray"; the
		// onslaught id replaces play_mode.
		List<Dictionary<string, object>> itemArray = new List<Dictionary<string, object>>();
		
		foreach(string item in itemList)
		{
			Dictionary<string, object> temp = new Dictionary<string, object>();
			temp.Add("item_id", item);
			itemArray.Add(temp);
		}
		
		param["ItemArray"] = itemArray;
		
		String json = Json.Serialize(param);
		
		CommunicationBegin("GamesTitanOnslaughts/start/", json);
	}
	
	/// <summary>
	/// Runs the shared start parse, then builds OnslaughtTitan from the reply's onslaught block
	/// before Loaded is raised. The onslaught id and titan id stored here are what
	/// GamesTitanOnslaughtsResult later sends back.
	/// </summary>
	public static void PostGamesTitanOnslaughtsStart()
	{	
		PostGamesStartCore();
		
		ResponseGamesStart.OnslaughtTitan = new DBC_onslaughtTitan();
		Dictionary<string, object> infoOnslaughtTitan = (Dictionary<string, object>)Response["OnslaughtTitan"];
		
		ResponseGamesStart.OnslaughtTitan.titan_onslaught_id = (string)infoOnslaughtTitan["titan_onslaught_id"];
		ResponseGamesStart.OnslaughtTitan.titan_id = (string)infoOnslaughtTitan["titan_id"];
		ResponseGamesStart.OnslaughtTitan.titan_score = (int)(long)infoOnslaughtTitan["titan_score"];
		ResponseGamesStart.OnslaughtTitan.titan_size = (int)(long)infoOnslaughtTitan["titan_size"];
		ResponseGamesStart.OnslaughtTitan.titan_hp = (int)(long)infoOnslaughtTitan["titan_hp"];
		ResponseGamesStart.OnslaughtTitan.chain_count = (int)(long)infoOnslaughtTitan["chain_count"];
		ResponseGamesStart.OnslaughtTitan.select_probability = (int)(long)infoOnslaughtTitan["select_probability"];
		ResponseGamesStart.OnslaughtTitan.drop_probability = (int)(long)infoOnslaughtTitan["drop_probability"];
		ResponseGamesStart.OnslaughtTitan.drop_effect_id = (string)infoOnslaughtTitan["drop_effect_id"];
		
		ResponseGamesStart.Loaded = true;
	}
	
	//-----------------------------------------------------
	
	public static void GamesResult(String userId, String deviceId)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		// dia_count sent is the client's current ResponseMypages.TUser.diamond, not a value from
		// any game reply.
		param["dia_count"] = ResponseMypages.TUser.diamond;
		
		// This local dictionary named Result hides the static Result field inside this method. It
		// holds two phase-info blocks from GameController.MakePhaseInfo, 0 for the training mode
		// and 1 for the titan mode, keyed as the server expects.
		Dictionary<string, object> Result = new Dictionary<string, object>();
		Result["TrainingModeInfo"] = GameController.MakePhaseInfo(0);
		Result["TitanModeInfo"] = GameController.MakePhaseInfo(1);
		
		param["Result"] = Result;
		
		String json = Json.Serialize(param);
		
		CommunicationBegin("Games/result/", json);
	}

	/// <summary>
	/// A normal game result reads the mission sections and skips the drop item.
	/// </summary>
	public static void PostGamesResult()
	{		
		PostGamesResultCore(true, false);
		ResponseGamesResult.Loaded = true;
	}

	/// <summary>
	/// Parses a game-result reply into ResponseGamesResult. enableMissionInfo reads
	/// DailyMissionInfo, MissionArray and mission_clear_flg; enableInvasionInfo reads the top-level
	/// DropItem. The normal result passes (true, false) and the onslaught result (false, true), so
	/// each reply must carry only its own sections.
	/// </summary>
	public static void PostGamesResultCore(bool enableMissionInfo, bool enableInvasionInfo)
	{
		ResponseGamesResult.TUser = new DB_t_users();
		Dictionary<string, object> infoTUser = (Dictionary<string, object>)Response["TUser"];
		
		ResponseGamesResult.TUser.coin_count = (int)(long)infoTUser["coin_count"];
		ResponseGamesResult.TUser.dia_count = (int)(long)infoTUser["dia_count"];
		ResponseGamesResult.TUser.hp = (int)(long)infoTUser["hp"];
		ResponseGamesResult.TUser.hp_timestamp = (int)(long)infoTUser["hp_timestamp"];
		
		ResponseMypages.TUser.hp_sale_flg = (int)(long)infoTUser["hp_sale_flg"];
		ResponseMypages.TUser.coin_sale_flg = (int)(long)infoTUser["coin_sale_flg"];
		ResponseMypages.TUser.diamond_sale_flg = (int)(long)infoTUser["diamond_sale_flg"];
		
		ResponseGamesResult.TUser.level = (int)(long)infoTUser["level"];
		ResponseGamesResult.TUser.exp = (int)(long)infoTUser["exp"];
		
		// Mypages diamond follows this reply's dia_count; coin_count, hp, level and exp stay only
		// in ResponseGamesResult.
		ResponseMypages.TUser.diamond = ResponseGamesResult.TUser.dia_count;

		ResponseGamesResult.Result = new DBC_gameResult();

		ResponseGamesResult.Result.PuzzleInfo = new DBC_puzzleInfo();
		// DailyMissionInfo and MissionArray are created even when mission info is off, so readers
		// get a default object and an empty list rather than null.
		ResponseGamesResult.Result.DailyMissionInfo = new DBC_dailyMissionInfo();
		ResponseGamesResult.Result.MissionArray = new List<DBC_missionDetail>();
		ResponseGamesResult.Result.RecordInfo = new DBC_recordInfo();
		ResponseGamesResult.Result.SkillLevelInfo = new DBC_skillLevelInfo();
		ResponseGamesResult.Result.CharaArray = new List<DBC_gameResultCharacter>();
		
		Dictionary<string, object> infoResult = (Dictionary<string, object>)Response["Result"];
		
		// PuzzleInfo
		
		Dictionary<string, object> infoPuzzleInfo = (Dictionary<string, object>)infoResult["PuzzleInfo"];				
		
		ResponseGamesResult.Result.PuzzleInfo.score = (int)(long)infoPuzzleInfo["score"];		
		// subjugation_bonus may arrive as a JSON integer (long) or a fraction (double);
		// Convert.ToSingle accepts either, where the (int)(long) pattern would throw on a double.
		// subjugation_border further down is read the same way.
		ResponseGamesResult.Result.PuzzleInfo.subjugation_bonus = Convert.ToSingle(infoPuzzleInfo["subjugation_bonus"]);				
		ResponseGamesResult.Result.PuzzleInfo.subjugation_bonus_value = (int)(long)infoPuzzleInfo["subjugation_bonus_value"];	
		ResponseGamesResult.Result.PuzzleInfo.item_bonus = (int)(long)infoPuzzleInfo["item_bonus"];		
		ResponseGamesResult.Result.PuzzleInfo.item_bonus_value = (int)(long)infoPuzzleInfo["item_bonus_value"];		
		ResponseGamesResult.Result.PuzzleInfo.rank_bonus = (int)(long)infoPuzzleInfo["rank_bonus"];		
		ResponseGamesResult.Result.PuzzleInfo.rank_bonus_value = (int)(long)infoPuzzleInfo["rank_bonus_value"];			
		ResponseGamesResult.Result.PuzzleInfo.ability_bonus_value = (int)(long)infoPuzzleInfo["ability_bonus_value"];			
		ResponseGamesResult.Result.PuzzleInfo.user_exp = (int)(long)infoPuzzleInfo["user_exp"];						
		ResponseGamesResult.Result.PuzzleInfo.coin = (int)(long)infoPuzzleInfo["coin"];				
		ResponseGamesResult.Result.PuzzleInfo.weekly_high_score = (int)(long)infoPuzzleInfo["weekly_high_score"];
		ResponseGamesResult.Result.PuzzleInfo.high_score = (int)(long)infoPuzzleInfo["high_score"];
		
		// DailyMissionInfo

		if(enableMissionInfo)
		{
			Dictionary<string, object> infoDailyMissionInfo = (Dictionary<string, object>)infoResult["DailyMissionInfo"];
			
			ResponseGamesResult.Result.DailyMissionInfo.no = (int)(long)infoDailyMissionInfo["no"];			
			
			ResponseGamesResult.Result.DailyMissionInfo.item_category = (string)infoDailyMissionInfo["item_category"];			
			ResponseGamesResult.Result.DailyMissionInfo.item_id = (string)infoDailyMissionInfo["item_id"];			
			ResponseGamesResult.Result.DailyMissionInfo.item_count = (int)(long)infoDailyMissionInfo["item_count"];
		}
		
		// MissionArray
		
		ResponseGamesResult.NewlyOpenedPanelCount = 0;
		
		// NewlyOpenedPanelCount was set to 0 just before this block, so it sums only this result;
		// with mission info off it stays 0.
		if(enableMissionInfo)
		{
			List<object> infoMissionArray = (List<object>)infoResult["MissionArray"];
			
			foreach(object infoMission in infoMissionArray)
			{
				DBC_missionDetail missionDetail = new DBC_missionDetail();	
				Dictionary<string, object> data = (Dictionary<string, object>)infoMission;
				
				missionDetail.mission_detail_id = (string)data["mission_detail_id"];
				missionDetail.clear_flg = (int)(long)data["clear_flg"];
				missionDetail.num_low = (int)(long)data["num_low"];
				missionDetail.mission_data = (int)(long)data["mission_data"];
				missionDetail.item_category = (string)data["item_category"];			
				missionDetail.item_id = (string)data["item_id"];
				missionDetail.item_count = (int)(long)data["item_count"];
				
				ResponseGamesResult.Result.MissionArray.Add(missionDetail);
				
				if(missionDetail.clear_flg == 2) // ミッションパネル開放
				{
					// Each mission entry with clear_flg 2 adds its item_count to the newly opened
					// panels. For example entries (clear_flg 2, item_count 1), (clear_flg 1,
					// item_count 5) and (clear_flg 2, item_count 3) give 1 + 3 = 4.
					ResponseGamesResult.NewlyOpenedPanelCount += missionDetail.item_count;
				}
			}
		
			// mission_clear_flg sits in the result object next to MissionArray and is read only
			// when mission info is on; otherwise the field keeps the new DBC_gameResult's default.
			ResponseGamesResult.Result.mission_clear_flg = (int)(long)infoResult["mission_clear_flg"];
			
		}
		
		// RecordInfo
		
		{
			// RecordInfo is read for every result: the user's level change and reward, the weekly
			// high-score, high-score and ranking flags, the changed user record and the
			// subjugation progress.
			Dictionary<string, object> infoRecordInfo = (Dictionary<string, object>)infoResult["RecordInfo"];
		
			ResponseGamesResult.Result.RecordInfo.UserLevelInfo = new DBC_userLevelInfo();		
			Dictionary<string, object> infoUserLevelInfo = (Dictionary<string, object>)infoRecordInfo["UserLevelInfo"];		
			
			ResponseGamesResult.Result.RecordInfo.UserLevelInfo.level_up_flg = (int)(long)infoUserLevelInfo["level_up_flg"];		
			ResponseGamesResult.Result.RecordInfo.UserLevelInfo.level_before = (int)(long)infoUserLevelInfo["level_before"];		
			ResponseGamesResult.Result.RecordInfo.UserLevelInfo.level_after = (int)(long)infoUserLevelInfo["level_after"];		
			ResponseGamesResult.Result.RecordInfo.UserLevelInfo.score_bonus = (int)(long)infoUserLevelInfo["score_bonus"];		
			ResponseGamesResult.Result.RecordInfo.UserLevelInfo.item_category = (string)infoUserLevelInfo["item_category"];			
			ResponseGamesResult.Result.RecordInfo.UserLevelInfo.item_id = (string)infoUserLevelInfo["item_id"];			
			ResponseGamesResult.Result.RecordInfo.UserLevelInfo.item_count = (int)(long)infoUserLevelInfo["item_count"];
			
			ResponseGamesResult.Result.RecordInfo.weekly_high_score_flg = (int)(long)infoRecordInfo["weekly_high_score_flg"];		
			ResponseGamesResult.Result.RecordInfo.high_score_flg = (int)(long)infoRecordInfo["high_score_flg"];		
			ResponseGamesResult.Result.RecordInfo.ranking_flg = (int)(long)infoRecordInfo["ranking_flg"];		
			ResponseGamesResult.Result.RecordInfo.ranking_no = (int)(long)infoRecordInfo["ranking_no"];
			
			ResponseGamesResult.Result.RecordInfo.ChangeUserInfo = new DBC_changeUserInfo();		
			Dictionary<string, object> infoChangeUserInfo = (Dictionary<string, object>)infoRecordInfo["ChangeUserInfo"];			
			{
				ResponseGamesResult.Result.RecordInfo.ChangeUserInfo.name = (string)infoChangeUserInfo["name"];		
				ResponseGamesResult.Result.RecordInfo.ChangeUserInfo.rank = (int)(long)infoChangeUserInfo["rank"];		
				ResponseGamesResult.Result.RecordInfo.ChangeUserInfo.high_score = (int)(long)infoChangeUserInfo["high_score"];		
				ResponseGamesResult.Result.RecordInfo.ChangeUserInfo.main_character_id = (string)infoChangeUserInfo["main_character_id"];			
				ResponseGamesResult.Result.RecordInfo.ChangeUserInfo.sub_character_id = (string)infoChangeUserInfo["sub_character_id"];			
				ResponseGamesResult.Result.RecordInfo.ChangeUserInfo.skill_type_id = (string)infoChangeUserInfo["skill_type_id"];		
				ResponseGamesResult.Result.RecordInfo.ChangeUserInfo.main_chara_level = (int)(long)infoChangeUserInfo["main_chara_level"];		
				ResponseGamesResult.Result.RecordInfo.ChangeUserInfo.main_chara_special_skill_level = (int)(long)infoChangeUserInfo["main_chara_special_skill_level"];		
				ResponseGamesResult.Result.RecordInfo.ChangeUserInfo.ranking = (int)(long)infoChangeUserInfo["ranking"];
			}
			
			ResponseGamesResult.Result.RecordInfo.subjugation_flg = (int)(long)infoRecordInfo["subjugation_flg"];		
			ResponseGamesResult.Result.RecordInfo.subjugation_count = (int)(long)infoRecordInfo["subjugation_count"];		
			// subjugation_border may be integral or fractional in the reply, so it goes through
			// Convert.ToSingle like subjugation_bonus in PuzzleInfo.
			ResponseGamesResult.Result.RecordInfo.subjugation_border = Convert.ToSingle(infoRecordInfo["subjugation_border"]);		
			ResponseGamesResult.Result.RecordInfo.subjugation_bonus_before = (int)(long)infoRecordInfo["subjugation_bonus_before"];		
			ResponseGamesResult.Result.RecordInfo.subjugation_bonus = (int)(long)infoRecordInfo["subjugation_bonus"];
		}	

		// SkillLevelInfo		

		Dictionary<string, object> infoSkillLevelInfo = (Dictionary<string, object>)infoResult["SkillLevelInfo"];
		
		ResponseGamesResult.Result.SkillLevelInfo.skill_type_id = (string)infoSkillLevelInfo["skill_type_id"];			
		ResponseGamesResult.Result.SkillLevelInfo.level_up_flg = (int)(long)infoSkillLevelInfo["level_up_flg"];		
		ResponseGamesResult.Result.SkillLevelInfo.skill_level_before = (int)(long)infoSkillLevelInfo["skill_level_before"];		
		ResponseGamesResult.Result.SkillLevelInfo.skill_level_after = (int)(long)infoSkillLevelInfo["skill_level_after"];		
		ResponseGamesResult.Result.SkillLevelInfo.skill_level_max = (int)(long)infoSkillLevelInfo["skill_level_max"];		
		ResponseGamesResult.Result.SkillLevelInfo.skill_exp_before = (int)(long)infoSkillLevelInfo["skill_exp_before"];		
		ResponseGamesResult.Result.SkillLevelInfo.skill_exp_after = (int)(long)infoSkillLevelInfo["skill_exp_after"];
		// NewSkillArray entries carry only skill_type_id; an empty array leaves an empty list.
		ResponseGamesResult.Result.SkillLevelInfo.NewSkillArray = new List<DBC_newSkill>();
		
		List<object> infoNewSkillArray = (List<object>)infoSkillLevelInfo["NewSkillArray"];		
		
		foreach(object infoNewSkill in infoNewSkillArray)
		{
			DBC_newSkill newSkill = new DBC_newSkill();
			Dictionary<string, object> data = (Dictionary<string, object>)infoNewSkill;
			
			newSkill.skill_type_id = (string)data["skill_type_id"];
			
			ResponseGamesResult.Result.SkillLevelInfo.NewSkillArray.Add(newSkill);
		}
		
		// CharaArray
		
		List<object> infoCharaArray = (List<object>)infoResult["CharaArray"];		
		
		// Each character entry reports before and after values for level, exp and score plus caps
		// and a delete count; the list keeps reply order.
		foreach(object infoChara in infoCharaArray)
		{
			DBC_gameResultCharacter chara = new DBC_gameResultCharacter();			
			Dictionary<string, object> data = (Dictionary<string, object>)infoChara;
			
			chara.chara_id = (string)data["chara_id"];
			chara.user_chara_flg = (int)(long)data["user_chara_flg"];
			chara.level_up_flg = (int)(long)data["level_up_flg"];
			chara.chara_level_before = (int)(long)data["chara_level_before"];
			chara.chara_level_after = (int)(long)data["chara_level_after"];
			chara.cap_level = (int)(long)data["cap_level"];
			chara.chara_exp_before = (int)(long)data["chara_exp_before"];
			chara.chara_exp_after = (int)(long)data["chara_exp_after"];
			chara.level_cap_flg = (int)(long)data["level_cap_flg"];
			chara.chara_score_before = (int)(long)data["chara_score_before"];
			chara.chara_score_after = (int)(long)data["chara_score_after"];
			chara.delete_count = (int)(long)data["delete_count"];
			
			ResponseGamesResult.Result.CharaArray.Add(chara);
		}
		
		// DropItem
		
		if(enableInvasionInfo)
		{
			// DropItem is rebuilt only for an onslaught result; after a normal result it keeps
			// whatever the last onslaught result stored there.
			ResponseGamesResult.DropItem = new DBC_dropItem();			
			Dictionary<string, object> infoDropItem = (Dictionary<string, object>)Response["DropItem"];
			
			ResponseGamesResult.DropItem.item_category = (string)infoDropItem["item_category"];			
			ResponseGamesResult.DropItem.item_id = (string)infoDropItem["item_id"];			
			ResponseGamesResult.DropItem.item_num = (int)(long)infoDropItem["item_num"];
		}
	}
	
	//-----------------------------------------------------

	public static void GamesTitanOnslaughtsResult(String userId, String deviceId)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		// Sends the same dia_count and phase info as GamesResult, plus an OnslaughtTitan block
		// describing this round's onslaught.
		param["dia_count"] = ResponseMypages.TUser.diamond;
		
		Dictionary<string, object> Result = new Dictionary<string, object>();
		Result["TrainingModeInfo"] = GameController.MakePhaseInfo(0);
		Result["TitanModeInfo"] = GameController.MakePhaseInfo(1);
		
		param["Result"] = Result;
		
		Dictionary<string, object> OnslaughtTitan = new Dictionary<string, object>();
		// The onslaught and titan ids are read back from ResponseGamesStart.OnslaughtTitan, which
		// PostGamesTitanOnslaughtsStart filled; after PostGamesStart that field is null and these
		// reads fail. The defeat count and drop flag come from GameController's round values.
		OnslaughtTitan["titan_onslaught_id"] = ResponseGamesStart.OnslaughtTitan.titan_onslaught_id;
		OnslaughtTitan["titan_id"] = ResponseGamesStart.OnslaughtTitan.titan_id;
		OnslaughtTitan["count"] = GameController.RoundInvasionDefeatCount;
		OnslaughtTitan["drop_flg"] = GameController.RoundInvasionItemDrop;
		
		param["OnslaughtTitan"] = OnslaughtTitan;
		
		String json = Json.Serialize(param);
		
		CommunicationBegin("GamesTitanOnslaughts/result", json);
	}

	public static void PostGamesTitanOnslaughtsResult()
	{		
		// An onslaught result reads the drop item and skips every mission section.
		PostGamesResultCore(false, true);
		ResponseGamesResult.Loaded = true;
	}

	//-----------------------------------------------------
	
	public static void GamesPlayTimeExtend(String userId, String deviceId, int type)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		// extend_k carries the caller's type value unchanged; both time-extend requests send the
		// same three fields and differ only in their endpoint.
		param["extend_k"] = type;
		
		String json = Json.Serialize(param);
		
		CommunicationBegin("Games/playTimeExtend/", json);
	}

	/// <summary>
	/// Normal and onslaught extensions parse identically through the shared core and raise the same
	/// ResponseGamesPlayTimeExtend.Loaded flag.
	/// </summary>
	public static void PostGamesPlayTimeExtend()
	{		
		PostGamesPlayTimeExtendCore();
		ResponseGamesPlayTimeExtend.Loaded = true;
	}

	/// <summary>
	/// Shared by both time-extend calls. The diamond count after the purchase is copied into the
	/// Mypages user, and the tickets left into the start reply that the continue prompt reads.
	/// </summary>
	public static void PostGamesPlayTimeExtendCore()
	{		
		ResponseGamesPlayTimeExtend.TUser = new DB_t_users();
		Dictionary<string, object> infoTUser = (Dictionary<string, object>)Response["TUser"];
		
		ResponseGamesPlayTimeExtend.TUser.dia_count = (int)(long)infoTUser["dia_count"];
		ResponseGamesPlayTimeExtend.TUser.hp = (int)(long)infoTUser["hp"];
		ResponseGamesPlayTimeExtend.TUser.hp_timestamp = (int)(long)infoTUser["hp_timestamp"];
		ResponseMypages.TUser.hp_sale_flg = (int)(long)infoTUser["hp_sale_flg"];
		ResponseMypages.TUser.coin_sale_flg = (int)(long)infoTUser["coin_sale_flg"];
		ResponseMypages.TUser.diamond_sale_flg = (int)(long)infoTUser["diamond_sale_flg"];
		
		// ResponseGamesStart.TUser must already be set by a start parse, since the last step
		// copies the new time_extend_count into it.
		ResponseMypages.TUser.diamond = ResponseGamesPlayTimeExtend.TUser.dia_count;
		ResponseGamesPlayTimeExtend.TUser.time_extend_count = (int)(long)infoTUser["time_extend_count"];
		ResponseGamesStart.TUser.time_extend_count = ResponseGamesPlayTimeExtend.TUser.time_extend_count;
	}

	//-----------------------------------------------------

	public static void GamesTitanOnslaughtsPlayTimeExtend(String userId, String deviceId, int type)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		param["extend_k"] = type;
		
		String json = Json.Serialize(param);
		
		CommunicationBegin("GamesTitanOnslaughts/playTimeExtend", json);
	}

	public static void PostGamesTitanOnslaughtsPlayTimeExtend()
	{		
		PostGamesPlayTimeExtendCore();
		ResponseGamesPlayTimeExtend.Loaded = true;
	}
	
	//-----------------------------------------------------
	
	public static void Options(String userId, String deviceId)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		String json = Json.Serialize(param);
	
		CommunicationBegin("Options/", json);
	}
	
	/// <summary>
	/// Fills ResponseOptions from the options reply: name, sound settings and subjugation total,
	/// the free and paid coin and diamond split, the play record, per-titan records and the
	/// login-bonus series.
	/// </summary>
	public static void PostOptions()
	{
		ResponseOptions.TUser = new DB_t_users();
		Dictionary<string, object> Info = (Dictionary<string, object>)Response["TUser"];
		
		ResponseOptions.TUser.hp = (int)(long)Info["hp"];
		ResponseOptions.TUser.hp_timestamp = (int)(long)Info["hp_timestamp"];
		ResponseMypages.TUser.hp_sale_flg = (int)(long)Info["hp_sale_flg"];
		ResponseMypages.TUser.coin_sale_flg = (int)(long)Info["coin_sale_flg"];
		ResponseMypages.TUser.diamond_sale_flg = (int)(long)Info["diamond_sale_flg"];
		
		ResponseOptions.TUser.name = (string)Info["name"];		
		ResponseOptions.TUser.sound_bgm = (int)(long)Info["sound_bgm"];
		ResponseOptions.TUser.sound_se = (int)(long)Info["sound_se"];
		ResponseOptions.TUser.total_subjugation_count = (int)(long)Info["total_subjugation_count"];
		
		ResponseOptions.PurchaseInfo = new DBC_purchaseInfo();
		Dictionary<string, object> DataPurchaseInfo = (Dictionary<string, object>)Response["PurchaseInfo"];
		
		ResponseOptions.PurchaseInfo.coin_free = (int)(long)DataPurchaseInfo["coin_free"];
		ResponseOptions.PurchaseInfo.coin_charge = (int)(long)DataPurchaseInfo["coin_charge"];
		ResponseOptions.PurchaseInfo.diamond_free = (int)(long)DataPurchaseInfo["diamond_free"];
		ResponseOptions.PurchaseInfo.diamond_charge = (int)(long)DataPurchaseInfo["diamond_charge"];
		
		ResponseOptions.Record = new DBC_userRecord();
		Dictionary<string, object> DataRecord = (Dictionary<string, object>)Response["Record"];
		
		ResponseOptions.Record.name = (string)DataRecord["name"];		
		ResponseOptions.Record.level = (int)(long)DataRecord["level"];		
		ResponseOptions.Record.subjugation_count = (int)(long)DataRecord["subjugation_count"];		
		ResponseOptions.Record.titan_score_bonus = (int)(long)DataRecord["titan_score_bonus"];		
		ResponseOptions.Record.high_score = (int)(long)DataRecord["high_score"];		
		ResponseOptions.Record.max_chain = (int)(long)DataRecord["max_chain"];		
		ResponseOptions.Record.max_combo = (int)(long)DataRecord["max_combo"];		
		ResponseOptions.Record.max_coin = (int)(long)DataRecord["max_coin"];		
		ResponseOptions.Record.collection_count = (int)(long)DataRecord["collection_count"];		
		ResponseOptions.Record.total_play_count = (int)(long)DataRecord["total_play_count"];		
		ResponseOptions.Record.del_block_count = (int)(long)DataRecord["del_block_count"];	
		
		ResponseOptions.Titan = new List<DBC_userRecordTitan>();
		// Unlike PostOptionsSubjugationDetail, every titan entry is kept here, whatever its
		// view_flg.
		List<object> DataTitan = (List<object>)Response["Titan"];
		
		foreach(object info in DataTitan)
		{
			DBC_userRecordTitan titan = new DBC_userRecordTitan();
			Dictionary<string, object> temp = (Dictionary<string, object>)info;
				
			titan.titan_id = (string)temp["titan_id"];		
			titan.subjugation_count = (int)(long)temp["subjugation_count"];		
			titan.score = (int)(long)temp["score"];		
			titan.view_flg = (int)(long)temp["view_flg"];
			
			ResponseOptions.Titan.Add(titan);
		}
        
        ResponseOptions.LoginBonusInfoArray = new List<DBC_loginBonusInfo>();
        
        // "LoginBonusInfo" is a list of bonus series; each series has its own LoginBonusArray of
        // entries with a number, an accepted flag and the item given.
        List<object> infoLoginBonusInfoArray = (List<object>)Response["LoginBonusInfo"];
        
        foreach(object infoLoginBonusInfo in infoLoginBonusInfoArray)
        {
            DBC_loginBonusInfo loginBonusInfo = new DBC_loginBonusInfo();
            Dictionary<string, object> data = (Dictionary<string, object>)infoLoginBonusInfo;
        
            loginBonusInfo.login_bonus_id = (string)data["login_bonus_id"];
            loginBonusInfo.bonus_count = (int)(long)data["bonus_count"];
            
            loginBonusInfo.LoginBonusArray = new List<DBC_loginBonus>();
            
            List<object> infoLoginBonusArray = (List<object>)data["LoginBonusArray"];
            
            foreach(object infoLoginBonus in infoLoginBonusArray)
            {
                DBC_loginBonus loginBonus = new DBC_loginBonus();
                Dictionary<string, object> data1 = (Dictionary<string, object>)infoLoginBonus;
                
                loginBonus.bonus_no = (int)(long)data1["bonus_no"];
                loginBonus.accept_flg = (int)(long)data1["accept_flg"];
                loginBonus.item_id = (string)data1["item_id"];
                loginBonus.item_category = (string)data1["item_category"];
                loginBonus.item_count = (int)(long)data1["item_count"];
                
                loginBonusInfo.LoginBonusArray.Add(loginBonus);
            }
            
            ResponseOptions.LoginBonusInfoArray.Add(loginBonusInfo);
        }

		ResponseOptions.Loaded = true;
	}

	//-----------------------------------------------------
	
	public static void OptionsPurchaseInfo(String userId, String deviceId)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		String json = Json.Serialize(param);
	
		CommunicationBegin("Options/purchaseInfo/", json);
	}
	
	/// <summary>
	/// Unlike PostOptions, the free and paid splits are read from inside TUser here, not from a
	/// separate PurchaseInfo object.
	/// </summary>
	public static void PostOptionsPurchaseInfo()
	{
		ResponseOptionsPurchaseInfo.TUser = new DB_t_users();
		Dictionary<string, object> Info = (Dictionary<string, object>)Response["TUser"];
		
		ResponseOptionsPurchaseInfo.TUser.hp = (int)(long)Info["hp"];
		ResponseOptionsPurchaseInfo.TUser.hp_timestamp = (int)(long)Info["hp_timestamp"];
		
		ResponseMypages.TUser.hp_sale_flg = (int)(long)Info["hp_sale_flg"];
		ResponseMypages.TUser.coin_sale_flg = (int)(long)Info["coin_sale_flg"];
		ResponseMypages.TUser.diamond_sale_flg = (int)(long)Info["diamond_sale_flg"];
		
		ResponseOptionsPurchaseInfo.TUser.coin_free = (int)(long)Info["coin_free"];
		ResponseOptionsPurchaseInfo.TUser.coin_charge = (int)(long)Info["coin_charge"];
		ResponseOptionsPurchaseInfo.TUser.diamond_free = (int)(long)Info["diamond_free"];
		ResponseOptionsPurchaseInfo.TUser.diamond_charge = (int)(long)Info["diamond_charge"];
		
		ResponseOptionsPurchaseInfo.Loaded = true;
	}
	
	//-----------------------------------------------------
	
	public static void OptionsExecuteChangeUserName(String userId, String deviceId, String userName)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		param["user_name"] = userName;
		String json = Json.Serialize(param);
		
		CommunicationBegin("Options/executeChangeUserName/", json);
	}
	
	/// <summary>
	/// The name the server returns, not the one sent, is written to both the change holder and
	/// ResponseMypages.TUser in one chained assignment.
	/// </summary>
	public static void PostOptionsExecuteChangeUserName()
	{		
		ResponseOptionsExecuteChangeUserName.TUser = new DB_t_users();
		Dictionary<string, object> Info = (Dictionary<string, object>)Response["TUser"];
		
		ResponseOptionsExecuteChangeUserName.TUser.hp = (int)(long)Info["hp"];
		ResponseOptionsExecuteChangeUserName.TUser.hp_timestamp = (int)(long)Info["hp_timestamp"];
		
		ResponseMypages.TUser.hp_sale_flg = (int)(long)Info["hp_sale_flg"];
		ResponseMypages.TUser.coin_sale_flg = (int)(long)Info["coin_sale_flg"];
		ResponseMypages.TUser.diamond_sale_flg = (int)(long)Info["diamond_sale_flg"];
		
		ResponseMypages.TUser.name = ResponseOptionsExecuteChangeUserName.TUser.name = (string)Info["name"];
		
		ResponseOptionsExecuteChangeUserName.Loaded = true;
	}
	
	//-----------------------------------------------------
	
	public static void OptionsIssueTakeOver(String userId, String deviceId, String pass, String rePass)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		// pass and re_pass are sent exactly as given; this class does not compare them.
		param["pass"] = pass;
		param["re_pass"] = rePass;
		String json = Json.Serialize(param);
		
		CommunicationBegin("Options/issueTakeOver/", json);
	}
	
	/// <summary>
	/// Stores the name, password and take_over_cord returned by the server in
	/// ResponseOptionsIssueTakeOver, alongside HP data; ResponseMypages.TUser gets only the sale
	/// flags.
	/// </summary>
	public static void PostOptionsIssueTakeOver()
	{
		ResponseOptionsIssueTakeOver.TUser = new DB_t_users();
		Dictionary<string, object> Info = (Dictionary<string, object>)Response["TUser"];
		
		ResponseOptionsIssueTakeOver.TUser.hp = (int)(long)Info["hp"];
		ResponseOptionsIssueTakeOver.TUser.hp_timestamp = (int)(long)Info["hp_timestamp"];
		
		ResponseMypages.TUser.hp_sale_flg = (int)(long)Info["hp_sale_flg"];
		ResponseMypages.TUser.coin_sale_flg = (int)(long)Info["coin_sale_flg"];
		ResponseMypages.TUser.diamond_sale_flg = (int)(long)Info["diamond_sale_flg"];
		
		ResponseOptionsIssueTakeOver.TUser.name = (string)Info["name"];
		ResponseOptionsIssueTakeOver.TUser.password = (string)Info["password"];
		ResponseOptionsIssueTakeOver.TUser.take_over_cord = (string)Info["take_over_cord"];
		
		ResponseOptionsIssueTakeOver.Loaded = true;
	}
	
	//-----------------------------------------------------
	
	public static void OptionsExecuteTakeOver(String userId, String deviceId, String take_over_cord, String pass)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		param["take_over_cord"] = take_over_cord;
		param["pass"] = pass;
		String json = Json.Serialize(param);
		
		CommunicationBegin("Options/executeTakeOver/", json);
	}
	
	/// <summary>
	/// Reads only level, name and take_over_user_id; HP and the sale flags are not read, and
	/// ResponseMypages.TUser is left as it was.
	/// </summary>
	public static void PostOptionsExecuteTakeOver()
	{
		ResponseOptionsExecuteTakeOver.TUser = new DB_t_users();
		Dictionary<string, object> Info = (Dictionary<string, object>)Response["TUser"];
		
		
		ResponseOptionsExecuteTakeOver.TUser.level = (int)(long)Info["level"];
		ResponseOptionsExecuteTakeOver.TUser.name = (string)Info["name"];
		ResponseOptionsExecuteTakeOver.TUser.take_over_user_id = (string)Info["take_over_user_id"];
		
		ResponseOptionsExecuteTakeOver.Loaded = true;
	}
	
	//-----------------------------------------------------
	
	public static void OptionsUserRecord(String userId, String deviceId)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		String json = Json.Serialize(param);
		
		CommunicationBegin("Options/userRecord/", json);
	}
	
	/// <summary>
	/// HP and sale flags come from TUser, while the record comes from "Record" and some fields are
	/// renamed: subjugation_count goes to titan_subjugation_count, collection_count to collection
	/// and total_play_count to play_count.
	/// </summary>
	public static void PostOptionsUserRecord()
	{
		ResponseOptionsUserRecord.TUser = new DB_t_users();
		Dictionary<string, object> Info = (Dictionary<string, object>)Response["TUser"];

		ResponseOptionsUserRecord.TUser.hp = (int)(long)Info["hp"];
		ResponseOptionsUserRecord.TUser.hp_timestamp = (int)(long)Info["hp_timestamp"];
		
		ResponseMypages.TUser.hp_sale_flg = (int)(long)Info["hp_sale_flg"];
		ResponseMypages.TUser.coin_sale_flg = (int)(long)Info["coin_sale_flg"];
		ResponseMypages.TUser.diamond_sale_flg = (int)(long)Info["diamond_sale_flg"];
		
		Dictionary<string, object> Data = (Dictionary<string, object>)Response["Record"];
		
		ResponseOptionsUserRecord.TUser.name = (string)Data["name"];
		ResponseOptionsUserRecord.TUser.level = (int)(long)Data["level"];
		ResponseOptionsUserRecord.TUser.titan_subjugation_count = (int)(long)Data["subjugation_count"];
		ResponseOptionsUserRecord.TUser.titan_score_bonus = (int)(long)Data["titan_score_bonus"];
		ResponseOptionsUserRecord.TUser.high_score = (int)(long)Data["high_score"];
		ResponseOptionsUserRecord.TUser.max_chain = (int)(long)Data["max_chain"];
		ResponseOptionsUserRecord.TUser.max_combo = (int)(long)Data["max_combo"];
		ResponseOptionsUserRecord.TUser.max_coin = (int)(long)Data["max_coin"];
		ResponseOptionsUserRecord.TUser.collection = (int)(long)Data["collection_count"];
		ResponseOptionsUserRecord.TUser.play_count = (int)(long)Data["total_play_count"];
		ResponseOptionsUserRecord.TUser.del_block_count = (int)(long)Data["del_block_count"];
		
		ResponseOptionsUserRecord.Loaded = true;
	}
	
	//-----------------------------------------------------
	
	public static void OptionsSubjugationDetail(String userId, String deviceId)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		String json = Json.Serialize(param);
		
		CommunicationBegin("Options/subjugationDetail/", json);
	}
	
	/// <summary>
	/// Fills ResponseOptionsSubjugationDetail with HP data, the subjugation total and the titans
	/// that may be shown.
	/// </summary>
	public static void PostOptionsSubjugationDetail()
	{
		ResponseOptionsSubjugationDetail.TUser = new DB_t_users();
		Dictionary<string, object> Info = (Dictionary<string, object>)Response["TUser"];
		
		ResponseOptionsSubjugationDetail.TUser.hp = (int)(long)Info["hp"];
		ResponseOptionsSubjugationDetail.TUser.hp_timestamp = (int)(long)Info["hp_timestamp"];
		
		ResponseMypages.TUser.hp_sale_flg = (int)(long)Info["hp_sale_flg"];
		ResponseMypages.TUser.coin_sale_flg = (int)(long)Info["coin_sale_flg"];
		ResponseMypages.TUser.diamond_sale_flg = (int)(long)Info["diamond_sale_flg"];
		
		ResponseOptionsSubjugationDetail.TUser.total_subjugation_count = (int)(long)Info["total_subjugation_count"];
		
		
		ResponseOptionsSubjugationDetail.Titan = new List<DBC_titanRecord>();
		List<object> DataTitan = (List<object>)Response["Titan"];
		
		foreach(object info in DataTitan)
		{
			Dictionary<string, object> temp = (Dictionary<string, object>)info;
			int viewFlg = (int)(long)temp["view_flg"];
			
			// Titans with view_flg 0 are skipped before their other fields are read, so such an
			// entry need not carry them; any nonzero flag is kept and stored.
			if(viewFlg != 0)
			{
				DBC_titanRecord titan = new DBC_titanRecord();
				
				titan.titan_id = (string)temp["titan_id"];		
				titan.subjugation_count = (int)(long)temp["subjugation_count"];		
				titan.score = (int)(long)temp["score"];		
				titan.view_flg = viewFlg;
				
				ResponseOptionsSubjugationDetail.Titan.Add(titan);
			}
		}
		
		ResponseOptionsSubjugationDetail.Loaded = true;
	}
	
	//-----------------------------------------------------
	
	public static void OptionsGetCharaList(String userId, String deviceId)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		String json = Json.Serialize(param);
		
		CommunicationBegin("Options/getCharaList/", json);
	}
	
	/// <summary>
	/// Fills ResponseOptionsGetCharaList with the user's characters in reply order, each with
	/// level, special-skill and limit data and a short ability list. PostOptionsMaxLvupExecute also
	/// parses its reply through this method.
	/// </summary>
	public static void PostOptionsGetCharaList()
	{
		ResponseOptionsGetCharaList.TUser = new DB_t_users();
		Dictionary<string, object> Info = (Dictionary<string, object>)Response["TUser"];
		
		ResponseOptionsGetCharaList.TUser.hp = (int)(long)Info["hp"];
		ResponseOptionsGetCharaList.TUser.hp_timestamp = (int)(long)Info["hp_timestamp"];
		
		ResponseMypages.TUser.hp_sale_flg = (int)(long)Info["hp_sale_flg"];
		ResponseMypages.TUser.coin_sale_flg = (int)(long)Info["coin_sale_flg"];
		ResponseMypages.TUser.diamond_sale_flg = (int)(long)Info["diamond_sale_flg"];
		
		// coin is optional in this TUser and is copied only when present; otherwise the new TUser
		// keeps its default.
		if(Info.ContainsKey("coin"))
		{
			ResponseOptionsGetCharaList.TUser.coin = (int)(long)Info["coin"];
		}
		
		ResponseOptionsGetCharaList.TUserChara = new List<DB_t_user_characters>();
		List<object> DataChara = (List<object>)Response["TUserChara"];
		
		int nameSequence = 0; // for UI sorting
		
		foreach(object info in DataChara)
		{
			DB_t_user_characters temp = new DB_t_user_characters();
			Dictionary<string, object> data = (Dictionary<string, object>)info;
			
			temp.character_id = (string)data["character_id"];
			temp.level = (int)(long)data["level"];
			temp.level_max = (int)(long)data["level_max"];
			temp.level_exp = (int)(long)data["level_exp"];
			temp.special_skill_level = (int)(long)data["special_skill_level"];
			temp.max_special_skill_level = (int)(long)data["max_special_skill_level"];
			temp.special_skill_level_exp = (int)(long)data["special_skill_level_exp"];
			temp.level_limit_release = (int)(long)data["level_limit_release"];
			temp.level_limit_flg = (int)(long)data["level_limit_flg"];
			temp.score = (int)(long)data["score"];
			temp.new_flg = (int)(long)data["new_flg"];
			temp.skill_type_id = (string)data["skill_type_id"];
			
			temp.AbilityArray = new List<DBC_ability>();
			
			List<object> infoAbilityArray = (List<object>)data["AbilityArray"];
			
			foreach(object infoAbility in infoAbilityArray)
			{
				DBC_ability ability = new DBC_ability();
				Dictionary<string, object> data2 = (Dictionary<string, object>)infoAbility;
				
				ability.ability_id = (string)data2["ability_id"];
				// These ability entries read only id, type, level and max level, fewer fields than
				// LoadAbilityArray reads for a game start.
				ability.ability_type_id = (string)data2["ability_type_id"];
				ability.ability_level = (int)(long)data2["ability_level"];
				ability.ability_max_level = (int)(long)data2["ability_max_level"];
				
				temp.AbilityArray.Add(ability);
			}
			
			// nameSequence records each entry's position in the reply: the first character gets 0,
			// the third gets 2.
			temp.nameSequence = nameSequence++;
			
			ResponseOptionsGetCharaList.TUserChara.Add(temp);
		}
		
		ResponseOptionsGetCharaList.Loaded = true;
	}
	
	//-----------------------------------------------------
	
	public static void OptionsFirstView(String userId, String deviceId, String characterId)
	{
		// No Post method in this class reads this reply, so finishing it changes no result holder.
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		param["character_id"] = characterId;
		String json = Json.Serialize(param);
		
		CommunicationBegin("Options/firstView/", json);
	}
	
	//-----------------------------------------------------
	
	public static void OptionsMaxLvupExecute(String userId, String deviceId, String characterId)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		param["character_id"] = characterId;
		String json = Json.Serialize(param);
		
		CommunicationBegin("Options/maxLvupExecute/", json);
	}
	
	/// <summary>
	/// Parses the level-up reply as a chara list, then copies the entries into ResponseSupporters.
	/// Mypages coin follows the reply's coin only when the reply carries one.
	/// </summary>
	public static void PostOptionsMaxLvupExecute()
	{
		PostOptionsGetCharaList();
		// The coin check runs on the raw reply because PostOptionsGetCharaList leaves its
		// TUser.coin at the default when the key is absent; copying that default would overwrite
		// the Mypages coin.
		if(((Dictionary<string, object>)Response["TUser"]).ContainsKey("coin"))
			ResponseMypages.TUser.coin = ResponseOptionsGetCharaList.TUser.coin;
		
		// ResponseSupporters gets a new list with the chara-list entries in the same order; its
		// TUser and TUserSupporter are not touched and its Loaded flag is not raised.
		ResponseSupporters.TUserChara = new List<DB_t_user_characters>();
		
		foreach(DB_t_user_characters info1 in ResponseOptionsGetCharaList.TUserChara)
		{
			ResponseSupporters.TUserChara.Add(info1);
		}
	}
	
	//-----------------------------------------------------
	
	public static void OptionsGetSkinList(String userId, String deviceId)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		String json = Json.Serialize(param);
	
		CommunicationBegin("Options/getSkinList/", json);
	}
	
	/// <summary>
	/// Fills ResponseOptionsGetSkinList with HP data and each skin's id and set flag, in reply
	/// order.
	/// </summary>
	public static void PostOptionsGetSkinList()
	{		
		ResponseOptionsGetSkinList.TUser = new DB_t_users();
		Dictionary<string, object> infoTUser = (Dictionary<string, object>)Response["TUser"];
		
		ResponseOptionsGetSkinList.TUser.hp = (int)(long)infoTUser["hp"];
		ResponseOptionsGetSkinList.TUser.hp_timestamp = (int)(long)infoTUser["hp_timestamp"];
		ResponseMypages.TUser.hp_sale_flg = (int)(long)infoTUser["hp_sale_flg"];
		ResponseMypages.TUser.coin_sale_flg = (int)(long)infoTUser["coin_sale_flg"];
		ResponseMypages.TUser.diamond_sale_flg = (int)(long)infoTUser["diamond_sale_flg"];
		
		ResponseOptionsGetSkinList.SkinArray = new List<DBC_skin>();
		
		List<object> infoSkinArray = (List<object>)Response["SkinArray"];		
		
		foreach(object infoSkin in infoSkinArray)
		{
			DBC_skin skin = new DBC_skin();
			Dictionary<string, object> data = (Dictionary<string, object>)infoSkin;
			
			skin.skin_id= (string)data["skin_id"];
			skin.set_flg = (int)(long)data["set_flg"];
			
			ResponseOptionsGetSkinList.SkinArray.Add(skin);
		}

		ResponseOptionsGetSkinList.Loaded = true;
	}
	
	//-----------------------------------------------------
	
	public static void OptionsChangeSkin(String userId, String deviceId, String skinId)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		param["skin_id"] = skinId;
		String json = Json.Serialize(param);
		
		CommunicationBegin("Options/changeSkin/", json);
	}
	
	/// <summary>
	/// Parses the change reply as a skin list into ResponseOptionsGetSkinList, refreshing set_flg
	/// for every skin and raising that holder's Loaded flag.
	/// </summary>
	public static void PostOptionsChangeSkin()
	{		
		ResponseOptionsGetSkinList.TUser = new DB_t_users();
		Dictionary<string, object> Info = (Dictionary<string, object>)Response["TUser"];
		
		ResponseOptionsGetSkinList.TUser.hp = (int)(long)Info["hp"];
		ResponseOptionsGetSkinList.TUser.hp_timestamp = (int)(long)Info["hp_timestamp"];
		ResponseMypages.TUser.hp_sale_flg = (int)(long)Info["hp_sale_flg"];
		ResponseMypages.TUser.coin_sale_flg = (int)(long)Info["coin_sale_flg"];
		ResponseMypages.TUser.diamond_sale_flg = (int)(long)Info["diamond_sale_flg"];
		
		ResponseOptionsGetSkinList.SkinArray = new List<DBC_skin>();
		
		List<object> infoSkinArray = (List<object>)Response["SkinArray"];		
		
		foreach(object infoSkin in infoSkinArray)
		{
			DBC_skin skin = new DBC_skin();
			Dictionary<string, object> data = (Dictionary<string, object>)infoSkin;
			
			skin.skin_id= (string)data["skin_id"];
			skin.set_flg = (int)(long)data["set_flg"];
			
			ResponseOptionsGetSkinList.SkinArray.Add(skin);
		}

		ResponseOptionsGetSkinList.Loaded = true;
	}

	//-----------------------------------------------------
	
	public static void Supporters(String userId, String deviceId)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		String json = Json.Serialize(param);
	
		CommunicationBegin("Supporters/", json);
	}
	
	/// <summary>
	/// Fills ResponseSupporters with HP data, the current main and sub supporter ids and every
	/// owned character with abilities and a reply-order sequence number.
	/// </summary>
	public static void PostSupporters()
	{
		ResponseSupporters.TUser = new DB_t_users();
		Dictionary<string, object> infoTUser = (Dictionary<string, object>)Response["TUser"];
		
		ResponseSupporters.TUser.hp = (int)(long)infoTUser["hp"];
		ResponseSupporters.TUser.hp_timestamp = (int)(long)infoTUser["hp_timestamp"];
		ResponseMypages.TUser.hp_sale_flg = (int)(long)infoTUser["hp_sale_flg"];
		ResponseMypages.TUser.coin_sale_flg = (int)(long)infoTUser["coin_sale_flg"];
		ResponseMypages.TUser.diamond_sale_flg = (int)(long)infoTUser["diamond_sale_flg"];
		
		ResponseSupporters.TUserSupporter = new DBC_supporter();
		Dictionary<string, object> infoTUserSupporter = (Dictionary<string, object>)Response["TUserSupporter"];
		
		ResponseSupporters.TUserSupporter.main_character_id	= (string)infoTUserSupporter["main_character_id"];
		ResponseSupporters.TUserSupporter.sub_character_id	= (string)infoTUserSupporter["sub_character_id"];
			
		// The supporter ids are written to the Mypages user's MainCharaInfo and SubCharaInfo,
		// which must exist from PostLogins or PostMypages; main_character_id and sub_character_id
		// on that user are not updated.
		ResponseMypages.TUser.MainCharaInfo.character_id = ResponseSupporters.TUserSupporter.main_character_id;
		ResponseMypages.TUser.SubCharaInfo.character_id	= ResponseSupporters.TUserSupporter.sub_character_id;

		ResponseSupporters.TUserChara = new List<DB_t_user_characters>();
		List<object> infoTUserChara = (List<object>)Response["TUserChara"];
		
		int nameSequence = 0; // for UI sorting
		
		foreach(object info in infoTUserChara)
		{
			DB_t_user_characters chara = new DB_t_user_characters();
			Dictionary<string, object> data = (Dictionary<string, object>)info;
			
			chara.character_id = (string)data["character_id"];
			chara.level = (int)(long)data["level"];
			chara.level_max = (int)(long)data["level_max"];
			chara.level_exp = (int)(long)data["level_exp"];
			chara.special_skill_level = (int)(long)data["special_skill_level"];
			chara.max_special_skill_level = (int)(long)data["max_special_skill_level"];
			chara.special_skill_level_exp = (int)(long)data["special_skill_level_exp"];
			chara.level_limit_release = (int)(long)data["level_limit_release"];
			chara.level_limit_flg = (int)(long)data["level_limit_flg"];
			chara.score = (int)(long)data["score"];
			chara.skill_type_id = (string)data["skill_type_id"];
			
			chara.AbilityArray = new List<DBC_ability>();
			
			List<object> infoAbilityArray = (List<object>)data["AbilityArray"];
			
			foreach(object infoAbility in infoAbilityArray)
			{
				DBC_ability ability = new DBC_ability();
				Dictionary<string, object> data2 = (Dictionary<string, object>)infoAbility;
				
				ability.ability_id = (string)data2["ability_id"];
				ability.ability_type_id = (string)data2["ability_type_id"];
				ability.ability_level = (int)(long)data2["ability_level"];
				ability.ability_max_level = (int)(long)data2["ability_max_level"];
				
				chara.AbilityArray.Add(ability);
			}
			
			chara.nameSequence = nameSequence++;
			
			ResponseSupporters.TUserChara.Add(chara);
		}
		
		ResponseSupporters.Loaded = true;
	}

	//-----------------------------------------------------	

	public static void SupportersUpdate(String userId, String deviceId, String supporterId1, String supporterId2)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		param["support_id1"] = supporterId1;
		param["support_id2"] = supporterId2;
		String json = Json.Serialize(param);
		
		CommunicationBegin("Supporters/update/", json);
		
		// The Mypages supporter ids change right after the request starts, before any reply
		// arrives, so they already show the new pair even if the transfer fails or times out.
		ResponseMypages.TUser.MainCharaInfo.character_id = supporterId1;
		ResponseMypages.TUser.SubCharaInfo.character_id	= supporterId2;
	}
	
	public static void PostSupportersUpdate()
	{
		ResponseSupportersUpdate.TUser = new DB_t_users();
		Dictionary<string, object> infoTUser = (Dictionary<string, object>)Response["TUser"];
		
		ResponseSupportersUpdate.TUser.hp = (int)(long)infoTUser["hp"];
		ResponseSupportersUpdate.TUser.hp_timestamp = (int)(long)infoTUser["hp_timestamp"];
		ResponseMypages.TUser.hp_sale_flg = (int)(long)infoTUser["hp_sale_flg"];
		ResponseMypages.TUser.coin_sale_flg = (int)(long)infoTUser["coin_sale_flg"];
		ResponseMypages.TUser.diamond_sale_flg = (int)(long)infoTUser["diamond_sale_flg"];
		// result sits at the top level of the reply; this handler stores it but does not compare
		// it or undo the Mypages change made when the request started.
		ResponseSupportersUpdate.result = (int)(long)Response["result"];
		
		ResponseSupportersUpdate.Loaded = true;
	}
	
	//-----------------------------------------------------
	
	public static void SupportersGetListBySkillId(String userId, String deviceId, String skillTypeId)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		param["skill_type_id"] = skillTypeId;
		String json = Json.Serialize(param);
		
		CommunicationBegin("Supporters/getListBySkillId/", json);
	}
	
	/// <summary>
	/// Writes into the same ResponseSupporters holder as PostSupporters, but characters here have
	/// no ability lists and no level-limit fields, so those keep their defaults.
	/// </summary>
	public static void PostSupportersGetListBySkillId()
	{
		ResponseSupporters.TUser = new DB_t_users();
		Dictionary<string, object> infoTUser = (Dictionary<string, object>)Response["TUser"];
		
		ResponseSupporters.TUser.hp = (int)(long)infoTUser["hp"];
		ResponseSupporters.TUser.hp_timestamp = (int)(long)infoTUser["hp_timestamp"];
		ResponseMypages.TUser.hp_sale_flg = (int)(long)infoTUser["hp_sale_flg"];
		ResponseMypages.TUser.coin_sale_flg = (int)(long)infoTUser["coin_sale_flg"];
		ResponseMypages.TUser.diamond_sale_flg = (int)(long)infoTUser["diamond_sale_flg"];
		
		ResponseSupporters.TUserSupporter = new DBC_supporter();
		Dictionary<string, object> infoTUserSupporter = (Dictionary<string, object>)Response["TUserSupporter"];
		
		ResponseSupporters.TUserSupporter.main_character_id	= (string)infoTUserSupporter["main_character_id"];
		ResponseSupporters.TUserSupporter.sub_character_id	= (string)infoTUserSupporter["sub_character_id"];
		
		ResponseMypages.TUser.MainCharaInfo.character_id = ResponseSupporters.TUserSupporter.main_character_id;
		ResponseMypages.TUser.SubCharaInfo.character_id	= ResponseSupporters.TUserSupporter.sub_character_id;

		ResponseSupporters.TUserChara = new List<DB_t_user_characters>();
		List<object> infoTUserChara = (List<object>)Response["TUserChara"];
		
		int nameSequence = 0; // for UI sorting
		
		foreach(object info in infoTUserChara)
		{
			DB_t_user_characters chara = new DB_t_user_characters();
			Dictionary<string, object> data = (Dictionary<string, object>)info;
			
			chara.character_id = (string)data["character_id"];
			chara.level = (int)(long)data["level"];
			chara.level_max = (int)(long)data["level_max"];
			chara.level_exp = (int)(long)data["level_exp"];
			chara.special_skill_level = (int)(long)data["special_skill_level"];
			chara.max_special_skill_level = (int)(long)data["max_special_skill_level"];
			chara.special_skill_level_exp = (int)(long)data["special_skill_level_exp"];
			chara.score = (int)(long)data["score"];
			chara.skill_type_id = (string)data["skill_type_id"];
			
			chara.nameSequence = nameSequence++;
			
			ResponseSupporters.TUserChara.Add(chara);
		}
		
		ResponseSupporters.Loaded = true;
	}

	//-----------------------------------------------------	
	
	public static void FriendsGetList(String userId, String deviceId)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		String json = Json.Serialize(param);
	
		CommunicationBegin("Friends/getList/", json);
	}
	
	/// <summary>
	/// Keeps only friends whose status equals statusFilter, but counts status 1 and status 3 over
	/// all entries, so the counts do not depend on the filter. For example statuses 1, 3, 1 and 2
	/// with filter 1 keep two entries and give FriendCount 2 and FriendRequestCount 1.
	/// </summary>
	public static void PostFriendsGetList(int statusFilter)
	{
		ResponseFriendsGetList.TUser = new DB_t_users();
		Dictionary<string, object> infoTUser = (Dictionary<string, object>)Response["TUser"];
		
		ResponseFriendsGetList.TUser.hp = (int)(long)infoTUser["hp"];
		ResponseFriendsGetList.TUser.hp_timestamp = (int)(long)infoTUser["hp_timestamp"];
		ResponseMypages.TUser.hp_sale_flg = (int)(long)infoTUser["hp_sale_flg"];
		ResponseMypages.TUser.coin_sale_flg = (int)(long)infoTUser["coin_sale_flg"];
		ResponseMypages.TUser.diamond_sale_flg = (int)(long)infoTUser["diamond_sale_flg"];
		
		ResponseFriendsGetList.FriendCount = 0;
		ResponseFriendsGetList.FriendRequestCount = 0;
		
		ResponseFriendsGetList.TUserFriends = new List<DB_t_user_friends>();
		List<object> infoTUserFriends = (List<object>)Response["TUserFriends"];		
		
		foreach(object info in infoTUserFriends)
		{
			Dictionary<string, object> data = (Dictionary<string, object>)info;
			int status = (int)(long)data["status"];
			
			// An entry whose status does not match is skipped before its other fields are read, so
			// only its status key is required.
			if(status == statusFilter)
			{
				DB_t_user_friends friend = new DB_t_user_friends();
				
				friend.user_id = (string)data["user_id"];
				friend.name = (string)data["name"];
				friend.level = (int)(long)data["level"];
				friend.high_score = (int)(long)data["high_score"];
				friend.main_character_id = (string)data["main_character_id"];
				friend.sub_character_id = (string)data["sub_character_id"];
				friend.status = status;
				friend.send = (int)(long)data["send"];
				friend.new_flg = (int)(long)data["new_flg"];
				
				ResponseFriendsGetList.TUserFriends.Add(friend);
			}
			
			if(status == 1) // friend
			{
				ResponseFriendsGetList.FriendCount++;
			}
			if(status == 3) // request
			{
				ResponseFriendsGetList.FriendRequestCount++;
			}
		}
		
		ResponseFriendsGetList.Loaded = true;
	}
	
	//-----------------------------------------------------	
	
	public static void FriendsExec(String userId, String deviceId, String targetUserId, int execType)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		param["target_user_id"] = targetUserId;
		param["exec_type"] = execType;
		String json = Json.Serialize(param);
	
		CommunicationBegin("Friends/exec/", json);
	}
	
	/// <summary>
	/// Filters by statusFilter like the list handler but keeps no counts and reads no new_flg;
	/// entries of other statuses need only a status field.
	/// </summary>
	public static void PostFriendsExec(int statusFilter)
	{
		ResponseFriendsExec.TUser = new DB_t_users();
		Dictionary<string, object> Info = (Dictionary<string, object>)Response["TUser"];
		
		ResponseFriendsExec.TUser.hp = (int)(long)Info["hp"];
		ResponseFriendsExec.TUser.hp_timestamp = (int)(long)Info["hp_timestamp"];
		
		ResponseMypages.TUser.hp_sale_flg = (int)(long)Info["hp_sale_flg"];
		ResponseMypages.TUser.coin_sale_flg = (int)(long)Info["coin_sale_flg"];
		ResponseMypages.TUser.diamond_sale_flg = (int)(long)Info["diamond_sale_flg"];
		
		ResponseFriendsExec.TUserFriends = new List<DB_t_user_friends>();
		List<object> DataTUserFriends = (List<object>)Response["TUserFriends"];
		
		foreach(object info in DataTUserFriends)
		{
			Dictionary<string, object> data = (Dictionary<string, object>)info;
			int status = (int)(long)data["status"];
			
			if(status == statusFilter)
			{
				DB_t_user_friends temp = new DB_t_user_friends();
				
				temp.user_id = (string)data["user_id"];
				temp.name = (string)data["name"];
				temp.level = (int)(long)data["level"];
				temp.high_score = (int)(long)data["high_score"];
				temp.main_character_id = (string)data["main_character_id"];
				temp.sub_character_id = (string)data["sub_character_id"];
				temp.status = status;
				temp.send = (int)(long)data["send"];
				
				ResponseFriendsExec.TUserFriends.Add(temp);
			}
		}
		
		ResponseFriendsExec.Loaded = true;
	}

	//-----------------------------------------------------	
	
	public static void FriendsSearchId(String userId, String deviceId, String targetUserId)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		param["target_user_id"] = targetUserId;
		String json = Json.Serialize(param);
	
		CommunicationBegin("Friends/searchId/", json);
	}
	
	/// <summary>
	/// The single found user comes from "TUserFriend" and, unlike list entries, has its status
	/// stored without any filtering.
	/// </summary>
	public static void PostFriendsSearchId()
	{
		ResponseFriendsSearchId.TUser = new DB_t_users();
		Dictionary<string, object> infoTUser = (Dictionary<string, object>)Response["TUser"];
		
		ResponseFriendsSearchId.TUser.hp = (int)(long)infoTUser["hp"];
		ResponseFriendsSearchId.TUser.hp_timestamp = (int)(long)infoTUser["hp_timestamp"];
		ResponseMypages.TUser.hp_sale_flg = (int)(long)infoTUser["hp_sale_flg"];
		ResponseMypages.TUser.coin_sale_flg = (int)(long)infoTUser["coin_sale_flg"];
		ResponseMypages.TUser.diamond_sale_flg = (int)(long)infoTUser["diamond_sale_flg"];
		
		ResponseFriendsSearchId.TUserFriend = new DB_t_user_friends();
		Dictionary<string, object> infoTUserFriend = (Dictionary<string, object>)Response["TUserFriend"];
		
		ResponseFriendsSearchId.TUserFriend.user_id			= (string)infoTUserFriend["user_id"];
		ResponseFriendsSearchId.TUserFriend.name				= (string)infoTUserFriend["name"];
		ResponseFriendsSearchId.TUserFriend.level				= (int)(long)infoTUserFriend["level"];
		ResponseFriendsSearchId.TUserFriend.high_score			= (int)(long)infoTUserFriend["high_score"];
		ResponseFriendsSearchId.TUserFriend.main_character_id	= (string)infoTUserFriend["main_character_id"];
		ResponseFriendsSearchId.TUserFriend.sub_character_id	= (string)infoTUserFriend["sub_character_id"];
		ResponseFriendsSearchId.TUserFriend.status				= (int)(long)infoTUserFriend["status"];
		
		ResponseFriendsSearchId.Loaded = true;
	}

	//-----------------------------------------------------	
	
	public static void GachasGetList(String userId, String deviceId)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		String json = Json.Serialize(param);
	
		CommunicationBegin("Gachas/getList/", json);
	}
	
	/// <summary>
	/// Fills ResponseGachasGetList with HP data, coin and diamond balances, every gacha in reply
	/// order and the current campaign's name, picture and end date.
	/// </summary>
	public static void PostGachasGetList()
	{
		ResponseGachasGetList.TUser = new DB_t_users();
		Dictionary<string, object> infoTUser = (Dictionary<string, object>)Response["TUser"];
		
		ResponseGachasGetList.TUser.hp				= (int)(long)infoTUser["hp"];
		ResponseGachasGetList.TUser.hp_timestamp	= (int)(long)infoTUser["hp_timestamp"];
		ResponseMypages.TUser.hp_sale_flg				= (int)(long)infoTUser["hp_sale_flg"];
		ResponseMypages.TUser.coin_sale_flg				= (int)(long)infoTUser["coin_sale_flg"];
		ResponseMypages.TUser.diamond_sale_flg			= (int)(long)infoTUser["diamond_sale_flg"];
		ResponseGachasGetList.TUser.coin			= (int)(long)infoTUser["coin"];
		ResponseGachasGetList.TUser.diamond			= (int)(long)infoTUser["diamond"];
		
		ResponseGachasGetList.MGachas = new List<DBC_gachaInfo>();
		List<object> infoMgachasArray = (List<object>)Response["MGachas"];		
		
		foreach(object infoMgachas in infoMgachasArray)
		{
			DBC_gachaInfo gachaInfo = new DBC_gachaInfo();
			Dictionary<string, object> data = (Dictionary<string, object>)infoMgachas;
			
			gachaInfo.gacha_id		= (string)data["gacha_id"];
			gachaInfo.type			= (int)(long)data["type"];
			gachaInfo.virtual_price	= (int)(long)data["virtual_price"];
			gachaInfo.real_price	= (int)(long)data["real_price"];
			gachaInfo.ticket_num	= (int)(long)data["ticket_num"];
			gachaInfo.status		= (int)(long)data["status"];
			gachaInfo.name			= (string)data["name"];
			gachaInfo.confirm_text	= (string)data["confirm_text"];
			
			ResponseGachasGetList.MGachas.Add(gachaInfo);
			
			// The normal and premium slots are not reset before the loop: a reply without a type 1
			// or type 2 entry keeps the earlier pick, and a repeated type keeps the later entry.
			// Other types are only kept in MGachas.
			switch(gachaInfo.type)
			{
				case 1: // normal
					ResponseGachasGetList.GachaInfoNormal = gachaInfo;
					break;
				case 2: // premium
					ResponseGachasGetList.GachaInfoPremium = gachaInfo;
					break;
			}
		}
		
		ResponseGachasGetList.GachaCampaign = new DBC_gachaCampaign();
		Dictionary<string, object> infoGachaCampaign = (Dictionary<string, object>)Response["GachaCampaign"];
		{
			ResponseGachasGetList.GachaCampaign.name			= (string)infoGachaCampaign["name"];
			ResponseGachasGetList.GachaCampaign.pict			= (string)infoGachaCampaign["pict"];
			ResponseGachasGetList.GachaCampaign.end_date		= (int)(long)infoGachaCampaign["end_date"];
		}
		
		ResponseGachasGetList.Loaded = true;		
	}

	//-----------------------------------------------------	
	
	public static void GachasExecute(String userId, String deviceId, String gachaId)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		param["gacha_id"] = gachaId;
		String json = Json.Serialize(param);
	
		CommunicationBegin("Gachas/execute/", json);
	}
	
	/// <summary>
	/// Copies the new coin balance into ResponseMypages.TUser but leaves its diamond as it was; the
	/// diamond balance is stored only in ResponseGachasExecute.
	/// </summary>
	public static void PostGachasExecute()
	{
		ResponseGachasExecute.TUser = new DB_t_users();
		Dictionary<string, object> infoTUser = (Dictionary<string, object>)Response["TUser"];
		
		ResponseGachasExecute.TUser.hp = (int)(long)infoTUser["hp"];
		ResponseGachasExecute.TUser.hp_timestamp = (int)(long)infoTUser["hp_timestamp"];
		ResponseMypages.TUser.hp_sale_flg = (int)(long)infoTUser["hp_sale_flg"];
		ResponseMypages.TUser.coin_sale_flg = (int)(long)infoTUser["coin_sale_flg"];
		ResponseMypages.TUser.diamond_sale_flg = (int)(long)infoTUser["diamond_sale_flg"];
		ResponseGachasExecute.TUser.coin = (int)(long)infoTUser["coin"];
		ResponseGachasExecute.TUser.diamond = (int)(long)infoTUser["diamond"];

		ResponseMypages.TUser.coin = ResponseGachasExecute.TUser.coin;
		
		ResponseGachasExecute.GachaResult = new DBC_gachaResult();
		Dictionary<string, object> infoGachaResult = (Dictionary<string, object>)Response["GachaResult"];
		{
			ResponseGachasExecute.GachaResult.character_id							= (string)infoGachaResult["character_id"];
			ResponseGachasExecute.GachaResult.level									= (int)(long)infoGachaResult["level"];
			ResponseGachasExecute.GachaResult.max_level								= (int)(long)infoGachaResult["max_level"];
			ResponseGachasExecute.GachaResult.exp									= (int)(long)infoGachaResult["exp"];
			ResponseGachasExecute.GachaResult.special_skill_level_flg				= (int)(long)infoGachaResult["special_skill_level_flg"];
			ResponseGachasExecute.GachaResult.special_skill_level_before			= (int)(long)infoGachaResult["special_skill_level_before"];
			ResponseGachasExecute.GachaResult.special_skill_level					= (int)(long)infoGachaResult["special_skill_level"];
			ResponseGachasExecute.GachaResult.max_special_skill_level				= (int)(long)infoGachaResult["max_special_skill_level"];
			ResponseGachasExecute.GachaResult.special_skil_exp_before				= (int)(long)infoGachaResult["special_skil_exp_before"];
			ResponseGachasExecute.GachaResult.special_skil_exp						= (int)(long)infoGachaResult["special_skil_exp"];
			ResponseGachasExecute.GachaResult.level_limit_release					= (int)(long)infoGachaResult["level_limit_release"];
			ResponseGachasExecute.GachaResult.level_cap_flag						= (int)(long)infoGachaResult["level_cap_flag"];
			// The new-character flag is read from the key "new", unlike the "_flg" names of the
			// other fields.
			ResponseGachasExecute.GachaResult.new_flg								= (int)(long)infoGachaResult["new"];
		}	
		
		ResponseGachasExecute.Loaded = true;
	}

	//-----------------------------------------------------	
	
	public static void RankingsGetList(String userId, String deviceId, int rankingType, int startRank)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		param["ranking_type"] = rankingType;
		param["start_rank"] = startRank;
		String json = Json.Serialize(param);
	
		CommunicationBegin("Rankings/getList/", json);
	}
	
	/// <summary>
	/// Fills ResponseRankingsGetList with one page of ranked users plus the total count and the
	/// page's start rank, then records the rank range the page covers.
	/// </summary>
	public static void PostRankingsGetList()
	{
		ResponseRankingsGetList.TUser = new DB_t_users();
		Dictionary<string, object> Info = (Dictionary<string, object>)Response["TUser"];
		
		ResponseRankingsGetList.TUser.hp = (int)(long)Info["hp"];
		ResponseRankingsGetList.TUser.hp_timestamp = (int)(long)Info["hp_timestamp"];
		
		ResponseMypages.TUser.hp_sale_flg = (int)(long)Info["hp_sale_flg"];
		ResponseMypages.TUser.coin_sale_flg = (int)(long)Info["coin_sale_flg"];
		ResponseMypages.TUser.diamond_sale_flg = (int)(long)Info["diamond_sale_flg"];
		
		ResponseRankingsGetList.Rankings = new List<DBC_ranking>();

		Dictionary<string, object> infoRanking = (Dictionary<string, object>)Response["Rankings"];		
		List<object> infoRankingUserArray = (List<object>)infoRanking["RankingUserArray"];			
		
		foreach(object infoRankingUser in infoRankingUserArray)
		{
			Dictionary<string, object> data = (Dictionary<string, object>)infoRankingUser;
			DBC_ranking ranking = new DBC_ranking();

			ranking.rank = (int)(long)data["rank"];
			ranking.user_id = (string)data["user_id"];
			ranking.name = (string)data["name"];
			ranking.level = (int)(long)data["level"];
			ranking.skill_id = (string)data["skill_id"];
			ranking.main_character_id = (string)data["main_character_id"];
			ranking.sub_character_id = (string)data["sub_character_id"];
			ranking.weekly_high_score = (int)(long)data["weekly_high_score"];
			
			ResponseRankingsGetList.Rankings.Add(ranking);
		}

		ResponseRankingsGetList.ranking_count = (int)(long)infoRanking["ranking_count"];
		ResponseRankingsGetList.start_rank = (int)(long)infoRanking["start_rank"];		
		
		ResponseRankingsGetList.Loaded = true;
		
		// The range assumes the page's ranks are consecutive: a page whose first entry has rank 51
		// and that holds 50 entries gives 51 to 100. An empty page leaves both values from the
		// previous load.
		if(ResponseRankingsGetList.Rankings.Count>0)
		{
			ResponseRankingsGetList.LoadedRankMin=ResponseRankingsGetList.Rankings[0].rank;
			ResponseRankingsGetList.LoadedRankMax=ResponseRankingsGetList.LoadedRankMin+ResponseRankingsGetList.Rankings.Count-1;
		}
	}
	
	//-----------------------------------------------------	
	
	public static void StoresNotice(String userId, String deviceId, String os, String productId, float price, String saleId)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		param["os"] = os;
		param["product_id"] = productId;
		// price is the caller's float, written by MiniJSON as a JSON number.
		param["price"] = price;
		param["sale_id"] = saleId;
		String json = Json.Serialize(param);
	
		CommunicationBegin("Stores/notice/", json);
	}
	
	/// <summary>
	/// This reply has no TUser; only the top-level token and possible_flg are read.
	/// </summary>
	public static void PostStoresNotice()
	{
		ResponseStoresNotice.token = (string)Response["token"];
		ResponseStoresNotice.possible_flg = (int)(long)Response["possible_flg"];
		
		ResponseStoresNotice.Loaded = true;
	}
	
	//-----------------------------------------------------	
	
	public static void StoresPurchase(String userId, String deviceId, String token, String productId, int purchaseResult, String cause, String receipt)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		param["token"] = token;
		param["product_id"] = productId;
		param["purchase_result"] = purchaseResult;
		param["cause"] = cause;
		param["receipt"] = receipt;
		String json = Json.Serialize(param);
	
		CommunicationBegin("Stores/purchase/", json);
	}
	
	/// <summary>
	/// Reads the validation result and the new diamond counts after a store purchase.
	/// </summary>
	public static void PostStoresPurchase()
	{
		ResponseStoresPurchase.token = (string)Response["token"];
		
		ResponseStoresPurchase.ValidationResult = new DBC_validationResult();
		Dictionary<string, object> infoValidationResult = (Dictionary<string, object>)Response["ValidationResult"];
		{
			ResponseStoresPurchase.ValidationResult.result = (int)(long)infoValidationResult["result"];
			ResponseStoresPurchase.ValidationResult.cause = (string)infoValidationResult["cause"];
		}
	
		ResponseStoresPurchase.ItemInfo = new DBC_itemInfo();
		Dictionary<string, object> infoItemInfo = (Dictionary<string, object>)Response["ItemInfo"];
		{
			ResponseStoresPurchase.ItemInfo.dia_count_charge = (int)(long)infoItemInfo["dia_count_charge"];
			ResponseStoresPurchase.ItemInfo.dia_count_free = (int)(long)infoItemInfo["dia_count_free"];
			ResponseStoresPurchase.ItemInfo.dia_count = (int)(long)infoItemInfo["dia_count"];
			
			// Only the total dia_count becomes ResponseMypages.TUser.diamond; the paid and free
			// splits stay in ResponseStoresPurchase.ItemInfo.
			ResponseMypages.TUser.diamond = ResponseStoresPurchase.ItemInfo.dia_count;
		}
		
		ResponseStoresPurchase.Loaded = true;
	}

	//-----------------------------------------------------	
	
	public static void ProgressesSaveData(String userId, String deviceId, String progressionId, int progressionValue)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		param["progression_id"] = progressionId;
		param["progression_value"] = progressionValue;
		String json = Json.Serialize(param);
	
		CommunicationBegin("Progresses/saveData/", json);
	}
	
	/// <summary>
	/// Fills ResponseProgressesSaveData with HP data and the saved progression entry.
	/// </summary>
	public static void PostProgressesSaveData()
	{
		ResponseProgressesSaveData.TUser = new DB_t_users();
		Dictionary<string, object> infoTUser = (Dictionary<string, object>)Response["TUser"];
		
		ResponseProgressesSaveData.TUser.hp = (int)(long)infoTUser["hp"];
		ResponseProgressesSaveData.TUser.hp_timestamp = (int)(long)infoTUser["hp_timestamp"];
		
		ResponseMypages.TUser.hp_sale_flg = (int)(long)infoTUser["hp_sale_flg"];
		ResponseMypages.TUser.coin_sale_flg = (int)(long)infoTUser["coin_sale_flg"];
		ResponseMypages.TUser.diamond_sale_flg = (int)(long)infoTUser["diamond_sale_flg"];
		
		ResponseProgressesSaveData.TUser.ProgressInfo = new DBC_progressInfo();
		Dictionary<string, object> infoProgress = (Dictionary<string, object>)infoTUser["ProgressInfo"];
		{
			ResponseProgressesSaveData.TUser.ProgressInfo.progression_id = (string)infoProgress["progression_id"];
			ResponseProgressesSaveData.TUser.ProgressInfo.progression_value = (int)(long)infoProgress["progression_value"];
			ResponseProgressesSaveData.TUser.ProgressInfo.complete_flg = (int)(long)infoProgress["complete_flg"];
			
			// As in PostLogins, only a "pr001" progression value is copied into
			// SceneController.ProgressLevel.
			if(ResponseProgressesSaveData.TUser.ProgressInfo.progression_id == "pr001")
			{
				SceneController.ProgressLevel = ResponseProgressesSaveData.TUser.ProgressInfo.progression_value;
			}
		}
		
		ResponseProgressesSaveData.Loaded = true;	
	}

	//-----------------------------------------------------	
	
	public static void SupportRequestsGetList(String userId, String deviceId)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		String json = Json.Serialize(param);
	
		CommunicationBegin("SupportRequests/getList/", json);
	}
	
	/// <summary>
	/// Every friend entry is kept here, with no status filter and no status field read.
	/// </summary>
	public static void PostSupportRequestsGetList()
	{
		ResponseSupportRequestsGetList.TUser = new DB_t_users();
		Dictionary<string, object> infoTUser = (Dictionary<string, object>)Response["TUser"];
		
		ResponseSupportRequestsGetList.TUser.hp = (int)(long)infoTUser["hp"];
		ResponseSupportRequestsGetList.TUser.hp_timestamp = (int)(long)infoTUser["hp_timestamp"];
		
		ResponseMypages.TUser.hp_sale_flg = (int)(long)infoTUser["hp_sale_flg"];
		ResponseMypages.TUser.coin_sale_flg = (int)(long)infoTUser["coin_sale_flg"];
		ResponseMypages.TUser.diamond_sale_flg = (int)(long)infoTUser["diamond_sale_flg"];
		
		ResponseSupportRequestsGetList.TUserFriends = new List<DB_t_user_friends>();
		List<object> infoTUserFriends = (List<object>)Response["TUserFriends"];		
		
		foreach(object info in infoTUserFriends)
		{
			Dictionary<string, object> data = (Dictionary<string, object>)info;
			DB_t_user_friends friend = new DB_t_user_friends();
			
			friend.user_id = (string)data["user_id"];
			friend.name = (string)data["name"];
			friend.level = (int)(long)data["level"];
			friend.high_score = (int)(long)data["high_score"];
			friend.main_character_id = (string)data["main_character_id"];
			friend.sub_character_id = (string)data["sub_character_id"];
			friend.send = (int)(long)data["send"];
			
			ResponseSupportRequestsGetList.TUserFriends.Add(friend);
		}
		
		ResponseSupportRequestsGetList.Loaded = true;
	}
	
	//-----------------------------------------------------	
	
	public static void SupportRequestsExec(String userId, String deviceId, String targetUserId)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param["user_id"] = userId;
		param["device_id"] = deviceId;
		param["target_user_id"] = targetUserId;
		String json = Json.Serialize(param);
	
		CommunicationBegin("SupportRequests/exec/", json);
	}
	
	/// <summary>
	/// Parses the exec reply exactly like the support-request list, into
	/// ResponseSupportRequestsExec, keeping every entry without a status filter.
	/// </summary>
	public static void PostSupportRequestsExec()
	{
		ResponseSupportRequestsExec.TUser = new DB_t_users();
		Dictionary<string, object> infoTUser = (Dictionary<string, object>)Response["TUser"];
		
		ResponseSupportRequestsExec.TUser.hp = (int)(long)infoTUser["hp"];
		ResponseSupportRequestsExec.TUser.hp_timestamp = (int)(long)infoTUser["hp_timestamp"];
		
		ResponseMypages.TUser.hp_sale_flg = (int)(long)infoTUser["hp_sale_flg"];
		ResponseMypages.TUser.coin_sale_flg = (int)(long)infoTUser["coin_sale_flg"];
		ResponseMypages.TUser.diamond_sale_flg = (int)(long)infoTUser["diamond_sale_flg"];

		ResponseSupportRequestsExec.TUserFriends = new List<DB_t_user_friends>();
		List<object> infoTUserFriends = (List<object>)Response["TUserFriends"];		
		
		foreach(object info in infoTUserFriends)
		{
			Dictionary<string, object> data = (Dictionary<string, object>)info;
			DB_t_user_friends friend = new DB_t_user_friends();
			
			friend.user_id = (string)data["user_id"];
			friend.name = (string)data["name"];
			friend.level = (int)(long)data["level"];
			friend.high_score = (int)(long)data["high_score"];
			friend.main_character_id = (string)data["main_character_id"];
			friend.sub_character_id = (string)data["sub_character_id"];
			friend.send = (int)(long)data["send"];
			
			ResponseSupportRequestsExec.TUserFriends.Add(friend);
		}

		ResponseSupportRequestsExec.Loaded = true;
	}

}
