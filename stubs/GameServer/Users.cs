// Part of the stand-in for the game's server (stubs/GameServer, see Program.cs).
// The server's users, kept in memory while it runs: each sign-up issues a user id and a device id.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace GameServer
{
	public class OwnedCharacter
	{
		public string Id;
		public int Level = 1;
		public int LevelExp;
		public int LevelLimitRelease;
		public int SkillLevel = 1;
		public int SkillExp;
		public bool New = true;

		// Each release of the level cap raises it by LevelCapStep.
		public const int LevelCapStep = 10;

		public int LevelCap
		{
			get { return GameData.Character(Id).LevelMax + LevelLimitRelease * LevelCapStep; }
		}

		public int AbilityLevel
		{
			get { return Math.Min(5, 1 + Level / 10); }
		}
	}

	// A present waiting in the present box: coins (it008), diamonds (it007), stamina (it009) or
	// a character.
	public class Present
	{
		public int BoxId;
		public string PresentId;
		public int Num;
		public string Text;
		public long Created;
		public long Limit;
	}

	public class TitanRecord
	{
		public int Count;
		public int Score;
	}

	public class User
	{
		// Stamina: at most 5, one point back every 300 s.
		public const int HpMax = 5;
		public const int HpRecoverSecond = 300;

		public string Id;
		public string DeviceId;
		public string Name = string.Empty;
		public int Level = 1;
		public int Exp;
		public int Coin = 3000;
		public int CoinCharge;
		public int Diamond = 50;
		public int DiamondCharge;
		public int Hp = HpMax;
		public long HpTimestamp;
		public int Progress;
		public string MainCharacter;
		public string SubCharacter;
		public string SkillTypeId = "skl101";
		public List<string> SeenSkills = new List<string> { "skl101" };
		public string SkinId = "skn001";
		public List<string> Skins = new List<string> { "skn001" };
		public Dictionary<string, OwnedCharacter> Characters = new Dictionary<string, OwnedCharacter>();
		public int WeeklyHighScore;
		public int HighScore;
		public DateTime LastLogin;
		public int DailyBonusCount;
		public int TotalLoginCount;
		// The days logged in during the limited campaign named, and during the month named.
		public string LimitedBonusCampaign;
		public int LimitedBonusCount;
		public string MonthlyBonusMonth;
		public int MonthlyBonusCount;
		// The next Mypages/ reply asks for a store review.
		public bool ReviewDue;
		public List<Present> Presents = new List<Present>();
		// Records of the rounds played.
		public int PlayCount;
		public int MaxChain;
		public int MaxCombo;
		public int MaxCoin;
		public int DelBlockCount;
		public int SubjugationCount;
		public int TitanScoreBonus;
		public Dictionary<string, TitanRecord> Titans = new Dictionary<string, TitanRecord>();
		// The take-over code issued with its password, until another device uses it.
		public string TakeOverCode;
		public string TakeOverPassword;
		public int NextPresentBoxId = 1;
		// Friends by id, the ids that asked to be friends, the day stamina last went to each
		// friend, and the friends whose stamina gift waits.
		public List<string> Friends = new List<string>();
		public List<string> FriendRequests = new List<string>();
		public Dictionary<string, DateTime> StaminaSent = new Dictionary<string, DateTime>();
		public List<string> StaminaOffers = new List<string>();
		// Item and continue tickets, the items of the round in play, and each skill's experience.
		public Dictionary<string, int> Items = new Dictionary<string, int>();
		public int TimeExtendTickets;
		public List<string> RoundItems = new List<string>();
		public Dictionary<string, int> SkillExps = new Dictionary<string, int>();
		// The day's play for the daily missions, the daily missions cleared today, and the
		// achievements whose rewards were taken.
		public DateTime DailyDate;
		public int DailyPlays;
		public int DailyTitans;
		public int DailyBestScore;
		public List<string> DailyCleared = new List<string>();
		public List<string> MissionsTaken = new List<string>();

		// A skill goes up a level every 100 experience, to SkillLevelMax.
		public const int SkillLevelMax = 10;

		public int SkillLevel(string typeId)
		{
			return Math.Min(SkillLevelMax, 1 + SkillExps.GetValueOrDefault(typeId) / 100);
		}

		public void Give(string presentId, int num, string text)
		{
			long now = Now();
			Presents.Add(new Present { BoxId = NextPresentBoxId++, PresentId = presentId, Num = num, Text = text, Created = now, Limit = now + 30 * 24 * 3600 });
		}

		public static long Now()
		{
			return DateTimeOffset.Now.ToUnixTimeSeconds();
		}

		// Stamina recovers with time; the timestamp is when the point now recovering started.
		public void RecoverHp()
		{
			long now = Now();
			if(Hp >= HpMax) {
				HpTimestamp = now;
				return;
			}
			while(Hp < HpMax && now - HpTimestamp >= HpRecoverSecond) {
				Hp++;
				HpTimestamp += HpRecoverSecond;
			}
			if(Hp >= HpMax) HpTimestamp = now;
		}
	}

	public class Users
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		Dictionary<string, User> users = new Dictionary<string, User>();
		int next = 100000001;
		string file;

		// Reads the users a file kept, and keeps them there from now on.
		public void Load(string path)
		{
			file = path;
			if(file == null || !File.Exists(file)) return;
			users = JsonSerializer.Deserialize<Dictionary<string, User>>(File.ReadAllText(file), options);
			foreach(string id in users.Keys) next = Math.Max(next, int.Parse(id) + 1);
		}

		public void Save()
		{
			if(file != null) File.WriteAllText(file, JsonSerializer.Serialize(users, options));
		}

		public User Create()
		{
			User user = new User { Id = (next++).ToString(), DeviceId = Guid.NewGuid().ToString("N"), HpTimestamp = User.Now() };
			foreach(string id in GameData.StarterCharacters) user.Characters[id] = new OwnedCharacter { Id = id };
			user.MainCharacter = GameData.StarterCharacters[0];
			user.SubCharacter = GameData.StarterCharacters[1];
			users[user.Id] = user;
			return user;
		}

		public void Remove(User user)
		{
			users.Remove(user.Id);
		}

		public User Find(string id)
		{
			return id != null && users.TryGetValue(id, out User user) ? user : null;
		}

		public IEnumerable<User> All
		{
			get { return users.Values; }
		}
	}
}
