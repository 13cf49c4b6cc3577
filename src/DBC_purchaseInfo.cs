/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DBC_purchaseInfo {
	public int coin_charge;
	public int coin_free;
	public int diamond_charge;
	public int diamond_free;
}
