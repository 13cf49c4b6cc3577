/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DBC_changeUserInfo {
	public int high_score;
	public int main_chara_level;
	public int main_chara_special_skill_level;
	public string main_character_id;
	public string name;
	public int rank;
	public int ranking;
	public string skill_type_id;
	public string sub_character_id;
}
