/*
 * Static holder of a Loaded flag, TUser, a gacha info list, campaign data, and separate normal and
 * premium infos.
 */
using System.Collections.Generic;

public class ResponseGachasGetList {
	public static bool Loaded;
	public static DB_t_users TUser;
	public static List<DBC_gachaInfo> MGachas;
	public static DBC_gachaCampaign GachaCampaign;
	public static DBC_gachaInfo GachaInfoNormal;
	public static DBC_gachaInfo GachaInfoPremium;
}
