using System.Collections.Generic;

/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DBC_userMissions {
	public List<DBC_missionReward> MissionRewardArray;
	public int accept_status;
	public int border_percent;
	public int border_value;
	public string mission_id;
	public string mission_text;
	public int progress_value;
	public int status;
}
