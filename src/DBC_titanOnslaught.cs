/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DBC_titanOnslaught {
	public int chain_count;
	public int confirm_flg;
	public int cutin_flg;
	public int first_access_flg;
	public int first_drop_flg;
	public int select_probability;
	public string titan_id;
	public string titan_onslaught_icon_id;
	public string titan_onslaught_id;
}
