/*
 * Static Loaded flag, user record and friend list, all shared process-wide; instances carry no
 * state.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResponseSupportRequestsGetList
{
	public static bool Loaded = false;
	public static DB_t_users TUser = null;
	public static List<DB_t_user_friends> TUserFriends = null;
	public ResponseSupportRequestsGetList()
	{
		
	}
}
