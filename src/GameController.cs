/*
 * Runs one puzzle round: a 7-by-8 board of blocks that the player links by dragging, chains that
 * break, bombs, fever, skills, an optional invasion titan and a timed switch from the character
 * phase to the titan phase. All round state is static, so blocks, bombs, skills and the result
 * request read and change it through the public members. Update drives everything in a fixed
 * order: start check, pause check, timers, fever, refill, touch, skill, hints, combo and HUD.
 * StartRound always calls Finish first, so leftovers from an earlier round never mix in.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The puzzle round. It sits on the element prefab of the "Game" process and keeps the round in
/// static state, so the round goes on while the game pauses, prompts or offers a continue. A
/// round starts when Games/start/ (or its invasion twin) has just been read.
/// </summary>
public class GameController : MonoBehaviour
{
	// デバッグ情報を表示するか否か
	public static bool debug = true;
	/// <summary>
	/// Prefix handed to Utility.DebugPrint for this class's log lines.
	/// </summary>
	private static string debugHeader = "[GameController] ";

	//
	// 定数
	//
	// 盤面の列数と行数
	private const int ColumnCount = 7;
	/// <summary>
	/// Cells are numbered row by row from 0, with column = cell % 7 and row = cell / 7, giving 56
	/// cells.
	/// </summary>
	private const int RowCount = 8;
	// 盤面の中心と升目の間隔(ゲーム座標)
	private static readonly Vector2 FieldCenter = new Vector2(0.0f, 0.13f);
	private const float CellWidth = 0.9f;
	private const float CellHeight = 0.86f;
	// ブロックの種類(0～4:色、5:特別、6:大型巨人、7:イベント巨人)
	private const int KindCount = 8;
	private const int KindSpecial = 5;
	private const int KindBigTitan = 6;
	private const int KindEventTitan = 7;
	/// <summary>
	/// Size dimension of RoundPhaseBlockCount; MakePhaseInfo reports sizes 0 to 5.
	/// </summary>
	private const int SizeCount = 6;
	// 特別なブロックが出る確率(%)
	private const int SpecialBlockPercent = 3;
	// 爆弾を残す連鎖数
	private const int BombChainCount = 7;
	// 爆弾の効果範囲
	private const float BombRadius = 1.6f;
	// 爆弾の効果(秒、スコア、コイン)
	private const float BombTimeSecond = 3.0f;
	private const int BombScore = 1000;
	private const int BombCoin = 10;
	// 新しいブロックが落ちてくるまでの待ちフレーム
	private const int SpawnWait = 10;
	// フィーバーの秒数
	private const float FeverSecond = 10.0f;
	// ヒントを出すまでの秒数
	private const float HelpSecond = 5.0f;
	// コンボとみなす連鎖の間隔(秒)
	private const float ComboSecond = 2.0f;
	// 演出中の操作禁止時間(秒)
	private const float DemoSecond = 1.0f;
	// ラウンド中のコンティニュー回数
	private const int ContinueCountMax = 3;
	// 連鎖の効果音の番号(1つ目)
	private const int SeNumberChain = 15;

	//
	// ラウンドの状態(他のクラスから参照される)
	//
	public static bool GamePause;
	/// <summary>
	/// Seconds left in the round; after it reaches 0 it stays at 0 and RoundEndTimer counts on
	/// instead.
	/// </summary>
	public static float RoundTimer;
	public static float RoundEndTimer;
	/// <summary>
	/// Zero while paused, so anything scaled by it stands still too.
	/// </summary>
	public static float RoundDeltaTime;
	public static int RoundScore;
	/// <summary>
	/// Set to ContinueCountMax at the start of each round.
	/// </summary>
	public static int RoundContinueCount;
	public static int RoundPhase;
	/// <summary>
	/// Indexed [phase, kind, size]; nothing in this class adds to it, and MakePhaseInfo reports its
	/// non-zero entries.
	/// </summary>
	public static int[,,] RoundPhaseBlockCount = new int[2, KindCount, SizeCount];
	public static int[,] RoundPhaseBombCount = new int[2, BombBlock.CountOfType];
	public static bool RoundFeverActive;
	public static float RoundFeverCharge;
	public static float RoundSkillCharge;
	public static float RoundSkillCoinMultiply = 1.0f;
	/// <summary>
	/// Shortest chain that breaks on release; it also floors the bomb chain length set by items and
	/// sets the hint group size. Finish puts it back to 3.
	/// </summary>
	public static int RoundMinimumChain = 3;
	/// <summary>
	/// Update recomputes it every unpaused frame: true once time is up or while a demo runs.
	/// </summary>
	public static bool RoundMaskTouch;
	public static float RoundHelpDisplayTimer;
	public static bool RoundInvasionAppeared;
	public static int RoundInvasionAppearCount;
	public static int RoundInvasionDefeatCount;
	public static int RoundInvasionItemDrop;
	public static int RoundInvasionTitanIndex;
	/// <summary>
	/// Every block spawned this round, including ones still breaking, which most searches skip
	/// through CheckBreaking.
	/// </summary>
	public static List<Block> BlockList = new List<Block>();
	/// <summary>
	/// The chain being dragged, in order, with the lead block last.
	/// </summary>
	public static List<Block> SelectedBlockList = new List<Block>();
	/// <summary>
	/// Filled by the Make… methods and then used and cleared by the Change…, Break… and Process…
	/// methods, so skills must call them in pairs.
	/// </summary>
	public static List<Block> SelectedBlockListSkill = new List<Block>();
	public static List<BombBlock> SelectedBombBlockListSkill = new List<BombBlock>();

	//
	// ラウンドの内部状態
	//
	private static bool roundActive;
	/// <summary>
	/// RoundTimer value at which phase 1 begins; RoundTimer starts at training time plus this, so
	/// the training part always runs first.
	/// </summary>
	private static float titanModeTime;
	private static float roundTime;
	private static float demoTimer;
	private static float feverTimer;
	private static float comboTimer;
	private static int comboCount;
	/// <summary>
	/// Serial number for each new block and bomb; it is never reset, so numbers keep rising across
	/// rounds.
	/// </summary>
	private static int blockNumber;
	private static int bombChainCount;
	/// <summary>
	/// Number of kinds phase 0 spawns, at most five and lowered by item_007.
	/// </summary>
	private static int kindCount;
	private static int roundCoin;
	private static int[] phaseScore = new int[2];
	private static int[] phaseCoin = new int[2];
	private static int[] phaseMaxChain = new int[2];
	private static int[] phaseMaxCombo = new int[2];
	private static int[] phaseFeverCount = new int[2];
	private static int[] phaseSkillCount = new int[2];
	private static int[] phaseExpBombCount = new int[2];
	/// <summary>
	/// One flag per tutorial trigger, so each fires at most once a round.
	/// </summary>
	private static bool[] tutorialTriggered = new bool[2];
	// 升目毎のブロックまたは爆弾と、それが置かれた升目
	private static Component[] cells = new Component[ColumnCount * RowCount];
	/// <summary>
	/// Reverse of cells: the cell a block or bomb sits in now. After Occupy moves a block, its old
	/// cell entry still points at it, and this map is how that cell is known to be free.
	/// </summary>
	private static Dictionary<Component, int> cellOf = new Dictionary<Component, int>();
	private static List<BombBlock> bombList = new List<BombBlock>();
	private static List<BombBlock> lastBonusBombList = new List<BombBlock>();
	private static List<Block> helpBlockList = new List<Block>();
	private static List<GameObject> effectList = new List<GameObject>();
	// 種類毎のキャラクター/巨人ID(フェーズ、種類)
	private static string[,] kindId = new string[2, KindCount];
	// キャラクター/巨人ID毎のスコア
	private static Dictionary<string, int> blockScore = new Dictionary<string, int>();
	/// <summary>
	/// Made on demand and kept across rounds; Finish resets cursor and the chain displays but
	/// destroys skill, which StartRound builds again.
	/// </summary>
	private static Skill skill;
	private static BlockCursor cursor;
	private static ChainNumber chainNumber;
	private static ChainResult chainResult;

	void Update()
	{
		// Games/start/ has just been read: a new round. Coming back from a pause, a prompt or a
		// continue finds the flag cleared, and the round goes on.
		if(ResponseGamesStart.Loaded) {
			// Cleared first so one start reply begins exactly one round.
			ResponseGamesStart.Loaded = false;
			StartRound();
		}
		// Nothing runs between Finish and the next start.
		if(!roundActive) return;

		if(CommonController.SystemPause || GamePause) {
			RoundDeltaTime = 0.0f;
			return;
		}
		RoundDeltaTime = Time.deltaTime;
		roundTime += RoundDeltaTime;

		// 制限時間
		if(RoundTimer > 0.0f) {
			RoundTimer -= RoundDeltaTime;
			// Checking RoundPhase makes the switch to titans happen only once, however far the
			// timer falls.
			if(RoundTimer <= titanModeTime && RoundPhase == 0) {
				ChangePhase();
			}
			if(RoundTimer <= 0.0f) {
				RoundTimer = 0.0f;
				// At time-up a half-drawn chain is dropped, not broken.
				ResetCurrentOperation();
				SoundController.PlayOneShot("se058");
			}
		}
		else {
			// After time-up the round keeps updating fever, touch masking, hints and HUD, while
			// FillCells stops refilling.
			RoundEndTimer += RoundDeltaTime;
		}
		if(demoTimer > 0.0f) demoTimer -= RoundDeltaTime;
		// Touch is blocked after time-up and during the one-second demo of a phase change or
		// continue.
		RoundMaskTouch = RoundTimer <= 0.0f || demoTimer > 0.0f;

		UpdateFever();
		// Refill runs before touch so cells emptied earlier already hold blocks when touches are
		// tested.
		FillCells();
		UpdateTouch();
		UpdateSkill();
		UpdateHelp();
		if(comboTimer > 0.0f) comboTimer -= RoundDeltaTime;
		DisplayHud();
	}

	//
	// ラウンドの開始と終了
	//

	// ラウンドを開始する
	private static void StartRound()
	{
		// Returns leftovers to the pool and resets shared flags before the new values are set.
		Finish();
		if(debug) Utility.DebugPrint(debugHeader, "Start Round");
		roundActive = true;
		RoundScore = roundCoin = 0;
		RoundPhase = 0;
		RoundEndTimer = roundTime = demoTimer = feverTimer = comboTimer = 0.0f;
		RoundContinueCount = ContinueCountMax;
		RoundPhaseBlockCount = new int[2, KindCount, SizeCount];
		RoundPhaseBombCount = new int[2, BombBlock.CountOfType];
		phaseScore = new int[2];
		phaseCoin = new int[2];
		phaseMaxChain = new int[2];
		phaseMaxCombo = new int[2];
		phaseFeverCount = new int[2];
		phaseSkillCount = new int[2];
		phaseExpBombCount = new int[2];
		tutorialTriggered = new bool[2];
		RoundFeverCharge = RoundSkillCharge = RoundHelpDisplayTimer = 0.0f;
		RoundInvasionAppeared = false;
		RoundInvasionAppearCount = RoundInvasionDefeatCount = RoundInvasionItemDrop = RoundInvasionTitanIndex = 0;
		comboCount = 0;

		// 種類毎のキャラクターと巨人
		kindId = new string[2, KindCount];
		blockScore = new Dictionary<string, int>();
		DBC_block block = ResponseGamesStart.Block;
		// Up to five characters fill kinds 0–4 of phase 0 and up to five titans fill kinds 0–4 of
		// phase 1; extra entries are ignored. blockScore is keyed by id, so a repeated id keeps
		// the later score.
		for(int i = 0; i < block.CharaBlockInfo.CharaArray.Count && i < KindSpecial; i++) {
			kindId[0, i] = block.CharaBlockInfo.CharaArray[i].character_id;
			blockScore[kindId[0, i]] = block.CharaBlockInfo.CharaArray[i].score;
		}
		for(int i = 0; i < block.TitanBlockInfo.TitanArray.Count && i < KindSpecial; i++) {
			kindId[1, i] = block.TitanBlockInfo.TitanArray[i].titan_id;
			blockScore[kindId[1, i]] = block.TitanBlockInfo.TitanArray[i].titan_score;
		}
		// Only the first special character and the first big titan are used, at kinds 5 and 6.
		if(block.CharaBlockInfo.SpCharaArray.Count > 0) {
			kindId[0, KindSpecial] = block.CharaBlockInfo.SpCharaArray[0].character_id;
			blockScore[kindId[0, KindSpecial]] = block.CharaBlockInfo.SpCharaArray[0].score;
		}
		if(block.TitanBlockInfo.SpTitanArray.Count > 0) {
			kindId[1, KindBigTitan] = block.TitanBlockInfo.SpTitanArray[0].titan_id;
			blockScore[kindId[1, KindBigTitan]] = block.TitanBlockInfo.SpTitanArray[0].titan_score;
		}
		DBC_onslaughtTitan onslaught = ResponseGamesStart.OnslaughtTitan;
		if(onslaught != null) {
			// The invasion titan takes kind 7 in both phases and joins blockScore like the others.
			kindId[0, KindEventTitan] = kindId[1, KindEventTitan] = onslaught.titan_id;
			blockScore[onslaught.titan_id] = onslaught.titan_score;
			foreach(DBC_titanOnslaught titanOnslaught in ResponseToppages.TitanOnslaughtArray) {
				if(titanOnslaught.titan_onslaught_id == onslaught.titan_onslaught_id) {
					// Characters after the first three of the matching icon id are parsed as a
					// 1-based number and stored 0-based; int.Parse throws if that part is not a
					// number.
					RoundInvasionTitanIndex = int.Parse(titanOnslaught.titan_onslaught_icon_id.Substring(3)) - 1;
				}
			}
		}

		// 選ばれたアイテムの効果
		float trainingTime = ResponseGamesStart.Puzzle.time_training_mode;
		titanModeTime = ResponseGamesStart.Puzzle.time_titan_mode;
		bombChainCount = BombChainCount;
		kindCount = Mathf.Min(KindSpecial, block.CharaBlockInfo.CharaArray.Count);
		// Each item changes the round by its effect_value, and repeated items stack. item_004
		// shortens the bomb chain but not below RoundMinimumChain, so 7 with effect 5 gives max(3,
		// 2) = 3. item_005 and item_006 add seconds to the two phases, and item_007 removes
		// phase-0 kinds but keeps at least 2.
		foreach(DB_t_user_items item in ResponseGamesStart.ItemArray ?? new List<DB_t_user_items>()) {
			switch(item.item_id) {
			case "item_004":
				bombChainCount = Mathf.Max(RoundMinimumChain, bombChainCount - item.effect_value);
				break;
			case "item_005":
				trainingTime += item.effect_value;
				break;
			case "item_006":
				titanModeTime += item.effect_value;
				break;
			case "item_007":
				kindCount = Mathf.Max(2, kindCount - item.effect_value);
				break;
			}
		}
		// For example, 60 training and 30 titan seconds give 90, and phase 1 begins when 30
		// remain.
		RoundTimer = trainingTime + titanModeTime;

		// 盤面の生成
		if(cursor == null) {
			cursor = Utility.MakeInstance<BlockCursor>("Prefab/BlockCursor");
			chainNumber = ChainNumber.Initialize();
			chainResult = ChainResult.Initialize();
		}
		cursor.Initialize();
		// The first fill places blocks with pause 0; later refills pass SpawnWait.
		for(int cell = 0; cell < cells.Length; cell++) {
			SpawnBlock(cell, 0);
		}
		skill = Skill.Generate(ResponseGamesStart.TUser.SkillInfo);
		Bgm.Play("bgm02002");
	}

	// ラウンドを終了して、ブロック、爆弾、コイン、エフェクトをプールに戻す
	public static void Finish()
	{
		// Only occupants still active are pooled.
		foreach(Component occupant in cells) {
			if(occupant != null && occupant.gameObject.activeSelf) Utility.FinishInstance(occupant.gameObject);
		}
		// FindObjectsOfTypeAll also returns inactive objects, so the activeSelf checks pick just
		// the coins and scores still showing.
		foreach(ChainCoin coin in Resources.FindObjectsOfTypeAll<ChainCoin>()) {
			if(coin.gameObject.activeSelf) coin.Vanish();
		}
		foreach(ChainScore score in Resources.FindObjectsOfTypeAll<ChainScore>()) {
			if(score.gameObject.activeSelf) Utility.FinishInstance(score.gameObject);
		}
		foreach(GameObject effect in effectList) {
			if(effect != null && effect.activeSelf) Utility.FinishInstance(effect);
		}
		if(skill != null) Destroy(skill.gameObject);
		skill = null;
		if(cursor != null) cursor.Reset();
		if(chainNumber != null) chainNumber.Disappear();
		if(chainResult != null) chainResult.Disappear();
		// cells is replaced, not cleared; the minimum chain, coin multiplier and fever flag are
		// reset here because items and skills change them during a round.
		cells = new Component[ColumnCount * RowCount];
		cellOf.Clear();
		effectList.Clear();
		BlockList.Clear();
		SelectedBlockList.Clear();
		SelectedBlockListSkill.Clear();
		SelectedBombBlockListSkill.Clear();
		bombList.Clear();
		lastBonusBombList.Clear();
		helpBlockList.Clear();
		Skill.MaskTouch = false;
		GamePause = false;
		RoundMaskTouch = false;
		RoundMinimumChain = 3;
		RoundSkillCoinMultiply = 1.0f;
		RoundFeverActive = false;
		RoundTimer = RoundEndTimer = RoundDeltaTime = 0.0f;
		roundActive = false;
	}

	//
	// 盤面
	//

	// 升目の位置
	private static Vector2 CellPosition(int cell)
	{
		int column = cell % ColumnCount;
		int row = cell / ColumnCount;
		// Row 0 lies lowest. For example, cell 0 (column 0, row 0) is at (−3 × 0.9, −3.5 × 0.86 +
		// 0.13) = (−2.7, −2.88).
		return FieldCenter + new Vector2((column - (ColumnCount - 1) / 2.0f) * CellWidth, (row - (RowCount - 1) / 2.0f) * CellHeight);
	}

	// 位置に最も近い升目
	private static int NearestCell(Vector2 position)
	{
		int nearest = 0;
		// A linear scan; on a tie the lower cell number wins.
		for(int cell = 1; cell < cells.Length; cell++) {
			if(Vector2.Distance(CellPosition(cell), position) < Vector2.Distance(CellPosition(nearest), position)) nearest = cell;
		}
		return nearest;
	}

	// 升目が空いているか(置かれたものがプールに戻るか別の升目に移っていたら空き)
	private static bool CheckCellFree(int cell)
	{
		Component occupant = cells[cell];
		// cellOf holds every occupant that was ever stored in cells, because Occupy writes both
		// together, so the lookup always finds its key.
		return occupant == null || !occupant.gameObject.activeSelf || cellOf[occupant] != cell;
	}

	// 升目に置く
	private static void Occupy(int cell, Component occupant)
	{
		cells[cell] = occupant;
		cellOf[occupant] = cell;
	}

	// 空いた升目に新しいブロックを置く
	private static void FillCells()
	{
		// Once time is up the board is no longer refilled.
		if(RoundTimer <= 0.0f) return;
		for(int cell = 0; cell < cells.Length; cell++) {
			if(CheckCellFree(cell)) SpawnBlock(cell, SpawnWait);
		}
	}

	// 升目にフェーズに応じた種類のブロックを置く
	private static void SpawnBlock(int cell, int pauseTimer)
	{
		// Phase 1 draws from up to five titans; the kind is drawn even when a special block is
		// chosen.
		int kind = UnityEngine.Random.Range(0, RoundPhase == 0 ? kindCount : Mathf.Min(KindSpecial, ResponseGamesStart.Block.TitanBlockInfo.TitanArray.Count));
		bool special = UnityEngine.Random.Range(0, 100) < SpecialBlockPercent;
		// A 3% draw gives phase 0 a size-1 special character, or phase 1 the big titan with its
		// size and hp; with no special id loaded, a normal block is placed instead.
		if(RoundPhase == 0 && special && kindId[0, KindSpecial] != null) {
			SpawnBlock(cell, KindSpecial, 0, 1, 1.0f, -1, kindId[0, KindSpecial], pauseTimer);
		}
		else if(RoundPhase == 1 && special && kindId[1, KindBigTitan] != null) {
			DB_t_user_characters titan = ResponseGamesStart.Block.TitanBlockInfo.SpTitanArray[0];
			SpawnBlock(cell, KindBigTitan, 2, titan.titan_size, titan.titan_hp, -1, titan.titan_id, pauseTimer);
		}
		else {
			// Normal blocks use RoundPhase as their titan type, so a leftover phase-0 block never
			// matches a phase-1 block of the same kind.
			SpawnBlock(cell, kind, RoundPhase, 0, 1.0f, kind, kindId[RoundPhase, kind], pauseTimer);
		}
	}

	private static Block SpawnBlock(int cell, int type, int titanType, int size, float life, int color, string character, int pauseTimer)
	{
		Block block = Utility.MakeInstance<Block>("Prefab/Block");
		// blockNumber is used and then advanced.
		block.Initialize(blockNumber++, type, titanType, size, life, color, character, CellPosition(cell), pauseTimer);
		BlockList.Add(block);
		Occupy(cell, block);
		return block;
	}

	// 巨人のフェーズに移る
	private static void ChangePhase()
	{
		RoundPhase = 1;
		ResetCurrentOperation();
		int titanCount = ResponseGamesStart.Block.TitanBlockInfo.TitanArray.Count;
		foreach(Block block in BlockList) {
			// Only normal kinds (below 5) that are not breaking change; kind becomes Type %
			// titanCount, so with 3 titans kind 4 becomes titan 1.
			if(block.Type < KindSpecial && !block.CheckBreaking() && titanCount > 0) {
				int kind = block.Type % titanCount;
				block.Change(kind, 1, kind, kindId[1, kind]);
			}
		}
		foreach(BombBlock bomb in bombList) {
			if(bomb.gameObject.activeSelf) bomb.ChangePhase(1);
		}
		// During fever the music is left alone; UpdateFever picks the phase music when fever ends.
		if(!RoundFeverActive) Bgm.Play("bgm02003");
		AddEffect("Wrap_Trang_Fx", Vector2.zero, DemoSecond);
		// Blocks touch for one second while the phase-change effect plays.
		demoTimer = DemoSecond;
	}

	//
	// 操作
	//

	// タッチの処理
	private static void UpdateTouch()
	{
		if(RoundMaskTouch || Skill.MaskTouch) {
			// When touch is masked, a half-drawn chain is dropped rather than broken.
			if(SelectedBlockList.Count > 0) ResetCurrentOperation();
			return;
		}
		Vector2 point = SceneController.CameraGame.ScreenToWorldPoint(Input.mousePosition);
		if(Input.GetMouseButtonDown(0)) {
			RoundHelpDisplayTimer = 0.0f;
			ClearHelp();
			// Bombs are tested before blocks, and pressing one breaks it at once without starting
			// a chain.
			BombBlock bomb = FindBomb(point);
			if(bomb != null) {
				bomb.Break(0);
				return;
			}
			Block block = FindBlock(point, null);
			if(block != null) Select(block);
		}
		else if(Input.GetMouseButton(0) && SelectedBlockList.Count > 0) {
			Block lead = SelectedBlockList[SelectedBlockList.Count - 1];
			if(SelectedBlockList.Count >= 2) {
				Block previous = SelectedBlockList[SelectedBlockList.Count - 2];
				// Dragging back within HitReturn of the second-to-last block removes the lead, so
				// the player can retrace a chain.
				if(Vector2.Distance(point, previous.transform.position) <= previous.HitReturn) {
					Deselect(lead);
					return;
				}
			}
			Block next = FindBlock(point, lead);
			if(next != null) Select(next);
		}
		if(Input.GetMouseButtonUp(0) && SelectedBlockList.Count > 0) {
			// Release is checked in the same frame as any drag step; a chain shorter than
			// RoundMinimumChain is cancelled.
			if(SelectedBlockList.Count >= RoundMinimumChain) {
				BreakChain();
			}
			else {
				ResetCurrentOperation();
			}
		}
	}

	// 触れた位置のブロック(leadがあればそれに繋がる同じ種類のもの)
	private static Block FindBlock(Vector2 point, Block lead)
	{
		Block found = null;
		float nearest = float.MaxValue;
		foreach(Block block in BlockList) {
			float distance = Vector2.Distance(point, block.transform.position);
			// The first press uses Hit and extending uses HitContinuous; of the blocks in range,
			// the nearest one that passes every test is kept.
			float hit = lead == null ? block.Hit : block.HitContinuous;
			if(distance > hit || distance >= nearest) continue;
			if(!block.Touchable || block.CheckBreaking() || SelectedBlockList.Contains(block)) continue;
			// When extending, the block must match the chain's kind and be linked to the lead.
			if(lead != null && !(CheckSameKind(block) && CheckLinked(lead, block))) continue;
			found = block;
			nearest = distance;
		}
		return found;
	}

	// 触れた位置の爆弾
	private static BombBlock FindBomb(Vector2 point)
	{
		foreach(BombBlock bomb in bombList) {
			// Returns the first bomb in range in list order, not the nearest.
			if(bomb.gameObject.activeSelf && bomb.Touchable && !bomb.CheckBreaking() && Vector2.Distance(point, bomb.transform.position) <= bomb.Hit) return bomb;
		}
		return null;
	}

	// 選択中の連鎖の種類と同じか(大型の巨人はどの連鎖にも加われる)
	private static bool CheckSameKind(Block block)
	{
		if(block.Size >= 2) return true;
		foreach(Block selected in SelectedBlockList) {
			// The chain's kind is set by its first selected block below size 2; if every selected
			// block is big, any block fits.
			if(selected.Size < 2) return selected.Type == block.Type && selected.TitanType == block.TitanType;
		}
		return true;
	}

	// 2つのブロックが隣り合っているか
	private static bool CheckLinked(Block a, Block b)
	{
		// Each block has its own reach, and two are linked when their centres lie within the sum
		// of the two reaches.
		return Vector2.Distance(a.transform.position, b.transform.position) <= a.Distance + b.Distance;
	}

	// ブロックを連鎖に加える
	private static void Select(Block block)
	{
		if(SelectedBlockList.Count == 0) {
			foreach(Block other in BlockList) {
				// Only the first block of a chain dims the non-matching kinds; big blocks stay lit
				// because they can join any chain.
				if(other.Size < 2 && (other.Type != block.Type || other.TitanType != block.TitanType)) other.SetDarkColor();
			}
		}
		SelectedBlockList.Add(block);
		block.SetSelectedColor();
		block.SetOrderUpper();
		cursor.Set(block, true);
		// Positions are scaled by 100 for UI display, the same as every UI effect placed in this
		// class.
		chainNumber.Appear(SelectedBlockList.Count, block.transform.position * 100.0f);
		SoundController.PlayOneShot("se007");
	}

	// 連鎖の先頭を外す
	private static void Deselect(Block block)
	{
		SelectedBlockList.Remove(block);
		block.ResetSelectedColor();
		block.ResetOrder();
		// Deselect is only reached with two or more blocks selected, so a lead always remains.
		Block lead = SelectedBlockList[SelectedBlockList.Count - 1];
		cursor.Set(lead, false);
		chainNumber.Appear(SelectedBlockList.Count, lead.transform.position * 100.0f);
	}

	// 選択中の操作を取り消す
	public static void ResetCurrentOperation()
	{
		// Every block is restored, not just the selected ones, so blocks dimmed by Select light up
		// again.
		foreach(Block block in BlockList) {
			block.ResetSelectedColor();
			block.ResetOrder();
		}
		SelectedBlockList.Clear();
		if(cursor != null) cursor.Reset();
		if(chainNumber != null) chainNumber.Disappear();
	}

	//
	// 連鎖
	//

	// 選択した連鎖を壊す
	private static void BreakChain()
	{
		// Copied first because ResetCurrentOperation clears SelectedBlockList.
		List<Block> chain = new List<Block>(SelectedBlockList);
		Block last = chain[chain.Count - 1];
		int bombType = -1;
		if(chain.Count >= bombChainCount) {
			// A long enough chain leaves a bomb at its last block: a normal bomb in phase 0,
			// otherwise a random item bomb from TypeTime up to CountOfType − 1.
			bombType = RoundPhase == 0 ? BombBlock.TypeNormal : UnityEngine.Random.Range(BombBlock.TypeTime, BombBlock.CountOfType);
		}
		ResetCurrentOperation();
		foreach(Block block in chain) {
			// Coins are worked out before the blocks break: a 12-chain in fever with multiplier 1
			// gives floor((2 + 1) × 1) = 3 per block.
			block.GenerateCoin(GetChainCoinCountEach(chain, RoundFeverActive ? 1 : 0));
		}
		BreakBlocks(chain, last, bombType);
		chainResult.Appear(chain.Count, last.transform.position * 100.0f);

		// コンボ、最大連鎖
		comboCount = comboTimer > 0.0f ? comboCount + 1 : 1;
		comboTimer = ComboSecond;
		phaseMaxCombo[RoundPhase] = Mathf.Max(phaseMaxCombo[RoundPhase], comboCount);
		phaseMaxChain[RoundPhase] = Mathf.Max(phaseMaxChain[RoundPhase], chain.Count);

		// フィーバーとスキルのゲージ
		if(!RoundFeverActive && ResponseGamesStart.Puzzle.feaver_block_count > 0) {
			// Fever does not charge during fever; with feaver_block_count 30, a 6-chain adds 0.2,
			// and UpdateFever starts fever once the charge reaches 1.
			RoundFeverCharge = Mathf.Min(1.0f, RoundFeverCharge + (float)chain.Count / ResponseGamesStart.Puzzle.feaver_block_count);
		}
		if(!skill.CheckActive()) {
			// skill_point is floored at 1 so the gauge never divides by zero.
			RoundSkillCharge = Mathf.Min(1.0f, RoundSkillCharge + (float)chain.Count / Mathf.Max(1, ResponseGamesStart.TUser.SkillInfo.skill_point));
		}
		CheckInvasionAppear(chain.Count);
	}

	// ブロックを順に壊してスコアを出す(lastに爆弾を残す場合はbombType)
	private static void BreakBlocks(List<Block> blocks, Block last, int bombType)
	{
		int score = 0;
		for(int i = 0; i < blocks.Count; i++) {
			Block block = blocks[i];
			// wait grows by 3 per place in the chain, so blocks break one after another.
			int wait = i * 3;
			// Big blocks (size 2 or more) take damage equal to the chain length, so longer chains
			// hurt titans more; others take their full Life.
			float damage = block.Size >= 2 ? blocks.Count : block.Life;
			int effectType = blocks.Count >= bombChainCount ? 1 : 0;
			block.Damage(damage, wait, wait + 20, block == last ? bombType : -1, effectType, i + 1, blocks.Count, SeNumberChain + Mathf.Min(i, 39));
			// Only blocks below size 2 add to the score here.
			if(block.Character != null && blockScore.ContainsKey(block.Character) && block.Size < 2) score += blockScore[block.Character];
		}
		// 連鎖が長いほど、フィーバー中は倍
		score = score * (10 + Mathf.Max(0, blocks.Count - 3)) / 10;
		if(RoundFeverActive) score *= 2;
		if(score > 0 && blocks.Count > 0) {
			// The score is not added to RoundScore here; it goes to a ChainScore popup whose style
			// is chain length / 4, capped at 5, or 6 in fever: a 9-chain gives 2.
			int type = RoundFeverActive ? 6 : Mathf.Min(5, blocks.Count / 4);
			Utility.MakeInstance<ChainScore>("Prefab/ChainScore").Initialize(type, score, blocks[blocks.Count - 1].transform.position);
		}
	}

	// 連鎖の長さに応じた1ブロックあたりのコイン数
	public static int GetChainCoinCountEach(List<Block> list, int bonus)
	{
		// Integer division: a chain under 5 gives 0 without a bonus and a 10-chain gives 2; the
		// floor comes after the skill multiplier, so 2 × 1.5 = 3.
		return Mathf.FloorToInt((list.Count / 5 + bonus) * RoundSkillCoinMultiply);
	}

	public static void AddScore(int score)
	{
		RoundScore += score;
		// Per-phase totals are what MakePhaseInfo reports.
		phaseScore[RoundPhase] += score;
	}

	public static void AddCoin(int coin)
	{
		roundCoin += coin;
		phaseCoin[RoundPhase] += coin;
	}

	// 制限時間を延ばす(時間切れの後は延ばさない)
	public static void AddTimer(float second, bool effect)
	{
		if(RoundTimer <= 0.0f) return;
		RoundTimer += second;
		if(effect) SoundController.PlayOneShot("se059");
	}

	// コンティニューの演出
	public static void PlayContinueDemo()
	{
		AddEffect("Wrap_Trang_Fx", Vector2.zero, DemoSecond);
		// Sets the mask at once, since Update would not recompute it until its next unpaused
		// frame.
		demoTimer = DemoSecond;
		RoundMaskTouch = true;
	}

	//
	// 爆弾
	//

	// 爆弾を置く
	public static void GenerateBombBlock(int type, int size, Vector3 position)
	{
		BombBlock bomb = Utility.MakeInstance<BombBlock>("Prefab/BombBlock");
		bomb.Initialize(blockNumber++, type, size, position, null, RoundPhase, 0);
		// Pooled bombs are pruned before the new one is added.
		bombList.RemoveAll(old => !old.gameObject.activeSelf);
		bombList.Add(bomb);
		// The bomb takes the nearest cell, so FillCells won't place a block there.
		Occupy(NearestCell(position), bomb);
	}

	// 爆弾の効果(通常の爆弾は周りのブロックを壊し、アイテムの爆弾は時間、経験値、コイン、スコア)
	public static void AddEffectBombExplose(BombBlock bomb)
	{
		Vector2 position = bomb.transform.position;
		AddEffect(bomb.Type == BombBlock.TypeNormal ? "Fx_Bomb_Delete_A" : "Fx_Bomb_Delete_B", position * 100.0f, 0.5f);
		switch(bomb.Type) {
		case BombBlock.TypeNormal:
			// Every block in range that is not already breaking goes, whatever its kind, and is
			// scored like a chain of that many blocks.
			List<Block> blocks = BlockList.FindAll(block => !block.CheckBreaking() && Vector2.Distance(block.transform.position, position) <= BombRadius);
			// A chain being dragged is dropped, since some of its blocks may now be breaking.
			ResetCurrentOperation();
			BreakBlocks(blocks, null, -1);
			break;
		case BombBlock.TypeTime:
			AddTimer(BombTimeSecond, true);
			break;
		case BombBlock.TypeExp:
			// The exp bomb only counts toward the phase result.
			phaseExpBombCount[RoundPhase]++;
			break;
		case BombBlock.TypeCoin:
			ChainCoin.Initialize(position * 100.0f, BombCoin);
			break;
		case BombBlock.TypeScore:
			Utility.MakeInstance<ChainScore>("Prefab/ChainScore").Initialize(1, BombScore, position);
			break;
		}
	}

	//
	// エフェクト
	//

	// UIに表示するエフェクト
	private static void AddEffect(string name, Vector2 position, float second)
	{
		// Pooled or destroyed effects are pruned so the list holds only live ones for Finish.
		effectList.RemoveAll(effect => effect == null || !effect.activeSelf);
		effectList.Add(EffectController.Add(name, position, true, new float[] { second }));
	}

	// ブロックが消える、またはダメージを受けたときのエフェクト
	public static void AddEffectBlockVanish(Block block)
	{
		string name;
		// EffectType 1 is set by BreakBlocks for chains long enough to make a bomb.
		if(block.EffectType == 1) {
			name = block.Size == 0 ? "Fx_Chain_Delete_S" : block.Size == 1 ? "Fx_Chain_Delete_M" : "Fx_Chain_Delete_L";
		}
		else if(RoundFeverActive && block.Size == 0) {
			name = "Fx_Nomal_Delete_S_Fever";
		}
		else {
			name = block.Size == 0 ? "Fx_Nomal_Delete_S" : "Fx_Nomal_Delete_M";
		}
		AddEffect(name, block.transform.position * 100.0f, 0.5f);
	}

	// 大型の巨人を倒したときの得点(イベント巨人は撃破数とドロップ)
	public static void AddEventTitanBlockProfit(Block block)
	{
		if(block.Type == KindEventTitan) {
			RoundInvasionDefeatCount++;
			// Kind 7 is only spawned by CheckInvasionAppear, which needs OnslaughtTitan, so it is
			// not null here. drop_probability is a percent: 25 lets draws 0–24 of 0–99 pass. Once
			// set, the drop flag stays 1.
			if(UnityEngine.Random.Range(0, 100) < ResponseGamesStart.OnslaughtTitan.drop_probability) {
				RoundInvasionItemDrop = 1;
			}
		}
		if(block.Character != null && blockScore.ContainsKey(block.Character)) {
			Utility.MakeInstance<ChainScore>("Prefab/ChainScore").Initialize(5, blockScore[block.Character], block.transform.position);
		}
	}

	// 長い連鎖の後にイベント巨人が現れる
	private static void CheckInvasionAppear(int chainCount)
	{
		DBC_onslaughtTitan onslaught = ResponseGamesStart.OnslaughtTitan;
		// Needs an invasion titan, a chain at least chain_count long and no invasion titan already
		// on the board, and then passes select_probability percent of the time.
		if(onslaught == null || chainCount < onslaught.chain_count) return;
		if(BlockList.Exists(block => block.Type == KindEventTitan)) return;
		if(UnityEngine.Random.Range(0, 100) >= onslaught.select_probability) return;
		List<Block> candidates = BlockList.FindAll(block => block.Size == 0 && !block.CheckBreaking());
		if(candidates.Count == 0) return;
		Block replaced = candidates[UnityEngine.Random.Range(0, candidates.Count)];
		int cell = cellOf[replaced];
		// The replaced block leaves BlockList before Finish so no search finds it, and its cell
		// goes to the titan.
		BlockList.Remove(replaced);
		replaced.Finish();
		SpawnBlock(cell, KindEventTitan, 2, onslaught.titan_size, onslaught.titan_hp, -1, onslaught.titan_id, SpawnWait);
		RoundInvasionAppeared = true;
		RoundInvasionAppearCount++;
		SoundController.PlayOneShot("se104");
	}

	//
	// フィーバー、スキル、ヒント
	//

	private static void UpdateFever()
	{
		if(!RoundFeverActive && RoundFeverCharge >= 1.0f) {
			RoundFeverActive = true;
			feverTimer = FeverSecond;
			phaseFeverCount[RoundPhase]++;
			Bgm.Play("bgm02004");
		}
		if(RoundFeverActive) {
			feverTimer -= RoundDeltaTime;
			// The gauge drains with the timer: 4 seconds left of 10 shows 0.4.
			RoundFeverCharge = Mathf.Max(0.0f, feverTimer / FeverSecond);
			if(feverTimer <= 0.0f) {
				RoundFeverActive = false;
				RoundFeverCharge = 0.0f;
				Bgm.Play(RoundPhase == 0 ? "bgm02002" : "bgm02003");
			}
		}
	}

	// ゲージが満ちたスキルをボタンで発動する
	private static void UpdateSkill()
	{
		// Needs the button, a full gauge and no skill already running.
		if(SceneController.Current.CheckFlagOnce("Btn_Gauge_Skillattack") && RoundSkillCharge >= 1.0f && !skill.CheckActive()) {
			ResetCurrentOperation();
			skill.StartSkill();
			phaseSkillCount[RoundPhase]++;
		}
	}

	// しばらく操作がなければ繋がるブロックを光らせる
	private static void UpdateHelp()
	{
		if(SelectedBlockList.Count > 0 || RoundMaskTouch) return;
		// The timer is not reset once the hint shows, so the hint stays until a press calls
		// ClearHelp.
		RoundHelpDisplayTimer += RoundDeltaTime;
		if(RoundHelpDisplayTimer < HelpSecond) return;
		helpBlockList.RemoveAll(block => block.CheckBreaking() || !BlockList.Contains(block));
		// The current hint group is kept while enough of it lives; otherwise a new one is searched
		// for, and an empty result lights nothing.
		if(helpBlockList.Count < RoundMinimumChain) helpBlockList = FindLinkedBlocks(RoundMinimumChain);
		foreach(Block block in helpBlockList) {
			block.SetHelpColor();
		}
	}

	private static void ClearHelp()
	{
		foreach(Block block in helpBlockList) {
			block.ResetSelectedColor();
		}
		helpBlockList.Clear();
	}

	// 同じ種類で繋がったcount個のブロック(なければ空)
	private static List<Block> FindLinkedBlocks(int count)
	{
		foreach(Block start in BlockList) {
			if(start.Size >= 2 || start.CheckBreaking()) continue;
			List<Block> group = new List<Block> { start };
			// Grows a group outward from each start and stops at count; the first group found is
			// returned, not the largest.
			for(int i = 0; i < group.Count && group.Count < count; i++) {
				foreach(Block other in BlockList) {
					if(group.Count < count && !group.Contains(other) && other.Size < 2 && !other.CheckBreaking()
						&& other.Type == start.Type && other.TitanType == start.TitanType && CheckLinked(group[i], other)) {
						group.Add(other);
					}
				}
			}
			if(group.Count >= count) return group;
		}
		return new List<Block>();
	}

	// チュートリアルの説明を出す時機(0:ラウンド開始直後、1:巨人のフェーズ)、それぞれ1度だけ真
	public static bool CheckTutorialTrigger(int number)
	{
		if(!roundActive || tutorialTriggered[number]) return false;
		// Trigger 0 fires after one second of unpaused play and trigger 1 once the phase-change
		// demo ends. A false result is not stored, so callers can ask every frame.
		bool reached = number == 0 ? roundTime >= DemoSecond : RoundPhase == 1 && demoTimer <= 0.0f;
		tutorialTriggered[number] = reached;
		return reached;
	}

	//
	// スキルの対象
	//

	// 壊れていないブロックから無作為にcount個を選ぶ
	public static void AddRandomBlocks(List<Block> list, int count, int sizeMin, int sizeMax)
	{
		// Blocks already in list are excluded, so repeated calls add no duplicates.
		List<Block> candidates = BlockList.FindAll(block => !block.CheckBreaking() && block.Size >= sizeMin && block.Size <= sizeMax && !list.Contains(block));
		Utility.ShuffleList(ref candidates);
		for(int i = 0; i < count && i < candidates.Count; i++) {
			list.Add(candidates[i]);
		}
	}

	// スキルの対象を爆弾に変える(フェーズ0は通常の爆弾、フェーズ1はアイテムの爆弾)
	public static void ChangeBombSkillBlockList()
	{
		foreach(Block block in SelectedBlockListSkill) {
			if(block.gameObject.activeSelf && !block.CheckBreaking()) block.ChangeBomb(RoundPhase == 0 ? BombBlock.TypeNormal : UnityEngine.Random.Range(BombBlock.TypeTime, BombBlock.CountOfType));
		}
		SelectedBlockListSkill.Clear();
	}

	// スキルの対象をアイテムの爆弾に変える
	public static void ChangeSpecialBombSkillBlockList()
	{
		foreach(Block block in SelectedBlockListSkill) {
			if(block.gameObject.activeSelf && !block.CheckBreaking()) block.ChangeBomb(UnityEngine.Random.Range(BombBlock.TypeTime, BombBlock.CountOfType));
		}
		SelectedBlockListSkill.Clear();
	}

	// スキルの対象を連鎖のように壊す
	public static void BreakSkillBlockList()
	{
		List<Block> blocks = SelectedBlockListSkill.FindAll(block => block.gameObject.activeSelf && !block.CheckBreaking());
		SelectedBlockListSkill.Clear();
		ResetCurrentOperation();
		// Skill targets break like a chain of their count and leave no bomb.
		BreakBlocks(blocks, null, -1);
	}

	// 無作為に選んだ1種類のブロックをスキルの対象にする
	public static void MakeRandomTypeSkillBlockList()
	{
		SelectedBlockListSkill.Clear();
		List<Block> candidates = BlockList.FindAll(block => block.Size < 2 && block.Type < KindSpecial && !block.CheckBreaking());
		if(candidates.Count == 0) return;
		// The kind comes from a random block, so common kinds are picked more often.
		int type = candidates[UnityEngine.Random.Range(0, candidates.Count)].Type;
		SelectedBlockListSkill.AddRange(candidates.FindAll(block => block.Type == type));
	}

	// スキルの対象を無作為に選んだ別の1種類に変える
	public static void ChangeRandomOneTypeSkillBlockList()
	{
		int count = RoundPhase == 0 ? kindCount : Mathf.Min(KindSpecial, ResponseGamesStart.Block.TitanBlockInfo.TitanArray.Count);
		if(SelectedBlockListSkill.Count > 0 && count > 1) {
			// Adding 1 to count − 1 modulo count always gives a different kind: count 5, type 3
			// and draw 4 give 2.
			int type = (SelectedBlockListSkill[0].Type + UnityEngine.Random.Range(1, count)) % count;
			foreach(Block block in SelectedBlockListSkill) {
				if(block.gameObject.activeSelf && !block.CheckBreaking()) block.Change(type, RoundPhase, type, kindId[RoundPhase, type]);
			}
		}
		SelectedBlockListSkill.Clear();
	}

	// 大きくする通常のブロックをcount個まで選ぶ
	public static void MakeGiganticSkillBlockList(int count)
	{
		// Unlike the bomb version, this adds to SelectedBlockListSkill without clearing it.
		List<Block> candidates = BlockList.FindAll(block => block.Size == 0 && !block.CheckBreaking() && !SelectedBlockListSkill.Contains(block));
		Utility.ShuffleList(ref candidates);
		for(int i = 0; i < count && i < candidates.Count; i++) {
			SelectedBlockListSkill.Add(candidates[i]);
		}
	}

	// 大きくする爆弾をcount個まで選び、選んだ数を返す
	public static int MakeGiganticSkillBombBlockList(int count)
	{
		SelectedBombBlockListSkill.Clear();
		foreach(BombBlock bomb in bombList) {
			// Takes the first eligible bombs in list order.
			if(SelectedBombBlockListSkill.Count < count && bomb.gameObject.activeSelf && bomb.Size == 0 && !bomb.CheckBreaking()) SelectedBombBlockListSkill.Add(bomb);
		}
		return SelectedBombBlockListSkill.Count;
	}

	public static void ProcessGiganticSkillBlockList(float ratio)
	{
		foreach(Block block in SelectedBlockListSkill) {
			if(block.gameObject.activeSelf && !block.CheckBreaking()) block.SetGiganticScale(ratio);
		}
	}

	public static void ProcessGiganticSkillBombBlockList(float ratio)
	{
		foreach(BombBlock bomb in SelectedBombBlockListSkill) {
			if(bomb.gameObject.activeSelf && !bomb.CheckBreaking()) bomb.SetGiganticScale(ratio);
		}
	}

	// 数の多いvalue種類のブロックを盤面の下から順に集める
	public static void SortAllBlocks(int value)
	{
		ResetCurrentOperation();
		List<Block> blocks = BlockList.FindAll(block => !block.CheckBreaking() && block.Size < 2);
		List<int> sortedCells = new List<int>();
		foreach(Block block in blocks) {
			sortedCells.Add(cellOf[block]);
		}
		// The cells these blocks hold, in ascending order, which is bottom row first.
		sortedCells.Sort();
		Dictionary<int, int> typeCount = new Dictionary<int, int>();
		foreach(Block block in blocks) {
			typeCount[block.Type] = typeCount.ContainsKey(block.Type) ? typeCount[block.Type] + 1 : 1;
		}
		List<int> types = new List<int>(typeCount.Keys);
		// Kinds ordered from most to fewest blocks.
		types.Sort((a, b) => typeCount[b] - typeCount[a]);
		// Blocks are sorted by kind rank, then by old cell, so order within a group stays. With
		// value 2 and counts of 10, 8 and 5, the 10 take the lowest cells, the 8 follow and the
		// rest keep their order after them.
		blocks.Sort((a, b) => Rank(types, a.Type, value) != Rank(types, b.Type, value) ? Rank(types, a.Type, value) - Rank(types, b.Type, value) : cellOf[a] - cellOf[b]);
		for(int i = 0; i < blocks.Count; i++) {
			// Blocks only swap among the cells they already held, so no cell is freed or doubled,
			// and big blocks stay put.
			Occupy(sortedCells[i], blocks[i]);
			blocks[i].Position = CellPosition(sortedCells[i]);
			blocks[i].TaskDisplay(TaskObject.DisplayP___);
		}
	}

	// 集める種類の順位(集めない種類は最後)
	private static int Rank(List<int> types, int type, int value)
	{
		int rank = types.IndexOf(type);
		// Every kind beyond the first value ranks equal, at value.
		return rank < value ? rank : value;
	}

	//
	// ラストボーナス
	//

	// 盤面に残った爆弾を集めて数を返す
	public static int MakeLastBonusBombBlockList()
	{
		// A snapshot; bombs made later are not added.
		lastBonusBombList = bombList.FindAll(bomb => bomb.gameObject.activeSelf && !bomb.CheckBreaking());
		return lastBonusBombList.Count;
	}

	// 集めた爆弾を1つ爆発させる
	public static void ExplodeLastBonusBombBlockOne()
	{
		if(lastBonusBombList.Count == 0) return;
		BombBlock bomb = lastBonusBombList[0];
		// Each call takes one bomb from the front, so the caller sets the pace; a bomb already
		// gone still counts as used.
		lastBonusBombList.RemoveAt(0);
		if(bomb.gameObject.activeSelf && !bomb.CheckBreaking()) bomb.Break(0);
	}

	public static int GetLastBonusBombBlockCount()
	{
		return lastBonusBombList.Count;
	}

	// 抽選で選ばれたキャラクターのブロックをスキルの対象にする
	public static void MakeLastBonusSkillBlockList()
	{
		// SceneController.SelectedValue serves both as an index into CharaArray and as the titan
		// kind.
		string characterId = ResponseGamesStart.Block.CharaBlockInfo.CharaArray[SceneController.SelectedValue].character_id;
		int type = SceneController.SelectedValue;
		SelectedBlockListSkill.Clear();
		SelectedBlockListSkill.AddRange(BlockList.FindAll(block => !block.CheckBreaking() && block.Size < 2 && (block.Character == characterId || (block.TitanType == 1 && block.Type == type))));
	}

	//
	// 結果
	//

	// フェーズの成績(Games/result/で送る)
	public static Dictionary<string, object> MakePhaseInfo(int phase)
	{
		Dictionary<string, object> info = new Dictionary<string, object>();
		info["score"] = phaseScore[phase];
		info["coin"] = phaseCoin[phase];
		info["max_chain"] = phaseMaxChain[phase];
		info["max_combo"] = phaseMaxCombo[phase];
		info["fever_count"] = phaseFeverCount[phase];
		info["skill_count"] = phaseSkillCount[phase];
		info["exp_bomb_count"] = phaseExpBombCount[phase];
		List<object> blockArray = new List<object>();
		for(int kind = 0; kind < KindCount; kind++) {
			for(int size = 0; size < SizeCount; size++) {
				// Only non-zero counts are sent, and a kind with no id sends an empty string.
				if(RoundPhaseBlockCount[phase, kind, size] == 0) continue;
				Dictionary<string, object> block = new Dictionary<string, object>();
				block["id"] = kindId[phase, kind] ?? string.Empty;
				block["size"] = size;
				block["count"] = RoundPhaseBlockCount[phase, kind, size];
				blockArray.Add(block);
			}
		}
		info["BlockArray"] = blockArray;
		List<object> bombArray = new List<object>();
		for(int type = 0; type < BombBlock.CountOfType; type++) {
			if(RoundPhaseBombCount[phase, type] == 0) continue;
			Dictionary<string, object> bomb = new Dictionary<string, object>();
			bomb["type"] = type;
			bomb["count"] = RoundPhaseBombCount[phase, type];
			bombArray.Add(bomb);
		}
		info["BombArray"] = bombArray;
		return info;
	}

	//
	// 表示
	//

	// スコア、時間、コイン、ゲージ
	private static void DisplayHud()
	{
		Utility.SetGameObjectText("Page_Puzzle/Wrap_Puzzle_Score/Num_General", string.Format("{0:#,0}", RoundScore));
		// Rounded up, so 0.2 seconds left still shows 1.
		Utility.SetGameObjectText("Page_Puzzle/Wrap_Puzzle_Time/Num_General", Mathf.CeilToInt(RoundTimer));
		Utility.SetGameObjectText("Page_Puzzle/Wrap_Puzzle_Coin/Num_General", string.Format("{0:#,0}", roundCoin));
		// Gauges are passed as whole percentages from 0 to 100.
		Utility.SetGameObjectFillAmount("Page_Puzzle/Gauge_Fever", (int)(RoundFeverCharge * 100.0f));
		Utility.SetGameObjectFillAmount("Page_Puzzle/Btn_Gauge_Skillattack/Gauge_Skill", (int)(RoundSkillCharge * 100.0f));
	}
}
