using System.Collections.Generic;

/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DBC_loginBonusInfo {
	public List<DBC_loginBonus> LoginBonusArray;
	public int bonus_count;
	public string login_bonus_id;
}
