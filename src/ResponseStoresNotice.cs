/*
 * Static Loaded flag, token and possible_flg, shared process-wide; token starts null.
 */
using UnityEngine;

public class ResponseStoresNotice
{
	public static bool Loaded = false;

	public static string token;
	public static int possible_flg = 0;
	
	public ResponseStoresNotice()
	{
		
	}
}
