// Part of the stand-in for the game's server (stubs/GameServer, see Program.cs).
// Friends between the users of this server, and the stamina they give each other: Friends/getList/,
// Friends/exec/, Friends/searchId/, SupportRequests/getList/, SupportRequests/exec/.
using System;
using System.Collections.Generic;
using System.Linq;
using static GameServer.Reply;

namespace GameServer
{
	public static class FriendApi
	{
		// The client's Config.DefineMaxFriendCount.
		public const int MaxFriends = 50;

		// The status a row of the friend list carries.
		const int StatusFriend = 1;
		const int StatusRequested = 2;
		const int StatusRequest = 3;

		public static void Register(Server server)
		{
			server.Handle("Friends/getList", (user, request) => List(server, user));
			server.Handle("Friends/exec", (user, request) => {
				User target = server.Users.Find(Text(request, "target_user_id"));
				switch(Int(request, "exec_type")) {
					case 1:
						user.Friends.Remove(target.Id);
						target.Friends.Remove(user.Id);
						break;
					case 2:
						if(target == null) throw new ApiError(4018, "ユーザーが見つかりません。");
						if(user.Friends.Contains(target.Id)) throw new ApiError(4038, "すでに友達です。");
						if(target.FriendRequests.Contains(user.Id)) throw new ApiError(4035, "すでに申請しています。");
						CheckRoom(user, target);
						target.FriendRequests.Add(user.Id);
						break;
					case 3:
						if(target == null || !user.FriendRequests.Contains(target.Id)) throw new ApiError(4018, "ユーザーが見つかりません。");
						CheckRoom(user, target);
						user.FriendRequests.Remove(target.Id);
						target.FriendRequests.Remove(user.Id);
						user.Friends.Add(target.Id);
						target.Friends.Add(user.Id);
						break;
					case 4:
						user.StaminaSent[target.Id] = DateTime.Today;
						if(!target.StaminaOffers.Contains(user.Id)) target.StaminaOffers.Add(user.Id);
						break;
					case 5:
						user.FriendRequests.Remove(target.Id);
						break;
				}
				return List(server, user);
			});
			server.Handle("Friends/searchId", (user, request) => {
				User target = server.Users.Find(Text(request, "target_user_id"));
				if(target == null) throw new ApiError(4018, "ユーザーが見つかりません。");
				if(target == user) throw new ApiError(4034, "自分は検索できません。");
				int status = user.Friends.Contains(target.Id) ? StatusFriend : target.FriendRequests.Contains(user.Id) ? StatusRequested : user.FriendRequests.Contains(target.Id) ? StatusRequest : 0;
				return D("TUser", TUser(user), "TUserFriend", Row(target, status, 0));
			});
			server.Handle("SupportRequests/getList", (user, request) => Offers(server, user));
			server.Handle("SupportRequests/exec", (user, request) => {
				if(user.StaminaOffers.Remove(Text(request, "target_user_id"))) user.Hp++;
				return Offers(server, user);
			});
		}

		static void CheckRoom(User user, User target)
		{
			if(user.Friends.Count >= MaxFriends) throw new ApiError(4037, "友達の数が上限です。");
			if(target.Friends.Count >= MaxFriends) throw new ApiError(4036, "相手の友達の数が上限です。");
		}

		// The friends, each of whom can be sent stamina once a day, then the requests waiting for
		// this user's answer.
		static object List(Server server, User user)
		{
			List<object> rows = new List<object>();
			foreach(User friend in user.Friends.Select(server.Users.Find)) {
				bool sent = user.StaminaSent.TryGetValue(friend.Id, out DateTime day) && day == DateTime.Today;
				rows.Add(Row(friend, StatusFriend, sent ? 0 : 1));
			}
			foreach(User asking in user.FriendRequests.Select(server.Users.Find)) rows.Add(Row(asking, StatusRequest, 0));
			return D("TUser", TUser(user), "TUserFriends", rows);
		}

		// The friends whose stamina gift waits to be taken.
		static object Offers(Server server, User user)
		{
			return D("TUser", TUser(user), "TUserFriends", user.StaminaOffers.Select(id => (object)Row(server.Users.Find(id), StatusFriend, 1)).ToList());
		}

		static Dictionary<string, object> Row(User other, int status, int send)
		{
			return D("user_id", other.Id, "name", other.Name, "level", other.Level, "high_score", other.HighScore, "main_character_id", other.MainCharacter,
				"sub_character_id", other.SubCharacter ?? string.Empty, "status", status, "send", send, "new_flg", 0);
		}
	}
}
