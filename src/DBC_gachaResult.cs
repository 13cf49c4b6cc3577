/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DBC_gachaResult {
	public string character_id;
	public int exp;
	public int level;
	public int level_cap_flag;
	public int level_limit_release;
	public int max_level;
	public int max_special_skill_level;
	public int new_flg;
	public int special_skil_exp;
	public int special_skil_exp_before;
	public int special_skill_level;
	public int special_skill_level_before;
	public int special_skill_level_flg;
}
