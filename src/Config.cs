/*
 * Keeps the game's tunable numbers and page addresses in static fields that start at built-in
 * defaults, and ReadSetting overwrites them from JSON text. ReadSetting parses the text with
 * MiniJSON and passes each known key to ReadInt or ReadString. Those replace a field only when the
 * key is present and holds the matching JSON type, so a missing or mistyped key leaves the current
 * value in place.
 */
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// The game's settings. Each keeps its default unless Resources/Table/setting (a JSON object
/// keyed by the names below) gives another value.
/// </summary>
public static class Config
{
	// 設定のデバッグ情報を表示するか否か
	public static bool debug = true;
	/// <summary>
	/// Prefix handed to Utility.DebugPrint so this class's log lines can be told apart from others.
	/// </summary>
	private static string debugHeader = "[Config] ";

	// スタミナ1回復あたりの秒数
	public static int DefineHpRecoverTime = 300;
	// コンティニューで延長される秒数
	public static int DefineContinueSecond = 10;
	// コンティニューに必要なダイヤ数
	public static int DefineContinueDiamondCost = 5;
	// ハイスコアに迫ったとみなす割合(%)
	public static int DefineHighScoreSoonReachRatio = 80;
	// 友達の最大数
	public static int DefineMaxFriendCount = 50;

	// ページのURL
	public static string DefineURLNews = string.Empty;
	public static string DefineURLTerms = string.Empty;
	public static string DefineURLPrivacyPolicy = string.Empty;
	public static string DefineURLManagementPolicy = string.Empty;
	public static string DefineURLPayment = string.Empty;
	public static string DefineURLFAQ = string.Empty;
	public static string DefineURLContact = string.Empty;
	public static string DefineURLCredit = string.Empty;

	// 設定ファイル(JSON)の読み込み
	public static void ReadSetting(string json)
	{
		Dictionary<string, object> setting = Json.Deserialize(json) as Dictionary<string, object>;
		// Text that is not a JSON object, such as an array, a bare value or unparsable input, does
		// not yield a dictionary, so every field keeps its value and nothing is logged.
		if(setting == null) return;
		ReadInt(setting, "DefineHpRecoverTime", ref DefineHpRecoverTime);
		ReadInt(setting, "DefineContinueSecond", ref DefineContinueSecond);
		ReadInt(setting, "DefineContinueDiamondCost", ref DefineContinueDiamondCost);
		ReadInt(setting, "DefineHighScoreSoonReachRatio", ref DefineHighScoreSoonReachRatio);
		ReadInt(setting, "DefineMaxFriendCount", ref DefineMaxFriendCount);
		ReadString(setting, "DefineURLNews", ref DefineURLNews);
		ReadString(setting, "DefineURLTerms", ref DefineURLTerms);
		ReadString(setting, "DefineURLPrivacyPolicy", ref DefineURLPrivacyPolicy);
		ReadString(setting, "DefineURLManagementPolicy", ref DefineURLManagementPolicy);
		ReadString(setting, "DefineURLPayment", ref DefineURLPayment);
		ReadString(setting, "DefineURLFAQ", ref DefineURLFAQ);
		ReadString(setting, "DefineURLContact", ref DefineURLContact);
		ReadString(setting, "DefineURLCredit", ref DefineURLCredit);
		if(debug) Utility.DebugPrint(debugHeader, "Setting Loaded: " + json);
	}

	private static void ReadInt(Dictionary<string, object> setting, string key, ref int value)
	{
		// MiniJSON returns whole numbers as long, so the test is on long and the value is narrowed
		// to int; a number written with a fraction comes back as double and is ignored.
		if(setting.ContainsKey(key) && setting[key] is long) value = (int)(long)setting[key];
	}

	private static void ReadString(Dictionary<string, object> setting, string key, ref string value)
	{
		if(setting.ContainsKey(key) && setting[key] is string) value = (string)setting[key];
	}
}
