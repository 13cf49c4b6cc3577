/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DBC_ranking {
	public int level;
	public string main_character_id;
	public string name;
	public int rank;
	public string skill_id;
	public string sub_character_id;
	public string user_id;
	public int weekly_high_score;
}
