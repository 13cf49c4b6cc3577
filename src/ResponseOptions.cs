/*
 * Static holder of a Loaded flag, TUser, purchase info, a user record, titan records and login
 * bonus info.
 */
using System.Collections.Generic;

public class ResponseOptions {
	public static bool Loaded;
	public static DB_t_users TUser;
	public static DBC_purchaseInfo PurchaseInfo;
	public static DBC_userRecord Record;
	public static List<DBC_userRecordTitan> Titan;
	public static List<DBC_loginBonusInfo> LoginBonusInfoArray;
}
