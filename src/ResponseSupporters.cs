/*
 * Static Loaded flag, user record, supporter and character list, all shared process-wide; each
 * starts null or false.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResponseSupporters
{
	public static bool Loaded = false;
	
	public static DB_t_users TUser = null;
	public static DBC_supporter TUserSupporter = null;
	public static List<DB_t_user_characters> TUserChara = null;
	public ResponseSupporters()
	{
		
	}
}
