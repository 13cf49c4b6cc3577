// Part of the stand-in for the game's server (stubs/GameServer, see Program.cs).
// The server's own small data, agreeing with the client's master tables in src/Resources/Table:
// characters, titans, skills, abilities, items, gachas, store products, exchanges and skins.
using System.Collections.Generic;

namespace GameServer
{
	public class CharacterData
	{
		public string Id;
		public int Score;
		public string SkillTypeId;
		public string[] Abilities;
		public int LevelMax;
		public int LimitReleaseCoin;
	}

	public class SkillData
	{
		public string TypeId;
		public int ValueLow;
		public int ValueHigh;
		public int Term;
		public int OpenLevel;
		public int Point;
	}

	public class ItemData
	{
		public string Id;
		public int Price;
		public int Effect;
	}

	public static class GameData
	{
		public static readonly List<CharacterData> Characters = new List<CharacterData> {
			new CharacterData { Id = "ch001001", Score = 100, SkillTypeId = "skl101", Abilities = new[] { "ab001" }, LevelMax = 20, LimitReleaseCoin = 3000 },
			new CharacterData { Id = "ch002001", Score = 100, SkillTypeId = "skl102", Abilities = new[] { "ab002" }, LevelMax = 20, LimitReleaseCoin = 3000 },
			new CharacterData { Id = "ch003001", Score = 100, SkillTypeId = "skl104", Abilities = new[] { "ab003" }, LevelMax = 20, LimitReleaseCoin = 3000 },
			new CharacterData { Id = "ch004001", Score = 110, SkillTypeId = "skl105", Abilities = new[] { "ab001" }, LevelMax = 20, LimitReleaseCoin = 3000 },
			new CharacterData { Id = "ch005001", Score = 110, SkillTypeId = "skl201", Abilities = new[] { "ab002" }, LevelMax = 20, LimitReleaseCoin = 3000 },
			new CharacterData { Id = "ch006001", Score = 120, SkillTypeId = "skl205", Abilities = new[] { "ab003" }, LevelMax = 30, LimitReleaseCoin = 5000 },
			new CharacterData { Id = "ch007001", Score = 120, SkillTypeId = "skl301", Abilities = new[] { "ab001", "ab002" }, LevelMax = 30, LimitReleaseCoin = 5000 },
			new CharacterData { Id = "ch008001", Score = 150, SkillTypeId = "skl302", Abilities = new[] { "ab002", "ab003" }, LevelMax = 40, LimitReleaseCoin = 8000 },
		};

		// A new user's characters: the first is the main supporter, the second the sub.
		public static readonly string[] StarterCharacters = { "ch001001", "ch002001", "ch003001", "ch004001", "ch005001" };

		// Titans of the titan phase (blocks), the big titan, and the event titans by icon id.
		public static readonly string[] Titans = { "ch901001", "ch902001", "ch903001", "ch904001", "ch905001" };
		public const string BigTitan = "ch951001";
		public static readonly string[] EventTitans = { "ch961001", "ch962001", "ch963001" };

		public static readonly List<SkillData> Skills = new List<SkillData> {
			new SkillData { TypeId = "skl101", ValueLow = 40, ValueHigh = 40, Term = 0, OpenLevel = 1, Point = 30 },
			new SkillData { TypeId = "skl102", ValueLow = 30, ValueHigh = 30, Term = 0, OpenLevel = 1, Point = 30 },
			new SkillData { TypeId = "skl104", ValueLow = 5, ValueHigh = 8, Term = 0, OpenLevel = 2, Point = 30 },
			new SkillData { TypeId = "skl105", ValueLow = 30, ValueHigh = 30, Term = 0, OpenLevel = 3, Point = 35 },
			new SkillData { TypeId = "skl201", ValueLow = 3, ValueHigh = 5, Term = 0, OpenLevel = 4, Point = 35 },
			new SkillData { TypeId = "skl205", ValueLow = 0, ValueHigh = 0, Term = 300, OpenLevel = 5, Point = 40 },
			new SkillData { TypeId = "skl301", ValueLow = 0, ValueHigh = 0, Term = 600, OpenLevel = 6, Point = 40 },
			new SkillData { TypeId = "skl302", ValueLow = 0, ValueHigh = 0, Term = 0, OpenLevel = 8, Point = 45 },
		};

		// The round's items, bought with coins at the setup or taken from tickets. The client gives
		// the effect of the bomb, the times and the block kinds; score, coins and experience go up
		// by Effect percent in the result.
		public static readonly List<ItemData> Items = new List<ItemData> {
			new ItemData { Id = "item_001", Price = 500, Effect = 10 },
			new ItemData { Id = "item_002", Price = 500, Effect = 20 },
			new ItemData { Id = "item_003", Price = 300, Effect = 50 },
			new ItemData { Id = "item_004", Price = 800, Effect = 2 },
			new ItemData { Id = "item_005", Price = 1000, Effect = 5 },
			new ItemData { Id = "item_006", Price = 1000, Effect = 5 },
			new ItemData { Id = "item_007", Price = 1500, Effect = 1 },
		};

		public static readonly string[] Skins = { "skn001", "skn002", "skn003", "skn004", "skn005", "skn006" };

		public static CharacterData Character(string id)
		{
			return Characters.Find(c => c.Id == id);
		}

		public static SkillData Skill(string typeId)
		{
			return Skills.Find(s => s.TypeId == typeId);
		}

		public static ItemData Item(string id)
		{
			return Items.Find(i => i.Id == id);
		}
	}
}
