/*
 * Static Loaded flag, user record and present list, all shared process-wide; instances carry no
 * state of their own.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResponsePresentsAllOpen
{
	public static bool Loaded = false;

	public static DB_t_users TUser = null;
	public static List<DBC_present> PresentArray = null;
	
	public ResponsePresentsAllOpen()
	{
		
	}
}
