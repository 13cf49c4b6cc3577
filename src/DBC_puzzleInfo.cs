/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DBC_puzzleInfo {
	public int ability_bonus_value;
	public int coin;
	public int high_score;
	public int item_bonus;
	public int item_bonus_value;
	public int rank_bonus;
	public int rank_bonus_value;
	public int score;
	public float subjugation_bonus;
	public int subjugation_bonus_value;
	public int user_exp;
	public int weekly_high_score;
}
