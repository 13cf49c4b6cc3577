/*
 * Runs one skill as a small state machine driven by Update. StartSkill moves an idle skill to the
 * start state. The next unpaused frame resets the clock and the shared hit list, runs the per-type
 * setup in UpdateStateStart, and enters the active state. Each later frame, UpdateStateActive does
 * the per-type work until a case calls FinishSkill. Timing comes from a list of trigger durations
 * compared with elapsed time: trigger 0 ends the skill or starts its gauge drain, and trigger 1
 * usually fires a one-shot effect. Hit shapes gather blocks into
 * GameController.SelectedBlockListSkill, which FinishSkillWithBreak breaks.
 */
using UnityEngine;
using System.Collections.Generic;

public class Skill : MonoBehaviour
{
	static bool debug = true;
	static string debugHeader = "[Skill] ";
	
	/// <summary>
	/// The start state lasts one frame and is always replaced by active in the same Update; only
	/// FinishSkill returns the state to idle.
	/// </summary>
	const int stateIdle = 0;
	const int stateStart = 1;
	const int stateActive = 2;
	
	/// <summary>
	/// Set only by Generate; skill_type_id selects the case in both switches, and value_low,
	/// value_high and skill_term are the numbers those cases scale by.
	/// </summary>
	DB_t_user_skills skillInfo;
	GameObject skillObject;
	
	int state;
	/// <summary>
	/// Seconds since the start frame, summed from GameController.RoundDeltaTime; it does not
	/// advance while paused because Update returns before the switch.
	/// </summary>
	float timeCurrent;
	
	/// <summary>
	/// Parallel lists indexed by trigger number; a triggerList entry is 0 before its duration is
	/// reached, 1 once reached, and 2 after GetTriggerOnce has consumed it.
	/// </summary>
	List<float> durationList;
	List<int> triggerList;
	
	/// <summary>
	/// gaugeTimerDefine is the full drain time, gaugeTimer the time left, and gaugeTimerExtend the
	/// seconds queued by AddGaugeTimer until the next drain frame adds them.
	/// </summary>
	float gaugeTimerDefine;
	float gaugeTimer;
	float gaugeTimerExtend;
	
	/// <summary>
	/// Static, so every Skill shares the values written by the latest Awake; PanelHit holds
	/// half-extents, and the edge and corner points are built from it and PanelCenter.
	/// </summary>
	static Vector2 PanelCenter;
	static Vector2 PanelHit;
	static Vector2 PanelLeft;
	static Vector2 PanelRight;
	static Vector2 PanelTop;
	static Vector2 PanelBottom;
	static Vector2 PanelLeftTop;
	static Vector2 PanelLeftBottom;
	static Vector2 PanelRightTop;
	static Vector2 PanelRightBottom;
	
	/// <summary>
	/// Set by StartSkill and cleared by FinishSkill, by Generate, and by the gauge-timed cases once
	/// their trigger 0 fires.
	/// </summary>
	public static bool MaskTouch;
	
	void Awake()
	{
		PanelCenter = new Vector2(0f, 0.13f);
		PanelHit = new Vector2(3.3f, 3.6f);
		
		// Example: PanelLeft = (-3.3, 0.13) and PanelTop = (0, 3.6); the corners ignore
		// PanelCenter's y offset.
		PanelLeft = new Vector2(-PanelHit.x, PanelCenter.y);
		PanelRight = new Vector2(PanelHit.x, PanelCenter.y);
		PanelTop = new Vector2(PanelCenter.x, PanelHit.y);
		PanelBottom = new Vector2(PanelCenter.x, -PanelHit.y);
		
		PanelLeftTop = new Vector2(-PanelHit.x, PanelHit.y);
		PanelLeftBottom = new Vector2(-PanelHit.x, -PanelHit.y);
		PanelRightTop = new Vector2(PanelHit.x, PanelHit.y);
		PanelRightBottom = new Vector2(PanelHit.x, -PanelHit.y);
	}
	
	void Start()
	{
		
	}
	
	void Update()
	{
		if ( CommonController.SystemPause || GameController.GamePause ) return;
		
		switch ( state )
		{
			case stateIdle: return;
			case stateStart:
			{
				// The trigger update runs before UpdateStateActive, so a trigger with duration 0
				// already fires on this first frame.
				timeCurrent = 0f;
				
				ClearHitBlocks();
				
				UpdateStateStart();
				UpdateTriggers();
				
				UpdateStateActive();
				
				state = stateActive;
				
				break;
			}
			case stateActive:
			{
				timeCurrent += GameController.RoundDeltaTime;
				UpdateTriggers();
				
				UpdateStateActive();
				
				break;
			}
		}
	}
	
	/// <summary>
	/// Per-type setup: fills the trigger durations, shows the effect child for the level or "All",
	/// then either zeroes the skill gauge or starts a gauge timer, and plays a one-shot sound. Ids
	/// with no case here keep the single zero-length trigger set by StartSkill.
	/// </summary>
	void UpdateStateStart()
	{
		switch ( skillInfo.skill_type_id )
		{
			case "skl101":
			{
				// With only one duration, index 1 is past the list, so GetTriggerOnce(1) and
				// GetTrigger(1) return true on every frame for this type.
				InitializeTriggers(new float[]{1f});
				
				ActivateLevel();
				
				ResetSkillGauge();
				SoundController.PlayOneShot("se067");
				
				break;
			}
			case "skl102":
			{
				InitializeTriggers(new float[]{0.85f});
				
				ActivateLevel();
				
				ResetSkillGauge();
				SoundController.PlayOneShot("se068");
				
				break;
			}
			case "skl103":
			{
				// Two durations: trigger 0 ends the skill at 1 s, and trigger 1 fires its one-shot
				// at 0.3 s.
				InitializeTriggers(new float[]{1f, 0.3f});
				
				ActivateLevel();
				
				ResetSkillGauge();
				SoundController.PlayOneShot("se069");
				
				break;
			}
			case "skl104":
			{
				InitializeTriggers(new float[]{1.8f, 0.7f});
				
				ActivateLevel();
				
				ResetSkillGauge();
				SoundController.PlayOneShot("se070");
				
				break;
			}
			case "skl105":
			{
				InitializeTriggers(new float[]{1.5f});
				
				ActivateLevel();
				
				ResetSkillGauge();
				SoundController.PlayOneShot("se071");
				
				break;
			}
			case "skl201":
			{
				InitializeTriggers(new float[]{1.2f, 0.5f});
				
				ActivateLevel();
				
				ResetSkillGauge();
				SoundController.PlayOneShot("se072");
				
				break;
			}
			case "skl202":
			{
				InitializeTriggers(new float[]{1.2f, 0.5f});
				
				ActivateLevel();
				
				ResetSkillGauge();
				SoundController.PlayOneShot("se073");
				
				break;
			}
			case "skl203":
			{
				InitializeTriggers(new float[]{1.5f, 0.3f});
				
				Activate("All");
				
				ResetSkillGauge();
				SoundController.PlayOneShot("se074");
				
				break;
			}
			case "skl204":
			{
				InitializeTriggers(new float[]{1.5f, 0.3f});
				
				Activate("All");
				
				ResetSkillGauge();
				SoundController.PlayOneShot("se075");
				
				break;
			}
			case "skl205":
			{
				InitializeTriggers(new float[]{1.3f});
				
				ActivateLevel();
				
				ResetSkillGauge();
				SoundController.PlayOneShot("se076");
				
				break;
			}
			case "skl206":
			{
				InitializeTriggers(new float[]{1.5f, 0.5f});
				
				ActivateLevel();
				
				ResetSkillGauge();
				SoundController.PlayOneShot("se077");
				
				break;
			}
			case "skl207":
			{
				InitializeTriggers(new float[]{1.5f});
				
				ActivateLevel();
				
				// The gauge drains in the active state instead of being reset here; a skill_term
				// of 600 gives 10 seconds. RoundMinimumChain is set back to 3 when the drain ends.
				gaugeTimer = gaugeTimerDefine = skillInfo.skill_term / 60f;
				
				GameController.RoundMinimumChain = 1;
				SoundController.PlayOneShot("se078");
				
				break;
			}
			case "skl208":
			{
				// No InitializeTriggers or effect activation, so StartSkill's single trigger at 0
				// s stays in place.
				SoundController.PlayOneShot("se079");
				
				break;
			}
			case "skl209":
			{
				SoundController.PlayOneShot("se080");
				
				break;
			}
			case "skl210":
			{
				InitializeTriggers(new float[]{1.5f, 1f});
				
				ActivateLevel();
				
				ResetSkillGauge();
				SoundController.PlayOneShot("se081");
				
				break;
			}
			case "skl301":
			{
				InitializeTriggers(new float[]{1.5f});
				
				ActivateLevel();
				
				gaugeTimer = gaugeTimerDefine = skillInfo.skill_term / 60f;
				
				// Doubles skill coins until the gauge drain finishes, when the active case sets it
				// back to 1.
				GameController.RoundSkillCoinMultiply = 2f;
				SoundController.PlayOneShot("se082");
				
				break;
			}
			case "skl302":
			{
				InitializeTriggers(new float[]{1.8f});
				
				ActivateLevel();
				
				ResetSkillGauge();
				SoundController.PlayOneShot("se083");
				
				break;
			}
		}
	}
	
	/// <summary>
	/// Per-frame work for each type. The growing shapes are re-scanned every frame with a ratio
	/// from GetCurrentTimeRatio. AddHitBlock skips duplicates, so the hit list only grows until
	/// trigger 0 breaks or converts it.
	/// </summary>
	void UpdateStateActive()
	{
		float x, y;
		int count;
		
		switch ( skillInfo.skill_type_id )
		{
			case "skl101":
			{
				// The radius grows from 0 to PanelHit.x * value_low / 100 between 0.3 s and 0.45
				// s; for example, value_low 50 gives 1.65. The blocks collected are broken at 1 s.
				AddHitBlocksCircle(GetCurrentTimeRatio(0.3f, 0.45f), PanelCenter, PanelCenter, 0f, PanelHit.x * skillInfo.value_low/100f);
				
				if ( GetTrigger(0) ) FinishSkillWithBreak();
				
				break;
			}
			case "skl102":
			{
				// The variant comes from the fourth column of this skill's master row, the same
				// value ActivateLevel uses to pick the "Lv" child.
				switch ( CommonController.MasterSkills[skillInfo.skill_id][3] )
				{
					case "1":
					{
						x = PanelHit.x * skillInfo.value_low/100f;
						y = PanelHit.y * skillInfo.value_high/100f;
						
						if ( GetTriggerOnce(1) )
						{
							// A full-height vertical strip whose half-width grows from 0 to x;
							// value_low 20 gives x = 0.66, so the strip ends 1.32 wide.
							AddHitBlocksSquare(GetCurrentTimeRatio(0.3f, 0.45f), PanelCenter, PanelCenter, new Vector2(0f, PanelHit.y), new Vector2(x, PanelHit.y));
						}
						
						if ( GetTrigger(0) ) FinishSkillWithBreak();
						
						break;
					}
					case "2":
					{
						x = PanelHit.x * skillInfo.value_low/100f;
						y = PanelHit.y * skillInfo.value_high/100f;
						
						if ( GetTriggerOnce(1) )
						{
							AddHitBlocksSquare(GetCurrentTimeRatio(0.3f, 0.45f), PanelCenter, PanelCenter, new Vector2(0f, PanelHit.y), new Vector2(x, PanelHit.y));
							// The same growth on the other axis adds a full-width horizontal strip
							// of half-height y, making a cross.
							AddHitBlocksSquare(GetCurrentTimeRatio(0.3f, 0.45f), PanelCenter, PanelCenter, new Vector2(PanelHit.x, 0f), new Vector2(PanelHit.x, y));
						}
					
						if ( GetTrigger(0) ) FinishSkillWithBreak();
						
						break;
					}
					case "3":
					{
						x = PanelHit.x * skillInfo.value_low/100f;
						y = PanelHit.y * skillInfo.value_high/100f;
						
						// The two vertical strips sit at ±x/2, each with half-width x, so together
						// they cover |dx| ≤ 1.5x; x = 0.66 gives a band reaching 0.99 either side.
						float x2 = x/2f;
						
						if ( GetTriggerOnce(1) )
						{
							AddHitBlocksSquare(GetCurrentTimeRatio(0.3f, 0.45f), PanelCenter+new Vector2(-x2, 0f), PanelCenter+new Vector2(-x2, 0f), new Vector2(0f, PanelHit.y), new Vector2(x, PanelHit.y));
							AddHitBlocksSquare(GetCurrentTimeRatio(0.3f, 0.45f), PanelCenter+new Vector2(x2, 0f), PanelCenter+new Vector2(x2, 0f), new Vector2(0f, PanelHit.y), new Vector2(x, PanelHit.y));
							AddHitBlocksSquare(GetCurrentTimeRatio(0.3f, 0.45f), PanelCenter, PanelCenter, new Vector2(PanelHit.x, 0f), new Vector2(PanelHit.x, y));
						}
					
						if ( GetTrigger(0) ) FinishSkillWithBreak();
						
						break;
					}
					case "4":
					{
						x = PanelHit.x * skillInfo.value_low/100f;
						y = PanelHit.y * skillInfo.value_high/100f;
						
						float x2 = x/2f;
						float y2 = y/2f;
						
						if ( GetTriggerOnce(1) )
						{
							AddHitBlocksSquare(GetCurrentTimeRatio(0.3f, 0.45f), PanelCenter+new Vector2(-x2, 0f), PanelCenter+new Vector2(-x2, 0f), new Vector2(0f, PanelHit.y), new Vector2(x, PanelHit.y));
							AddHitBlocksSquare(GetCurrentTimeRatio(0.3f, 0.45f), PanelCenter+new Vector2(x2, 0f), PanelCenter+new Vector2(x2, 0f), new Vector2(0f, PanelHit.y), new Vector2(x, PanelHit.y));
							AddHitBlocksSquare(GetCurrentTimeRatio(0.3f, 0.45f), PanelCenter+new Vector2(0f, -y2), PanelCenter+new Vector2(0f, -y2), new Vector2(PanelHit.x, 0f), new Vector2(PanelHit.x, y));
							AddHitBlocksSquare(GetCurrentTimeRatio(0.3f, 0.45f), PanelCenter+new Vector2(0f, y2), PanelCenter+new Vector2(0f, y2), new Vector2(PanelHit.x, 0f), new Vector2(PanelHit.x, y));
						}
					
						if ( GetTrigger(0) ) FinishSkillWithBreak();
						
						break;
					}
				}
				break;
			}
			case "skl103":
			{
				x = PanelHit.x * skillInfo.value_low/100f;
				
				// The two diagonals start 1.65 either side of the top centre and end mirrored at
				// the bottom, forming an X with horizontal half-width x.
				float x2 = PanelHit.x * 0.5f;
				
				if ( GetTriggerOnce(1) )
				{
					AddHitBlocksParallelogramVertical(PanelTop+new Vector2(-x2, 0), PanelBottom+new Vector2(x2, 0), x);
					AddHitBlocksParallelogramVertical(PanelTop+new Vector2(x2, 0), PanelBottom+new Vector2(-x2, 0), x);
				}
				
				if ( GetTrigger(0) ) FinishSkillWithBreak();
				
				break;
			}
			case "skl104":
			{
				// Random.Range with ints excludes its maximum, so +1 makes value_high possible;
				// the size bounds 0, 0 limit picks to blocks of Size 0.
				if ( GetTriggerOnce(1) ) AddHitBlocksRandom(Random.Range(skillInfo.value_low, skillInfo.value_high+1), 0, 0);
				
				if ( GetTrigger(0) ) FinishSkillWithBreak();
				
				break;
			}
			case "skl105":
			{
				y = PanelHit.y * skillInfo.value_low/100f;
				
				// The centre moves from the left edge to the centre while the half-width grows
				// from 0 to 3.3. This sweeps a band along the bottom; value_low 50 gives y = 1.8,
				// so the band covers y from -3.6 to 0.
				AddHitBlocksSquare(GetCurrentTimeRatio(0.5f, 0.65f), PanelLeftBottom+new Vector2(0, y), PanelLeftBottom+new Vector2(PanelHit.x, y), new Vector2(0f, y), new Vector2(PanelHit.x, y));
				
				if ( GetTrigger(0) ) FinishSkillWithBreak();
				
				break;
			}
			case "skl201":
			{
				// Only the count is chosen here. At trigger 0 the selection is converted rather
				// than broken, so this case calls FinishSkill and not FinishSkillWithBreak.
				if ( GetTriggerOnce(1) ) GameController.AddRandomBlocks(GameController.SelectedBlockListSkill, Random.Range(skillInfo.value_low, skillInfo.value_high+1), 0, 0);
				
				if ( GetTrigger(0) )
				{
					GameController.ChangeBombSkillBlockList();
					
					FinishSkill();
				}
				
				break;
			}
			case "skl202":
			{
				if ( GetTriggerOnce(1) ) GameController.AddRandomBlocks(GameController.SelectedBlockListSkill, Random.Range(skillInfo.value_low, skillInfo.value_high+1), 0, 0);
				
				if ( GetTrigger(0) )
				{
					GameController.ChangeSpecialBombSkillBlockList();
					
					FinishSkill();
				}
				
				break;
			}
			case "skl203":
			{
				if ( GetTriggerOnce(1) ) GameController.MakeGiganticSkillBlockList(Random.Range(skillInfo.value_low, skillInfo.value_high+1));
				
				// Called every frame with a ratio that goes from 0 to 1 between 0.3 s and 0.8 s,
				// so processing is spread over that window.
				GameController.ProcessGiganticSkillBlockList(GetCurrentTimeRatio(0.3f, 0.8f));
				
				if ( GetTrigger(0) )
				{
					GameController.SelectedBlockListSkill.Clear();
					
					FinishSkill();
				}
				
				break;
			}
			case "skl204":
			{
				if ( GetTriggerOnce(1) )
				{
					// The bomb list takes its share first, and the number it returns is
					// subtracted: a count of 5 with 2 returned leaves 3 for the plain gigantic
					// list.
					count = Random.Range(skillInfo.value_low, skillInfo.value_high+1);
					
					count -= GameController.MakeGiganticSkillBombBlockList(count);
					
					GameController.MakeGiganticSkillBlockList(count);
				}
				
				GameController.ProcessGiganticSkillBlockList(GetCurrentTimeRatio(0.3f, 0.8f));
				GameController.ProcessGiganticSkillBombBlockList(GetCurrentTimeRatio(0.3f, 0.8f));
				
				if ( GetTrigger(0) )
				{
					GameController.SelectedBlockListSkill.Clear();
					GameController.SelectedBombBlockListSkill.Clear();
					
					FinishSkill();
				}
				
				break;
			}
			case "skl205":
			{
				if ( GetTrigger(0) )
				{
					// Adds skill_term / 60 seconds to the round timer once, at 1.3 s.
					GameController.AddTimer(skillInfo.skill_term/60f, true);
					
					FinishSkill();
				}
				
				break;
			}
			case "skl206":
			{
				if ( GetTriggerOnce(1) )
				{
					GameController.MakeRandomTypeSkillBlockList();
				}
				
				if ( GetTrigger(0) )
				{
					GameController.ChangeRandomOneTypeSkillBlockList();
					
					FinishSkill();
				}
				
				break;
			}
			case "skl207":
			{
				// After 1.5 s, every frame folds any queued extension into the time left and then
				// drains it. The skill ends on the frame the gauge reaches exactly 0.
				if ( GetTrigger(0) )
				{
					MaskTouch = false;
					
					if ( gaugeTimerExtend > 0 )
					{
						gaugeTimer += gaugeTimerExtend;
						
						gaugeTimerExtend = 0;
					}
					
					if ( DecreaseSkillGauge() )
					{
						GameController.RoundMinimumChain = 3;
						
						FinishSkill();
					}
				}
				
				break;
			}
			case "skl208":
			{
				// Ends on the first active frame, which is the start frame itself.
				FinishSkill();
				
				break;
			}
			case "skl209":
			{
				FinishSkill();
				
				break;
			}
			case "skl210":
			{
				// value_low is passed to SortAllBlocks at 1 s, and the skill ends at 1.5 s.
				if ( GetTriggerOnce(1) ) GameController.SortAllBlocks(skillInfo.value_low);
				
				if ( GetTrigger(0) ) FinishSkill();
				
				break;
			}
			case "skl301":
			{
				if ( GetTrigger(0) )
				{
					MaskTouch = false;
					
					if ( gaugeTimerExtend > 0 )
					{
						gaugeTimer += gaugeTimerExtend;
						
						gaugeTimerExtend = 0;
					}
					
					if ( DecreaseSkillGauge() )
					{
						GameController.RoundSkillCoinMultiply = 1f;
						
						FinishSkill();
					}
				}
				
				break;
			}
			case "skl302":
			{
				if ( GetTrigger(0) )
				{
					MaskTouch = false;
					
					GameController.RoundFeverCharge = 1f;
					
					FinishSkill();
				}
				
				break;
			}
		}
	}
	
	/// <summary>
	/// The object is deactivated before it is activated, so an effect that is already showing is
	/// switched off and on again.
	/// </summary>
	void Activate(string name)
	{
		Utility.ActivateGameObject(skillInfo.skill_type_id, name, false);
		Utility.ActivateGameObject(skillInfo.skill_type_id, name, true);
	}
	
	void ActivateLevel()
	{
		// For example, a level column of "3" activates the child named "Lv3".
		Activate("Lv"+CommonController.MasterSkills[skillInfo.skill_id][3]);
	}
	
	/// <summary>
	/// Each call replaces both lists. Negative durations become -1, which UpdateTriggers never
	/// fires, so GetTrigger stays false for them.
	/// </summary>
	void InitializeTriggers(float[] durationArray)
	{
		durationList = new List<float>();
		triggerList = new List<int>();
		
		foreach ( float d in durationArray )
		{
			float _d = d;
			
			if ( d < 0 ) _d = -1;
			
			durationList.Add(_d);
			triggerList.Add(0);
		}
	}
	
	void UpdateTriggers()
	{
		for ( int i=0; i<durationList.Count; i++ )
		{
			// Only entries still at 0 can change, so a trigger consumed to 2 never goes back to 1.
			if ( triggerList[i] == 0 )
			{
				if ( durationList[i] >= 0 && durationList[i] <= timeCurrent ) triggerList[i] = 1;
			}
		}
	}
	
	bool GetTrigger(int number)
	{
		// An index past the list counts as fired, so cases can ask for trigger 1 even when their
		// setup defined only one duration.
		if ( number >= triggerList.Count ) return true;
		return triggerList[number] == 1;
	}
	
	bool GetTriggerOnce(int number)
	{
		if ( number >= triggerList.Count ) return true;
		
		// Returns true on exactly one call after the trigger fires; the entry is marked 2 so later
		// calls return false.
		if ( triggerList[number] == 1 )
		{
			triggerList[number] = 2;
			return true;
		}
		
		return false;
	}
	
	void ResetSkillGauge()
	{
		GameController.RoundSkillCharge = 0f;
	}
	
	bool DecreaseSkillGauge()
	{
		// Drains only while the round timer is running and round touch is not masked, and clamps
		// at 0 so the exact-zero check below can become true.
		if ( GameController.RoundTimer > 0 && GameController.RoundMaskTouch == false )
		{
			gaugeTimer -= GameController.RoundDeltaTime;
			
			if ( gaugeTimer < 0 ) gaugeTimer = 0;
		}
		
		// Publishes the fraction of time left: 2.5 of 10 seconds gives a charge of 0.25.
		GameController.RoundSkillCharge = gaugeTimer / gaugeTimerDefine;
		
		return gaugeTimer == 0;
	}
	
	float GetCurrentTimeRatio(float start, float end)
	{
		// The result is clamped to 0..1, so a shape holds its start value before the window and
		// its end value after it.
		float ratio = Utility.GetRatioByValue(timeCurrent, start, end);
		
		if ( ratio < 0 ) ratio = 0;
		if ( ratio > 1 ) ratio = 1;
		
		return ratio;
	}
	
	void ClearHitBlocks()
	{
		// The list belongs to GameController and is shared with its break, convert and gigantic
		// calls.
		GameController.SelectedBlockListSkill.Clear();
	}
	
	void AddHitBlock(Block block)
	{
		// The duplicate check keeps coins from being generated again when a shape re-scans the
		// same block on a later frame. The coin count is computed from the list after the new
		// block is added.
		if ( GameController.SelectedBlockListSkill.Contains(block) == false )
		{
			GameController.SelectedBlockListSkill.Add(block);
			
			block.GenerateCoin(GameController.GetChainCoinCountEach(GameController.SelectedBlockListSkill, 0));
		}
	}
	
	void AddHitBlocksSquare(Vector2 center, Vector2 hit)
	{
		// A zero extent returns early; the growing shapes start at 0, so their first frames scan
		// nothing.
		if ( hit.x == 0 || hit.y == 0 ) return;
		
		GameObject[] arr = GameObject.FindGameObjectsWithTag("Block");
		
		foreach ( GameObject obj in arr )
		{
			Block block = obj.GetComponent<Block>();
			
			// Blocks that are already breaking are left out of every shape.
			if ( block.CheckBreaking() == false )
			{
				if ( Mathf.Abs(block.transform.position.x - center.x) <= hit.x )
				{
					if ( Mathf.Abs(block.transform.position.y - center.y) <= hit.y )
					{
						AddHitBlock(block);
					}
				}
			}
		}
	}
	
	void AddHitBlocksSquare(float ratio, Vector2 centerStart, Vector2 centerEnd, Vector2 hitStart, Vector2 hitEnd)
	{
		// Interpolates both the centre and the half-extents by the same ratio.
		AddHitBlocksSquare(Utility.GetValueByRatio(ratio, centerStart, centerEnd), Utility.GetValueByRatio(ratio, hitStart, hitEnd));
	}
	
	void AddHitBlocksParallelogramVertical(Vector2 top, Vector2 bottom, float width)
	{
		if ( width == 0 ) return;
		
		GameObject[] arr = GameObject.FindGameObjectsWithTag("Block");
		
		foreach ( GameObject obj in arr )
		{
			Block block = obj.GetComponent<Block>();
			
			if ( block.CheckBreaking() == false )
			{
				// Finds where the block's height falls between bottom and top, then tests its
				// horizontal distance from the slanted centre line. In skl103, a block at y = 0
				// gets ratio 0.5, which puts the line at x = 0.
				float ratio = Utility.GetRatioByValue(block.transform.position.y, bottom.y, top.y);
				
				if ( ratio >= 0f && ratio <= 1f )
				{
					float x = Utility.GetValueByRatio(ratio, bottom.x, top.x);
					
					if ( Mathf.Abs(block.transform.position.x - x) <= width )
					{
						AddHitBlock(block);
					}
				}
			}
		}
	}
	
	void AddHitBlocksParallelogramHorizontal(Vector2 left, Vector2 right, float height)
	{
		if ( height == 0 ) return;
		
		GameObject[] arr = GameObject.FindGameObjectsWithTag("Block");
		
		foreach ( GameObject obj in arr )
		{
			Block block = obj.GetComponent<Block>();
			
			if ( block.CheckBreaking() == false )
			{
				// Same test with the axes swapped: the span runs along x, and height is the
				// vertical tolerance from the slanted line.
				float ratio = Utility.GetRatioByValue(block.transform.position.x, left.x, right.x);
				
				if ( ratio >= 0f && ratio <= 1f )
				{
					float y = Utility.GetValueByRatio(ratio, left.y, right.y);
					
					if ( Mathf.Abs(block.transform.position.y - y) <= height )
					{
						AddHitBlock(block);
					}
				}
			}
		}
	}

	void AddHitBlocksCircle(Vector2 center, float radius)
	{
		if ( radius == 0 ) return;
		
		// Squared distances are compared, so no square root is needed.
		float radius2 = radius * radius;
		
		GameObject[] arr = GameObject.FindGameObjectsWithTag("Block");
		
		foreach ( GameObject obj in arr )
		{
			Block block = obj.GetComponent<Block>();
			
			if ( block.CheckBreaking() == false )
			{
				float x = block.transform.position.x - center.x;
				float y = block.transform.position.y - center.y;
				
				if ( x*x + y*y <= radius2 )
				{
					AddHitBlock(block);
				}
			}
		}
	}
	
	void AddHitBlocksCircle(float ratio, Vector2 centerStart, Vector2 centerEnd, float radiusStart, float radiusEnd)
	{
		AddHitBlocksCircle(Utility.GetValueByRatio(ratio, centerStart, centerEnd), Utility.GetValueByRatio(ratio, radiusStart, radiusEnd));
	}
	
	void AddHitBlocksEllipse(Vector2 center, Vector2 radius)
	{
		if ( radius.x == 0 || radius.y == 0 ) return;
		
		float radiusX2 = radius.x * radius.x;
		float radiusY2 = radius.y * radius.y;
		
		GameObject[] arr = GameObject.FindGameObjectsWithTag("Block");
		
		foreach ( GameObject obj in arr )
		{
			Block block = obj.GetComponent<Block>();
			
			if ( block.CheckBreaking() == false )
			{
				float x = block.transform.position.x - center.x;
				float y = block.transform.position.y - center.y;
				
				// The standard ellipse test: the normalised squared offsets must sum to at most 1.
				if ( x*x/radiusX2 + y*y/radiusY2 <= 1 )
				{
					AddHitBlock(block);
				}
			}
		}
	}
	
	void AddHitBlocksEllipse(float ratio, Vector2 centerStart, Vector2 centerEnd, Vector2 radiusStart, Vector2 radiusEnd)
	{
		AddHitBlocksEllipse(Utility.GetValueByRatio(ratio, centerStart, centerEnd), Utility.GetValueByRatio(ratio, radiusStart, radiusEnd));
	}
	
	void AddHitBlocksRandom(int count, int sizeMin, int sizeMax)
	{
		GameObject[] arr = GameObject.FindGameObjectsWithTag("Block");
		
		List<Block> blockList = new List<Block>();
		
		foreach ( GameObject obj in arr )
		{
			Block block = obj.GetComponent<Block>();
			
			// Candidates are filtered by breaking state and size, shuffled, and the first count
			// are taken; count is capped at the number of candidates.
			if ( block.CheckBreaking() == false && block.Size >= sizeMin && block.Size <= sizeMax ) blockList.Add(block);
		}
		
		Utility.ShuffleList(ref blockList);
		
		if ( count > blockList.Count ) count = blockList.Count;
		
		for ( int i=0; i<count; i++ )
		{
			AddHitBlock(blockList[i]);
		}
	}
	
	public void StartSkill()
	{
		// Ignored unless idle, so a running skill cannot be restarted, and the skill button is
		// disabled until FinishSkill enables it again.
		if ( state == stateIdle )
		{
			MaskTouch = true;
			state = stateStart;
			
			// Gives the lists a value before the start frame; UpdateStateStart replaces them for
			// every type that calls InitializeTriggers.
			InitializeTriggers(new float[]{0f});
			
			gaugeTimerExtend = 0f;
			
			SceneController.Current.ActivateButton("Btn_Gauge_Skillattack", false);
			
			if ( debug )
			{
				Utility.DebugPrint(debugHeader, "Skill Started");
			}
		}
	}
	
	public void FinishSkill()
	{
		// The trigger lists and timeCurrent are left as they are; the next start frame resets
		// them.
		MaskTouch = false;
		state = stateIdle;
		
		SceneController.Current.ActivateButton("Btn_Gauge_Skillattack", true);
		
		if ( debug )
		{
			Utility.DebugPrint(debugHeader, "Skill Finished");
		}
	}
	
	public void FinishSkillWithBreak()
	{
		// Breaks the blocks collected by the hit shapes before going idle.
		GameController.BreakSkillBlockList();
		
		FinishSkill();
	}
	
	public bool CheckActive()
	{
		return ( state == stateActive );
	}
	
	public void AddGaugeTimer(float second)
	{
		// Extensions add up until a gauge-timed case folds them into gaugeTimer after its trigger
		// 0.
		gaugeTimerExtend += second;
	}
	
	public static Skill Generate(DB_t_user_skills skillInfo)
	{
		// Builds the skill object, attaches the effect group for the type as a child, and switches
		// off the group's children so that Activate or ActivateLevel chooses which one is shown.
		// The skill starts idle.
		Skill skill = Utility.MakeInstance<Skill>("Prefab/Skill");
		
		skill.skillInfo = skillInfo;
		
		skill.skillObject = Utility.MakeInstance("FXGroup/"+skillInfo.skill_type_id);
		skill.skillObject.SetActive(true);
		Utility.ActivateChildObjectAll(skillInfo.skill_type_id, string.Empty, false);
		
		skill.skillObject.transform.SetParent(skill.transform);
		
		MaskTouch = false;
		
		skill.state = stateIdle;
		
		return skill;
	}
	
	public static void FinishAll()
	{
		
	}
}
