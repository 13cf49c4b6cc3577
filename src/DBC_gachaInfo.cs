/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DBC_gachaInfo {
	public string confirm_text;
	public string gacha_id;
	public string name;
	public int real_price;
	public int status;
	public int ticket_num;
	public int type;
	public int virtual_price;
}
