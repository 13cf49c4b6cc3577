/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DBC_saleInfo {
	public string item_sale_message;
	public int item_sale_term_end;
	public int item_sale_term_start;
}
