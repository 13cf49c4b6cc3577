/// <summary>
/// Static holder of a Loaded flag, TUser, a game result, a dropped item and a panel count.
/// </summary>
public class ResponseGamesResult {
	public static bool Loaded;
	public static DB_t_users TUser;
	public static DBC_gameResult Result;
	public static DBC_dropItem DropItem;
	public static int NewlyOpenedPanelCount;
}
