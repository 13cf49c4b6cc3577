/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DBC_validationResult {
	public string cause;
	public int result;
}
