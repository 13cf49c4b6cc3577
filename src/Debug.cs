/// <summary>
/// The game's own log. It writes through the engine's log while debug is on.
/// </summary>
public static class Debug
{
	// ログを出力するか否か
	public static bool debug = true;

	// ログの出力
	public static void Log(object message)
	{
		if(debug) UnityEngine.Debug.Log(message);
	}
}
