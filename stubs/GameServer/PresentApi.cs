// Part of the stand-in for the game's server (stubs/GameServer, see Program.cs).
// The present box: Presents/getList/, Presents/open/, Presents/allOpen/. A present holds coins
// (it008), diamonds (it007), stamina (it009) or item tickets (item_001 to item_007).
using System.Collections.Generic;
using System.Linq;
using static GameServer.Reply;

namespace GameServer
{
	public static class PresentApi
	{
		// The most coins, and the most diamonds, a user can hold.
		public const int HoldMax = 9999999;

		public static void Register(Server server)
		{
			server.Handle("Presents/getList", (user, request) => Box(user));
			server.Handle("Presents/open", (user, request) => {
				Present present = user.Presents.Find(p => p.BoxId == Int(request, "user_present_box_id")) ?? throw new ApiError(4018, "プレゼントが見つかりません。");
				if(!Receive(user, present)) throw new ApiError(4019, "所持数の上限を超えるため受け取れません。");
				return Box(user);
			});
			server.Handle("Presents/allOpen", (user, request) => {
				foreach(Present present in user.Presents.ToList()) Receive(user, present);
				return Box(user);
			});
		}

		// What the present holds goes to the user, unless it would pass what a user can hold.
		static bool Receive(User user, Present present)
		{
			switch(present.PresentId) {
				case "it007":
					if(user.Diamond + user.DiamondCharge + present.Num > HoldMax) return false;
					user.Diamond += present.Num;
					break;
				case "it008":
					if(user.Coin + present.Num > HoldMax) return false;
					user.Coin += present.Num;
					break;
				case "it009":
					user.Hp += present.Num;
					break;
				default:
					user.Items[present.PresentId] = user.Items.GetValueOrDefault(present.PresentId) + present.Num;
					break;
			}
			user.Presents.Remove(present);
			return true;
		}

		// The presents not yet expired.
		static object Box(User user)
		{
			long now = User.Now();
			user.Presents.RemoveAll(p => p.Limit != 0 && p.Limit < now);
			return D("TUser", TUser(user, "coin", user.Coin, "dia", user.Diamond + user.DiamondCharge),
				"PresentArray", user.Presents.Select(p => (object)D("user_present_box_id", p.BoxId, "present_id", p.PresentId, "present_num", p.Num, "present_text_id", string.Empty,
					"user_name", string.Empty, "created", p.Created, "limit_timestamp", p.Limit, "coin_incentive", 0, "present_text", p.Text, "reward_text", RewardText(p.PresentId, p.Num))).ToList(),
				"present_count", user.Presents.Count);
		}

		public static string RewardText(string presentId, int num)
		{
			switch(presentId) {
				case "it007": return string.Format("ダイヤ##{0:#,0}個", num);
				case "it008": return string.Format("コイン##{0:#,0}枚", num);
				case "it009": return string.Format("スタミナ##{0}", num);
				default: return string.Format("アイテム券##{0}枚", num);
			}
		}
	}
}
