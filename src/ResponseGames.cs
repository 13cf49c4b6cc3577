/*
 * Static holder of a Loaded flag, TUser, sale info, user item rows, titan onslaught data and an
 * ItemSelected list of bools.
 */
using System.Collections.Generic;

public class ResponseGames {
	public static bool Loaded;
	public static DB_t_users TUser;
	public static DBC_saleInfo SaleInfo;
	public static List<DB_t_user_items> ItemArray;
	public static DBC_titanOnslaught TitanOnslaught;
	public static List<bool> ItemSelected;
}
