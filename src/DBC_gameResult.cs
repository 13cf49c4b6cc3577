using System.Collections.Generic;

/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DBC_gameResult {
	public List<DBC_gameResultCharacter> CharaArray;
	public DBC_dailyMissionInfo DailyMissionInfo;
	public List<DBC_missionDetail> MissionArray;
	public DBC_puzzleInfo PuzzleInfo;
	public DBC_recordInfo RecordInfo;
	public DBC_skillLevelInfo SkillLevelInfo;
	public int mission_clear_flg;
}
