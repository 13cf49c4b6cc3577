/*
 * Static holder of a Loaded flag, TUser, total and cleared mission counts, and the daily mission
 * rows.
 */
using System.Collections.Generic;

public class ResponseMissionsGetListDaily {
	public static bool Loaded;
	public static DB_t_users TUser;
	public static int mission_total_count;
	public static int mission_clear_count;
	public static List<DBC_userMissions> DailyMissionArray;
}
