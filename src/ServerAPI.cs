/*
 * Wires a WWWClient's callbacks so that a server reply's headers are decoded, checked and reported
 * to ServerAPIController, then starts the request. On a reply, every header is stored, with those
 * whose key begins with HDR decrypted first. The stored headers are then checked for clock drift
 * and time zone, maintenance, version and two account flags, and each match sets SceneController's
 * abort fields. HDR3 then picks success or failure. Failure and disposal report fixed codes
 * instead, and every path destroys this object once it has reported.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using WWWKit;

public class ServerAPI : MonoBehaviour {

	public static bool debug = true;
	private static string debugHeaderTime = "[ServerAPI/Time] ";
	private static string debugHeaderResponseHeader = "[ServerAPI/ResponseHeader] ";

	/// <summary>
	/// Shared by all instances and cleared at the start of each reply; Add throws on a repeated
	/// key, which ends in the catch as code 997.
	/// </summary>
	private static Dictionary<string, string> responseHeaders = new Dictionary<string, string>();

	void Awake() {
		// Keeps the object alive across scene loads until one of the callbacks destroys it.
		DontDestroyOnLoad (gameObject);
	}

	public void Initialize(WWWClient client) {
		
		client.OnDone = delegate(WWW www) {
			
			// A missing or unreadable header is reported as an unreadable reply is (997).
			try {
				responseHeaders.Clear();
			
				foreach (KeyValuePair<string, string> pair in www.responseHeaders) {
					if (pair.Key.StartsWith("HDR")) {
						responseHeaders.Add(pair.Key, Encoder.AesDecrypt2 (pair.Value));
					} else {
						responseHeaders.Add(pair.Key, pair.Value);
					}
					// These two are decrypted first, then read as Base64 holding UTF-8 text.
					if (pair.Key == "HDR4" || pair.Key == "HDR6") {
						byte[] bytes = System.Convert.FromBase64String(responseHeaders[pair.Key]);
						responseHeaders[pair.Key] = System.Text.Encoding.UTF8.GetString(bytes);
					}
				}
			
				if (debug) {
					foreach (KeyValuePair<string, string> pair in responseHeaders) {
						Debug.Log(debugHeaderResponseHeader + pair);
					}
				}
			
				// Set time difference
				long deviceUnixTime = Utility.DateTimeToUnixTime(System.DateTime.Parse(responseHeaders["HDR0"]));
				long actualUnixTime = Utility.DateTimeToUnixTime (System.DateTime.Now);
				// Positive when the header time is ahead of the local clock: a gap of 30 passes
				// the check below, while 60 or -60 trips it.
				long timeDifference = deviceUnixTime - actualUnixTime;
			
				TimeZone zone = System.TimeZone.CurrentTimeZone;
				TimeSpan timezone = zone.GetUtcOffset(System.DateTime.Now);
				// UTC+9 gives 9 * 60 + 0 = 540, the only value the check below accepts.
				int timeZoneOffset = timezone.Hours * 60 + timezone.Minutes;
			
				if (debug) {
					Utility.DebugPrint(debugHeaderTime, "Time Difference: " + timeDifference + " Time Zone Offset: " + timeZoneOffset);
				}
			
			
				// A drift of a minute or more, or any zone but UTC+9, aborts with AbortCodeInvalidTime.
				if (Mathf.Abs((float)timeDifference) >= 60 || timeZoneOffset != 9 * 60) {
					SceneController.AbortCode = SceneController.AbortCodeInvalidTime;
					SceneController.AbortString = "端末の時刻を正しく設定してから\nアプリを起動してください。";
					if(debug) {
						SceneController.AbortString = SceneController.AbortString + " " + timeDifference + " " + timeZoneOffset;
					}
				}
			
				// Check maintenance.
				int maintFlg = int.Parse(responseHeaders["HDR5"]);
				string maintMsg = responseHeaders["HDR6"];
				if (maintFlg != 0) {
					SceneController.AbortCode = SceneController.AbortCodeMaintenance;
					SceneController.AbortString = maintMsg;
				}
			
				// Check upgrade.
				string updateFlg = responseHeaders["HDR9"];
				if(updateFlg != CommonController.GetVersion()) {
					SceneController.AbortCode = SceneController.AbortCodeIllegalVersion;
					SceneController.AbortString = "アプリが更新されています。\nストアから最新バージョンを\nダウンロードしてください。";
				}
			
				// The abort checks never return early, so a later match overwrites an earlier code
				// and message; this flag and the next both show the HDR4 text.
				string notifyFlg = responseHeaders["HDR7"];
				if (notifyFlg != "0") {
					SceneController.AbortCode = SceneController.AbortCodeUserTakeOver;
					SceneController.AbortString = responseHeaders["HDR4"];
				}
			
				string noticeFlg = responseHeaders["HDR8"];
				if (noticeFlg != "0") {
					SceneController.AbortCode = SceneController.AbortCodeUserBanned;
					SceneController.AbortString = responseHeaders["HDR4"];
				}
			
				// Without HDR3 the reply counts as a success, and abort fields set above do not
				// skip this step.
				int errorCode = 0;
				if(responseHeaders.ContainsKey ("HDR3")) {
					errorCode = int.Parse(responseHeaders["HDR3"]);
				}
			
				if(errorCode == 0) {
					ServerAPIController.CommunicationSucceeded(www);
				}else {
					switch (errorCode) {
						case 4030:
						// Only 4030 marks the request for retry, and it is still reported as a
						// failure below.
						ServerAPIController.Retry = true;
						break;
					}
					ServerAPIController.ErrorCode = errorCode;
					ServerAPIController.ErrorMessage = responseHeaders["HDR4"];
					ServerAPIController.CommunicationFailedWithError(www);
				}
			} catch (Exception) {
				ServerAPIController.ErrorCode = 997;
				ServerAPIController.ErrorMessage = "通信エラーが発生しました。";
				ServerAPIController.CommunicationFailedWithError(www);
			}
			// Reached both after success and after any error the catch handled.
			Destroy(gameObject);
		};
		
		client.OnFail = delegate(WWW www) {
			ServerAPIController.ErrorCode = 99900;
			ServerAPIController.ErrorMessage = www.error;
			ServerAPIController.CommunicationFailedWithError(www);
			Destroy(gameObject);
		};
		
		client.OnDisposed = delegate() {
			ServerAPIController.ErrorCode = 99901;
			ServerAPIController.ErrorMessage = "Time out.";
			ServerAPIController.CommunicationFailedWithTimeOut();
			Destroy(gameObject);
		};

		// The callbacks are assigned before the request starts, so they are in place for its
		// outcome.
		client.Request ();
	}
}
