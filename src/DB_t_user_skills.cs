/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DB_t_user_skills {
	public int new_flg;
	public int release_flg;
	public int set_flg;
	public int skill_exp;
	public string skill_id;
	public int skill_level;
	public int skill_max_level;
	public int skill_max_lv;
	public int skill_open_level;
	public int skill_point;
	public int skill_term;
	public string skill_type_id;
	public int special_skill_flg;
	public int special_skill_level;
	public int value_high;
	public int value_low;
}
