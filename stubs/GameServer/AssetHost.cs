// Part of the stand-in for the game's server (stubs/GameServer, see Program.cs).
// The asset host: the asset list ("name,version" a line) and the asset bundles res00 … res08 as
// plain zip archives. Sprite sheets are entries holding their sprite names, one a line; sprites,
// sounds and the movie are placeholder entries.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace GameServer
{
	public class AssetHost
	{
		// Bundle versions; a higher version makes the client download the bundle again.
		public readonly Dictionary<string, int> Versions = Enumerable.Range(0, 9).ToDictionary(i => "res0" + i, i => 1);

		static readonly string[] blockSprites = {
			"Img_BlockBase_R", "Img_BlockBase_B", "Img_BlockBase_Y", "Img_BlockBase_G", "Img_BlockBase_O", "ch_light",
			"Img_SPBlock_Bomb_N", "Img_SPBlock_Bomb_R", "Img_SPBlock_Time", "Img_SPBlock_Exp", "Img_SPBlock_Coin", "Img_SPBlock_Score",
		};

		public byte[] Get(string path)
		{
			string[] parts = path.Split('/');
			if(parts.Length == 2 && parts[1].StartsWith("assetlist")) {
				return Encoding.UTF8.GetBytes(string.Concat(Versions.Select(v => v.Key + "," + v.Value + "\n")));
			}
			if(parts.Length == 3 && Versions.ContainsKey(parts[2])) return Bundle(parts[2]);
			return null;
		}

		// The entries of a bundle: name and contents.
		static Dictionary<string, string> Entries(string bundle)
		{
			Dictionary<string, string> entries = new Dictionary<string, string>();
			switch(bundle) {
			case "res01":
				entries["Charactor_Sheet_Nf_000"] = Sheet(blockSprites.Concat(GameData.Characters.Select(c => c.Id + "f")));
				entries["Charactor_Sheet_Tf_000"] = Sheet(blockSprites.Concat(GameData.Titans.Select(t => t + "f")));
				entries["Static_Sheet_005"] = Sheet(new[] { "Img_TitanBlock_Berthold", "Img_TitanBlock_Liner", "Img_TitanBlock_Ani" });
				entries["Static_Sheet_004"] = Sheet(new[] { "Ico_Score_Up", "Ico_Coin_Up", "Ico_Exp_Up", "Ico_Bomb_Plus", "Ico_time_plus_N", "Ico_time_plus_T", "Ico_Block" });
				entries["Static_Sheet_003"] = Sheet(new[] { "Img_Ticket_Score", "Img_Ticket_Coin", "Img_Ticket_Exp", "Img_Ticket_Bomb", "Img_Ticket_Time_N", "Img_Ticket_Time_T", "Img_Ticket_Block" });
				entries["Pagename_Sheet_001"] = Sheet(new[] { "Title_Notice", "Text_FAQ_Br", "Text_Contact_Br", "Text_Service_Br", "Text_Privacy_Br", "Text_Low_01_Br", "Text_Low_03_Br", "Text_Cresit_Br" });
				entries["cr_text_000"] = Sheet(new[] { "supporter_chara_list_window_0_label_text_1", "supporter_chara_list_window_0_label_text_2" }
					.Concat(new[] { 120, 600, 1200, 3000, 4800, 7800, 9800 }.Select(p => "text_store_price_" + p)));
				foreach(CharacterData c in GameData.Characters) {
					foreach(string suffix in new[] { "", "a", "c" }) entries[c.Id + suffix] = string.Empty;
				}
				foreach(string t in GameData.Titans.Concat(GameData.EventTitans).Append(GameData.BigTitan)) {
					foreach(string suffix in new[] { "", "a", "c", "_big" }) entries[t + suffix] = string.Empty;
				}
				foreach(SkillData s in GameData.Skills) {
					foreach(string suffix in new[] { "B", "T" }) entries[s.TypeId + suffix] = string.Empty;
				}
				foreach(string sprite in GameData.Skins.Concat(new[] { "abt001", "abt002", "abt003", "it007", "it008", "it009" })) entries[sprite] = string.Empty;
				break;
			case "res08":
				foreach(string banner in new[] { "bn001", "bn002", "bn003" }) entries[banner] = string.Empty;
				break;
			case "res04":
				foreach(string bgm in new[] { "bgm01002", "bgm01003", "bgm01004", "bgm02001", "bgm02002", "bgm02003", "bgm02004", "bgm02005", "bgm03001" }) entries[bgm] = string.Empty;
				break;
			case "res05":
				for(int i = 4; i <= 113; i++) entries[string.Format("se{0:000}", i)] = string.Empty;
				break;
			case "res07":
				entries["movie"] = "placeholder movie";
				break;
			default:
				entries["placeholder"] = string.Empty;
				break;
			}
			return entries;
		}

		static string Sheet(IEnumerable<string> names)
		{
			return string.Join("\n", names);
		}

		byte[] Bundle(string name)
		{
			MemoryStream archive = new MemoryStream();
			using(ZipArchive zip = new ZipArchive(archive, ZipArchiveMode.Create, true)) {
				foreach(KeyValuePair<string, string> entry in Entries(name)) {
					using(StreamWriter writer = new StreamWriter(zip.CreateEntry(entry.Key).Open())) {
						writer.Write(entry.Value);
					}
				}
			}
			return archive.ToArray();
		}
	}
}
