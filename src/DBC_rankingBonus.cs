using System.Collections.Generic;

/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DBC_rankingBonus {
	public List<DBC_bonusItem> BonusItemArray;
	public int end_date;
	public string main_chara_id;
	public int rank;
	public string ranking_id;
	public int ranking_k;
	public string ranking_name;
	public int score;
	public string skill_type_id;
	public int start_date;
	public string sub_chara_id;
	public int user_level;
}
