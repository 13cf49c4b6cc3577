/// <summary>
/// Static holder of a Loaded flag and a DB_t_users record, TUser.
/// </summary>
public class ResponseOptionsExecuteChangeUserName {
	public static bool Loaded;
	public static DB_t_users TUser;
}
