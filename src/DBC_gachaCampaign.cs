/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DBC_gachaCampaign {
	public int end_date;
	public string name;
	public string pict;
}
