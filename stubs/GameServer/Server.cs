// Part of the stand-in for the game's server (stubs/GameServer, see Program.cs).
// The transport of the game's server, as ServerAPI.cs reads it: every reply is HTTP 200, its body
// and its HDR* headers go through the game's own Encoder (HDR0 server time, HDR3 error code, HDR4
// message, HDR5/HDR6 maintenance flag and message, HDR7 account moved away, HDR8 notice, HDR9 the
// current app version). Requests are answered one at a time against the in-memory users.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
	// A rule of the game refused the request: the reply carries the error code in HDR3.
	public class ApiError : Exception
	{
		public readonly int Code;

		public ApiError(int code, string message) : base(message)
		{
			Code = code;
		}
	}

	public class Server
	{
		public delegate object Endpoint(User user, JsonElement request);

		readonly HttpListener listener = new HttpListener();
		readonly Dictionary<string, Endpoint> endpoints = new Dictionary<string, Endpoint>();
		readonly object gate = new object();
		Thread thread;

		public readonly int Port;
		public readonly Users Users = new Users();
		public readonly AssetHost Assets = new AssetHost();
		public string AppVersion = "1.0.6";
		public string Maintenance;
		public string Notice;
		// The invasion event running now (a TitanOnslaughtArray row), or none.
		public Dictionary<string, object> Onslaught;
		// The limited login bonus campaign running now (its name), or none; whether the monthly
		// login bonus runs; whether a store review is to be asked for once.
		public string LimitedBonus;
		public bool MonthlyBonus;
		public bool Review;
		// While set, the server is unreachable: every call fails at the transport (HTTP 503).
		public bool Offline;
		// Every endpoint and asset the client asked for, in order.
		public readonly List<string> Calls = new List<string>();

		public Server(int port)
		{
			Port = port;
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			AccountApi.Register(this);
			GameApi.Register(this);
			GachaApi.Register(this);
			OptionsApi.Register(this);
			ShopApi.Register(this);
			SupporterApi.Register(this);
			FriendApi.Register(this);
			PresentApi.Register(this);
			MissionApi.Register(this);
		}

		public void Handle(string path, Endpoint endpoint)
		{
			endpoints[path] = endpoint;
		}

		public void Start()
		{
			listener.Start();
			thread = new Thread(Serve) { IsBackground = true };
			thread.Start();
		}

		public void Stop()
		{
			listener.Close();
		}

		void Serve()
		{
			while(listener.IsListening) {
				HttpListenerContext context;
				try {
					context = listener.GetContext();
				}
				catch(Exception) {
					return;
				}
				try {
					lock(gate) {
						Answer(context);
					}
				}
				catch(Exception e) {
					Console.Error.WriteLine(e);
					context.Response.StatusCode = 500;
					context.Response.Close();
				}
			}
		}

		void Answer(HttpListenerContext context)
		{
			string path = context.Request.Url.AbsolutePath;
			if(path.StartsWith("/assets/")) {
				Calls.Add(path.Substring(1));
				byte[] file = Assets.Get(path.Substring("/assets/".Length));
				if(file == null) context.Response.StatusCode = 404;
				else context.Response.OutputStream.Write(file, 0, file.Length);
				context.Response.Close();
				return;
			}
			if(Offline) {
				context.Response.StatusCode = 503;
				context.Response.Close();
				return;
			}
			string endpoint = path.StartsWith("/api/") ? path.Substring("/api/".Length).TrimEnd('/') : path.Trim('/');
			string body;
			using(StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) {
				body = reader.ReadToEnd();
			}
			Dictionary<string, string> headers = Call(endpoint, body, out string reply);
			foreach(KeyValuePair<string, string> header in headers) context.Response.AddHeader(header.Key, header.Value);
			byte[] bytes = Encoding.UTF8.GetBytes(reply);
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		// One call of an endpoint: the reply body (encrypted) and the HDR headers.
		public Dictionary<string, string> Call(string endpoint, string body, out string reply)
		{
			Calls.Add(endpoint);
			int error = 0;
			string message = string.Empty;
			bool moved = false;
			reply = string.Empty;
			try {
				if(!endpoints.TryGetValue(endpoint, out Endpoint handler)) throw new ApiError(404, "unknown endpoint " + endpoint);
				JsonElement request = body == string.Empty ? default(JsonElement) : JsonDocument.Parse(Encoder.AesDecrypt2(body)).RootElement;
				User user = null;
				if(request.ValueKind == JsonValueKind.Object && request.TryGetProperty("user_id", out JsonElement id)) {
					user = Users.Find(id.GetString());
					if(user == null) throw new ApiError(4001, "ユーザーが見つかりません。");
					if(user.DeviceId != request.GetProperty("device_id").GetString()) {
						moved = true;
						throw new ApiError(4043, "このアカウントは別の端末に引き継がれました。");
					}
				}
				if(Maintenance == null) {
					reply = Encoder.AesEncrypt2(JsonSerializer.Serialize(handler(user, request)));
					Users.Save();
				}
			}
			catch(ApiError e) {
				error = e.Code;
				message = e.Message;
			}
			if(Notice != null) message = Notice;
			Dictionary<string, string> headers = new Dictionary<string, string> {
				{ "HDR0", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") },
				{ "HDR4", Base64(message) },
				{ "HDR5", Maintenance == null ? "0" : "1" },
				{ "HDR6", Base64(Maintenance ?? string.Empty) },
				{ "HDR7", moved ? "1" : "0" },
				{ "HDR8", Notice == null ? "0" : "1" },
				{ "HDR9", AppVersion },
			};
			if(error != 0) headers["HDR3"] = error.ToString();
			Dictionary<string, string> encrypted = new Dictionary<string, string>();
			foreach(KeyValuePair<string, string> header in headers) encrypted[header.Key] = Encoder.AesEncrypt2(header.Value);
			return encrypted;
		}

		static string Base64(string text)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
		}
	}
}
