/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DBC_itemInfo {
	public int dia_count;
	public int dia_count_charge;
	public int dia_count_free;
}
