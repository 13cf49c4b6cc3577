/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DB_t_user_friends {
	public int high_score;
	public int level;
	public string main_character_id;
	public string name;
	public int new_flg;
	public int send;
	public int status;
	public string sub_character_id;
	public string user_id;
}
