// Stand-in for the install and event tracking SDK: every call is logged, nothing is sent.
using UnityEngine;

namespace Galtavex
{
	public class FoxConfig
	{
		public int iOSAppId;
		public string iOSAppKey;
		public string iOSAppSalt;
		public int androidAppId;
		public string androidAppKey;
		public string androidAppSalt;
		public bool isDebug;
	}

	public class FoxTrackOption
	{
		public string buid;
	}

	public class FoxEvent
	{
		public string eventName;
		public int ltvPointId;
		public double price;
		public string currency;
		public string buid;
		public string orderId;
		public string itemName;
		public string sku;
		public int quantity;

		public FoxEvent(string eventName, int ltvPointId)
		{
			this.eventName = eventName;
			this.ltvPointId = ltvPointId;
		}

		public static FoxEvent makePurchase(string eventName, int ltvPointId, double price, string currency)
		{
			return new FoxEvent(eventName, ltvPointId) { price = price, currency = currency };
		}
	}

	public static class Fox
	{
		/// <summary>
		/// The config is never read, isDebug included, so no app id or key is checked; only a log
		/// line is written.
		/// </summary>
		public static void activate(FoxConfig config)
		{
			Debug.Log("[Fox] activate");
		}

		public static void trackInstall()
		{
			Debug.Log("[Fox] install");
		}

		public static void trackInstall(FoxTrackOption option)
		{
			Debug.Log("[Fox] install " + option.buid);
		}

		public static void trackSession()
		{
			Debug.Log("[Fox] session");
		}

		public static void trackEvent(FoxEvent e)
		{
			Debug.Log("[Fox] event " + e.eventName + " " + e.ltvPointId);
		}
	}
}
