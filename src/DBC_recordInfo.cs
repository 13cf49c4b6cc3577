/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DBC_recordInfo {
	public DBC_changeUserInfo ChangeUserInfo;
	public DBC_userLevelInfo UserLevelInfo;
	public int high_score_flg;
	public int ranking_flg;
	public int ranking_no;
	public int subjugation_bonus;
	public int subjugation_bonus_before;
	public float subjugation_border;
	public int subjugation_count;
	public int subjugation_flg;
	public int weekly_high_score_flg;
}
