/*
 * Static Loaded flag, user record, present list and count, shared process-wide; instances hold
 * nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResponsePresentsGetList
{
	public static bool Loaded = false;


	public static DB_t_users TUser = null;
	public static List<DBC_present> PresentArray = null;
	/// <summary>
	/// Nothing here ties present_count to PresentArray's length.
	/// </summary>
	public static int present_count = 0;

	
	public ResponsePresentsGetList()
	{
		
	}
}
