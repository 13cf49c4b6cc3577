/*
 * Static Loaded flag and user record, shared process-wide; the constructor stores nothing.
 */
using UnityEngine;

public class ResponseProgresses
{
	public static bool Loaded = false;
	public static DB_t_users TUser = null;
	public ResponseProgresses()
	{
		
	}
}
