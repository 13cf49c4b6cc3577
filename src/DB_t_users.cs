/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DB_t_users {
	/// <summary>
	/// Nested records are references and stay null until assigned; the main and sub character slots
	/// share the DB_t_user_characters type.
	/// </summary>
	public DB_t_user_characters MainCharaInfo;
	public DBC_progressInfo ProgressInfo;
	public DB_t_user_skills SkillInfo;
	public DB_t_user_characters SubCharaInfo;
	/// <summary>
	/// Every number and flag below is an int that reads 0 until assigned, which looks the same as a
	/// real zero, so a value that was never filled can't be told apart from one sent as 0.
	/// </summary>
	public int coin;
	public int coin_charge;
	public int coin_count;
	public int coin_free;
	public int coin_sale_flg;
	public int collection;
	public int del_block_count;
	public string device_id;
	public int dia_count;
	public int diamond;
	public int diamond_charge;
	public int diamond_free;
	public int diamond_sale_flg;
	public int exp;
	public int first_access_flg;
	public int high_score;
	public int hp;
	public int hp_sale_flg;
	public int hp_timestamp;
	public int level;
	public string main_character_id;
	public int max_chain;
	public int max_coin;
	public int max_combo;
	public string name;
	public string password;
	public int play_count;
	public string skin_id;
	public int sound_bgm;
	public int sound_se;
	public string sub_character_id;
	public string take_over_cord;
	public string take_over_user_id;
	public int time_extend_count;
	public int titan_score_bonus;
	public int titan_subjugation_count;
	public int total_subjugation_count;
	public string user_id;
	public int weekly_high_score;
}
