/*
 * Static holder of a Loaded flag, a TUser record and titan records.
 */
using System.Collections.Generic;

public class ResponseOptionsSubjugationDetail {
	public static bool Loaded;
	public static DB_t_users TUser;
	public static List<DBC_titanRecord> Titan;
}
