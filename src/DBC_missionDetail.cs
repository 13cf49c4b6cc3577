/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DBC_missionDetail {
	public int clear_flg;
	public string item_category;
	public int item_count;
	public string item_id;
	public int mission_data;
	public string mission_detail_id;
	public int num_low;
}
