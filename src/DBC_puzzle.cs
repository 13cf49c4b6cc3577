/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DBC_puzzle {
	public int feaver_block_count;
	public int time_titan_mode;
	public int time_training_mode;
}
