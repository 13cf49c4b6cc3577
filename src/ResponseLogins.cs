/*
 * Static holder of a Loaded flag, TUser, lists of login and ranking bonuses, and four single login
 * bonus entries: daily, total, limited and monthly.
 */
using System.Collections.Generic;

public class ResponseLogins {
	public static bool Loaded;
	public static DB_t_users TUser;
	public static List<DBC_loginBonus> LoginBonusArray;
	public static List<DBC_rankingBonus> RankingBonusArray;
	public static DBC_loginBonus LoginBonusDaily;
	public static DBC_loginBonus LoginBonusTotal;
	public static DBC_loginBonus LoginBonusLimited;
	public static DBC_loginBonus LoginBonusMonthly;
}
