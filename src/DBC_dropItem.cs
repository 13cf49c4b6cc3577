/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DBC_dropItem {
	public string item_category;
	public string item_id;
	public int item_num;
}
