/*
 * Static Loaded flag, token, validation result and item info, shared process-wide; all start null
 * or false.
 */
using UnityEngine;

public class ResponseStoresPurchase
{
	public static bool Loaded = false;

	public static string token;
	public static DBC_validationResult ValidationResult = null;
	public static DBC_itemInfo ItemInfo = null;
	
	public ResponseStoresPurchase()
	{
		
	}
}
