/// <summary>
/// Static holder of a Loaded flag, a TUser record and one gacha result.
/// </summary>
public class ResponseGachasExecute {
	public static bool Loaded;
	public static DB_t_users TUser;
	public static DBC_gachaResult GachaResult;
}
