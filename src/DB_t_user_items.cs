/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DB_t_user_items {
	public int disable_flg;
	public int effect_value;
	public string explanation;
	public string item_id;
	public int item_view_k;
	public int normal_price;
	public int quantity;
	public int sale_percent;
	public int sale_price;
}
