/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DBC_userRecord {
	public int collection_count;
	public int del_block_count;
	public int high_score;
	public int level;
	public int max_chain;
	public int max_coin;
	public int max_combo;
	public string name;
	public int subjugation_count;
	public int titan_score_bonus;
	public int total_play_count;
}
