using System.Collections.Generic;

/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DBC_skillLevelInfo {
	public List<DBC_newSkill> NewSkillArray;
	public int level_up_flg;
	public int skill_exp_after;
	public int skill_exp_before;
	public int skill_level_after;
	public int skill_level_before;
	public int skill_level_max;
	public string skill_type_id;
}
