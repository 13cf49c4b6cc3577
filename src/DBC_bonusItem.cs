/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DBC_bonusItem {
	public int count;
	public string present_category;
	public string present_id;
	public int present_num;
}
