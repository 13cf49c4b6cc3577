/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DBC_titanRecord {
	public int score;
	public int subjugation_count;
	public string titan_id;
	public int view_flg;
}
