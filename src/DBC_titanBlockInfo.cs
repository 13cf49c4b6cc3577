using System.Collections.Generic;

/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DBC_titanBlockInfo {
	public List<DB_t_user_characters> SpTitanArray;
	public List<DB_t_user_characters> TitanArray;
}
