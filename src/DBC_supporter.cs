/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DBC_supporter {
	public string main_character_id;
	public string sub_character_id;
}
