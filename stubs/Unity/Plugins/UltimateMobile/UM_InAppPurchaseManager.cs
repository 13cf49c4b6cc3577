// Stand-in for the billing client of the Ultimate Mobile plugin (UM_*) and the Google Play
// purchase record it hands on. It connects and lists the store's diamond products. Every
// purchase answers unpaid (a failed result); only a test's own call to SetNextPurchasePaid makes
// the next purchase answer paid, with a purchase record as Google Play would give it.
using System;
using System.Collections.Generic;
using System.Linq;

public class UM_BillingConnectionResult
{
	public bool isSuccess;
	public string message = string.Empty;
}

public class UM_InAppProduct
{
	public string id;
	public bool IsConsumable = true;
	public string Title;
	public string Description;
	public float ActualPriceValue;
	public string CurrencyCode = "JPY";
}

public class GooglePurchaseTemplate
{
	public string OrderId;
	public string OriginalJson;
	public string Signature;
}

public class UM_PurchaseResult
{
	public bool isSuccess;
	public UM_InAppProduct product;
	public int ResponceCode;
	public GooglePurchaseTemplate Google_PurchaseInfo = new GooglePurchaseTemplate();
}

public class UM_PushRegistrationResult
{
	public bool IsSucceeded;
	public string deviceId;
}

public class UM_InAppClient
{
	// Google Play's answer when the user leaves the purchase without paying.
	const int ResponseUserCanceled = 1;

	HashSet<string> owned = new HashSet<string>();
	bool nextPaid;
	int orders;

	public event Action<UM_BillingConnectionResult> OnServiceConnected;
	public event Action<UM_PurchaseResult> OnPurchaseFinished;

	public void Connect()
	{
		OnServiceConnected?.Invoke(new UM_BillingConnectionResult { isSuccess = true });
	}

	public void Purchase(string productId)
	{
		UM_PurchaseResult result = new UM_PurchaseResult { product = UM_InAppPurchaseManager.GetProductById(productId) };
		if(nextPaid && result.product != null) {
			nextPaid = false;
			orders++;
			long time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			string token = Guid.NewGuid().ToString("N");
			result.isSuccess = true;
			result.Google_PurchaseInfo.OrderId = "GPA.0000-0000-0000-" + orders.ToString("00000");
			result.Google_PurchaseInfo.OriginalJson = MiniJSON.Json.Serialize(new Dictionary<string, object> {
				{ "packageName", UnityEngine.EngineLoop.Setting("GAME_PACKAGE_NAME", "jp.example.chainpuzzle") },
				{ "productId", productId },
				{ "purchaseState", 0 },
				{ "purchaseTime", time },
				{ "purchaseToken", token },
			});
			result.Google_PurchaseInfo.Signature = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
			owned.Add(productId);
		}
		else {
			result.ResponceCode = ResponseUserCanceled;
		}
		OnPurchaseFinished?.Invoke(result);
	}

	public bool IsProductPurchased(string productId)
	{
		return owned.Contains(productId);
	}

	public void Consume(string productId)
	{
		owned.Remove(productId);
	}

	internal void SetNextPaid(bool paid)
	{
		nextPaid = paid;
	}
}

public static class UM_InAppPurchaseManager
{
	static readonly UM_InAppClient client = new UM_InAppClient();

	static readonly List<UM_InAppProduct> products = new[] { 120, 600, 1200, 3000, 4800, 7800, 9800 }
		.Select((price, i) => new UM_InAppProduct {
			id = string.Format("shingeki{0:0000}", i + 1),
			Title = "ダイヤ " + price + "円パック",
			Description = "ダイヤを購入します",
			ActualPriceValue = price,
		}).ToList();

	public static UM_InAppClient Client
	{
		get { return client; }
	}

	public static IEnumerable<UM_InAppProduct> InAppProducts
	{
		get { return products; }
	}

	public static UM_InAppProduct GetProductById(string id)
	{
		return products.Find(p => p.id == id);
	}

	// For tests only: the next purchase answers paid.
	public static void SetNextPurchasePaid(bool paid)
	{
		client.SetNextPaid(paid);
	}
}

public class ISN_LocalReceiptResult
{
	public byte[] Receipt { get; } = new byte[0];
}

public static class ISN_Security
{
	public static event Action<ISN_LocalReceiptResult> OnReceiptLoaded;
}
