/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DBC_dailyMissionInfo {
	public string item_category;
	public int item_count;
	public string item_id;
	public int no;
}
