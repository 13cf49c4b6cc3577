/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DBC_userLevelInfo {
	public string item_category;
	public int item_count;
	public string item_id;
	public int level_after;
	public int level_before;
	public int level_up_flg;
	public int score_bonus;
}
