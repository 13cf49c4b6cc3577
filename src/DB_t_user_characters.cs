using System.Collections.Generic;

/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DB_t_user_characters {
	public List<DBC_ability> AbilityArray;
	public string character_id;
	public int level;
	public int level_exp;
	public int level_limit_flg;
	public int level_limit_release;
	public int level_max;
	public int max_special_skill_level;
	public int nameSequence;
	public int new_flg;
	public int score;
	public string skill_type_id;
	public int special_skill_level;
	public int special_skill_level_exp;
	public int titan_hp;
	public string titan_id;
	public int titan_score;
	public int titan_size;
}
