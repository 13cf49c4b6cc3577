/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DBC_progressInfo {
	public int complete_flg;
	public string progression_id;
	public int progression_value;
}
