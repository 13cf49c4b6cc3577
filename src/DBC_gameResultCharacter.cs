/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DBC_gameResultCharacter {
	public int cap_level;
	public int chara_exp_after;
	public int chara_exp_before;
	public string chara_id;
	public int chara_level_after;
	public int chara_level_before;
	public int chara_score_after;
	public int chara_score_before;
	public int delete_count;
	public int level_cap_flg;
	public int level_up_flg;
	public int user_chara_flg;
}
