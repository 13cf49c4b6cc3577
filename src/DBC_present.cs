/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DBC_present {
	public int coin_incentive;
	public int created;
	public int limit_timestamp;
	public string present_id;
	public int present_num;
	public string present_text;
	public string present_text_id;
	public string reward_text;
	public string user_name;
	public int user_present_box_id;
}
