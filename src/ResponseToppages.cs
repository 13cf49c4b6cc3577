/*
 * Static Loaded flag, user record, two counters and two lists, shared process-wide.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResponseToppages
{
	public static bool Loaded = false;

	public static DB_t_users TUser = null;
	public static int friend_count_app = 0;
	public static int present_count_close = 0;
	/// <summary>
	/// Both lists start null, so read them only after they are assigned.
	/// </summary>
	public static List<DBC_titanOnslaught> TitanOnslaughtArray = null;
	public static List<DBC_banner> BannerArray = null;
	public ResponseToppages()
	{
		
	}
}
