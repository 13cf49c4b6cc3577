/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DBC_skin {
	public int set_flg;
	public string skin_id;
}
