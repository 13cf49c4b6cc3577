/*
 * Static holder of a Loaded flag, TUser and mission rows. It also has two groups of fields,
 * OpenInfo_ and PanelInfo_, each with an int flag and a present id, category and count.
 */
using System.Collections.Generic;

public class ResponseMissionsOpen {
	public static bool Loaded;
	public static DB_t_users TUser;
	public static int OpenInfo_pair_flg;
	public static string OpenInfo_present_id;
	public static string OpenInfo_present_category;
	public static int OpenInfo_present_num;
	public static int PanelInfo_complete_flg;
	public static string PanelInfo_present_id;
	public static string PanelInfo_present_category;
	public static int PanelInfo_present_num;
	public static List<DBC_userMissions> MissionArray;
}
