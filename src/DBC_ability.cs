/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DBC_ability {
	public int ability_count;
	public int ability_effect_term;
	public int ability_effect_value1;
	public int ability_effect_value2;
	public string ability_id;
	public int ability_level;
	public int ability_max_level;
	public int ability_mode_k;
	public int ability_probability;
	public string ability_target;
	public int ability_trigger;
	public string ability_type_id;
	public int active_flg;
	public int supporter_no;
}
