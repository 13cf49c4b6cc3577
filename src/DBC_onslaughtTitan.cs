/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DBC_onslaughtTitan {
	public int chain_count;
	public string drop_effect_id;
	public int drop_probability;
	public int select_probability;
	public int titan_hp;
	public string titan_id;
	public string titan_onslaught_id;
	public int titan_score;
	public int titan_size;
}
