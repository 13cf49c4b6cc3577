/*
 * Static holder of a Loaded flag, TUser, block, item rows, puzzle and onslaught titan data.
 */
using System.Collections.Generic;

public class ResponseGamesStart {
	public static bool Loaded;
	public static DB_t_users TUser;
	public static DBC_block Block;
	public static List<DB_t_user_items> ItemArray;
	public static DBC_puzzle Puzzle;
	public static DBC_onslaughtTitan OnslaughtTitan;
}
