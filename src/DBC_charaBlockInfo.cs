using System.Collections.Generic;

/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DBC_charaBlockInfo {
	public List<DB_t_user_characters> CharaArray;
	public List<DB_t_user_characters> SpCharaArray;
}
