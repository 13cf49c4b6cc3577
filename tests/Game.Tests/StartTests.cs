/*
 * Covers app start against the test server: first sign-up and a later login, maintenance, a reply
 * missing the server's headers, and asset bundle downloads. Each test calls Start on a TestGame
 * and runs frames until a page or for a fixed count. It then reads the server's call log through
 * CallCount or Server.Calls.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;

namespace Game.Tests
{
	public class StartTests
	{
		[Fact]
		public void FirstRunSignsUpAndReachesTheTitle_SecondStartLogsInAsTheSameUser()
		{
			using(TestGame phone = new TestGame()) {
				phone.Start();
				phone.RunUntil("Title");
				Assert.Equal("1.0.6", phone.Text("Title/Page_Tuto_Title/Info_Ver/Num_General"));
				Assert.Equal(1, phone.CallCount("Entries"));
				Assert.True(File.Exists(Path.Combine(phone.DataPath, "movie.mp4")));
				string userId = phone.User.Id;

				phone.Start();
				phone.RunUntil("Title");
				// CallCount must count per Start, since Entries drops from 1 to 0.
				Assert.Equal(0, phone.CallCount("Entries"));
				Assert.Equal(1, phone.CallCount("Logins"));
				Assert.Equal(userId, phone.User.Id);
				// The server still has one user: the second start logged in and did not sign up
				// again.
				Assert.Single(phone.Server.Users.All);
			}
		}

		[Fact]
		public void MaintenanceShowsItsMessageAndClosingItQuits()
		{
			using(TestGame phone = new TestGame()) {
				phone.Server.Maintenance = "メンテナンス中です";
				phone.Start();
				phone.Host.Run(600);
				// The native dialog carries the server's maintenance text, and answering ok quits.
				Assert.Equal("メンテナンス中です", MobileNativeMessage.Open.Message);
				phone.Host.Answer("ok");
				Assert.True(phone.Host.Quit);
			}
		}

		[Fact]
		public void AReplyWithoutTheServersHeadersShowsACommunicationError_OKRetries()
		{
			using(TestGame phone = new TestGame())
			using(HttpListener bare = new HttpListener()) {
				// Port 0 lets the system pick a free loopback port. The probe is stopped so that
				// HttpListener can take that port.
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				int port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
				bare.Prefixes.Add("http://127.0.0.1:" + port + "/");
				bare.Start();
				// A host that answers every request with an empty 200 and no headers.
				Task.Run(() => {
					// GetContext throws once the listener is disposed at the end of the test, and
					// that ends the loop.
					try {
						while(true) bare.GetContext().Response.Close();
					}
					catch(Exception) {
					}
				});
				phone.Start();
				string map = Environment.GetEnvironmentVariable("GAME_URL_MAP");
				// Only the API address in GAME_URL_MAP is pointed at the bare host, so the sign-up
				// request gets the header-less reply.
				Environment.SetEnvironmentVariable("GAME_URL_MAP", map.Replace(phone.Server.Port + "/api/", port + "/api/"));
				phone.RunUntil("EntryCom_E");
				Assert.Contains("997", phone.Text("Dialog_Text"));

				// The map is restored before OK, so the retry reaches the real server and the
				// title follows.
				Environment.SetEnvironmentVariable("GAME_URL_MAP", map);
				phone.Tap("Btn_OK");
				phone.RunUntil("Title");
			}
		}

		[Fact]
		public void OnlyNewOrHigherBundleVersionsAreDownloadedAgain()
		{
			using(TestGame phone = new TestGame()) {
				phone.Start();
				phone.RunUntil("Title");
				// The first run downloads nine bundles, all under version 1.
				Assert.Equal(9, phone.Server.Calls.Count(call => call.StartsWith("assets/Android/1/")));

				phone.Server.Assets.Versions["res03"] = 2;
				phone.Server.Assets.Versions["res09"] = 1;
				phone.Start();
				phone.RunUntil("Title");
				// After res03 is raised to 2 and res09 is set to 1, only those two are fetched
				// again, in this order, each with its own version in the path.
				Assert.Equal(new[] { "assets/Android/2/res03", "assets/Android/1/res09" }, phone.Server.Calls.Where(call => call.StartsWith("assets/Android/") && !call.Contains("assetlist")).ToArray());
			}
		}
	}
}
