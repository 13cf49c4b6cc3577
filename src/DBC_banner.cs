/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DBC_banner {
	public string banner_id;
	public int banner_k;
	public string param;
}
