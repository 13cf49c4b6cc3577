/*
 * Static holder of a Loaded flag, TUser, six int counters and flags, ability and marquee lists,
 * and AbilityArraySupporter, a list of ability lists.
 */
using System.Collections.Generic;

public class ResponseMypages {
	public static bool Loaded;
	public static DB_t_users TUser;
	public static int friend_count_app;
	public static int present_count_close;
	public static int mission_flg;
	public static int daily_mission_flg;
	public static int event_flg;
	public static int store_review_flg;
	public static List<DBC_ability> AbilityArray;
	public static List<DBC_marquee> MarqueeArray;
	public static List<List<DBC_ability>> AbilityArraySupporter;
}
