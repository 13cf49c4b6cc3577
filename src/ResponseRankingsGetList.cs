/*
 * Static Loaded flag, user record, ranking list and rank-range integers, all shared process-wide.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResponseRankingsGetList
{
	public static bool Loaded = false;
	public static DB_t_users TUser = null;
	public static List<DBC_ranking> Rankings = null;
	public static int ranking_count = 0;

	public static int start_rank = 0;
	public static int LoadedRankMin = 0;
	/// <summary>
	/// With no initializer, LoadedRankMax starts at zero, the int default, like LoadedRankMin.
	/// </summary>
	public static int LoadedRankMax;
	
	public ResponseRankingsGetList()
	{
		
	}
}
