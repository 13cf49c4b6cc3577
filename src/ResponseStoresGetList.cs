/*
 * Static Loaded flag, user record and exchange list, all shared process-wide; instances carry no
 * state.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResponseStoresGetList
{
	public static bool Loaded = false;

	
	public static DB_t_users TUser = null;
	public static List<DBC_exchangeList> ExchangeListArray = null;
	public ResponseStoresGetList()
	{
		
	}
}
