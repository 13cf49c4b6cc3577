/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DBC_exchangeList {
	public int bonus_count;
	public string ex_sale_message;
	public int ex_sale_term_end;
	public int ex_sale_term_start;
	public string exchange_id;
	public int price;
	public int prize_count;
	public string product_id;
	public int sale_flg;
	public string sale_id;
}
