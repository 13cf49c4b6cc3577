using System.Collections.Generic;

/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DBC_loginBonus {
	public List<DBC_bonusItem> BonusItemArray;
	public int accept_flg;
	public int bonus_count;
	public int bonus_no;
	public string item_category;
	public int item_count;
	public string item_id;
	public string login_bonus_id;
}
