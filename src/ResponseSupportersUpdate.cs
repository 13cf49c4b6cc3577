/*
 * Static Loaded flag, user record and result integer, shared process-wide; result starts at zero.
 */
using UnityEngine;

public class ResponseSupportersUpdate
{
	public static bool Loaded = false;

	
	public static DB_t_users TUser = null;
	public static int result = 0;


	public ResponseSupportersUpdate()
	{
		
	}
}
