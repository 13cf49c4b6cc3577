/*
 * Runs the whole game scene as one state machine. The string Mode selects a case in Update each
 * frame, covering billing setup, login and asset download, then title, onboarding, menus, shops,
 * puzzle play and results. Most screens come in pairs. A Com mode sends a server request on its
 * first frame and polls ServerAPIController's shared Completed, Error and TimeOut flags. A view
 * mode reacts to buttons and sets ModeNext and ModeExit. Selections pass between modes in
 * inherited fields such as SelectedString, SelectedCharacter and Grid, and server data in the
 * Response objects filled by the Post calls. After the switch, a pending exit is mapped to an
 * asset phase and may be redirected to a re-login.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using MiniJSON;

public class SceneControllerGame : SceneController
{
	/// <summary>
	/// Selects which server endpoints GameSetUpCom, GameStartCom, GameContinueCom and GameEndCom
	/// call, and where GameExit goes afterwards. Normal play returns to GameSetUpCom and invasion
	/// play to TopPageCom.
	/// </summary>
	public const int GameTypeNormal = 0;
	public const int GameTypeInvasion = 1;
	
	/// <summary>
	/// Asset phase numbers that the exit block at the end of Update assigns when ModeNext names the
	/// entry mode of a section. The new modifier hides the base class constants of the same names,
	/// so code in this class sees these values.
	/// </summary>
	public new const int AssetPhaseInitial = 0;
	public new const int AssetPhaseMovie = 1;
	public new const int AssetPhaseTitle = 2;
	public new const int AssetPhaseTutorial = 3;
	public new const int AssetPhaseTopPage = 4;
	public new const int AssetPhaseMyPage = 5;
	public new const int AssetPhaseGameSetUp = 6;
	public new const int AssetPhaseSupporterList = 7;
	public new const int AssetPhaseGacha = 8;
	public new const int AssetPhaseOption = 9;
	public new const int AssetPhaseInGame = 10;
	public new const int AssetPhaseInGameEnd = 11;
	
	public static string PushId;
	
	/// <summary>
	/// Coins reserved by items picked in GameSetUp but not yet paid. The affordability check adds
	/// an item's price to this sum before comparing with the user's coins. When the puzzle starts,
	/// the sum is taken off the local coin count and reset to 0.
	/// </summary>
	public static int CoinBorrow;
	
	/// <summary>
	/// One counter for each of the seven item slots that GameSetUp walks. It changes only for items
	/// whose item_view_k is 2: a pick adds one and an unpick takes one away. Awake and each
	/// GameSetUp entry reset all seven.
	/// </summary>
	public new static int[] ItemBorrow = new int[7];
	
	/// <summary>
	/// Last result delivered by the store purchase callback. MakeReceipt and the purchase tracking
	/// in ShopDiamond_P_A read its Google purchase data, so both need OnPurchaseFlowFinishedAction
	/// to have run first.
	/// </summary>
	public static UM_PurchaseResult PurchaseResult;
	/// <summary>
	/// Products reported by the billing client after a successful connection, keyed by product id;
	/// it is rebuilt from scratch on each successful connect.
	/// </summary>
	public static Dictionary<string, UM_InAppProduct> InAppProductList;
	
	public static int GameType;
	/// <summary>
	/// A non-empty id switches TopPage to the invasion music and enables the button named by
	/// InvasionButtonName. GameStartCom passes it to the invasion start request.
	/// </summary>
	public static string InvasionEventId;
	public static string InvasionButtonName;
	/// <summary>
	/// Set when the invasion notice is closed and cleared only in Awake.
	/// </summary>
	public static bool InvasionDemoMask;
	
	
	/// <summary>
	/// Set by a swap, a removal or an accepted drop in the supporter list, and cleared when
	/// SupporterListCom reloads the list. If it is still set when the list is left, the exit goes
	/// through SupporterListSaveCom first.
	/// </summary>
	private bool supporterChanged;
	/// <summary>
	/// The two slot image objects and their positions, captured when Btn_Switch is pressed;
	/// SupporterListExchange animates them from these values.
	/// </summary>
	private GameObject supporterObject1;
	private GameObject supporterObject2;
	private Vector2 supporterPosition1;
	private Vector2 supporterPosition2;
	
	/// <summary>
	/// Hand-off from GameContinueLessDiamond to GameContinueConfirm. When the confirm mode runs
	/// with this set, it clears it and leaves at once for the diamond shop, saving itself for
	/// restore.
	/// </summary>
	private bool shopOverlayRequest;
	
	/// <summary>
	/// Counts frames after the last bonus bomb has gone; GameLastBonusBomb moves on when it reaches
	/// 80.
	/// </summary>
	private int lastBonusTimer;

	/// <summary>
	/// Working destination that a mode picks on its first frame and reuses on later frames for its
	/// close button. It is separate from the inherited ModeNext, which is the mode actually
	/// switched to.
	/// </summary>
	private string modeNext = string.Empty;
	
	/// <summary>
	/// The News checkbox state on this frame and the one before; a difference between the two plays
	/// the toggle sound once for each change.
	/// </summary>
	private bool newsToggle;
	private bool newsToggleOld;
		
	/// <summary>
	/// Set on entry to ShopDiamond_P_R, which lets that mode hand over to ShopDiamond_P_A on the
	/// same frame.
	/// </summary>
	private bool receiptLoaded;
	private string receiptString;
	
	/// <summary>
	/// Initializes the base with scene name Game and start mode InitializeBillingCom. It then sets
	/// the camera layering and resets the static selections, which outlive any single instance of
	/// the scene.
	/// </summary>
	private void Awake()
	{
		this.PreAwake();
		
		// Initializing
		base.Initialize("Game", "InitializeBillingCom");
    	
   		// Camera
    	CameraUIBack.depth = 0;
    	CameraUI.clearFlags = CameraClearFlags.SolidColor;
    	CameraGame.depth = 1;
    	CameraGame.clearFlags = CameraClearFlags.Depth;
    	CameraUI.depth = 2;
    	CameraUI.clearFlags = CameraClearFlags.Depth;
        
        // Setting
        CharacterListSortCondition = 0;
        CharacterListSortDirection = 0;
        DefaultCharacterId = string.Empty;
        SelectedStartRank = 0;
        
        // Clears any coin or item reservations left over from an earlier setup screen, so none
        // carry into a new session.
        CoinBorrow = 0;
        for (int index = 0; index < ItemBorrow.Length; index++) {
			ItemBorrow[index] = 0;
        }
        
        InvasionDemoMask = false;
        
        shopOverlayRequest = false;
        
        this.PostAwake();
        
		// Music is stopped here; later modes each start their own track when they need one.
		Bgm.Stop();
	}
	
	private void Start()
	{
		this.PreStart();

		this.PostStart();
	}
	
	/// <summary>
	/// Runs one step of the current mode. While an abort message or quit dialog is up, the whole
	/// step is skipped, including PreUpdate and PostUpdate, so mode timers and transitions stay
	/// frozen. In the cases, ModeTimer == 0 marks the first frame spent in a mode; that is where
	/// requests are sent and destinations chosen, and later frames poll results and buttons.
	/// </summary>
	private void Update()
	{
		if (AbortMessage != null || QuitDialog != null) {
			return;
		}
		
		// Executing
		this.PreUpdate();
		
		// Scratch value for the modes that interpolate positions or displayed numbers; other modes
		// leave it at 0.
		float progress = 0.0f;
		
		switch (Mode) {
		
			// The billing callback reports through the same shared flags, so they are cleared
			// before connecting. Completed moves on to push setup. Error steps to the paired error
			// mode, whose OK button steps back here and connects again. The callback unsubscribes
			// itself, so each attempt leaves no extra handler behind.
			case "InitializeBillingCom":
				if (ModeTimer == 0) {
					ServerAPIController.Completed = ServerAPIController.Error = false;
					UM_InAppPurchaseManager.Client.OnServiceConnected += OnBillingConnectFinishedAction;
					UM_InAppPurchaseManager.Client.Connect();
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ExitMode("InitializePushCom");
				}
				if (ServerAPIController.Error) {
					this.SetModeNextRelative(1);
				}
				break;
			
			// Pattern shared by the _E error modes: the back key acts as OK, and OK closes the
			// ComError window toward GetModeNextRelative(-1), the request mode before it. When the
			// close animation ends, ModeExit switches there and the request is sent again.
			case "InitializeBillingCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorState("ComError", "Finish")) ModeExit = true;
				break;
			
			//////////////////////////////////////////
			
			case "InitializePushCom":
				if (ModeTimer == 0) {
					PushId = string.Empty;
					ServerAPIController.Completed = ServerAPIController.Error = false;
					ServerAPIController.Completed = true;
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ExitMode("EntryCom");
				}
				if (ServerAPIController.Error) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "InitializePushCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorState("ComError", "Finish")) ModeExit = true;
				break;
			
			//////////////////////////////////////////
			
			case "EntryCom":
				// With a stored user id, the entry request is skipped and login starts at once;
				// the inner break leaves the switch, so none of the polling below runs on that
				// frame. Without one, Entries registers a new user and PostEntries stores the
				// result before login.
				if (ModeTimer == 0) {
					if (Preferences.UserId != string.Empty) {
						ExitMode("LoginCom");
						break;
					} else {
						ServerAPIController.Entries();
					}
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostEntries();
					ExitMode("LoginCom");
				}
				// Error and timeout lead to the same error mode, which steps back here and sends
				// the entry request again.
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "EntryCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorState("ComError", "Finish")) ModeExit = true;
				break;
			
			//////////////////////////////////////////
			
			case "LoginCom":
				// Logs in with the stored user and device ids and starts the resident music. After
				// PostLogins stores the response, SetNextLoginTime is called; it pairs with
				// CheckNextLogin, which the exit block checks before entering a main page.
				if (ModeTimer == 0) {
					ServerAPIController.Logins(Preferences.UserId, Preferences.DeviceId);
					Bgm.PlayResident("bgm02001");
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostLogins();
					CommonController.SetNextLoginTime();
					ExitMode("Download");
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "LoginCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			//////////////////////////////////////////
			
			case "Download":
				// The communication error modes are treated as network failures that can be
				// retried, and ModeUpdateOutOfStorage as a storage failure that ends the app.
				if (ModeTimer == 0) {
					Bgm.PlayResident("bgm02001");
				}
				// Asset errors are polled every frame while downloading; each maps to one of two
				// error screens.
				switch (AssetController.Mode) {
					case AssetController.ModeAssetListCommunicationError: ExitMode("DownloadComError"); break;
					case AssetController.ModeRetainCommunicationError: ExitMode("DownloadComError"); break;
					case AssetController.ModeUpdateOutOfStorage: ExitMode("DownloadStorageError"); break;
					case AssetController.ModeUpdateCommunicationError: ExitMode("DownloadComError"); break;
				}
				// When every asset is ready, the music stops and the object pools are built before
				// the opening movie.
				if (AssetController.CompletedAll) {
					Bgm.Stop();
					ExitMode("GenerateInstancePools");
				}
				break;
			
			case "DownloadConfirm":
				break;
			
			case "DownloadCompleted":
				break;
			
			// Retry closes the window back toward Download. AssetController.SetModeRetry runs only
			// after the close animation ends, so the asset controller restarts just as Download
			// resumes. The title button quits the app instead.
			case "DownloadComError":
				this.CheckKeyEscape("Btn_Title");
				this.CheckClose(Mode, "Btn_Retry", "Download", true);
				if (this.CheckFlagOnce("Btn_Title")) {
					SoundController.PlayOneShot("se002");
					Application.Quit();
				}
				if (this.CheckAnimatorFinish(Mode)) {
					AssetController.SetModeRetry();
					ModeExit = true;
				}
				break;
			
			// Storage errors offer no retry: OK only plays a sound and quits.
			case "DownloadStorageError":
				this.CheckKeyEscape("Btn_OK");
				if (this.CheckFlagOnce("Btn_OK")) {
					SoundController.PlayOneShot("se001");
					Application.Quit();
				}
				break;
				
			//////////////////////////////////////////
				
			case "Unload":
				if (AssetUnloader.CheckCompleted()) {
					ExitMode(this.RestoreModeRestore());
				}
				break;
			
			// Waits 30 frames, then creates ready instances of the puzzle blocks, chain markers
			// and deletion effects, with each call's second argument as that pool's size, before
			// the opening movie starts.
			case "GenerateInstancePools":
				if (ModeTimer == 30) {
					Utility.GenerateInstancePool("Prefab/Block", 60);
					Utility.GenerateInstancePool("Prefab/BombBlock", 20);
					Utility.GenerateInstancePool("Prefab/ChainCoin", 60);
					Utility.GenerateInstancePool("Prefab/ChainScore", 10);
					Utility.GenerateInstancePool("UIGroup/Fx_Bomb_Delete_A", 10);
					Utility.GenerateInstancePool("UIGroup/Fx_Bomb_Delete_B", 10);
					Utility.GenerateInstancePool("UIGroup/Fx_Chain_Delete_L", 10);
					Utility.GenerateInstancePool("UIGroup/Fx_Chain_Delete_M", 10);
					Utility.GenerateInstancePool("UIGroup/Fx_Chain_Delete_S", 10);
					Utility.GenerateInstancePool("UIGroup/Fx_Nomal_Delete_S", 10);
					Utility.GenerateInstancePool("UIGroup/Fx_Nomal_Delete_S_Fever", 10);
					Utility.GenerateInstancePool("UIGroup/Fx_Nomal_Delete_M", 10);
					Utility.GenerateInstancePool("UIGroup/Wrap_Trang_Fx", 1);
					Bgm.Stop();
					ExitMode("Movie");
				}
				break;
			
			case "Movie":
				// When the movie ends, TitleCom fetches the user's page data before the title
				// screen opens.
				if (MovieController.Finished) {
					ExitMode("TitleCom");
				}
				break;
				
			//////////////////////////////////////////
			
			case "TitleCom":
				// Loads the user's page data and starts the title music. The first call to
				// PostMypages fills the data that later screens, such as the coin checks in shops
				// and gacha, read from ResponseMypages.
				if (ModeTimer == 0) {
					ServerAPIController.Mypages(Preferences.UserId, Preferences.DeviceId);
					Bgm.Play("bgm01002");
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostMypages();
					ExitMode("Title");
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "TitleCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "Title":
				// The title voice line plays 30 frames after entry, and a second line when the
				// start text is tapped.
				if (ModeTimer == 30) {
					SoundController.PlayVoiceSituation("Title");
				}
				if (this.CheckFlag("Btn_Text_TapToStart")) {
					SoundController.PlayVoiceSituation("TitleAccept");
				}
				// Tapping start leads to the next unfinished onboarding step according to
				// ProgressLevel: terms, then name entry, then the tutorial. Once the tutorial is
				// done, the tap goes to News unless the news mask date is set; in that case the
				// first pending login bonus screen, or TopPageCom when none is pending, is chosen
				// directly.
				switch (ProgressLevel) {
					case ProgressStartUp: this.CheckCloseAll("Btn_Text_TapToStart", "Regulation", true); break;
					case ProgressRegulationCompleted: this.CheckCloseAll("Btn_Text_TapToStart", "NameRegist", true); break;
					case ProgressNameRegistCompleted: this.CheckCloseAll("Btn_Text_TapToStart", "Tutorial00", true); break;
					case ProgressTutorialCompleted:
						if (!Preferences.CheckNewsMaskDate()) {
							this.CheckCloseAll("Btn_Text_TapToStart", "News", true);
						} else {
							// Bonus checks run in a fixed priority. Each bonus screen later
							// re-checks only the bonuses below it, so the chain visits each
							// pending bonus once and ends at TopPageCom. A monthly count of 9 or
							// less picks the first monthly panel, and 10 or more the second.
							if (this.CheckLoginRankingWeekly()) {
								this.modeNext = "LoginRankingWeeklyReward";
							} else if (this.CheckLoginBonusDaily()) {
								this.modeNext = "LoginBonusDailyPanel";
							} else if (this.CheckLoginBonusTotal()) {
								this.modeNext = "LoginBonusTotalReward";
							} else if (this.CheckLoginBonusLimited()) {
								this.modeNext = "LoginBonusLimitedPanel";
							} else if (this.CheckLoginBonusMonthly() == 1) {
								this.modeNext = "LoginBonusMonthlyPanel1";
							} else if (this.CheckLoginBonusMonthly() == 2) {
								this.modeNext = "LoginBonusMonthlyPanel2";
							} else {
								this.modeNext = "TopPageCom";
							}
							this.CheckCloseAll("Btn_Text_TapToStart", modeNext, true);
						}
						break;
				}
				this.CheckCloseAll("Btn_Text_TapToStart", "Regulation", true);
				// The takeover button starts the device change flow, which can replace the stored
				// user id with another account's.
				this.CheckCloseAll("Btn_Takeover", "DeviceChangeConfirm", true);
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
			
			case "DeviceChangeConfirm":
				this.CheckKeyEscape("Btn_Back");
				this.CheckCloseAll("Btn_TakeOver", "DeviceChangeInput", true);
				// Contact opens the support address in the browser without leaving the mode.
				if (this.CheckFlagOnce("Btn_Contact")) {
					SoundController.PlayOneShot("se001");
					Application.OpenURL(Config.DefineURLContact);
				}
				this.CheckCloseAll("Btn_Back", "Title", false);
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
			
			case "DeviceChangeInput":
				this.CheckKeyEscape("Btn_Cancel_Red");
				// Reads both fields only on the frame OK is accepted. An empty id or password is
				// sent as a single space instead of an empty string.
				if (this.CheckCloseAll("Btn_OK", "DeviceChangeCom", true)) {
					SelectedString = Utility.GetInputFieldText("Title_Takeover_ID_W/InputField");
					if (SelectedString == string.Empty) SelectedString = " ";
					SelectedString2 = Utility.GetInputFieldText("Title_Password_W/InputField");
					if (SelectedString2 == string.Empty) SelectedString2 = " ";
				}
				this.CheckCloseAll("Btn_Cancel_Red", "Title", false);
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
			
			// Sends the takeover id and password typed on the input screen along with this
			// device's ids. On success it jumps two modes ahead to DeviceChangeResult. By the
			// order the modes are listed, 4041 opens the first error screen, 4039 and 4040 the
			// second, and 4042 the third; any other error or a timeout takes the generic retry
			// mode.
			case "DeviceChangeCom":
				if (ModeTimer == 0) {
					ServerAPIController.OptionsExecuteTakeOver(Preferences.UserId, Preferences.DeviceId, SelectedString, SelectedString2);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostOptionsExecuteTakeOver();
					this.SetModeNextRelative(2);
				}
				if (ServerAPIController.ErrorCode == 4039) {
					this.SetModeNextRelative(4);
				} else if (ServerAPIController.ErrorCode == 4040) {
					this.SetModeNextRelative(4);
				} else if (ServerAPIController.ErrorCode == 4041) {
					this.SetModeNextRelative(3);
				} else if (ServerAPIController.ErrorCode == 4042) {
					this.SetModeNextRelative(5);
				} else if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "DeviceChangeCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			// Adopts the take-over user id as this device's user and saves it on entry. OK then
			// restarts at EntryCom, which finds a user id and goes straight to login under the
			// adopted account.
			case "DeviceChangeResult":
				if (ModeTimer == 0) {
					Preferences.UserId = ResponseOptionsExecuteTakeOver.TUser.take_over_user_id;
					Preferences.Save();
				}
				this.CheckCloseAll("Btn_OK", "EntryCom", true);
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
			
			// The first two takeover error screens return to the input screen, so the id and
			// password can be typed again.
			case "DeviceChangeError1":
				this.CheckKeyEscape("Btn_OK");
				this.CheckCloseAll("Btn_OK", "DeviceChangeInput", true);
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
			
			case "DeviceChangeError2":
				this.CheckKeyEscape("Btn_OK");
				this.CheckCloseAll("Btn_OK", "DeviceChangeInput", true);
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
			
			case "DeviceChangeError3":
				this.CheckKeyEscape("Btn_To_Title");
				this.CheckCloseAll("Btn_To_Title", "DeviceChangeInput", true);
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
			
			case "Regulation":
				this.CheckKeyEscape("Btn_UnConsent");
				// The web view opens on frame DefineWebViewDisplayWait, not on frame 0, presumably
				// to let the window's open animation get under way first.
				if (ModeTimer == DefineWebViewDisplayWait) {
					base.OpenWebView(Config.DefineURLTerms, new Vector2(0.0f, 0.11f), new Vector2(2.9f, 3.69f));
				}
				// Consent closes the terms web view and clears SelectedString, the value
				// NameRegistCom later sends as the user name. Declining also closes the web view
				// and returns to the title.
				if (this.CheckCloseAll("Btn_Consent_Start", "ProgressRegulationCompleted", true)) {
					CloseWebView();
					SelectedString = string.Empty;
				}
				if (this.CheckCloseAll("Btn_UnConsent", "Title", false)) {
					CloseWebView();
				}
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
			
			// Saves onboarding progress under key pr001 with value 1. The same key gets 2 after
			// name entry and 3 after the tutorial. Success moves on to name entry.
			case "ProgressRegulationCompleted":
				if (ModeTimer == 0) {
					ServerAPIController.ProgressesSaveData(Preferences.UserId, Preferences.DeviceId, "pr001", 1);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostProgressesSaveData();
					ExitMode("NameRegist");
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "ProgressRegulationCompleted_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			//////////////////////////////////////////
			
			case "NameRegist":
				this.CheckKeyEscape("Back");
				// Back returns to TitleCom, which reloads user data before showing the title
				// again.
				this.CheckCloseAll("Back", "TitleCom", true);
				this.CheckCloseAll("Btn_Next", "NameRegistConfirm", true);
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
			
			case "NameRegistConfirm":
				this.CheckKeyEscape("Btn_Back_L");
				this.CheckCloseAll("Btn_Yes", "NameRegistCom", true);
				this.CheckCloseAll("Btn_Back_L", "NameRegist", false);
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
			
			// Sends the chosen name. Success jumps two ahead, past the error mode, to
			// NameRegistResult.
			case "NameRegistCom":
				if (ModeTimer == 0) {
					ServerAPIController.OptionsExecuteChangeUserName(Preferences.UserId, Preferences.DeviceId, SelectedString);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostOptionsExecuteChangeUserName();
					this.SetModeNextRelative(2);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			// The return target is fixed on entry. Normally it is one step back, which resends the
			// name. When the server sets Retry, it is three steps back, the NameRegist input
			// screen by the order listed here, so a different name can be typed.
			case "NameRegistCom_E":
				if (ModeTimer == 0) {
					modeNext = this.GetModeNextRelative(-1);
					if (ServerAPIController.Retry) modeNext = this.GetModeNextRelative(-3);
				}
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", modeNext, true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "NameRegistResult":
				this.CheckKeyEscape("Btn_Forward");
				// Confirming the name result saves progress value 2 and then opens the first
				// tutorial page.
				this.CheckCloseAll("Btn_Forward", "ProgressNameRegistCompleted", true);
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
			
			case "ProgressNameRegistCompleted":
				if (ModeTimer == 0) {
					ServerAPIController.ProgressesSaveData(Preferences.UserId, Preferences.DeviceId, "pr001", 2);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostProgressesSaveData();
					ExitMode("Tutorial00");
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "ProgressNameRegistCompleted_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			//////////////////////////////////////////
			
			case "Tutorial00":
				// Tutorial pages form a chain moved along by relative offsets: Next is +1 and Prev
				// is -1 from the current page.
				this.FlashKeyEscape();
				this.CheckCloseAll("Btn_Next", this.GetModeNextRelative(1), true);
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
				
			case "Tutorial01":
				this.CheckKeyEscape("Btn_Prev");
				this.CheckCloseAll("Btn_Prev", this.GetModeNextRelative(-1), true);
				this.CheckCloseAll("Btn_Next", this.GetModeNextRelative(1), true);
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
				
			case "Tutorial02":
				this.CheckKeyEscape("Btn_Prev");
				this.CheckCloseAll("Btn_Prev", this.GetModeNextRelative(-1), true);
				// Page 02 offers two ways forward: Btn_Play_Way continues the explained pages, and
				// Btn_Quick_Play jumps straight to the closing page Tutorial12.
				this.CheckCloseAll("Btn_Play_Way", this.GetModeNextRelative(1), true);
				this.CheckCloseAll("Btn_Quick_Play", "Tutorial12", true);
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
				
			case "Tutorial03":
				this.FlashKeyEscape();
				this.CheckCloseAll("Btn_Next", this.GetModeNextRelative(1), true);
				// From page 03 on, Skip saves the current page with RegistModeRestore, so
				// declining in TutorialSkip returns to that page.
				if (this.CheckCloseAll("Btn_PageName_Skip", "TutorialSkip", true)) {
					this.RegistModeRestore(Mode);
				}
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
				
			case "Tutorial04":
			case "Tutorial05":
			case "Tutorial06":
			case "Tutorial07":
			case "Tutorial08":
			case "Tutorial09":
			case "Tutorial10":
				this.CheckKeyEscape("Btn_Prev");
				this.CheckCloseAll("Btn_Prev", this.GetModeNextRelative(-1), true);
				this.CheckCloseAll("Btn_Next", this.GetModeNextRelative(1), true);
				if (this.CheckCloseAll("Btn_PageName_Skip", "TutorialSkip", true)) {
					this.RegistModeRestore(Mode);
				}
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
				
			case "Tutorial11":
				this.CheckKeyEscape("Btn_Prev");
				this.CheckCloseAll("Btn_Prev", this.GetModeNextRelative(-1), true);
				// Next on the last page starts a real normal-type game through GameStartCom. While
				// IsTutorial holds, the start request is sent with phase 1, and the end of that
				// game leads to Tutorial12.
				if (this.CheckCloseAll("Btn_Next", "GameStartCom", true)) {
					GameType = GameTypeNormal;
				}
				if (this.CheckCloseAll("Btn_PageName_Skip", "TutorialSkip", true)) {
					this.RegistModeRestore(Mode);
				}
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
				
			case "Tutorial12":
				this.CheckKeyEscape("Btn_Close");
				this.CheckCloseAll("Btn_Close", "ProgressTutorialCompleted", true);
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
				
			// Yes discards the saved page, marks TutorialShortCut and goes to the closing page. No
			// closes with an empty target and then sets ModeNext to the saved page, which it
			// removes from the restore slot at the same time.
			case "TutorialSkip":
				this.CheckKeyEscape("Btn_No");
				if (this.CheckCloseAll("Btn_Yes", "Tutorial12", true)) {
					this.RestoreModeRestore();
					TutorialShortCut = true;
				}
				if (this.CheckCloseAll("Btn_No", string.Empty, false)) {
					ModeNext = this.RestoreModeRestore();
				}
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
				
			// Saves the final progress value, reports a tutorial event for the user through
			// CommonController and opens the gacha list.
			case "ProgressTutorialCompleted":
				if (ModeTimer == 0) {
					ServerAPIController.ProgressesSaveData(Preferences.UserId, Preferences.DeviceId, "pr001", 3);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostProgressesSaveData();
					CommonController.FoxTrackEventTutorial(Preferences.UserId, 9424);
					ExitMode("GachaCom");
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "ProgressTutorialCompleted_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			//////////////////////////////////////////
			
			case "ReLoginCom":
				// Reached when the exit block finds a re-login due. It repeats the login, then
				// shows News and the pending bonus chain, as after a fresh start.
				if (ModeTimer == 0) {
					ServerAPIController.Logins(Preferences.UserId, Preferences.DeviceId);
					Bgm.PlayResident("bgm02001");
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostLogins();
					CommonController.SetNextLoginTime();
					ExitMode("News");
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "ReLoginCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "News":
				// The destination after News is chosen once on entry, with the same priority as on
				// the title screen. The web view opens after the shared display wait.
				if (ModeTimer == 0) {
					if (this.CheckLoginRankingWeekly()) {
						this.modeNext = "LoginRankingWeeklyReward";
					} else if (this.CheckLoginBonusDaily()) {
						this.modeNext = "LoginBonusDailyPanel";
					} else if (this.CheckLoginBonusTotal()) {
						this.modeNext = "LoginBonusTotalReward";
					} else if (this.CheckLoginBonusLimited()) {
						this.modeNext = "LoginBonusLimitedPanel";
					} else if (this.CheckLoginBonusMonthly() == 1) {
						this.modeNext = "LoginBonusMonthlyPanel1";
					} else if (this.CheckLoginBonusMonthly() == 2) {
						this.modeNext = "LoginBonusMonthlyPanel2";
					} else {
						this.modeNext = "TopPageCom";
					}
					newsToggle = newsToggleOld = Utility.GetGameObjectToggle("Toggle");
				}
				this.CheckKeyEscape("Btn_Close");
				if (ModeTimer == DefineWebViewDisplayWait) {
					base.OpenWebView(Config.DefineURLNews, new Vector2(0.0f, 0.32f), new Vector2(2.9f, 3.5f));
				}
				if (this.CheckCloseAll("Btn_Close", modeNext, true)) {
					Preferences.SaveLight();
					CloseWebView();
				}
				// The checkbox is read every frame. Ticked sets the news mask date and unticked
				// clears it, but Preferences.SaveLight writes the date only when Close is pressed.
				newsToggleOld = newsToggle;
				newsToggle = Utility.GetGameObjectToggle("Toggle");
				if (newsToggle ^ newsToggleOld) SoundController.PlayOneShot("se110");
				if (newsToggle) {
					Preferences.SetNewsMaskDate();
				} else {
					Preferences.ResetNewsMaskDate();
				}
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
				
			//////////////////////////////////////////
		
			case "LoginRankingWeeklyReward":
				if (ModeTimer == 0) {
					if (this.CheckLoginBonusDaily()) {
						this.modeNext = "LoginBonusDailyPanel";
					} else if (this.CheckLoginBonusTotal()) {
						this.modeNext = "LoginBonusTotalReward";
					} else if (this.CheckLoginBonusLimited()) {
						this.modeNext = "LoginBonusLimitedPanel";
					} else if (this.CheckLoginBonusMonthly() == 1) {
						this.modeNext = "LoginBonusMonthlyPanel1";
					} else if (this.CheckLoginBonusMonthly() == 2) {
						this.modeNext = "LoginBonusMonthlyPanel2";
					} else {
						this.modeNext = "TopPageCom";
					}
				}
				break;
			
			case "LoginBonusDailyPanel":
				this.CheckKeyEscape("Btn_Close");
				if (ModeTimer == 35) {
					SoundController.PlayOneShot("se088");
				}
				// The reward screen name comes from the day count padded to two digits, so a
				// bonus_count of 3 opens LoginBonusDailyReward03; the cases cover 01 to 07. The
				// sound plays 35 frames after entry.
				this.CheckCloseAll("Btn_Close", "LoginBonusDailyReward" + string.Format("{0:00}", ResponseLogins.LoginBonusDaily.bonus_count), true);
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
			
			case "LoginBonusDailyReward01":
			case "LoginBonusDailyReward02":
			case "LoginBonusDailyReward03":
			case "LoginBonusDailyReward04":
			case "LoginBonusDailyReward05":
			case "LoginBonusDailyReward06":
			case "LoginBonusDailyReward07":
				// After a daily reward, the chain re-checks only the total, limited and monthly
				// bonuses, in that order, before ending at TopPageCom.
				if (ModeTimer == 0) {
					if (this.CheckLoginBonusTotal()) {
						this.modeNext = "LoginBonusTotalReward";
					} else if (this.CheckLoginBonusLimited()) {
						this.modeNext = "LoginBonusLimitedPanel";
					} else if (this.CheckLoginBonusMonthly() == 1) {
						this.modeNext = "LoginBonusMonthlyPanel1";
					} else if (this.CheckLoginBonusMonthly() == 2) {
						this.modeNext = "LoginBonusMonthlyPanel2";
					} else {
						this.modeNext = "TopPageCom";
					}
				}
				this.CheckKeyEscape("Btn_Back_L");
				this.CheckCloseAll("Btn_Back_L", modeNext, true);
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
			
			case "LoginBonusTotalReward":
				// After the total reward, only the limited and monthly bonuses remain to be
				// checked.
				if (ModeTimer == 0) {
					if (this.CheckLoginBonusLimited()) {
						this.modeNext = "LoginBonusLimitedPanel";
					} else if (this.CheckLoginBonusMonthly() == 1) {
						this.modeNext = "LoginBonusMonthlyPanel1";
					} else if (this.CheckLoginBonusMonthly() == 2) {
						this.modeNext = "LoginBonusMonthlyPanel2";
					} else {
						this.modeNext = "TopPageCom";
					}
				}
				this.CheckKeyEscape("Btn_Close");
				this.CheckCloseAll("Btn_Close", modeNext, true);
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
			
			case "LoginBonusLimitedPanel":
				this.CheckKeyEscape("Btn_Close");
				if (ModeTimer == 35) {
					SoundController.PlayOneShot("se088");
				}
				// Same naming as the daily panel: a limited bonus_count of 2 opens
				// LoginBonusLimitedReward02, and the cases cover 01 to 03.
				this.CheckCloseAll("Btn_Close", "LoginBonusLimitedReward" + string.Format("{0:00}", ResponseLogins.LoginBonusLimited.bonus_count), true);
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
			
			case "LoginBonusLimitedReward01":
			case "LoginBonusLimitedReward02":
			case "LoginBonusLimitedReward03":
				if (ModeTimer == 0) {
					if (this.CheckLoginBonusMonthly() == 1) {
						this.modeNext = "LoginBonusMonthlyPanel1";
					} else if (this.CheckLoginBonusMonthly() == 2) {
						this.modeNext = "LoginBonusMonthlyPanel2";
					} else {
						this.modeNext = "TopPageCom";
					}
				}
				this.CheckKeyEscape("Btn_Back_L");
				this.CheckCloseAll("Btn_Back_L", modeNext, true);
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
			
			case "LoginBonusMonthlyPanel1":
				this.CheckKeyEscape("Btn_Close");
				if (ModeTimer == 35) {
					SoundController.PlayOneShot("se088");
				}
				// Both monthly panels open the reward named after bonus_count, so a count of 12
				// opens LoginBonusMonthlyReward12. The two panels differ only in which one
				// CheckLoginBonusMonthly picked.
				this.CheckCloseAll("Btn_Close", "LoginBonusMonthlyReward" + string.Format("{0:00}", ResponseLogins.LoginBonusMonthly.bonus_count), true);
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
			
			case "LoginBonusMonthlyPanel2":
				this.CheckKeyEscape("Btn_Close");
				if (ModeTimer == 35) {
					SoundController.PlayOneShot("se088");
				}
				this.CheckCloseAll("Btn_Close", "LoginBonusMonthlyReward" + string.Format("{0:00}", ResponseLogins.LoginBonusMonthly.bonus_count), true);
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
			
			case "LoginBonusMonthlyReward01":
			case "LoginBonusMonthlyReward02":
			case "LoginBonusMonthlyReward03":
			case "LoginBonusMonthlyReward04":
			case "LoginBonusMonthlyReward05":
			case "LoginBonusMonthlyReward06":
			case "LoginBonusMonthlyReward07":
			case "LoginBonusMonthlyReward08":
			case "LoginBonusMonthlyReward09":
			case "LoginBonusMonthlyReward10":
			case "LoginBonusMonthlyReward11":
			case "LoginBonusMonthlyReward12":
				// Monthly rewards are last in the chain, so they always lead on to TopPageCom.
				if (ModeTimer == 0) {
					this.modeNext = "TopPageCom";
				}
				this.CheckKeyEscape("Btn_Back_L");
				this.CheckCloseAll("Btn_Back_L", modeNext, true);
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
			
			//////////////////////////////////////////
		
			case "TopPageCom":
				if (ModeTimer == 0) {
					// Fetches the top page data, including banners and titan onslaught entries.
					// Success jumps two ahead, past the error mode, to TopPage.
					ServerAPIController.Toppages(Preferences.UserId, Preferences.DeviceId);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostToppages();
					this.SetModeNextRelative(2);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "TopPageCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1));
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "TopPage":
				// On entry, the music follows whether an invasion event id is set, and each
				// banner's flag is reset to 0. Banners are named by list index: Banner, Banner_1,
				// Banner_2 and so on.
				if (ModeTimer == 0) {
					this.ResetFlick();
					if (InvasionEventId != string.Empty) {
						Bgm.Play("bgm03001");
					} else {
						Bgm.Play("bgm01002");
					}
				    for (int index = 0; index < ResponseToppages.BannerArray.Count; index++) {
						string token = "Banner";
						if (index != 0) token += "_" + index;
				        this.SetFlag(token, 0);
				    }
				} this.CheckHeader();
				this.CheckFooter();
				if (this.CheckCloseAll("Btn_Top_Mission", "MissionDailyCom", true)) {
					SoundController.PlayVoiceSituation("TopPageMission");
				}
				this.CheckCloseAll("Btn_Top_Ranking", "RankingWeeklyCom", true);
				this.CheckCloseAll("Btn_Top_Friend", "FriendCom", true);
				// Only the first titan onslaught entry is consulted. With confirm_flg 0, the
				// invasion button goes straight to game setup as an invasion game. With 1, it
				// first shows the TopPageInvasion notice.
				if (InvasionEventId != string.Empty) {
					switch (ResponseToppages.TitanOnslaughtArray[0].confirm_flg) {
						case 0:
							if (this.CheckCloseAll(InvasionButtonName, "GameSetUpCom", true)) {
								GameType = GameTypeInvasion;
							}
							break;
						case 1:
							if (this.CheckCloseAll(InvasionButtonName, "TopPageInvasion", true)) {
								SoundController.PlayVoiceSituation("TopPageInvasion");
							}
							break;
					}
				}
				{
					// A FlickRight turns to the previous page and a FlickLeft to the next page. The
					// same 20.0, 4, 48 arguments are used on every paged screen.
					int flick = CheckFlick(20.0f, 4, 48);
					if (Page > PageMin) {
						if (this.CheckFlagOnce("Btn_Arrow_L")) {
							this.ScrollPageLeft("Contents", "Banner");
							SoundController.PlayOneShot("se109");
						}
						if (flick == FlickRight) {
							this.ScrollPageLeft("Contents", "Banner");
							SoundController.PlayOneShot("se109");
						}
					}
					if (Page < PageMax) {
						if (this.CheckFlagOnce("Btn_Arrow_R")) {
							this.ScrollPageRight("Contents", "Banner");
							SoundController.PlayOneShot("se109");
						}
						if (flick == FlickLeft) {
							this.ScrollPageRight("Contents", "Banner");
							SoundController.PlayOneShot("se109");
						}
					}
				} for (int index = 0; index < ResponseToppages.BannerArray.Count; index++) {
			        string token = "Banner";
			        if (index != 0) token += "_" + index;
			        switch (ResponseToppages.BannerArray[index].banner_k) {
			        case 0:
					    if (this.CheckCloseAll(token, "OptionNews", true)) {
							this.ModeReturn = "TopPageCom";
						}
			            break;
			
			        case 1:
			            break;
			
			        case 2:
						switch (ResponseToppages.BannerArray[index].param) {
				        	case "ShopDiamond":
								if (this.CheckOverlay(token, "ShopDiamondCom", true)) {
									this.RegistModeRestore(Mode);
								}
								break;
							case "ShopCoin":
								if (this.CheckOverlay(token, "ShopCoinCom", true)) {
									this.RegistModeRestore(Mode);
								}
								break;
							case "ShopStamina":
								if (this.CheckOverlay(token, "ShopStaminaCom", true)) {
									this.RegistModeRestore(Mode);
								}
								break;
							case "Gacha":
								this.CheckCloseAll(token, "GachaCom", true);
								break;
						}
			            break;
			        }
			    } if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
			
			case "TopPageInvasion":
				this.CheckKeyEscape("Btn_Close");
				// Closing the notice sets InvasionDemoMask and reloads the top page. The present
				// button starts invasion setup, like a direct tap with confirm_flg 0.
				if (this.CheckClose(Mode, "Btn_Close", "TopPageCom", true)) {
					InvasionDemoMask = true;
				}
				if (this.CheckClose(Mode, "Btn_To_Present", "GameSetUpCom", true)) {
					GameType = GameTypeInvasion;
				}
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			//////////////////////////////////////////
			
			case "ShopDiamondCom":
				// Loads the diamond store list. Success jumps two ahead, past the error mode, to
				// ShopDiamond.
				if (ModeTimer == 0) {
					ServerAPIController.StoresGetList(Preferences.UserId, Preferences.DeviceId);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostStoresGetList();
					this.SetModeNextRelative(2);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "ShopDiamondCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
				
			case "ShopDiamond":
				this.CheckKeyEscape("Btn_Back");
				// Back closes toward whatever mode was saved for restore when the shop was opened.
				this.CheckCloseRestore("ShopDiamond", "Btn_Back", false);
				// Product buttons Btn_Buy, Btn_Buy_1 and so on each store their index, product id
				// and sale id. They also build the confirm dialog from price and total diamonds: a
				// price of 1200 with 100 diamonds plus a 20 bonus shows 1,200 and 120.
				for (int index = 0; index < ResponseStoresGetList.ExchangeListArray.Count; index++) {
				    string token = "Btn_Buy";
				    if (index != 0) token += "_" + index;
					if (this.CheckOverlay(token, this.GetModeNextRelative(1), true)) {
						SelectedValue = index;
						SelectedString = ResponseStoresGetList.ExchangeListArray[index].product_id;
						SelectedString2 = ResponseStoresGetList.ExchangeListArray[index].sale_id;
						ConfirmTitle = "ダイヤ購入";
						ConfirmText = string.Format("\u00a5{0:#,0}でダイヤを{1:#,0}個\n購入しますか？", ResponseStoresGetList.ExchangeListArray[index].price, ResponseStoresGetList.ExchangeListArray[index].prize_count + ResponseStoresGetList.ExchangeListArray[index].bonus_count);
					}
				}
				if (this.CheckAnimatorFinish("ShopDiamond")) ModeExit = true;
				break;
			
			case "ShopDiamond_C":
				this.CheckKeyEscape("Btn_No");
				// Yes moves one step on, to the server notice sent before the store purchase; No
				// steps back to the list.
				this.CheckClose("ShopDiamondConfirm", "Btn_Yes", this.GetModeNextRelative(1), true);
				this.CheckClose("ShopDiamondConfirm", "Btn_No", this.GetModeNextRelative(-1), false);
				if (this.CheckAnimatorFinish("ShopDiamondConfirm")) ModeExit = true;
				break;
			
			case "ShopDiamond_P_B":
				// Before any store purchase, tells the server the product, the store's local
				// price, the operating system string and the sale id. Success skips three ahead to
				// the store purchase itself.
				if (ModeTimer == 0) {
					float price = 0.0f;
					UM_InAppProduct product = UM_InAppPurchaseManager.GetProductById(SelectedString);
					price = product.ActualPriceValue;
					ServerAPIController.StoresNotice(Preferences.UserId, Preferences.DeviceId, SystemInfo.operatingSystem,
						SelectedString, price, SelectedString2);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostStoresNotice();
					this.SetModeNextRelative(3);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					// Error 4049 is rewritten to 99993 and routed two ahead to the Exceeded
					// screen, which reloads the shop instead of retrying. Other errors go one
					// ahead to the generic retry.
					if (ServerAPIController.ErrorCode == 4049) {
						ServerAPIController.ErrorCode = 99993;
						this.SetModeNextRelative(2);
					} else {
						this.SetModeNextRelative(1);
					}
				}
				break;
			
			case "ShopDiamond_P_BE":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
				
			case "ShopDiamond_P_BE_Exceeded":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", "ShopDiamondCom", true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
				
			case "ShopDiamond_P":
				if (ModeTimer == 0) {
					// Clears the shared flags, which OnPurchaseFlowFinishedAction sets when the
					// store answers. A copy of the product still recorded as owned is consumed
					// first, so the purchase can be made again. The callback unsubscribes itself
					// after one result.
					ServerAPIController.Completed = ServerAPIController.Error = false;
					if (UM_InAppPurchaseManager.Client.IsProductPurchased(SelectedString)) {
						UM_InAppPurchaseManager.Client.Consume(SelectedString);
					}
					UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
					UM_InAppPurchaseManager.Client.Purchase(SelectedString);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ExitMode("ShopDiamond_P_R");
				}
				if (ServerAPIController.Error) {
					ExitMode("ShopDiamond_PE");
				}
				break;
			
			case "ShopDiamond_PE":
				this.CheckKeyEscape("Btn_OK");
				// A failed store purchase or failed validation returns to the product list, not to
				// a retry.
				this.CheckClose("ComError", "Btn_OK", "ShopDiamond", true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "ShopDiamond_P_R":
				if (ModeTimer == 0) {
					// receiptLoaded is set on entry, so this mode hands over to ShopDiamond_P_A on
					// its first frame.
					receiptLoaded = true;
				}
				this.FlashKeyEscape();
				if (receiptLoaded) {
					ExitMode("ShopDiamond_P_A");
				}
				break;
			
			case "ShopDiamond_P_A":
				if (ModeTimer == 0) {
					// Sends the purchase for server validation, with the token from the notice
					// step and the JSON receipt built by MakeReceipt from the store result.
					ServerAPIController.StoresPurchase(Preferences.UserId, Preferences.DeviceId,
						ResponseStoresNotice.token, SelectedString, 0, string.Empty, MakeReceipt());
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostStoresPurchase();
					// A validation result of 0 counts as success: the purchase is reported for
					// tracking and the flow jumps two ahead to the result screen. Any other result
					// becomes error 99996 and opens ShopDiamond_PE. The break skips the generic
					// check below, which would also fire because Error has just been set.
					if (ResponseStoresPurchase.ValidationResult.result == 0) {
						UM_InAppProduct product = UM_InAppPurchaseManager.GetProductById(SelectedString);
						// Rounds the store price to two decimals for the report: 4.994 becomes
						// 499.4, then 499, then 4.99.
						double priceFox = Mathf.Round(product.ActualPriceValue * 100.0f) / 100.0f;
						CommonController.FoxTrackEventPurchase(Preferences.UserId, 9698, priceFox,
							product.CurrencyCode, PurchaseResult.Google_PurchaseInfo.OrderId, product.Title, SelectedString, 1);
						this.SetModeNextRelative(2);
					} else {
						ServerAPIController.Error = true;
						ServerAPIController.ErrorCode = 99996;
						ExitMode("ShopDiamond_PE");
						break;
					}
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "ShopDiamond_P_AE":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "ShopDiamond_P_C":
				if (ModeTimer == 0) {
					// Consumes the purchased product on entry. Closing the result reloads the
					// store list through ShopDiamondCom and also closes the ShopDiamond list
					// beneath it.
					if (UM_InAppPurchaseManager.Client.IsProductPurchased(SelectedString)) {
						UM_InAppPurchaseManager.Client.Consume(SelectedString);
					}
					SoundController.PlayVoiceSituation("ShopConfirm");
				}
				if (this.CheckClose("ShopDiamondResult", "Btn_Close", "ShopDiamondCom", true)) {
					this.Close("ShopDiamond");
				}
				if (this.CheckAnimatorFinish("ShopDiamondResult")) ModeExit = true;
				break;
			
			//////////////////////////////////////////
			
			case "ShopCoinCom":
				if (ModeTimer == 0) {
					// Loads the coin exchange list; success jumps two ahead to ShopCoin.
					ServerAPIController.ExchangesGetListCoin(Preferences.UserId, Preferences.DeviceId);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostExchangesGetListCoin();
					this.SetModeNextRelative(2);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "ShopCoinCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
				
			case "ShopCoin":
				this.CheckKeyEscape("Btn_Back");
				this.CheckCloseRestore("ShopCoin", "Btn_Back", false);
				// Buttons Btn_Bg_Window_Mid, Btn_Bg_Window_Mid_1 and so on map to list entries by
				// index. Each keeps the exchange id and sale id that ShopCoin_P sends.
				for (int index = 0; index < ResponseExchangesGetListCoin.ExchangeListArray.Count; index++) {
				    string token = "Btn_Bg_Window_Mid";
				    if (index != 0) token += "_" + index;
					if (this.CheckOverlay(token, this.GetModeNextRelative(1), true)) {
						SelectedValue = index;
						SelectedString = ResponseExchangesGetListCoin.ExchangeListArray[index].exchange_id;
						SelectedString2 = ResponseExchangesGetListCoin.ExchangeListArray[index].sale_id;
					}
				}
				if (this.CheckAnimatorFinish("ShopCoin")) ModeExit = true;
				break;
			
			case "ShopCoin_C":
				this.CheckKeyEscape("Btn_No");
				this.CheckClose("ShopCoinConfirm", "Btn_Yes", this.GetModeNextRelative(1), true);
				this.CheckClose("ShopCoinConfirm", "Btn_No", this.GetModeNextRelative(-1), false);
				if (this.CheckAnimatorFinish("ShopCoinConfirm")) ModeExit = true;
				break;
			
			case "ShopCoin_P":
				if (ModeTimer == 0) {
					// Success jumps four ahead to ShopCoin_PR, which reloads user data before the
					// result. Error 4006 goes three ahead to the ShopLessDiamond prompt. 4049 is
					// rewritten to 99993 and goes two ahead to the Exceeded screen, which reopens
					// the shop. Other errors take the generic retry.
					ServerAPIController.ExchangesExchangeCoin(Preferences.UserId, Preferences.DeviceId, SelectedString, SelectedString2);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostExchangesExchangeCoin();
					this.SetModeNextRelative(4);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					if (ServerAPIController.ErrorCode == 4006) {
						this.SetModeNextRelative(3);
					} else if (ServerAPIController.ErrorCode == 4049) {
						ServerAPIController.ErrorCode = 99993;
						this.SetModeNextRelative(2);
					} else {
						this.SetModeNextRelative(1);
					}
				}
				break;
			
			case "ShopCoin_PE":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "ShopCoin_PE_Exceeded":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", "ShopCoinCom", true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "ShopCoin_PS":
				if (ModeTimer == 0) {
					SoundController.PlayVoiceSituation("LessDiamond");
				}
				this.CheckKeyEscape("Btn_No");
				// Buying diamonds closes the coin shop and saves ShopCoin for restore, so Back in
				// the diamond shop returns to the coin shop; No returns to it directly.
				if (this.CheckClose("ShopLessDiamond", "Btn_Dia_Buy", "ShopDiamondCom", true)) {
					this.Close("ShopCoin");
					this.RegistModeRestore("ShopCoin");
				}
				this.CheckClose("ShopLessDiamond", "Btn_No", "ShopCoin", false);
				if (this.CheckAnimatorFinish("ShopLessDiamond")) ModeExit = true;
				break;
			
			case "ShopCoin_PR":
				if (ModeTimer == 0) {
					// Fetches the user page data again after the exchange, then jumps two ahead to
					// the result screen.
					ServerAPIController.Mypages(Preferences.UserId, Preferences.DeviceId);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostMypages();
					this.SetModeNextRelative(2);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "ShopCoin_PRE":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1));
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "ShopCoin_PC":
				if (ModeTimer == 0) {
					SoundController.PlayVoiceSituation("ShopConfirm");
				}
				this.CheckKeyEscape("Btn_Close");
				// Closing the result reloads the exchange list and also closes the ShopCoin list
				// beneath it.
				if (this.CheckClose("ShopCoinResult", "Btn_Close", "ShopCoinCom", true)) {
					this.Close("ShopCoin");
				}
				if (this.CheckAnimatorFinish("ShopCoinResult")) ModeExit = true;
				break;
			
			//////////////////////////////////////////
			
			case "ShopStaminaCom":
				// Follows the coin shop's steps with the stamina exchange endpoints: the same
				// offsets, the same 4006 and 4049 handling, and the same reload before the result.
				if (ModeTimer == 0) {
					ServerAPIController.ExchangesGetListAp(Preferences.UserId, Preferences.DeviceId);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostExchangesGetListAp();
					this.SetModeNextRelative(2);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "ShopStaminaCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
				
			case "ShopStamina":
				this.CheckKeyEscape("Btn_Back");
				this.CheckCloseRestore("ShopStamina", "Btn_Back", false);
				for (int index = 0; index < ResponseExchangesGetListAp.ExchangeListArray.Count; index++) {
				    string token = "Btn_Bg_Window_Mid";
				    if (index != 0) token += "_" + index;
					if (this.CheckOverlay(token, this.GetModeNextRelative(1), true)) {
						SelectedValue = index;
						SelectedString = ResponseExchangesGetListAp.ExchangeListArray[index].exchange_id;
						SelectedString2 = ResponseExchangesGetListAp.ExchangeListArray[index].sale_id;
					}
				}
				if (this.CheckAnimatorFinish("ShopStamina")) ModeExit = true;
				break;
			
			case "ShopStamina_C":
				this.CheckKeyEscape("Btn_No");
				this.CheckClose("ShopStaminaConfirm", "Btn_Yes", this.GetModeNextRelative(1), true);
				this.CheckClose("ShopStaminaConfirm", "Btn_No", this.GetModeNextRelative(-1), false);
				if (this.CheckAnimatorFinish("ShopStaminaConfirm")) ModeExit = true;
				break;
			
			case "ShopStamina_P":
				if (ModeTimer == 0) {
					ServerAPIController.ExchangesExchangeAp(Preferences.UserId, Preferences.DeviceId, SelectedString, SelectedString2);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostExchangesExchangeAp();
					this.SetModeNextRelative(4);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					if (ServerAPIController.ErrorCode == 4006) {
						this.SetModeNextRelative(3);
					} else if (ServerAPIController.ErrorCode == 4049) {
						ServerAPIController.ErrorCode = 99993;
						this.SetModeNextRelative(2);
					} else {
						this.SetModeNextRelative(1);
					}
				}
				break;
			
			case "ShopStamina_PE":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "ShopStamina_PE_Exceeded":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", "ShopStaminaCom", true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "ShopStamina_PS":
				if (ModeTimer == 0) {
					SoundController.PlayVoiceSituation("LessDiamond");
				}
				this.CheckKeyEscape("Btn_No");
				if (this.CheckClose("ShopLessDiamond", "Btn_Dia_Buy", "ShopDiamondCom", true)) {
					this.Close("ShopStamina");
					this.RegistModeRestore("ShopStamina");
				}
				this.CheckClose("ShopLessDiamond", "Btn_No", "ShopStamina", false);
				if (this.CheckAnimatorFinish("ShopLessDiamond")) ModeExit = true;
				break;
			
			case "ShopStamina_PR":
				if (ModeTimer == 0) {
					ServerAPIController.Mypages(Preferences.UserId, Preferences.DeviceId);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostMypages();
					this.SetModeNextRelative(2);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "ShopStamina_PRE":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "ShopStamina_PC":
				if (ModeTimer == 0) {
					SoundController.PlayVoiceSituation("ShopConfirm");
				}
				this.CheckKeyEscape("Btn_Close");
				if (this.CheckClose("ShopStaminaResult", "Btn_Close", "ShopStaminaCom", true)) {
					this.Close("ShopStamina");
				}
				if (this.CheckAnimatorFinish("ShopStaminaResult")) ModeExit = true;
				break;
			
			//////////////////////////////////////////
			
			case "PerformanceCom":
				if (ModeTimer == 0) {
					// Fetches the user's play record. The header's user name button and the option
					// menu open it after saving the current mode, so Back on Performance returns
					// there through CheckCloseRestore.
					ServerAPIController.OptionsUserRecord(Preferences.UserId, Preferences.DeviceId);
					Bgm.Play("bgm01002");
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostOptionsUserRecord();
					this.SetModeNextRelative(2);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "PerformanceCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "Performance":
				this.CheckKeyEscape("Btn_Back");
				this.CheckCloseRestore(Mode, "Btn_Back", false);
				// Details loads the titan subjugation list; success also plays a voice line as the
				// list opens.
				this.CheckClose(Mode, "Btn_Detail", "PerformanceTitanListCom", true);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			case "PerformanceTitanListCom":
				if (ModeTimer == 0) {
					ServerAPIController.OptionsSubjugationDetail(Preferences.UserId, Preferences.DeviceId);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostOptionsSubjugationDetail();
					this.SetModeNextRelative(2);
					SoundController.PlayVoiceSituation("PerformanceTitanList");
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "PerformanceTitanListCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			// On entry the flick tracker is reset, so a swipe begun on an earlier screen is not
			// counted here.
			case "PerformanceTitanList":
				if (ModeTimer == 0) {
					this.ResetFlick();
				}
				this.CheckKeyEscape("Btn_Back");
				this.CheckClose(Mode, "Btn_Back", "Performance", false);
				// The info button shows the titan at the current Grid position.
				if (this.CheckClose(Mode, "Btn_Chara_Info", "PerformanceTitanInformation", true)) {
					SelectedTitan = ResponseOptionsSubjugationDetail.Titan[Grid];
				}
				{
					int flick = CheckFlick(20.0f, 4, 48);
					if (Page > PageMin) {
						if (this.CheckFlagOnce("Btn_Arrow_L_T")) {
							this.ScrollGridLeft("Wrap_Windows", "Element");
							SoundController.PlayOneShot("se109");
						}
						if (flick == FlickRight) {
							this.ScrollGridLeft("Wrap_Windows", "Element");
							SoundController.PlayOneShot("se109");
						}
					}
					if (Page < PageMax) {
						if (this.CheckFlagOnce("Btn_Arrow_R_T")) {
							this.ScrollGridRight("Wrap_Windows", "Element");
							SoundController.PlayOneShot("se109");
						}
						if (flick == FlickLeft) {
							this.ScrollGridRight("Wrap_Windows", "Element");
							SoundController.PlayOneShot("se109");
						}
					}
				} for (int index = 0; index <= PageMax; index++) {
					string token = "Pagination";
		            if (index != 0) token += "_" + index;
			        if (this.CheckFlagOnce(token)) {
						Grid = index * GridPerPage;
						this.ScrollGridTarget("Wrap_Windows", "Element");
						SoundController.PlayOneShot("se001");
						SoundController.PlayOneShot("se109");
					}
		        } for (int index = GridMin; index <= GridMax; index++) {
					if (ResponseOptionsSubjugationDetail.Titan[index].view_flg != 0) {
						if (this.CheckFlagOnce("Btn_ch901001_" + (index + 2))) {
				    	    Grid = index;
							SceneProcess.TitanListGridChange(false);
							SoundController.PlayOneShot("se001");
						}
					}
				} if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			case "PerformanceTitanInformation":
				this.CheckKeyEscape("Btn_Close");
				this.CheckClose(Mode, "Btn_Close", "PerformanceTitanList", false);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
				
			//////////////////////////////////////////
			
			case "MyPageCom":
				if (ModeTimer == 0) {
					// Loads user page data and starts the my-page music; success jumps two ahead
					// to MyPage.
					ServerAPIController.Mypages(Preferences.UserId, Preferences.DeviceId);
					Bgm.Play("bgm01003");
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostMypages();
					this.SetModeNextRelative(2);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "MyPageCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1));
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "MyPage":
				if (ModeTimer == 0) {
					// A store review request in the response is used up on entry by zeroing the
					// flag, so the Review prompt shows once per response.
					if (ResponseMypages.store_review_flg != 0) {
						ResponseMypages.store_review_flg = 0;
						this.ExitMode("Review");
					}
					Bgm.Play("bgm01003");
				}
				this.CheckKeyEscape("Btn_Top");
				this.CheckHeader();
				this.CheckFooter();
				if (this.CheckCloseAll("Btn_Side_Present", "PresentCom", true)) {
					this.ModeReturn = "MyPageCom";
				}
				// The two character buttons open the supporter list focused on the main or the sub
				// character, with MyPageCom as the return target.
				if (this.CheckCloseAll("Btn_Chara_L", "SupporterListCom", true)) {
					DefaultCharacterId = ResponseMypages.TUser.MainCharaInfo.character_id;
					this.ModeReturn = "MyPageCom";
				}
				if (this.CheckCloseAll("Btn_Chara_R", "SupporterListCom", true)) {
					DefaultCharacterId = ResponseMypages.TUser.SubCharaInfo.character_id;
					this.ModeReturn = "MyPageCom";
				}
				// Play opens game setup as a normal game.
				if (this.CheckCloseAll("Btn_PL_Play", "GameSetUpCom", true)) {
					GameType = GameTypeNormal;
				}
				if (this.CheckCloseAll("Btn_Skill", "SkillListCom", true)) {
					this.ModeReturn = "MyPageCom";
				}
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
			
			case "Review":
				this.CheckKeyEscape("Btn_Late");
				this.CheckClose(Mode, "Btn_Late", "MyPage", false);
				this.CheckClose(Mode, "Btn_Revier", "MyPage", true);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			//////////////////////////////////////////
			
			case "SupporterListCom":
				if (ModeTimer == 0) {
					// Loading the list also clears supporterChanged, so only edits made after this
					// load trigger a save.
					ServerAPIController.Supporters(Preferences.UserId, Preferences.DeviceId);
					Bgm.Play("bgm01004");
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostSupporters();
					this.supporterChanged = false;
					this.SetModeNextRelative(2);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "SupporterListCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "SupporterList":
				if (ModeTimer == 0) {
					this.ResetFlick();
					Bgm.Play("bgm01004");
				}
				// When a return target was set, the back key presses Back; otherwise it presses
				// the top page button.
				if (ModeReturn != string.Empty) {
					this.CheckKeyEscape("Btn_Back");
				} else {
					this.CheckKeyEscape("Btn_Top");
				}
				// A press selects the first grid object whose centre lies within 138 units
				// horizontally and 46 vertically of the touch, and arms long-press detection for
				// it.
				if (Input.GetMouseButtonDown(0)) {
					for (int index = 0; index < GridObjectList.Count; index++) {
						if (Mathf.Abs(GridObjectList[index].transform.position.x - TouchPosition.x) < 138.0f) {
							if (Mathf.Abs(GridObjectList[index].transform.position.y - TouchPosition.y) < 46.0f) {
								GridObjectSelected = index;
								TouchLongPressEnable = true;
								break;
							}
						}
					}
				}
				// Once the long press reaches 3 counts, a drag copy of the chosen character is
				// made at the touch point and both slot image positions are recorded as drop
				// targets. The list's scroll view is disabled until the drag ends.
				if (TouchLongPressCount >= 3) {
					TouchLongPressEnable = false;
					TouchLongPressCount = 0;
					SelectedCharacter = ResponseSupporters.TUserChara[GridObjectSelected];
					DragObject = Utility.MakeInstance("Prefab/DragCharacter");
					DragObject.transform.SetParent(Utility.FindGameObject("Page_Support/Wrap_Chara").transform);
					DragObject.transform.position = DragStart = TouchPosition;
					DragTarget1 = Utility.FindGameObject("Page_Support/Wrap_Chara/Support1/Btn_Chara_Img_Human/ch001001/Img").transform.position;
					DragTarget2 = Utility.FindGameObject("Page_Support/Wrap_Chara/Support2/Btn_Chara_Img_Human/ch001001/Img").transform.position;
					Utility.SetGameObjectCharacterSprite(DragObject, SelectedCharacter.character_id);
					Utility.FindGameObject("Page_Support/Wrap_Contents/ScrollView").GetComponent<ScrollRect>().enabled = false;
					ExitMode("SupporterListDrag");
				}
				this.CheckHeader();
				this.CheckFooter();
				if (this.CheckOverlay("Btn_Chara_Info", "SupporterInformation", true)) {
					SelectedCharacter = ResponseSupporters.TUserChara[Grid];
				}
				// The two lock buttons open the limit release prompt for the main or the sub
				// supporter.
				if (this.CheckOverlay("Btn_Lock_Base", "SupporterLimitConfirm", true)) {
					SelectedCharacter = SceneProcess.FindSupporter(ResponseSupporters.TUserSupporter.main_character_id);
				}
				if (this.CheckOverlay("Btn_Lock_Base_1", "SupporterLimitConfirm", true)) {
					SelectedCharacter = SceneProcess.FindSupporter(ResponseSupporters.TUserSupporter.sub_character_id);
				}
				// Asc and Desc flip the direction between 0 and 1. Any of the three column buttons
				// moves the sort key through 0, 1, 2 and back to 0. SortCharacterList returns the
				// index that becomes Grid, and then the view scrolls to it and the grid is
				// redrawn.
				if (this.CheckFlagOnce("Btn_Asc") || this.CheckFlagOnce("Btn_Desc")) {
					CharacterListSortDirection++;
					CharacterListSortDirection %= 2;
					Grid = SceneProcess.SortCharacterList(ResponseSupporters.TUserChara, Grid,
						CharacterListSortCondition, CharacterListSortDirection);
					this.ScrollGridTarget("Wrap_Windows", "Element");
					SceneProcess.SupporterListGridChange(ResponseSupporters.TUserChara,
						ResponseSupporters.TUserSupporter.main_character_id,
						ResponseSupporters.TUserSupporter.sub_character_id, true);
					SoundController.PlayOneShot("se001");
				}
				if (this.CheckFlagOnce("Btn_Name") || this.CheckFlagOnce("Btn_Chara_Lv") || this.CheckFlagOnce("Btn_Skill_Learn")) {
					CharacterListSortCondition++;
					CharacterListSortCondition %= 3;
					Grid = SceneProcess.SortCharacterList(ResponseSupporters.TUserChara, Grid,
						CharacterListSortCondition, CharacterListSortDirection);
					this.ScrollGridTarget("Wrap_Windows", "Element");
					SceneProcess.SupporterListGridChange(ResponseSupporters.TUserChara,
						ResponseSupporters.TUserSupporter.main_character_id,
						ResponseSupporters.TUserSupporter.sub_character_id, true);
					SoundController.PlayOneShot("se001");
				}
				{
					int flick = CheckFlick(20.0f, 4, 48);
					if (Page > PageMin) {
						if (this.CheckFlagOnce("Btn_Arrow_L")) {
							this.ScrollGridLeft("Wrap_Windows", "Element");
							SoundController.PlayOneShot("se109");
						}
						if (flick == FlickRight) {
							this.ScrollGridLeft("Wrap_Windows", "Element");
							SoundController.PlayOneShot("se109");
						}
					}
					if (Page < PageMax) {
						if (this.CheckFlagOnce("Btn_Arrow_R")) {
							this.ScrollGridRight("Wrap_Windows", "Element");
							SoundController.PlayOneShot("se109");
						}
						if (flick == FlickLeft) {
							this.ScrollGridRight("Wrap_Windows", "Element");
							SoundController.PlayOneShot("se109");
						}
					}
				} for (int index = 0; index <= PageMax; index++) {
					string token = "Pagination";
					if (index != 0) token += "_" + index;
					if (this.CheckFlagOnce(token)) {
						Grid = index * GridPerPage;
						this.ScrollGridTarget("Wrap_Windows", "Element");
						SoundController.PlayOneShot("se001");
						SoundController.PlayOneShot("se109");
					}
				} if (this.CheckOverlay("Btn_Chara_Img_Human", "SupporterInformation", true)) {
					SelectedCharacter = SceneProcess.FindSupporter(ResponseSupporters.TUserSupporter.main_character_id);
				}
				// The second slot may be empty. Its info button, the switch and the cancel button
				// act only while a sub character is set.
				if (ResponseSupporters.TUserSupporter.sub_character_id != string.Empty) {
					if (this.CheckOverlay("Btn_Chara_Img_Human_1", "SupporterInformation", true)) {
						SelectedCharacter = SceneProcess.FindSupporter(ResponseSupporters.TUserSupporter.sub_character_id);
					}
				}
				// Swaps the main and sub ids in the local response and marks the list changed.
				// Each slot's image object is then placed at the other slot's position, and
				// SupporterListExchange slides them back to their own places.
				if (this.CheckFlagOnce("Btn_Switch") && ResponseSupporters.TUserSupporter.sub_character_id != string.Empty) {
					string exChange = ResponseSupporters.TUserSupporter.main_character_id;
					ResponseSupporters.TUserSupporter.main_character_id = ResponseSupporters.TUserSupporter.sub_character_id;
					ResponseSupporters.TUserSupporter.sub_character_id = exChange;
					SceneProcess.SupporterListGridChange(ResponseSupporters.TUserChara,
						ResponseSupporters.TUserSupporter.main_character_id,
						ResponseSupporters.TUserSupporter.sub_character_id, false);
					this.supporterChanged = true;
					supporterObject1 = Utility.FindGameObject("Support1/Btn_Chara_Img_Human");
					supporterPosition1 = new Vector2(supporterObject1.transform.position.x, supporterObject1.transform.position.y);
					supporterObject2 = Utility.FindGameObject("Support2/Btn_Chara_Img_Human");
					supporterPosition2 = new Vector2(supporterObject2.transform.position.x, supporterObject2.transform.position.y);
					supporterObject1.transform.position = supporterPosition2;
					supporterObject2.transform.position = supporterPosition1;
					SoundController.PlayOneShot("se109");
					ExitMode("SupporterListExchange");
				}
				// Cancel empties the sub slot locally; the change is sent when the list is left.
				if (this.CheckFlagOnce("Btn_Cancel") && ResponseSupporters.TUserSupporter.sub_character_id != string.Empty) {
					ResponseSupporters.TUserSupporter.sub_character_id = string.Empty;
					SceneProcess.SupporterListGridChange(ResponseSupporters.TUserChara,
						ResponseSupporters.TUserSupporter.main_character_id,
						ResponseSupporters.TUserSupporter.sub_character_id, false);
					this.supporterChanged = true;
				}
				this.CheckCloseAll("Btn_Back", "MyPageCom", false);
				if (this.CheckCloseAll("Btn_To_Skill", "SkillListCom", true)) {
					this.ModeReturn = "SupporterListCom";
				}
				// On leaving with unsaved edits, the chosen destination is saved for restore and
				// SupporterListSaveCom runs first. After the save, the flow continues to the saved
				// destination.
				if (this.CheckAnimatorFinishAll()) {
					if (this.supporterChanged) {
						this.RegistModeRestore(ModeNext);
						ModeNext = "SupporterListSaveCom";
					}
					ModeExit = true;
				}
				break;
			
			// Release within 100 units on both axes of a slot's image puts the dragged character
			// there, unless its first five id characters equal those of the character in the other
			// slot. The sub id is padded with five spaces first, so an empty sub slot never blocks
			// the main slot. A drop elsewhere, or a refused one, starts the slide back from where
			// the finger let go.
			case "SupporterListDrag":
				this.FlashKeyEscape();
				DragObject.transform.position = TouchPosition;
				if (Input.GetMouseButtonUp(0)) {
					bool positionNotice = false;
					if (Mathf.Abs(DragTarget1.x - TouchPosition.x) < 100.0f && Mathf.Abs(DragTarget1.y - TouchPosition.y) < 100.0f) {
						if (SelectedCharacter.character_id.Substring(0, 5) != (ResponseSupporters.TUserSupporter.sub_character_id + "     ").Substring(0, 5)) {
							ResponseSupporters.TUserSupporter.main_character_id = SelectedCharacter.character_id;
							SoundController.PlayVoiceSituation("SupporterSet1", ResponseSupporters.TUserSupporter.main_character_id);
							positionNotice = true;
						}
					} else if (Mathf.Abs(DragTarget2.x - TouchPosition.x) < 100.0f && Mathf.Abs(DragTarget2.y - TouchPosition.y) < 100.0f) {
						if (SelectedCharacter.character_id.Substring(0, 5) != ResponseSupporters.TUserSupporter.main_character_id.Substring(0, 5)) {
							ResponseSupporters.TUserSupporter.sub_character_id = SelectedCharacter.character_id;
							SoundController.PlayVoiceSituation("SupporterSet2", ResponseSupporters.TUserSupporter.sub_character_id);
							positionNotice = true;
						}
					}
					if (positionNotice) {
						SceneProcess.SupporterListGridChange(ResponseSupporters.TUserChara,
							ResponseSupporters.TUserSupporter.main_character_id,
							ResponseSupporters.TUserSupporter.sub_character_id, false);
						this.supporterChanged = true;
						Utility.FinishInstance(DragObject);
						Utility.FindGameObject("Page_Support/Wrap_Contents/ScrollView").GetComponent<ScrollRect>().enabled = true;
						ExitMode("SupporterList");
					} else {
						DragEnd = DragObject.transform.position;
						ExitMode("SupporterListDragCancel");
					}
				}
				break;
			
			// Slides the drag copy back to its start over five frames, 0.2 of the way per frame;
			// at frame 3 it is 60 percent back. At 1.0 the copy is removed and scrolling works
			// again.
			case "SupporterListDragCancel":
				this.FlashKeyEscape();
				progress = ModeTimer / 5.0f;
				DragObject.transform.position = DragEnd + (DragStart - DragEnd) * progress;
				if (progress == 1.0f) {
					Utility.FinishInstance(DragObject);
					Utility.FindGameObject("Page_Support/Wrap_Contents/ScrollView").GetComponent<ScrollRect>().enabled = true;
					ExitMode("SupporterList");
				}
				break;
				
			// Eases progress as the square of the sine of a quarter turn spread over 10 frames:
			// frame 5 gives sin(pi/4)^2 = 0.5, and frame 10 gives 1. Each slot object moves from
			// the other slot's position, where Btn_Switch left it, back to its own.
			case "SupporterListExchange":
				this.FlashKeyEscape();
				progress = Mathf.Sin(ModeTimer / 10.0f * Mathf.PI / 2);
				progress *= progress;
				supporterObject1.transform.position = (supporterPosition1 - supporterPosition2) * progress + supporterPosition2;
				supporterObject2.transform.position = (supporterPosition2 - supporterPosition1) * progress + supporterPosition1;
				if (progress == 1.0f) {
					SoundController.PlayVoiceSituation("SupporterSet1", ResponseSupporters.TUserSupporter.main_character_id);
					ExitMode("SupporterList");
				}
				break;
				
			case "SupporterInformation":
				this.CheckKeyEscape("Btn_Close");
				this.CheckClose(Mode, "Btn_Close", "SupporterList", true);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			case "SupporterListSaveCom":
				// Sends the main and sub ids. Only after success does the flow continue to the
				// destination saved when the list was left.
				if (ModeTimer == 0) {
					ServerAPIController.SupportersUpdate(Preferences.UserId, Preferences.DeviceId,
						ResponseSupporters.TUserSupporter.main_character_id,
						ResponseSupporters.TUserSupporter.sub_character_id);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostSupportersUpdate();
					ExitMode(this.RestoreModeRestore());
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "SupporterListSaveCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "SupporterLimitConfirm":
				this.CheckKeyEscape("Btn_No");
				if (this.CheckFlagOnce("Btn_Yes")) {
					SoundController.PlayOneShot("se001");
					// Compares the release cost with the coin count from the last page data load.
					// Enough coins hides both lock buttons and sends the release request; too few
					// opens the coin shortage prompt.
					if (SelectedCharacter.level_limit_release <= ResponseMypages.TUser.coin) {
						Utility.ActivateGameObject("Page_Support/Wrap_Chara/Support1", "Btn_Lock_Base", false);
						Utility.ActivateGameObject("Page_Support/Wrap_Chara/Support2", "Btn_Lock_Base", false);
						SoundController.PlayVoiceSituation("SupporterLimitRelease", SelectedCharacter.character_id);
						ExitMode("SupporterLimitCom");
					} else {
						ExitMode("SupporterLimitLessCoin");
					}
				}
				this.CheckClose(Mode, "Btn_No", "SupporterList", false);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			case "SupporterLimitLessCoin":
				if (ModeTimer == 0) {
					SoundController.PlayVoiceSituation("LessDiamond");
				}
				this.CheckKeyEscape("Btn_No");
				// The exchange button goes to the coin shop with the confirm prompt saved for
				// restore; No returns to the prompt.
				if (this.CheckClose(Mode, "Btn_Exchange_Diamond", "ShopCoinCom", true)) {
					this.RegistModeRestore("SupporterLimitConfirm");
				}
				this.CheckClose(Mode, "Btn_No", "SupporterLimitConfirm", false);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			case "SupporterLimitCom":
				if (ModeTimer == 0) {
					// Releases the level limit of the selected character; success jumps two ahead
					// to the demo.
					ServerAPIController.OptionsMaxLvupExecute(Preferences.UserId, Preferences.DeviceId, SelectedCharacter.character_id);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostOptionsMaxLvupExecute();
					this.SetModeNextRelative(2);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "SupporterLimitCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "SupporterLimitDemo":
				// Shows the level animation for the released character and plays its sound at
				// frame 100. At frame 150 it rebuilds the supporter list and returns to it.
				if (ModeTimer == 0) {
					Utility.ActivateGameObject("Page_Support", "Chara_Lv_Anim", true);
					Utility.SetGameObjectCharacterSprite("Chara_Lv_Anim/ch000000", SelectedCharacter.character_id);
				}
				this.FlashKeyEscape();
				if (ModeTimer == 100) {
					SoundController.PlayOneShot("se011");
				}
				if (ModeTimer == 150) {
					SceneProcess.SupporterListInitialize(false);
					ExitMode("SupporterList");
				}
				break;
			
			//////////////////////////////////////////
			
			case "SupporterListSkillCom":
				if (ModeTimer == 0) {
					// Loads the supporters that carry the skill chosen in SkillList.
					ServerAPIController.SupportersGetListBySkillId(Preferences.UserId, Preferences.DeviceId, SelectedSkill.skill_type_id);
					Bgm.Play("bgm01004");
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostSupportersGetListBySkillId();
					this.SetModeNextRelative(2);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
				
			case "SupporterListSkillCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "SupporterListSkill":
				if (ModeTimer == 0) {
					this.ResetFlick();
					Bgm.Play("bgm01004");
				}
				this.CheckKeyEscape("Btn_Back");
				this.CheckHeader();
				this.CheckFooter();
				{
					int flick = CheckFlick(20.0f, 4, 48);
					if (Page > PageMin) {
						if (this.CheckFlagOnce("Btn_Arrow_L")) {
							this.ScrollGridLeft("Wrap_Windows", "Element");
							SoundController.PlayOneShot("se109");
						}
						if (flick == FlickRight) {
							this.ScrollGridLeft("Wrap_Windows", "Element");
							SoundController.PlayOneShot("se109");
						}
					}
					if (Page < PageMax) {
						if (this.CheckFlagOnce("Btn_Arrow_R")) {
							this.ScrollGridRight("Wrap_Windows", "Element");
							SoundController.PlayOneShot("se109");
						}
						if (flick == FlickLeft) {
							this.ScrollGridRight("Wrap_Windows", "Element");
							SoundController.PlayOneShot("se109");
						}
					}
				} for (int index = 0; index <= PageMax; index++) {
					string token = "Pagination";
		            if (index != 0) token += "_" + index;
			        if (this.CheckFlagOnce(token)) {
						Grid = index * GridPerPage;
						this.ScrollGridTarget("Wrap_Windows", "Element");
						SoundController.PlayOneShot("se001");
						SoundController.PlayOneShot("se109");
					}
		        } this.CheckCloseAll("Btn_Back", "SkillListCom", false);
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
			
			case "SkillListCom":
				if (ModeTimer == 0) {
					ServerAPIController.SkillsGetList(Preferences.UserId, Preferences.DeviceId);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostSkillsGetList();
					this.SetModeNextRelative(2);
					SoundController.PlayVoiceSituation("SkillList");
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "SkillListCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "SkillList":
				// On entry the flick tracker is reset, so a swipe from the previous screen is not
				// counted here.
				if (ModeTimer == 0) {
					this.ResetFlick();
					Bgm.Play("bgm01004");
				}
				this.CheckKeyEscape("Btn_Back");
				this.CheckHeader();
				this.CheckFooter();
				// Back uses ModeReturn, set by whichever screen opened the list.
				this.CheckCloseAll("Btn_Back", ModeReturn, false);
				// Btn_To_Skill lists the supporters that have the skill at Grid.
				if (this.CheckCloseAll("Btn_To_Skill", "SupporterListSkillCom", true)) {
					SelectedSkill = ResponseSkillsGetList.SkillArray[Grid];
				}
				{
					int flick = CheckFlick(20.0f, 4, 48);
					if (Page > PageMin) {
						if (this.CheckFlagOnce("Btn_Arrow_L")) {
							this.ScrollGridLeft("Window_1", "Element");
							SoundController.PlayOneShot("se109");
						}
						if (flick == FlickRight) {
							this.ScrollGridLeft("Window_1", "Element");
							SoundController.PlayOneShot("se109");
						}
					}
					if (Page < PageMax) {
						if (this.CheckFlagOnce("Btn_Arrow_R")) {
							this.ScrollGridRight("Window_1", "Element");
							SoundController.PlayOneShot("se109");
						}
						if (flick == FlickLeft) {
							this.ScrollGridRight("Window_1", "Element");
							SoundController.PlayOneShot("se109");
						}
					}
				} if (this.CheckFlagOnce("Btn_Set")) {
					SelectedString = ResponseSkillsGetList.SkillArray[Grid].skill_type_id;
					SoundController.PlayOneShot("se001");
					ExitMode("SkillListSetCom");
				}
				for (int index = 0; index <= PageMax; index++) {
					string token = "Pagination";
		            if (index != 0) token += "_" + index;
			        if (this.CheckFlagOnce(token)) {
						Grid = index * GridPerPage;
						this.ScrollGridTarget("Window_1", "Element");
						SoundController.PlayOneShot("se001");
						SoundController.PlayOneShot("se109");
					}
		        } for (int index = GridMin; index <= GridMax; index++) {
					if (ResponseSkillsGetList.SkillArray[index].release_flg != 0) {
						if (this.CheckFlagOnce("Element" + index)) {
							Grid = index;
							if (ResponseSkillsGetList.SkillArray[index].new_flg != 0) {
								ServerAPIController.SkillsFirstView(Preferences.UserId, Preferences.DeviceId, ResponseSkillsGetList.SkillArray[index].skill_type_id);
							}
							SceneProcess.SkillListGridChange(false);
							SoundController.PlayOneShot("se001");
						}
					}
				} if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
			
			case "SkillListSetCom":
				if (ModeTimer == 0) {
					// On success the grid is redrawn and scrolled to the selection, and -1 returns
					// to SkillList.
					ServerAPIController.SkillsChange(Preferences.UserId, Preferences.DeviceId, SelectedString);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostSkillsChange();
					SceneProcess.SkillListGridChange(false);
					this.ScrollGridTarget("Window_1", "Element");
					this.SetModeNextRelative(-1);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "SkillListSetCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			//////////////////////////////////////////
			
			case "PresentCom":
				if (ModeTimer == 0) {
					ServerAPIController.PresentsGetList(Preferences.UserId, Preferences.DeviceId);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostPresentsGetList();
					this.SetModeNextRelative(2);
					// The present voice plays only when the box holds at least one present.
					if (ResponsePresentsGetList.PresentArray.Count > 0) {
						SoundController.PlayVoiceSituation("Present");
					}
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "PresentCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "Present":
				this.CheckKeyEscape("Btn_Back");
				this.CheckHeader();
				this.CheckFooter();
				// Back returns to ModeReturn, set by the screen that opened the box.
				this.CheckCloseAll("Btn_Back", ModeReturn, false);
				// Each present has its own confirm button (Btn_Confirmation, Btn_Confirmation_1
				// and so on), which records that present for PresentReceiveCom.
				for (int index = 0; index < ResponsePresentsGetList.PresentArray.Count; index++) {
					string token = "Btn_Confirmation";
					if (index != 0) token += "_" + index;
					if (this.CheckOverlay(token, "PresentReceiveConfirm", true)) {
						SelectedPresent = ResponsePresentsGetList.PresentArray[index];
					}
				} this.CheckOverlay("Btn_Collectively_Receive", "PresentReceiveAllConfirm", true);
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
			
			case "PresentReceiveConfirm":
				this.CheckKeyEscape("Btn_No");
				this.CheckClose(Mode, "Btn_Get", "PresentReceiveCom", true);
				this.CheckClose(Mode, "Btn_No", "Present", false);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			case "PresentReceiveCom":
				if (ModeTimer == 0) {
					// Opens one present. Success jumps three ahead to the result. Error 4019 is
					// rewritten to 99995 and shown through the _E_Over screen, which returns to
					// the list instead of retrying.
					ServerAPIController.PresentsOpen(Preferences.UserId, Preferences.DeviceId, SelectedPresent.user_present_box_id);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostPresentsOpen();
					this.SetModeNextRelative(3);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					if (ServerAPIController.ErrorCode == 4019) {
						ServerAPIController.ErrorCode = 99995;
						this.SetModeNextRelative(2);
					} else {
						this.SetModeNextRelative(1);
					}
				}
				break;
			
			case "PresentReceiveCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "PresentReceiveCom_E_Over":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", "Present", true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "PresentReceiveResult":
				this.CheckKeyEscape("Btn_Back_L");
				// Closing the result reloads the present list and also closes the Present screen
				// beneath it.
				if (this.CheckClose(Mode, "Btn_Back_L", "PresentCom", true)) {
					this.Close("Present");
				}
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			case "PresentReceiveAllConfirm":
				this.CheckKeyEscape("Btn_No");
				// Receive all moves one step on, to PresentReceiveAllCom; No returns to the list.
				this.CheckClose(Mode, "Btn_Get", this.GetModeNextRelative(1), true);
				this.CheckClose(Mode, "Btn_No", "Present", false);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			case "PresentReceiveAllCom":
				if (ModeTimer == 0) {
					ServerAPIController.PresentsAllOpen(Preferences.UserId, Preferences.DeviceId);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostPresentsAllOpen();
					this.SetModeNextRelative(2);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "PresentReceiveAllCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "PresentReceiveAllResult":
				this.CheckKeyEscape("Btn_Close");
				if (this.CheckClose(Mode, "Btn_Close", "PresentCom", true)) {
					this.Close("Present");
				}
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			//////////////////////////////////////////
			
			case "FriendCom":
				if (ModeTimer == 0) {
					ServerAPIController.FriendsGetList(Preferences.UserId, Preferences.DeviceId);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					// The argument to PostFriendsGetList differs by screen: 1 here for the friend
					// list and 3 for the approval list.
					ServerAPIController.PostFriendsGetList(1);
					this.SetModeNextRelative(2);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "FriendCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
				
			case "Friend":
				this.CheckKeyEscape("Btn_Back");
				this.CheckHeader();
				this.CheckFooter();
				this.CheckCloseAll("Btn_Back", "TopPageCom", false);
				// Each friend row has a stamina button and a release button, suffixed by index
				// after the first. Either one stores that friend for the confirm step.
				for (int index = 0; index < ResponseFriendsGetList.TUserFriends.Count; index++) {
					string token = "Btn_Stamina_Green";
					if (index != 0) token += "_" + index;
					if (this.CheckOverlay(token, "FriendSendConfirm", true)) {
						SelectedFriend = ResponseFriendsGetList.TUserFriends[index];
					}
					token = "Btn_Release";
					if (index != 0) token += "_" + index;
					if (this.CheckOverlay(token, "FriendReleaseConfirm", true)) {
						SelectedFriend = ResponseFriendsGetList.TUserFriends[index];
					}
				} this.CheckCloseAll("Btn_Frind_Approval", "FriendApproveCom", true);
				// Search and invitation open as overlays. Search saves FriendCom as the restore
				// target so the list reloads afterwards, and invitation saves the current mode.
				if (this.CheckOverlay("Btn_Frind_Search", "FriendSearch", true)) {
					this.RegistModeRestore("FriendCom");
				}
				if (this.CheckOverlay("Btn_Friend_Application", "FriendInvite", true)) {
					this.RegistModeRestore(Mode);
				}
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
			
			case "FriendSendConfirm":
				this.CheckKeyEscape("Btn_No");
				this.CheckClose(Mode, "Btn_Yes", "FriendSendCom", true);
				this.CheckClose(Mode, "Btn_No", "Friend", false);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			case "FriendSendCom":
				if (ModeTimer == 0) {
					// FriendsExec takes an action number chosen by each screen: 4 here, 1 for
					// release, 3 for accept, 5 for deny and 2 for a request from search.
					ServerAPIController.FriendsExec(Preferences.UserId, Preferences.DeviceId, SelectedFriend.user_id, 4);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostFriendsExec(1);
					this.SetModeNextRelative(2);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "FriendSendCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
				
			case "FriendSendResult":
				this.CheckKeyEscape("Btn_Close");
				this.CheckClose(Mode, "Btn_Close", "FriendCom", true);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			case "FriendReleaseConfirm":
				this.CheckKeyEscape("Btn_No");
				this.CheckClose(Mode, "Btn_Yes", "FriendReleaseCom", true);
				this.CheckClose(Mode, "Btn_No", "Friend", false);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			case "FriendReleaseCom":
				if (ModeTimer == 0) {
					// Releases the selected friend. Success jumps two ahead to the result, which
					// reloads the friend list.
					ServerAPIController.FriendsExec(Preferences.UserId, Preferences.DeviceId, SelectedFriend.user_id, 1);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostFriendsExec(1);
					this.SetModeNextRelative(2);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "FriendReleaseCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
				
			case "FriendReleaseResult":
				this.CheckClose(Mode, "Btn_Close", "FriendCom", true);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
				
			//////////////////////////////////////////
				
			case "FriendApproveCom":
				if (ModeTimer == 0) {
					ServerAPIController.FriendsGetList(Preferences.UserId, Preferences.DeviceId);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostFriendsGetList(3);
					this.SetModeNextRelative(2);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "FriendApproveCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "FriendApprove":
				if (ModeTimer == 0) {
					// The friend request voice plays only when requests are waiting.
					if (ResponseFriendsGetList.FriendRequestCount > 0) {
						SoundController.PlayVoiceSituation("FriendRequest");
					}
				}
				this.CheckKeyEscape("Btn_Back");
				this.CheckHeader();
				this.CheckFooter();
				this.CheckCloseAll("Btn_Back", "TopPageCom", false);
				for (int index = 0; index < ResponseFriendsGetList.TUserFriends.Count; index++) {
					string token = "Btn_Approval";
					if (index != 0) token += "_" + index;
					if (this.CheckOverlay(token, "FriendApproveAcceptConfirm", true)) {
						SelectedFriend = ResponseFriendsGetList.TUserFriends[index];
					}
				} this.CheckCloseAll("Btn_Frind_List", "FriendCom", true);
				if (this.CheckOverlay("Btn_Frind_Search", "FriendSearch", true)) {
					this.RegistModeRestore("FriendApproveCom");
				}
				if (this.CheckOverlay("Btn_Friend_Application", "FriendInvite", true)) {
					this.RegistModeRestore(Mode);
				}
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
			
			case "FriendApproveAcceptConfirm":
				this.CheckKeyEscape("Btn_No");
				this.CheckClose(Mode, "Btn_Yes", "FriendApproveAcceptCom", true);
				// Besides accepting, the confirm window can go to the deny confirmation.
				this.CheckClose(Mode, "Btn_Denial", "FriendApproveDenyConfirm", true);
				this.CheckClose(Mode, "Btn_No", "FriendApprove", false);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			case "FriendApproveAcceptCom":
				if (ModeTimer == 0) {
					ServerAPIController.FriendsExec(Preferences.UserId, Preferences.DeviceId, SelectedFriend.user_id, 3);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostFriendsExec(3);
					this.SetModeNextRelative(2);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					// Each known friend error opens its own error window with FriendCom saved for
					// restore, so closing the window reloads the friend list. Other errors use the
					// generic retry.
					if (ServerAPIController.ErrorCode == 4018) {
						this.RegistModeRestore("FriendCom");
						this.SetMode("FriendErrorNotFound");
					} else if (ServerAPIController.ErrorCode == 4038) {
						this.RegistModeRestore("FriendCom");
						this.SetMode("FriendErrorAlreadyFriend");
					} else if (ServerAPIController.ErrorCode == 4035) {
						this.RegistModeRestore("FriendCom");
						this.SetMode("FriendErrorAlreadyOffered");
					} else if (ServerAPIController.ErrorCode == 4037) {
						this.RegistModeRestore("FriendCom");
						this.SetMode("FriendErrorMyFriendMax");
					} else if (ServerAPIController.ErrorCode == 4036) {
						this.RegistModeRestore("FriendCom");
						this.SetMode("FriendErrorFriendFriendMax");
					} else {
						this.SetModeNextRelative(1);
					}
				}
				break;
			
			case "FriendApproveAcceptCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "FriendApproveAcceptResult":
				this.CheckKeyEscape("Btn_Close");
				// Closing the result reloads the friend list and closes the approval screen
				// beneath it.
				if (this.CheckClose(Mode, "Btn_Close", "FriendCom", true)) {
					this.Close("FriendApprove");
				}
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			case "FriendApproveDenyConfirm":
				this.CheckKeyEscape("Btn_No");
				this.CheckClose(Mode, "Btn_Yes", "FriendApproveDenyCom", true);
				this.CheckClose(Mode, "Btn_No", "FriendApprove", false);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			case "FriendApproveDenyCom":
				if (ModeTimer == 0) {
					ServerAPIController.FriendsExec(Preferences.UserId, Preferences.DeviceId, SelectedFriend.user_id, 5);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostFriendsExec(5);
					this.SetModeNextRelative(2);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "FriendApproveDenyCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "FriendApproveDenyResult":
				this.CheckKeyEscape("Btn_Close");
				if (this.CheckClose(Mode, "Btn_Close", "FriendCom", true)) {
					this.Close("FriendApprove");
				}
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
				
			//////////////////////////////////////////
			
			case "FriendSearch":
				this.CheckKeyEscape("Btn_Close");
				// Reads the typed id into SelectedString before searching. The same string is
				// later sent as the target of the friend request.
				if (this.CheckOverlay("Btn_Send_Red", "FriendSearchCom", true)) {
					SelectedString = Utility.GetInputFieldText("InputField");
				}
				this.CheckCloseRestore(Mode, "Btn_Close", false);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			case "FriendSearchCom":
				if (ModeTimer == 0) {
					ServerAPIController.FriendsSearchId(Preferences.UserId, Preferences.DeviceId, SelectedString);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					// A match is stored as SelectedFriend, and the flow jumps two ahead to the
					// search confirmation.
					ServerAPIController.PostFriendsSearchId();
					SelectedFriend = ResponseFriendsSearchId.TUserFriend;
					this.SetModeNextRelative(2);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					// Both 4018 and 4034 show the not-found window, which returns to the search
					// box.
					if (ServerAPIController.ErrorCode == 4018) {
						this.RegistModeRestore("FriendSearch");
						this.SetMode("FriendErrorNotFoundWithId");
					} else if (ServerAPIController.ErrorCode == 4034) {
						this.RegistModeRestore("FriendSearch");
						this.SetMode("FriendErrorNotFoundWithId");
					} else {
						this.SetModeNextRelative(1);
					}
				}
				break;
			
			case "FriendSearchCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "FriendSearchConfirm":
				this.CheckClose(Mode, "Btn_Yes", "FriendSearchAcceptCom", true);
				this.CheckClose(Mode, "Btn_No", "FriendSearch", false);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			case "FriendSearchAcceptCom":
				if (ModeTimer == 0) {
					// Sends a friend request to the searched id, with the same error windows as
					// accepting a request.
					ServerAPIController.FriendsExec(Preferences.UserId, Preferences.DeviceId, SelectedString, 2); 
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostFriendsExec(1);
					this.SetModeNextRelative(2);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					if (ServerAPIController.ErrorCode == 4018) {
						this.RegistModeRestore("FriendCom");
						this.SetMode("FriendErrorNotFound");
					} else if (ServerAPIController.ErrorCode == 4038) {
						this.RegistModeRestore("FriendCom");
						this.SetMode("FriendErrorAlreadyFriend");
					} else if (ServerAPIController.ErrorCode == 4035) {
						this.RegistModeRestore("FriendCom");
						this.SetMode("FriendErrorAlreadyOffered");
					} else if (ServerAPIController.ErrorCode == 4037) {
						this.RegistModeRestore("FriendCom");
						this.SetMode("FriendErrorMyFriendMax");
					} else if (ServerAPIController.ErrorCode == 4036) {
						this.RegistModeRestore("FriendCom");
						this.SetMode("FriendErrorFriendFriendMax");
					} else {
						this.SetModeNextRelative(1);
					}
				}
				break;
			
			case "FriendSearchAcceptCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "FriendSearchResult":
				this.CheckKeyEscape("Btn_Close");
				this.CheckClose(Mode, "Btn_Close", "Friend", true);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
				
			//////////////////////////////////////////
				
			case "FriendErrorNotFound":
				this.CheckKeyEscape("Btn_Close");
				// Each error window closes toward the restore target that the failing request
				// saved before opening it.
				this.CheckCloseRestore(Mode, "Btn_Close", true);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			case "FriendErrorNotFoundWithId":
				this.CheckKeyEscape("Btn_Close");
				this.CheckCloseRestore(Mode, "Btn_Close", true);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			case "FriendErrorAlreadyFriend":
				this.CheckKeyEscape("Btn_Close");
				this.CheckCloseRestore(Mode, "Btn_Close", true);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			case "FriendErrorAlreadyOffered":
				this.CheckKeyEscape("Btn_Close");
				this.CheckCloseRestore(Mode, "Btn_Close", true);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			case "FriendErrorMyFriendMax":
				this.CheckKeyEscape("Btn_Close");
				this.CheckCloseRestore(Mode, "Btn_Close", true);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			case "FriendErrorFriendFriendMax":
				this.CheckKeyEscape("Btn_Close");
				this.CheckClose(Mode, "Btn_Close", "FriendSearch", true);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
				
			//////////////////////////////////////////
			
			case "FriendInvite":
				this.CheckKeyEscape("Btn_Close");
				this.CheckCloseRestore(Mode, "Btn_Close", false);
				// The three share buttons build an invitation that contains the user's id. The two
				// web share links URL-escape the text, one of them explicitly as UTF-8. The mail
				// link writes its line breaks as %0D%0A by hand.
				if (this.CheckFlagOnce("Ico_ID_Tw")) {
					Application.OpenURL("http://twitter.com/intent/tweet?text=" + WWW.EscapeURL("進撃の巨人がパズルアプリとして襲来！\nかんたん操作で巨人を駆逐しよう！\n" +
						"友達検索で【" + Preferences.UserId + "】を入力してね。 #進撃の巨人 #チェンパズ\n\n" +
						"▼進撃の巨人チェインパズルフィーバー\n" +
						"http://puzzle-app.example/"));
				}
				if (this.CheckFlagOnce("Ico_ID_Line")) {
					Application.OpenURL("http://line.naver.jp/R/msg/text/?" + WWW.EscapeURL("進撃の巨人がパズルアプリとして襲来！\nかんたん操作で巨人を駆逐しよう！\n" +
						"友達検索で【" + Preferences.UserId + "】を入力してね。\n\n" +
						"▼進撃の巨人チェインパズルフィーバー\n" +
						"http://puzzle-app.example/", System.Text.Encoding.UTF8));
				}
				if (this.CheckFlagOnce("Ico_ID_Mail")) {
					Application.OpenURL("mailto:?subject=進撃の巨人がパズルアプリとして襲来！&body=進撃の巨人がパズルアプリとして襲来！\n%0D%0A" +
						"かんたん操作で巨人を駆逐しよう！%0D%0A友達検索で【" + Preferences.UserId + "】を入力してね。%0D%0A%0D%0A" +
						"▼進撃の巨人チェインパズルフィーバー%0D%0A" +
						"http://puzzle-app.example/");
				}
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			//////////////////////////////////////////
				
			case "OptionCom":
				if (ModeTimer == 0) {
					// Loads the option data; success jumps two ahead to Option.
					ServerAPIController.Options(Preferences.UserId, Preferences.DeviceId);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostOptions();
					this.SetModeNextRelative(2);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "OptionCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
				
			case "Option":
				if (ModeTimer == 0) {
					Bgm.Play("bgm01004");
				}
				this.CheckKeyEscape("Btn_Top");
				this.CheckHeader();
				this.CheckFooter();
				// The notices page returns to Option through ModeReturn, and the performance page
				// through the restore target.
				if (this.CheckCloseAll("Btn_Notice", "OptionNews", true)) {
					this.ModeReturn = "Option";
				}
				this.CheckCloseAll("Btn_Howtoplay", "OptionHowToPlay", true);
				this.CheckCloseAll("Btn_Help", "OptionHelp", true);
				if (this.CheckCloseAll("Btn_Performance", "PerformanceCom", true)) {
					this.RegistModeRestore(Mode);
				}
				this.CheckCloseAll("Btn_Buy", "OptionPurchaseInformationCom", true);
				this.CheckCloseAll("Btn_Model", "OptionDeviceChange0", true);
				this.CheckCloseAll("Btn_Rename", "OptionNameChange", true);
				this.CheckCloseAll("Btn_Character", "CharacterListCom", true);
				this.CheckCloseAll("Btn_Design", "DesignSelectCom", true);
				// Volume sliders are copied into Preferences every frame and saved once, when the
				// menu's exit animation has finished.
				Preferences.BgmVolume = Utility.GetGameObjectSlider("Slider_Bgm");
				Preferences.SoundVolume = Utility.GetGameObjectSlider("Slider_Se");
				if (this.CheckAnimatorFinishAll()) {
					Preferences.SaveLight();
					ModeExit = true;
				}
				break;
			
			case "OptionNews":
				if (ModeTimer == 0) {
					SoundController.PlayVoiceSituation("News");
				}
				// The notices page's return target is ModeReturn, so it serves both the option
				// menu and the top page banners.
				ProcessOptionWebView(Config.DefineURLNews, ModeReturn, "Pagename_Sheet_001", "Title_Notice");
				break;
			
			case "OptionHowToPlay":
				this.CheckKeyEscape("Btn_Back");
				this.CheckHeader();
				this.CheckFooter();
				this.CheckCloseAll("Btn_Back", "Option", false);
				this.CheckCloseAll("Btn_AboutGame", "OptionHowToPlayAbout", true);
				this.CheckCloseAll("Btn_Basicplay", "OptionHowToPlayBasic0", true);
				this.CheckCloseAll("Btn_Service", "OptionHowToPlaySupporter0", true);
				this.CheckCloseAll("Btn_Privacy", "OptionHowToPlaySkill0", true);
				this.CheckCloseAll("Btn_Low_01", "OptionHowToPlayAbility0", true);
				this.CheckCloseAll("Btn_Low_03", "OptionHowToPlayCombo", true);
				this.CheckCloseAll("Btn_Cresit", "OptionHowToPlayFever0", true);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
				
			case "OptionHowToPlayAbout":
				this.CheckKeyEscape("Btn_Back");
				this.CheckHeader();
				this.CheckFooter();
				this.CheckCloseAll("Btn_Back", "OptionHowToPlay", false);
				this.CheckCloseAll("Btn_PageName_Skip", "OptionHowToPlay", true);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
				
			case "OptionHowToPlayBasic0":
			case "OptionHowToPlayBasic1":
			case "OptionHowToPlayBasic2":
			case "OptionHowToPlayBasic3":
			case "OptionHowToPlayBasic4":
			case "OptionHowToPlayBasic5":
			case "OptionHowToPlayBasic6":
			case "OptionHowToPlayBasic7":
			case "OptionHowToPlaySupporter0":
			case "OptionHowToPlaySupporter1":
			case "OptionHowToPlaySupporter2":
			case "OptionHowToPlaySkill0":
			case "OptionHowToPlaySkill1":
			case "OptionHowToPlaySkill2":
			case "OptionHowToPlaySkill3":
			case "OptionHowToPlaySkill4":
			case "OptionHowToPlayAbility0":
			case "OptionHowToPlayAbility1":
			case "OptionHowToPlayCombo":
			case "OptionHowToPlayFever0":
			case "OptionHowToPlayFever1":
				this.CheckKeyEscape("Btn_Back");
				this.CheckHeader();
				this.CheckFooter();
				this.CheckCloseAll("Btn_Back", "OptionHowToPlay", false);
				// Pages of each how-to-play section move by relative offsets, and Back always
				// returns to the section list.
				this.CheckCloseAll("Btn_Prev", this.GetModeNextRelative(-1), true);
				this.CheckCloseAll("Btn_Next", this.GetModeNextRelative(1), true);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			case "OptionHelp":
				this.CheckKeyEscape("Btn_Back");
				this.CheckHeader();
				this.CheckFooter();
				this.CheckCloseAll("Btn_Back", "Option", false);
				if (this.CheckFlagOnce("Btn_FAQ")) {
					Application.OpenURL(Config.DefineURLFAQ);
				}
				if (this.CheckFlagOnce("Btn_Contact")) {
					Application.OpenURL(Config.DefineURLContact);
				}
				this.CheckCloseAll("Btn_Service", "OptionHelpTerms", true);
				this.CheckCloseAll("Btn_Privacy", "OptionHelpPrivacyPolicy", true);
				this.CheckCloseAll("Btn_Low_01", "OptionHelpPayment", true);
				this.CheckCloseAll("Btn_Cresit", "OptionHelpCredit", true);
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
				
			case "OptionPurchaseInformationCom":
				if (ModeTimer == 0) {
					ServerAPIController.OptionsPurchaseInfo(Preferences.UserId, Preferences.DeviceId);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostOptionsPurchaseInfo();
					this.SetModeNextRelative(2);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "OptionPurchaseInformationCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "OptionPurchaseInformation":
				this.CheckKeyEscape("Btn_Close");
				this.CheckHeader();
				this.CheckFooter();
				this.CheckCloseAll("Btn_Close", "Option", true);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
				
			case "OptionDeviceChange0":
				this.CheckKeyEscape("Btn_Cancel_Red");
				this.CheckHeader();
				this.CheckFooter();
				this.CheckCloseAll("Btn_Cancel_Red", "Option", false);
				this.CheckCloseAll("Btn_Next", "OptionDeviceChange1", true);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
				
			case "OptionDeviceChange1":
				this.CheckKeyEscape("Btn_Cancel_Red");
				this.CheckHeader();
				this.CheckFooter();
				this.CheckCloseAll("Btn_Cancel_Red", "Option", false);
				// The password must equal its confirmation, be 8 to 16 characters long, and keep
				// its value after every character other than ASCII letters and digits is removed.
				// abc12345 passes; abc-1234 fails at the last check. A valid password goes to the
				// request; an invalid one opens the error overlay.
				if (this.CheckFlag("Btn_OK")) {
					bool status = true;
					string password = Utility.GetInputFieldText("Title_Password_W/InputField");
					string confirm = Utility.GetInputFieldText("Title_PassSet_W/InputField");
					if (password != confirm) {
						status = false;
					} else if (password.Length < 8) {
						status = false;
					} else if (password.Length > 16) {
						status = false;
					} else if (Regex.Replace(password, "[^0-9A-Za-z]", string.Empty) != password) {
						status = false;
					}
					if (status) {
						SelectedString = password;
						this.CheckCloseAll("Btn_OK", "OptionDeviceChange1Com", true);
					} else {
						this.CheckOverlay("Btn_OK", "OptionDeviceChange1_E", true);
					}
				}
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			case "OptionDeviceChange1_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose(Mode, "Btn_OK", "OptionDeviceChange1", true);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			case "OptionDeviceChange1Com":
				if (ModeTimer == 0) {
					// Issues takeover credentials using the password checked on the previous
					// screen, sent in both of the last two arguments. Success jumps two ahead to
					// OptionDeviceChange2.
					ServerAPIController.OptionsIssueTakeOver(Preferences.UserId, Preferences.DeviceId, SelectedString, SelectedString);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostOptionsIssueTakeOver();
					this.SetModeNextRelative(2);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "OptionDeviceChange1Com_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
				
			case "OptionDeviceChange2":
				this.CheckHeader();
				this.CheckFooter();
				this.CheckCloseAll("Btn_Send", "Option", true);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
				
			case "OptionNameChange":
				if (ModeTimer == 0) {
					SoundController.PlayVoiceSituation("OptionNameChange");
				}
				this.CheckKeyEscape("Btn_Cancel");
				this.CheckHeader();
				this.CheckFooter();
				this.CheckCloseAll("Btn_Cancel", "Option", false);
				this.CheckCloseAll("Btn_Henkou", "OptionNameChangeCom", true);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			case "OptionNameChangeCom":
				if (ModeTimer == 0) {
					// Sends the new name; on success the menu opens again directly, with no result
					// screen.
					ServerAPIController.OptionsExecuteChangeUserName(Preferences.UserId, Preferences.DeviceId, SelectedString);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostOptionsExecuteChangeUserName();
					this.SetMode("Option");
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "OptionNameChangeCom_E":
				// Normally one step back resends the name. When the server sets Retry, two steps
				// back returns to the name change screen so a different name can be typed.
				if (ModeTimer == 0) {
					modeNext = this.GetModeNextRelative(-1);
					if (ServerAPIController.Retry) modeNext = this.GetModeNextRelative(-2);
				}
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", modeNext, true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "OptionHelpFAQ":
				// Each help page shows a web view of its URL under a title sprite and returns to
				// OptionHelp.
				ProcessOptionWebView(Config.DefineURLFAQ, "OptionHelp", "Pagename_Sheet_001", "Text_FAQ_Br");
				break;
			
			case "OptionHelpContact":
				ProcessOptionWebView(Config.DefineURLContact, "OptionHelp", "Pagename_Sheet_001", "Text_Contact_Br");
				break;
			
			case "OptionHelpTerms":
				ProcessOptionWebView(Config.DefineURLTerms, "OptionHelp", "Pagename_Sheet_001", "Text_Service_Br");
				break;
				
			case "OptionHelpPrivacyPolicy":
				ProcessOptionWebView(Config.DefineURLPrivacyPolicy, "OptionHelp", "Pagename_Sheet_001", "Text_Privacy_Br");
				break;
			
			case "OptionHelpPayment":
				ProcessOptionWebView(Config.DefineURLPayment, "OptionHelp", "Pagename_Sheet_001", "Text_Low_01_Br");
				break;
			
			case "OptionHelpManagementPolicy":
				ProcessOptionWebView(Config.DefineURLManagementPolicy, "OptionHelp", "Pagename_Sheet_001", "Text_Low_03_Br");
				break;
				
			case "OptionHelpCredit":
				ProcessOptionWebView(Config.DefineURLCredit, "OptionHelp", "Pagename_Sheet_001", "Text_Cresit_Br");
				break;
				
			//////////////////////////////////////////
				
			case "RankingWeeklyCom":
				if (ModeTimer == 0) {
					// Starts a fresh rank registry and requests rankings from SelectedStartRank.
					// The start rank is then reset to 0, so a jump chosen on the ranking screen
					// affects only this one request.
					InitializeRankingRegist();
					RankingLoadingStatus = 0;
					ServerAPIController.RankingsGetList(Preferences.UserId, Preferences.DeviceId,
						0, SelectedStartRank);
					SelectedStartRank = 0;
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostRankingsGetList();
					RegistRankingRegist(ResponseRankingsGetList.Rankings);
					this.SetModeNextRelative(2);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "RankingWeeklyCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "RankingWeekly":
				this.CheckKeyEscape("Btn_Back");
				// The last processed object is shown only while a page is loading, that is while
				// RankingLoadingStatus is above 0.
				this.ProcessObject[this.ProcessObject.Count - 1].SetActive(RankingLoadingStatus > 0);
				switch (RankingLoadingStatus) {
					case 0:
						this.CheckHeader();
						this.CheckFooter();
						this.CheckCloseAll("Btn_Back", "TopPageCom", false);
						// Btn_Num_1_Rank reloads from start rank 1, and the weekly tab reloads
						// from 0.
						if (this.CheckCloseAll("Btn_Num_1_Rank", "RankingWeeklyCom", true)) {
							SelectedStartRank = 1;
						}
						if (this.CheckCloseAll("Btn_Text_Tab_Weekly_1", "RankingWeeklyCom", true)) {
							SelectedStartRank = 0;
						}
						if (this.CheckAnimatorFinishAll()) ModeExit = true;
						break;
					// RankingLoadingRank is set outside this method. Status 1 sends the request
					// once and advances to 2. Status 2 merges the returned rows into the registry,
					// or on error or timeout simply gives up, and returns to 0 without an error
					// screen.
					case 1:
						ServerAPIController.RankingsGetList(Preferences.UserId, Preferences.DeviceId, 0, RankingLoadingRank);
						RankingLoadingStatus++;
						break;
					case 2:
						if (ServerAPIController.Completed) {
							ServerAPIController.PostRankingsGetList();
							RegistRankingRegist(ResponseRankingsGetList.Rankings);
							RankingLoadingStatus = 0;
						}
						if (ServerAPIController.Error || ServerAPIController.TimeOut) {
							RankingLoadingStatus = 0;
						}
						break;
				}
				break;
			
			case "RankingScoreAttackCom":
				break;
			
			case "RankingScoreAttackCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "RankingScoreAttack":
				break;
				
			//////////////////////////////////////////
			
			case "DesignSelectCom":
				if (ModeTimer == 0) {
					ServerAPIController.OptionsGetSkinList(Preferences.UserId, Preferences.DeviceId);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostOptionsGetSkinList();
					this.SetModeNextRelative(2);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "DesignSelectCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
				
			case "DesignSelect":
				this.CheckKeyEscape("Btn_Close");
				this.CheckCloseAll("Btn_Close", "OptionCom", true);
				// Design buttons act only while no other transition is pending.
				if (ModeNext == Mode) {
					for (int index = 0; index < ResponseOptionsGetSkinList.SkinArray.Count; index++) {
						string token = "Btn_Design_Set";
						// The button suffix is the skin id's three characters from position 3,
						// read as a number, minus one. An id ending 003 gives Btn_Design_Set_2,
						// and one ending 001 gives the unsuffixed Btn_Design_Set.
						int number = int.Parse(ResponseOptionsGetSkinList.SkinArray[index].skin_id.Substring(3, 3)) - 1;
						if (number > 0) token += "_" + number;
						if (this.CheckFlagOnce(token)) {
							SelectedString = ResponseOptionsGetSkinList.SkinArray[index].skin_id;
							SoundController.PlayOneShot("se001");
							ExitMode("DesignSelectSetCom");
						}
					}
				}
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
			
			case "DesignSelectSetCom":
				if (ModeTimer == 0) {
					// On success the design grid is redrawn, and -1 returns to DesignSelect.
					ServerAPIController.OptionsChangeSkin(Preferences.UserId, Preferences.DeviceId, SelectedString);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostOptionsChangeSkin();
					SceneProcess.DesignSelectGridChange();
					this.SetModeNextRelative(-1);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "DesignSelectSetCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
				
			//////////////////////////////////////////
			
			case "MissionDailyCom":
				if (ModeTimer == 0) {
					ServerAPIController.MissionsGetListDaily(Preferences.UserId, Preferences.DeviceId);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostMissionsGetListDaily();
					// Success opens MissionDaily by name, not by offset.
					this.SetMode("MissionDaily");
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "MissionDailyCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "MissionDaily":
				this.CheckKeyEscape("Btn_Back");
				this.CheckHeader();
				this.CheckFooter();
				this.CheckCloseAll("Btn_Mission_Panel", "MissionAchievementCom", true);
				this.CheckCloseAll("Btn_Back", "TopPageCom", false);
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
			
			case "MissionAchievementCom":
				if (ModeTimer == 0) {
					ServerAPIController.MissionsGetList(Preferences.UserId, Preferences.DeviceId);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostMissionsGetList();
					this.SetMode("MissionAchievement");
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "MissionAchievementCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "MissionAchievement":
				this.CheckKeyEscape("Btn_Back");
				this.CheckHeader();
				this.CheckFooter();
				this.CheckCloseAll("Btn_Daily_Mission", "MissionDailyCom", true);
				this.CheckCloseAll("Btn_Back", "TopPageCom", false);
				// Reward buttons Btn_Reward, Btn_Reward_1 and so on each record their mission
				// before the reward request.
				for (int index = 0; index < ResponseMissionsGetList.MissionArray.Count; index++) {
					string token = "Btn_Reward";
					if (index != 0) token += "_" + index;
					if (this.CheckOverlay(token, "MissionAchievementConfirmCom", true)) {
						SelectedMission = ResponseMissionsGetList.MissionArray[index];
					}
				} if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
			
			case "MissionAchievementConfirmCom":
				if (ModeTimer == 0) {
					ServerAPIController.MissionsGetReward(Preferences.UserId, Preferences.DeviceId, SelectedMission.mission_id);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostMissionsGetReward();
					this.SetMode("MissionAchievementConfirm");
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "MissionAchievementConfirmCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
				
			case "MissionAchievementConfirm":
				this.CheckKeyEscape("Btn_Close");
				this.CheckClose(Mode, "Btn_Close", "MissionAchievementCom", false);
				// Open goes to the present box, with the achievement list's loader as its return
				// target.
				if (this.CheckClose(Mode, "Btn_Open", "PresentCom", true)) {
					ModeReturn = "MissionAchievementCom";
				}
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			//////////////////////////////////////////
			
			case "GameSetUpCom":
				if (ModeTimer == 0) {
					// Loads setup data for the current game type; invasion setup sends the first
					// titan onslaught id. Success jumps three ahead to GameSetUp.
					switch (GameType) {
						case GameTypeNormal:
							ServerAPIController.Games(Preferences.UserId, Preferences.DeviceId);
							break;
						case GameTypeInvasion:
							ServerAPIController.GamesTitanOnslaughts(Preferences.UserId, Preferences.DeviceId,
								ResponseToppages.TitanOnslaughtArray[0].titan_onslaught_id);
							break;
					}
					Bgm.Play("bgm02001");
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					switch (GameType) {
						case GameTypeNormal:
							ServerAPIController.PostGames();
							break;
						case GameTypeInvasion:
							ServerAPIController.PostGamesTitanOnslaughts();
							break;
					}
					SoundController.PlayVoiceSituation("GameSetUp");
					this.SetModeNextRelative(3);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					// Error 2089 becomes 99994 and leads to the Exceeded screen, which returns to
					// the top page instead of retrying.
					if (ServerAPIController.ErrorCode == 2089) {
						ServerAPIController.ErrorCode = 99994;
						this.SetModeNextRelative(2);
					} else {
						this.SetModeNextRelative(1);
					}
				}
				break;
			
			case "GameSetUpCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
				
			case "GameSetUpCom_E_Exceeded":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", "TopPageCom", true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "GameSetUp":
				// On entry, rebuilds the reservations from the server's preselected items. Kind 0
				// adds normal_price and kind 1 adds sale_price to CoinBorrow, while kind 2 adds
				// one to that slot's ItemBorrow. With a 300 normal-price item and a 200 sale-price
				// item preselected, CoinBorrow starts at 500.
				if (ModeTimer == 0) {
					CoinBorrow = 0;
					for (int index = 0; index < 7; index++) {
						ItemBorrow[index] = 0;
						DB_t_user_items item = ResponseGames.ItemArray[index];
						switch (item.item_view_k) {
							case 0:
								if (ResponseGames.ItemSelected[index]) {
									CoinBorrow += item.normal_price;
								}
								break;
							case 1:
								if (ResponseGames.ItemSelected[index]) {
									CoinBorrow += item.sale_price;
								}
								break;
							case 2:
								if (ResponseGames.ItemSelected[index]) {
									ItemBorrow[index]++;
									SceneProcess.GameSetUpItemMessage(index);
								}
								break;
						}
					}
				}
				this.CheckKeyEscape("Btn_Top");
				this.CheckHeader();
				this.CheckFooter();
				// The puzzle can start only with hp above 0. Starting takes the reserved coins off
				// the local count; with zero hp the start button opens the stamina shortage
				// prompt.
				if (ResponseMypages.TUser.hp > 0) {
					if (this.CheckCloseAll("Btn_Puzzle_Start", "GameStartCom", true)) {
						ResponseMypages.TUser.coin -= CoinBorrow;
						CoinBorrow = 0;
						
						Bgm.Stop();
						
						SoundController.PlayOneShot("se008");
						SoundController.PlayVoiceSituation("GameSetUpAccept");
					}
				} else {
					if (this.CheckOverlay("Btn_Puzzle_Start", "GameSetUpLessStamina", true)) {
						SoundController.PlayOneShot("se003");
					}
				} for (int index = 0; index < 7; index++) {
					string token = "Ico_Item";
					if (index != 0) token += "_" + index;
					if (this.CheckFlagOnce(token)) {
						DB_t_user_items item = ResponseGames.ItemArray[index];
						switch (item.item_view_k) {
							case 0:
								if (!ResponseGames.ItemSelected[index]) {
									if (CoinBorrow + item.normal_price <= ResponseMypages.TUser.coin) {
										ResponseGames.ItemSelected[index] = true;
										CoinBorrow += item.normal_price;
										SceneProcess.GameSetUpItemMessage(index);
										SoundController.PlayOneShot("se004");
									} else {
										SceneProcess.GameSetUpItemMessage(-1);
										ExitMode("GameSetUpLessCoin");
										SoundController.PlayOneShot("se003");
									}
								} else {
									ResponseGames.ItemSelected[index] = false;
									CoinBorrow -= item.normal_price;
									SceneProcess.GameSetUpItemMessage(-1);
									SoundController.PlayOneShot("se004");
								}
								break;
							case 1:
								if (!ResponseGames.ItemSelected[index]) {
									if (CoinBorrow + item.sale_price <= ResponseMypages.TUser.coin) {
										ResponseGames.ItemSelected[index] = true;
										CoinBorrow += item.sale_price;
										SceneProcess.GameSetUpItemMessage(index);
										SoundController.PlayOneShot("se004");
									} else {
										SceneProcess.GameSetUpItemMessage(-1);
										ExitMode("GameSetUpLessCoin");
										SoundController.PlayOneShot("se003");
									}
								} else {
									ResponseGames.ItemSelected[index] = false;
									CoinBorrow -= item.sale_price;
									SceneProcess.GameSetUpItemMessage(-1);
									SoundController.PlayOneShot("se004");
								}
								break;
							case 2:
								if (!ResponseGames.ItemSelected[index]) {
									ResponseGames.ItemSelected[index] = true;
									ItemBorrow[index]++;
									SceneProcess.GameSetUpItemMessage(index);
									SoundController.PlayOneShot("se004");
								} else {
									ResponseGames.ItemSelected[index] = false;
									ItemBorrow[index]--;
									SceneProcess.GameSetUpItemMessage(-1);
									SoundController.PlayOneShot("se004");
								}
								break;
						}
					}
				} if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
			
			case "GameSetUpLessCoin":
				if (ModeTimer == 0) {
					SoundController.PlayVoiceSituation("LessDiamond");
				}
				this.CheckKeyEscape("Btn_No");
				// The coin exchange saves GameSetUp for restore, so the shop returns to setup
				// afterwards.
				if (this.CheckClose(Mode, "Btn_Exchange_Diamond", "ShopCoinCom", true)) {
					this.RegistModeRestore("GameSetUp");
				}
				this.CheckClose(Mode, "Btn_No", "GameSetUp", false);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			case "GameSetUpLessStamina":
				if (ModeTimer == 0) {
					SoundController.PlayVoiceSituation("LessStamina");
				}
				this.CheckKeyEscape("Btn_Close");
				if (this.CheckClose(Mode, "Btn_Exchange_Diamond", "ShopStaminaCom", true)) {
					this.RegistModeRestore("GameSetUp");
				}
				// Calling for rescue closes setup and opens the list of support requests.
				if (this.CheckClose(Mode, "Btn_Call_Rescue", "StaminaOfferCom", true)) {
					this.Close("GameSetUp");
				}
				this.CheckClose(Mode, "Btn_Close", "GameSetUp", false);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			case "StaminaOfferCom":
				if (ModeTimer == 0) {
					// Loads support requests from friends; success jumps two ahead to
					// StaminaOffer.
					ServerAPIController.SupportRequestsGetList(Preferences.UserId, Preferences.DeviceId);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostSupportRequestsGetList();
					this.SetModeNextRelative(2);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "StaminaOfferCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
				
			case "StaminaOffer":
				this.CheckKeyEscape("Btn_Back");
				this.CheckHeader();
				this.CheckFooter();
				this.CheckCloseAll("Btn_Back", "MyPageCom", false);
				// Each request row's approve button (Btn_Approval, Btn_Approval_1 and so on)
				// records that friend for the confirm step.
				for (int index = 0; index < ResponseSupportRequestsGetList.TUserFriends.Count; index++) {
					string token = "Btn_Approval";
					if (index != 0) token += "_" + index;
					if (this.CheckOverlay(token, "StaminaOfferAcceptConfirm", true)) {
						SelectedFriend = ResponseSupportRequestsGetList.TUserFriends[index];
					}
				} if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
			
			case "StaminaOfferAcceptConfirm":
				this.CheckKeyEscape("Btn_No");
				this.CheckClose(Mode, "Btn_Yes", "StaminaOfferAcceptCom", true);
				this.CheckClose(Mode, "Btn_No", "StaminaOffer", false);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			case "StaminaOfferAcceptCom":
				if (ModeTimer == 0) {
					// Accepts the selected friend's request; closing the result reloads the list
					// and closes the list screen beneath it.
					ServerAPIController.SupportRequestsExec(Preferences.UserId, Preferences.DeviceId, SelectedFriend.user_id);
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostSupportRequestsExec();
					this.SetModeNextRelative(2);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "StaminaOfferAcceptCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
				
			case "StaminaOfferAcceptResult":
				this.CheckKeyEscape("Btn_Close");
				if (this.CheckClose(Mode, "Btn_Close", "StaminaOfferCom", true)) {
					this.Close("StaminaOffer");
				}
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			//////////////////////////////////////////
			
			case "GameStartCom":
				if (ModeTimer == 0) {
					// Collects the item ids of the selected slots in array order; index2 walks
					// ItemSelected in step with ItemArray. Selections true, false, true send the
					// ids of slots 0 and 2.
					List<string> itemIdList = new List<string>();
					int index2 = 0;
					if (ResponseGames.ItemArray != null) {
						foreach (DB_t_user_items itemId in ResponseGames.ItemArray) {
							if (ResponseGames.ItemSelected[index2]) {
								itemIdList.Add(itemId.item_id);
							} index2++;
						}
					} switch (GameType) {
						case GameTypeNormal:
							// Normal games start with phase 1 while IsTutorial holds and 0
							// otherwise; invasion games send InvasionEventId.
							int phase = 0;
							if (this.IsTutorial()) phase = 1;
							ServerAPIController.GamesStart(Preferences.UserId, Preferences.DeviceId, phase, itemIdList);
							break;
						case GameTypeInvasion:
							ServerAPIController.GamesTitanOnslaughtsStart(Preferences.UserId,
								Preferences.DeviceId, InvasionEventId, itemIdList);
							break;
					}
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					switch (GameType) {
						case GameTypeNormal:
							ServerAPIController.PostGamesStart();
							break;
						case GameTypeInvasion:
							ServerAPIController.PostGamesTitanOnslaughtsStart();
							break;
					}
					// Once the start response is stored, the puzzle itself begins in Game.
					ExitMode("Game");
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					// Error 2089 becomes 99994 and opens the Exceeded screen, which returns to the
					// top page.
					if (ServerAPIController.ErrorCode == 2089) {
						ServerAPIController.ErrorCode = 99994;
						this.SetModeNextRelative(2);
					} else {
						this.SetModeNextRelative(1);
					}
				}
				break;
			
			case "GameStartCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
				
			case "GameStartCom_E_Exceeded":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", "TopPageCom", true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			//////////////////////////////////////////
			
			case "CharacterListCom":
				if (ModeTimer == 0) {
					// Loads the character list and starts the menu music; success jumps two ahead
					// to CharacterList.
					ServerAPIController.OptionsGetCharaList(Preferences.UserId, Preferences.DeviceId);
					Bgm.Play("bgm01004");
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostOptionsGetCharaList();
					this.SetModeNextRelative(2);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "CharacterListCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "CharacterList":
				if (ModeTimer == 0) {
					this.ResetFlick();
					Bgm.Play("bgm01004");
				}
				this.CheckKeyEscape("Btn_Back");
				this.CheckHeader();
				this.CheckFooter();
				this.CheckCloseAll("Btn_Back", "OptionCom", false);
				// The info button shows the character at Grid.
				if (this.CheckOverlay("Btn_Chara_Info", "CharacterInformation", true)) {
					SelectedCharacter = ResponseOptionsGetCharaList.TUserChara[Grid];
				}
				// Sorting works as in the supporter list: direction flips between 0 and 1, the key
				// cycles 0 to 2, and Grid follows the index returned by the sort.
				if (this.CheckFlagOnce("Btn_Asc") || this.CheckFlagOnce("Btn_Desc")) {
					CharacterListSortDirection++;
					CharacterListSortDirection %= 2;
					Grid = SceneProcess.SortCharacterList(ResponseOptionsGetCharaList.TUserChara, Grid,
						CharacterListSortCondition, CharacterListSortDirection);
					this.ScrollGridTarget("Wrap_Windows", "Element");
					SceneProcess.CharacterListGridChange(ResponseOptionsGetCharaList.TUserChara, true);
					SoundController.PlayOneShot("se001");
				}
				if (this.CheckFlagOnce("Btn_Name") || this.CheckFlagOnce("Btn_Chara_Lv") || this.CheckFlagOnce("Btn_Skill_Learn")) {
					CharacterListSortCondition++;
					CharacterListSortCondition %= 3;
					Grid = SceneProcess.SortCharacterList(ResponseOptionsGetCharaList.TUserChara, Grid,
						CharacterListSortCondition, CharacterListSortDirection);
					this.ScrollGridTarget("Wrap_Windows", "Element");
					SceneProcess.CharacterListGridChange(ResponseOptionsGetCharaList.TUserChara, true);
					SoundController.PlayOneShot("se001");
				}
				{
					int flick = CheckFlick(20.0f, 4, 48);
					if (Page > PageMin) {
						if (this.CheckFlagOnce("Btn_Arrow_L")) {
							this.ScrollGridLeft("Wrap_Windows", "Element");
							SoundController.PlayOneShot("se109");
						}
						if (flick == FlickRight) {
							this.ScrollGridLeft("Wrap_Windows", "Element");
							SoundController.PlayOneShot("se109");
						}
					}
					if (Page < PageMax) {
						if (this.CheckFlagOnce("Btn_Arrow_R")) {
							this.ScrollGridRight("Wrap_Windows", "Element");
							SoundController.PlayOneShot("se109");
						}
						if (flick == FlickLeft) {
							this.ScrollGridRight("Wrap_Windows", "Element");
							SoundController.PlayOneShot("se109");
						}
					}
				} for (int index = 0; index <= PageMax; index++) {
					string token = "Pagination";
					if (index != 0) token += "_" + index;
					if (this.CheckFlagOnce(token)) {
						Grid = index * GridPerPage;
						this.ScrollGridTarget("Wrap_Windows", "Element");
						SoundController.PlayOneShot("se001");
						SoundController.PlayOneShot("se109");
					}
		        } for (int index = GridMin; index <= GridMax; index++) {
					if (this.CheckFlagOnce("Element" + index)) {
						Grid = index;
						if (ResponseOptionsGetCharaList.TUserChara[index].new_flg != 0) {
							ServerAPIController.OptionsFirstView(Preferences.UserId, Preferences.DeviceId, ResponseOptionsGetCharaList.TUserChara[index].character_id);
						}
						SceneProcess.CharacterListGridChange(ResponseOptionsGetCharaList.TUserChara, false);
						SoundController.PlayOneShot("se001");
					}
				} if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
			
			case "CharacterInformation":
				if (ModeTimer == 0) {
					// Plays the voice of the character shown, once on entry.
					SoundController.PlayVoiceSituation("CharacterInformation", SelectedCharacter.character_id);
				}
				this.CheckKeyEscape("Btn_Close");
				this.CheckClose("CharacterInformation", "Btn_Close", "CharacterList", false);
				if (this.CheckAnimatorFinish("CharacterInformation")) ModeExit = true;
				break;
			
			//////////////////////////////////////////
			
			case "GachaCom":
				if (ModeTimer == 0) {
					// Loads the gacha list and starts the menu music; success jumps two ahead to
					// Gacha.
					ServerAPIController.GachasGetList(Preferences.UserId, Preferences.DeviceId);
					Bgm.Play("bgm01004");
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostGachasGetList();
					this.SetModeNextRelative(2);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "GachaCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "Gacha":
				if (ModeTimer == 0) {
					Bgm.Play("bgm01004");
				}
				this.CheckKeyEscape("Btn_Top");
				this.CheckHeader();
				this.CheckFooter();
				// Each gacha prefers a ticket, then coins when the price fits, and otherwise opens
				// the coin shortage prompt. With no ticket, a price of 300 and 250 coins, the coin
				// button opens GachaLessCoin. SelectedGacha records 0 for normal and 1 for
				// premium.
				if (ResponseGachasGetList.GachaInfoNormal.ticket_num > 0) {
					if (this.CheckOverlay("Btn_Gacha_Ticket", "GachaConfirm", true)) {
						SelectedGacha = 0;
					}
				} else if (ResponseGachasGetList.GachaInfoNormal.virtual_price <= ResponseMypages.TUser.coin) {
					if (this.CheckOverlay("Btn_Gacha_Coin", "GachaConfirm", true)) {
						SelectedGacha = 0;
					}
				} else {
					this.CheckOverlay("Btn_Gacha_Coin", "GachaLessCoin", true);
				} if (ResponseGachasGetList.GachaInfoPremium.ticket_num > 0) {
					if (this.CheckOverlay("Btn_Premire_Ticket", "GachaConfirm", true)) {
						SelectedGacha = 1;
					}
				} else if (ResponseGachasGetList.GachaInfoPremium.virtual_price <= ResponseMypages.TUser.coin) {
					if (this.CheckOverlay("Btn_Premire_Coin", "GachaConfirm", true)) {
						SelectedGacha = 1;
					}
				} else {
					this.CheckOverlay("Btn_Premire_Coin", "GachaLessCoin", true);
				}
				this.CheckClose(Mode, "Btn_Law_Guidline", "GachaHelpPayment", true);
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
			
			case "GachaConfirm":
				this.CheckKeyEscape("Btn_No");
				// Yes runs the gacha that was picked on the list, with its own voice line.
				switch (SelectedGacha) {
					case 0:
						if (this.CheckClose(Mode, "Btn_Yes", "GachaNormalCom", true)) {
							SoundController.PlayVoiceSituation("GachaConfirmNormal");
						}
						break;
					case 1:
						if (this.CheckClose(Mode, "Btn_Yes", "GachaPremiumCom", true)) {
							SoundController.PlayVoiceSituation("GachaConfirmPremium");
						}
						break;
				}
				this.CheckClose(Mode, "Btn_No", "Gacha", false);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			case "GachaLessCoin":
				this.CheckKeyEscape("Btn_No");
				if (ModeTimer == 0) {
					SoundController.PlayVoiceSituation("LessDiamond");
				}
				// The coin exchange saves Gacha for restore, so the shop returns to the gacha list
				// afterwards.
				if (this.CheckClose(Mode, "Btn_Exchange_Diamond", "ShopCoinCom", true)) {
					this.RegistModeRestore("Gacha");
				}
				this.CheckClose(Mode, "Btn_No", "Gacha", false);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			case "GachaNormalCom":
				if (ModeTimer == 0) {
					// Pulls the normal gacha. SelectedValue 0 marks normal for the animation and
					// sounds, and SelectedValue2 0 lets ProcessGacha play the attack sound once.
					ServerAPIController.GachasExecute(Preferences.UserId, Preferences.DeviceId, ResponseGachasGetList.GachaInfoNormal.gacha_id);
					SelectedValue = 0;
					SelectedValue2 = 0;
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostGachasExecute();
					this.SetModeNextRelative(2);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
				
			case "GachaNormalCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "GachaNormal":
				ProcessGacha("Page_Gacha_Nomal", "Gacha_Nomal_Attack");
				break;
				
			case "GachaPremiumCom":
				if (ModeTimer == 0) {
					// Same as the normal pull, with SelectedValue 1 marking premium.
					ServerAPIController.GachasExecute(Preferences.UserId, Preferences.DeviceId, ResponseGachasGetList.GachaInfoPremium.gacha_id);
					SelectedValue = 1;
					SelectedValue2 = 0;
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					ServerAPIController.PostGachasExecute();
					this.SetModeNextRelative(2);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "GachaPremiumCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
				
			case "GachaPremium":
				ProcessGacha("Page_Gacha_Premium", "Gacha_Premium_Attack");
				break;
				
			case "GachaResult":
				// One frame after entry, three sounds start as coroutines with times 0.9, 2.8 and
				// 3.3, staggering the reveal sound, the normal or premium sound, and the
				// character's voice.
				if (ModeTimer == 1) {
					StartCoroutine(SoundController.PlayOneShot("se099", 0.9f));
					if (SelectedValue == 0) {
						StartCoroutine(SoundController.PlayOneShot("se005", 2.8f));
					} else {
						StartCoroutine(SoundController.PlayOneShot("se006", 2.8f));
					}
					StartCoroutine(SoundController.PlayVoiceSituation("CharacterInformation", ResponseGachasExecute.GachaResult.character_id, 3.3f));
				}
				this.CheckKeyEscape("Btn_Close");
				this.CheckCloseAll("Btn_Close", "GachaCom", true);
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
			
			case "GachaResultLevelUp":
				if (ModeTimer == 1) {
					StartCoroutine(SoundController.PlayOneShot("se099", 0.9f));
					if (SelectedValue == 0) {
						StartCoroutine(SoundController.PlayOneShot("se005", 2.8f));
					} else {
						StartCoroutine(SoundController.PlayOneShot("se006", 2.8f));
					}
					StartCoroutine(SoundController.PlayVoiceSituation("CharacterInformation", ResponseGachasExecute.GachaResult.character_id, 3.3f));
				}
				// After the reveal, the level display fills from frame 230 to frame 280, reaching
				// 0.5 at frame 255, with its sound starting at 230.
				if (ModeTimer == 230) {
					SoundController.PlayOneShot("se014");
				}
				progress = (ModeTimer - 230) / 50.0f;
				if (progress < 0.0f) progress = 0.0f;
				if (progress > 1.0f) progress = 1.0f;
				SceneController.DisplayValueRatio[0][0] = progress;
				this.CheckKeyEscape("Btn_Close");
				this.CheckCloseAll("Btn_Close", "GachaCom", true);
				if (this.CheckAnimatorFinishAll()) ModeExit = true;
				break;
			
			case "GachaHelpPayment":
				ProcessOptionWebView(Config.DefineURLPayment, "Gacha", "Pagename_Sheet_001", "Text_Low_01_Br");
				break;
			
			//////////////////////////////////////////
			
			case "Game":
				// The resume flag is cleared on entry, so only a resume during this mode triggers
				// the pause.
				if (ModeTimer == 0) {
					CommonController.DeviceResumed = false;
				}
				// In the tutorial the back key does nothing; in real play it presses the stop
				// button.
				if (IsTutorial()) {
					this.FlashKeyEscape();
				} else {
					this.CheckKeyEscape("Btn_Puzzle_Stop");
				}
				// Pause checks run only while round time remains. The stop button, or the device
				// coming back to the foreground outside the tutorial, freezes time and opens
				// GamePause. In the tutorial a resume is simply ignored.
				if (GameController.RoundTimer > 0.0f) {
					if (this.CheckFlagOnce("Btn_Puzzle_Stop")) {
						GameController.GamePause = true;
						Time.timeScale = 0;
						GameController.ResetCurrentOperation();
						SoundController.PlayOneShot("se001");
						ExitMode("GamePause");
					} if (CommonController.DeviceResumed) {
						if (IsTutorial()) {
							CommonController.DeviceResumed = false;
						} else {
							GameController.GamePause = true;
							Time.timeScale = 0;
							GameController.ResetCurrentOperation();
							ExitMode("GamePause");
						}
					}
					if (IsTutorial()) {
						// Tutorial triggers 0 and 1 pause the game logic and show their hint
						// screens. Time scale is left as it is here; the hint screens set it to 1
						// when they close.
						if (GameController.CheckTutorialTrigger(0)) {
							GameController.GamePause = true;
							GameController.ResetCurrentOperation();
							ExitMode("GameTutorial00");
						}
						if (GameController.CheckTutorialTrigger(1)) {
							GameController.GamePause = true;
							GameController.ResetCurrentOperation();
							ExitMode("GameTutorial01");
						}
					}
				}
				// After the round has ended for 2.1 time units, the result path is chosen. The
				// tutorial finishes straight into Tutorial12. Otherwise, a continue is offered
				// when continues remain and the condition for the game type holds; if not, the
				// last bonus bombs run.
				if (GameController.RoundEndTimer >= 2.1f) {
					bool continueConditionMatched = false;
					switch (GameType) {
						case GameTypeNormal:
							// For normal games, the score must exceed the weekly high score scaled
							// by the configured ratio: with a high score of 100000 and a ratio of
							// 80, a score above 80000 qualifies.
							continueConditionMatched = GameController.RoundScore > ResponseGamesStart.TUser.weekly_high_score * Config.DefineHighScoreSoonReachRatio / 100;
							break;
						case GameTypeInvasion:
							// For invasion games, an invasion must have appeared and more titans
							// must have appeared than were defeated.
							continueConditionMatched = GameController.RoundInvasionAppeared && GameController.RoundInvasionAppearCount > GameController.RoundInvasionDefeatCount;
							break;
					}
					if (IsTutorial()) {
						GameController.Finish();
						ExitMode("Tutorial12");
					} else if (continueConditionMatched && GameController.RoundContinueCount > 0) {
						SoundController.PlayVoiceSituation("GameContinue");
						ExitMode("GameContinueConfirm");
					} else {
						ExitMode("GameLastBonusBomb");
					}
				}
				break;
			
			case "GamePause":
				this.CheckKeyEscape("Btn_Restart");
				this.CheckClose(Mode, "Btn_Restart", "Game", true);
				this.CheckClose(Mode, "Btn_Retire", "GameExit", true);
				if (this.CheckFlagOnce("Btn_AI")) {
					// The AI button flips AiSwitch between 0 and 1 and saves it at once.
					Preferences.AiSwitch ^= 1;
					Preferences.SaveLight();
					SoundController.PlayOneShot("se001");
				}
				// Closing either way clears the resume flag and restores normal time; Retire goes
				// to GameExit.
				if (this.CheckAnimatorFinish(Mode)) {
					CommonController.DeviceResumed = false;
					GameController.GamePause = false;
					Time.timeScale = 1;
					ModeExit = true;
				}
				break;
			
			case "GameTutorial00":
				this.CheckKeyEscape("Btn_Next");
				this.CheckClose(Mode, "Btn_Next", "Game", true);
				if (this.CheckAnimatorFinish(Mode)) {
					GameController.GamePause = false;
					Time.timeScale = 1;
					ModeExit = true;
				}
				break;
			
			case "GameTutorial01":
				this.CheckKeyEscape("Btn_Next");
				this.CheckClose(Mode, "Btn_Next", "Game", true);
				if (this.CheckAnimatorFinish(Mode)) {
					GameController.GamePause = false;
					Time.timeScale = 1;
					ModeExit = true;
				}
				break;
			
			case "GameContinueConfirm":
				// Coming back with a diamond shop request leaves at once for the shop and saves
				// this prompt for restore, so the player returns to the continue offer after
				// buying.
				if (shopOverlayRequest) {
					shopOverlayRequest = false;
					ModeNext = "ShopDiamondCom";
					ModeExit = true;
					
					RegistModeRestore(Mode);
				} else {
					this.CheckKeyEscape("Btn_No");
					// The reminder sound plays on entry and then every 120 frames while the prompt
					// is open.
					if (ModeTimer % 120 == 0) {
						SoundController.PlayOneShot("se095");
					}
					if (this.CheckOverlay("Btn_Plus_Brown_Diamond", "ShopDiamondCom", true)) {
						this.RegistModeRestore(Mode);
					}
					if (this.CheckClose(Mode, "Btn_Yes", "GameContinueCom", true)) {
						SoundController.PlayOneShot("se096");
					}
					this.CheckClose(Mode, "Btn_No", "GameLastBonusBomb", false);
					if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
					break;
				}
				break;
			
			case "GameContinueCom":
				if (ModeTimer == 0) {
					// Buys the time extension for the current game type.
					switch (GameType) {
						case GameTypeNormal:
							ServerAPIController.GamesPlayTimeExtend(Preferences.UserId, Preferences.DeviceId, 2);
							break;
						case GameTypeInvasion:
							ServerAPIController.GamesTitanOnslaughtsPlayTimeExtend(Preferences.UserId, Preferences.DeviceId, 2);
							break;
					}
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					switch (GameType) {
						case GameTypeNormal:
							ServerAPIController.PostGamesPlayTimeExtend();
							break;
						case GameTypeInvasion:
							ServerAPIController.PostGamesTitanOnslaughtsPlayTimeExtend();
							break;
					}
					// A granted continue resumes time, uses up one continue, and adds the
					// configured seconds to the round timer. RoundEndTimer returns to 0 so Game
					// does not end the round again at once. The music is chosen by fever, then by
					// phase.
					CommonController.DeviceResumed = false;
					GameController.GamePause = false;
					Time.timeScale = 1;
					GameController.RoundContinueCount--;
					GameController.RoundTimer += Config.DefineContinueSecond;
					GameController.RoundEndTimer = 0.0f;
					GameController.PlayContinueDemo();
					if (GameController.RoundFeverActive) {
						Bgm.Play("bgm02004");
					} else if (GameController.RoundPhase == 0) {
						Bgm.Play("bgm02002");
					} else {
						Bgm.Play("bgm02003");
					}
					SoundController.PlayVoiceSituation("GameContinueAccept");
					ExitMode("Game");
				}
				// Error 4006 opens GameContinueLessDiamond, two ahead; other errors or a timeout
				// take the generic retry.
				if (ServerAPIController.ErrorCode == 4006) {
					this.SetModeNextRelative(2);
				} else if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "GameContinueCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				if (this.CheckAnimatorFinish("ComError")) ModeExit = true;
				break;
			
			case "GameContinueLessDiamond":
				if (ModeTimer == 0) {
					SoundController.PlayVoiceSituation("LessDiamond");
				}
				this.CheckKeyEscape("Btn_No");
				// Buying diamonds sets shopOverlayRequest and reopens the continue prompt, which
				// then forwards to the shop. No gives up and goes to the last bonus bombs.
				if (this.CheckClose("ShopLessDiamond", "Btn_Dia_Buy", "GameContinueConfirm", true)) {
					shopOverlayRequest = true;
				}
				this.CheckClose("ShopLessDiamond", "Btn_No", "GameLastBonusBomb", false);
				if (this.CheckAnimatorFinish("ShopLessDiamond")) ModeExit = true;
				break;
			
			case "GameLastBonusBomb":
				if (ModeTimer == 0) {
					// If there are no bombs to explode, the skill bonus follows at once.
					// lastBonusTimer is reset either way.
					if (GameController.MakeLastBonusBombBlockList() == 0) {
						ExitMode("GameLastBonusSkill");
					} lastBonusTimer = 0;
				}
				this.FlashKeyEscape();
				{
					// With timer = ModeTimer - 40, the remainder is 0 on frames 0, 40, 80 and so
					// on (C# gives -40 % 40 as 0), so one bomb goes off on entry and then one
					// every 40 frames.
					int timer = ModeTimer - 40;
					if (timer % 40 == 0) {
						GameController.ExplodeLastBonusBombBlockOne();
					}
				} if (GameController.GetLastBonusBombBlockCount() == 0) {
					lastBonusTimer++;
					if (lastBonusTimer >= 80) {
						ExitMode("GameLastBonusSkill");
					}
				}
				break;
			
			case "GameLastBonusSkill":
				if (ModeTimer == 0) {
					// The skill bonus runs only with a full skill charge of at least 1.0;
					// otherwise results are requested directly.
					if (GameController.RoundSkillCharge < 1.0f) {
						ExitMode("GameEndCom");
					} else {
						ExitMode("GameLastBonusSkillStart");
					}
				}
				this.FlashKeyEscape();
				break;
			
			case "GameLastBonusSkillStart":
				if (ModeTimer == 0) {
					SoundController.PlayOneShot("se061");
					SoundController.PlayVoiceSituation("GameLastBonusSkillStart");
				}
				this.FlashKeyEscape();
				// At frame 30, a winning character index is drawn from 0 up to the character count
				// minus one. Exactly five characters use the five-case lottery; any other count
				// uses the four-case one.
				if (ModeTimer == 30) {
					int caseCount = ResponseGamesStart.Block.CharaBlockInfo.CharaArray.Count;
					SelectedValue = UnityEngine.Random.Range(0, caseCount);
					if (caseCount == 5) {
						ExitMode("GameLastBonusSkillLottery5");
					} else {
						ExitMode("GameLastBonusSkillLottery4");
					}
				}
				break;
			
			case "GameLastBonusSkillLottery5":
				{
					// Builds knock-out frames 30, 36, 42 and 48 for the four losing cases and
					// shuffles them. 9999 is then inserted at the winning index, so that case
					// never gets its Out trigger before the mode ends at frame 80.
					int caseCount = ResponseGamesStart.Block.CharaBlockInfo.CharaArray.Count;
					if (ModeTimer == 0) {
						WorkListInt = new List<int>();
						for (int index = 0; index < caseCount - 1; index++) {
							WorkListInt.Add(30 + index * 6);
						}
						Utility.ShuffleList<int>(ref WorkListInt);
						WorkListInt.Insert(SelectedValue, 9999);
						SoundController.PlayOneShot("se063");
					}
					this.FlashKeyEscape();
					for (int index = 0; index < caseCount; index++) {
						if (ModeTimer == WorkListInt[index]) {
							Utility.SetAnimatorTrigger("Case" + (index + 1), "Out");
						}
					}
				} if (ModeTimer == 80) {
					ExitMode("GameLastBonusSkillResult5");
				}
				break;
			
			case "GameLastBonusSkillResult5":
				if (ModeTimer == 0) {
					// Builds the skill block list for the winner and plays that character's voice.
					GameController.MakeLastBonusSkillBlockList();
					SoundController.PlayOneShot("se062");
					SoundController.PlayVoiceSituation("GameLastBonusSkillExit", ResponseGamesStart.Block.CharaBlockInfo.CharaArray[SelectedValue].character_id);
				}
				this.FlashKeyEscape();
				// Skill blocks break when ModeTime first reaches 1.0, and results are requested
				// when it reaches 3.1; comparing with the previous value fires each step once.
				if (ModeTimeOld < 1.0f && ModeTime >= 1.0f) {
					GameController.BreakSkillBlockList();
				} if (ModeTimeOld < 3.1f && ModeTime >= 3.1f) {
					ExitMode("GameEndCom");
				}
				break;
			
			case "GameLastBonusSkillLottery4":
				{
					// Same lottery with gaps of 10 frames: with four characters, the three losing
					// cases get frames 30, 40 and 50 in shuffled order.
					int caseCount = ResponseGamesStart.Block.CharaBlockInfo.CharaArray.Count;
					if (ModeTimer == 0) {
						WorkListInt = new List<int>();
						for (int index = 0; index < caseCount - 1; index++) {
							WorkListInt.Add(30 + index * 10);
						}
						Utility.ShuffleList<int>(ref WorkListInt);
						WorkListInt.Insert(SelectedValue, 9999);
						SoundController.PlayOneShot("se063");
					}
					this.FlashKeyEscape();
					for (int index = 0; index < caseCount; index++) {
						if (ModeTimer == WorkListInt[index]) {
							Utility.SetAnimatorTrigger("Case" + (index + 1), "Out");
						}
					}
				} if (ModeTimer == 80) {
					ExitMode("GameLastBonusSkillResult4");
				}
				break;
			
			case "GameLastBonusSkillResult4":
				// Same as the five-case result, for the four-case lottery.
				if (ModeTimer == 0) {
					GameController.MakeLastBonusSkillBlockList();
					SoundController.PlayOneShot("se062");
					SoundController.PlayVoiceSituation("GameLastBonusSkillExit", ResponseGamesStart.Block.CharaBlockInfo.CharaArray[SelectedValue].character_id);
				}
				this.FlashKeyEscape();
				if (ModeTimeOld < 1.0f && ModeTime >= 1.0f) {
					GameController.BreakSkillBlockList();
				} if (ModeTimeOld < 3.1f && ModeTime >= 3.1f) {
					ExitMode("GameEndCom");
				}
				break;
			
			case "GameEndCom":
				if (ModeTimer == 0) {
					// Sends the result for the current game type and starts the result music;
					// success jumps two ahead to the first result screen.
					switch (GameType) {
						case GameTypeNormal:
							ServerAPIController.GamesResult(Preferences.UserId, Preferences.DeviceId);
							break;
						case GameTypeInvasion:
							ServerAPIController.GamesTitanOnslaughtsResult(Preferences.UserId, Preferences.DeviceId);
							break;
					}
					Bgm.Play("bgm02005");
				}
				this.FlashKeyEscape();
				if (ServerAPIController.Completed) {
					switch (GameType) {
						case GameTypeNormal:
							ServerAPIController.PostGamesResult();
							break;
						case GameTypeInvasion:
							ServerAPIController.PostGamesTitanOnslaughtsResult();
							break;
					}
					this.SetModeNextRelative(2);
				}
				if (ServerAPIController.Error || ServerAPIController.TimeOut) {
					this.SetModeNextRelative(1);
				}
				break;
			
			case "GameEndCom_E":
				this.CheckKeyEscape("Btn_OK");
				this.CheckClose("ComError", "Btn_OK", this.GetModeNextRelative(-1), true);
				// With error 5000, the target is replaced after the window closes by the mode
				// after this one, so the result screens open instead of the request being resent.
				if (this.CheckAnimatorFinish("ComError")) {
					if (ServerAPIController.ErrorCode == 5000) {
						this.SetModeNextRelative(1);
					}
					ModeExit = true;
				}
				break;
			
			case "GameResultCharacterExp":
				// The voice depends on whether any continues are left.
				if (ModeTimer == 0) {
					SoundController.PlayOneShot("se014");
					if (GameController.RoundContinueCount == 0) {
						SoundController.PlayVoiceSituation("GameTimeUp");
					} else {
						SoundController.PlayVoiceSituation("GameResult");
					}
				}
				// Fills every displayed value from frame 20 to frame 50, reaching 0.5 at frame 35.
				// The counting sound stops once all values in group 0 have finished.
				progress = (ModeTimer - 20) / 30.0f;
				if (progress < 0.0f) progress = 0.0f;
				if (progress > 1.0f) progress = 1.0f;
				for (int index = 0; index < SceneController.DisplayValueRatio[0].Count; index++) {
					SceneController.DisplayValueRatio[0][index] = progress;
				}
				if (SceneController.CheckDisplayValueCompletedAll(0)) {
					SoundController.Stop("se014");
				}
				this.CheckKeyEscape("Btn_Close");
				this.CheckClose(Mode, "Btn_Close", "GameResultSkillExp", true);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			case "GameResultSkillExp":
				if (ModeTimer == 0) {
					SoundController.PlayOneShot("se014");
				}
				// The skill experience fills with the same timing as character experience.
				progress = (ModeTimer - 20) / 30.0f;
				if (progress < 0.0f) progress = 0.0f;
				if (progress > 1.0f) progress = 1.0f;
				for (int index = 0; index < SceneController.DisplayValueRatio[0].Count; index++) {
					SceneController.DisplayValueRatio[0][index] = progress;
				}
				if (SceneController.CheckDisplayValueCompletedAll(0)) {
					SoundController.Stop("se014");
				}
				this.CheckKeyEscape("Btn_Close");
				this.CheckClose(Mode, "Btn_Close", "GameResultScore", true);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			case "GameResultScore":
				// Picks the first announcement due, in a fixed priority: high score, score rank,
				// daily mission, panel mission, score bonus, user rank, then exit. Each later
				// screen re-checks only the items below it, so each announcement shows at most
				// once.
				if (ModeTimer == 0) {
					if (this.CheckHighScore()) {
						modeNext = "GameHighScore";
					} else if (this.CheckScoreRankUp()) {
						modeNext = "GameScoreRankUp";
					} else if (this.CheckDailyMissionReward()) {
						// The daily mission screen name takes the mission number, so number 2
						// opens GameDailyMissionReward2; the cases cover 1 to 3.
						modeNext = "GameDailyMissionReward" + ResponseGamesResult.Result.DailyMissionInfo.no;
					} else if (this.CheckPanelMissionReward()) {
						modeNext = "GamePanelMissionReward";
					} else if (this.CheckScoreBonusUp()) {
						modeNext = "GameScoreBonusUp";
					} else if (this.CheckUserRankUp()) {
						modeNext = "GameUserRankUp";
					} else {
						modeNext = "GameExit";
					}
				}
				this.CheckKeyEscape("Btn_Next");
				this.CheckClose(Mode, "Btn_Next", modeNext, true);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			case "GameHighScore":
				if (ModeTimer == 0) {
					if (this.CheckScoreRankUp()) {
						modeNext = "GameScoreRankUp";
					} else if (this.CheckDailyMissionReward()) {
						modeNext = "GameDailyMissionReward" + ResponseGamesResult.Result.DailyMissionInfo.no;
					} else if (this.CheckPanelMissionReward()) {
						modeNext = "GamePanelMissionReward";
					} else if (this.CheckScoreBonusUp()) {
						modeNext = "GameScoreBonusUp";
					} else if (this.CheckUserRankUp()) {
						modeNext = "GameUserRankUp";
					} else {
						modeNext = "GameExit";
					}
					SoundController.PlayOneShot("se101");
					SoundController.PlayVoiceSituation("GameHighScore");
				}
				this.FlashKeyEscape();
				// Any tap anywhere advances; there is no button to wait for.
				if (Input.GetMouseButtonDown(0)) {
					SoundController.PlayOneShot("se001");
					ExitMode(modeNext);
				}
				break;
			
			case "GameScoreRankUp":
				if (ModeTimer == 0) {
					if (this.CheckDailyMissionReward()) {
						modeNext = "GameDailyMissionReward" + ResponseGamesResult.Result.DailyMissionInfo.no;
					} else if (this.CheckPanelMissionReward()) {
						modeNext = "GamePanelMissionReward";
					} else if (this.CheckScoreBonusUp()) {
						modeNext = "GameScoreBonusUp";
					} else if (this.CheckUserRankUp()) {
						modeNext = "GameUserRankUp";
					} else {
						modeNext = "GameExit";
					}
					SoundController.PlayVoiceSituation("GameHighScore");
				}
				this.FlashKeyEscape();
				if (Input.GetMouseButtonDown(0)) {
					SoundController.PlayOneShot("se001");
					ExitMode(modeNext);
				}
				break;
			
			case "GameDailyMissionReward1":
			case "GameDailyMissionReward2":
			case "GameDailyMissionReward3":
				if (ModeTimer == 0) {
					if (this.CheckPanelMissionReward()) {
						modeNext = "GamePanelMissionReward";
					} else if (this.CheckScoreBonusUp()) {
						modeNext = "GameScoreBonusUp";
					} else if (this.CheckUserRankUp()) {
						modeNext = "GameUserRankUp";
					} else {
						modeNext = "GameExit";
					}
				}
				this.CheckKeyEscape("Btn_Close");
				this.CheckClose(Mode, "Btn_Back_L", modeNext, true);
				this.CheckClose(Mode, "Btn_Close", modeNext, true);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			case "GamePanelMissionReward":
				if (ModeTimer == 0) {
					if (this.CheckScoreBonusUp()) {
						modeNext = "GameScoreBonusUp";
					} else if (this.CheckUserRankUp()) {
						modeNext = "GameUserRankUp";
					} else {
						modeNext = "GameExit";
					}
				}
				this.CheckKeyEscape("Btn_Close");
				this.CheckClose(Mode, "Btn_Close", modeNext);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			case "GameScoreBonusUp":
				if (ModeTimer == 0) {
					if (this.CheckUserRankUp()) {
						modeNext = "GameUserRankUp";
					} else {
						modeNext = "GameExit";
					}
					SoundController.PlayOneShot("se103");
					SoundController.PlayVoiceSituation("GameScoreBonusUp");
				}
				this.FlashKeyEscape();
				// The score bonus display fills from frame 20 to frame 70; a tap can advance
				// before it is full.
				progress = (ModeTimer - 20) / 50.0f;
				if (progress < 0.0f) progress = 0.0f;
				if (progress > 1.0f) progress = 1.0f;
				for (int index = 0; index < SceneController.DisplayValueRatio[0].Count; index++) {
					SceneController.DisplayValueRatio[0][index] = progress;
				}
				if (Input.GetMouseButtonDown(0)) {
					SoundController.PlayOneShot("se001");
					ExitMode(modeNext);
				}
				break;
			
			case "GameUserRankUp":
				if (ModeTimer == 0) {
					// Category it007 leads to the diamond reward screen and it008 to the coin
					// reward screen. Otherwise newly learned skills lead to the skill screen, and
					// with none the flow exits.
					if (ResponseGamesResult.Result.RecordInfo.UserLevelInfo.item_category == "it007") {
						modeNext = "GameUserRankUpRewardDiamond";
					} else if (ResponseGamesResult.Result.RecordInfo.UserLevelInfo.item_category == "it008") {
						modeNext = "GameUserRankUpRewardCoin";
					} else if (ResponseGamesResult.Result.SkillLevelInfo.NewSkillArray.Count > 0) {
						modeNext = "GameUserRankUpRewardSkill";
					} else {
						modeNext = "GameExit";
					}
					SoundController.PlayOneShot("se102");
					SoundController.PlayVoiceSituation("GameUserRankUp");
				}
				this.FlashKeyEscape();
				if (Input.GetMouseButtonDown(0)) {
					SoundController.PlayOneShot("se001");
					ExitMode(modeNext);
				}
				break;
			
			case "GameUserRankUpRewardDiamond":
				if (ModeTimer == 0) {
					if (ResponseGamesResult.Result.SkillLevelInfo.NewSkillArray.Count > 0) {
						modeNext = "GameUserRankUpRewardSkill";
					} else {
						modeNext = "GameExit";
					}
				}
				this.CheckKeyEscape("Btn_Close");
				this.CheckClose(Mode, "Btn_Close", modeNext, true);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			case "GameUserRankUpRewardCoin":
				if (ModeTimer == 0) {
					if (ResponseGamesResult.Result.SkillLevelInfo.NewSkillArray.Count > 0) {
						modeNext = "GameUserRankUpRewardSkill";
					} else {
						modeNext = "GameExit";
					}
				}
				this.CheckKeyEscape("Btn_Close");
				this.CheckClose(Mode, "Btn_Close", modeNext, true);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			case "GameUserRankUpRewardSkill":
				if (ModeTimer == 0) {
					modeNext = "GameExit";
					SoundController.PlayVoiceSituation("GameUserRankUpRewardSkill");
				}
				this.CheckKeyEscape("Btn_Close");
				this.CheckClose(Mode, "Btn_Close", modeNext, true);
				if (this.CheckAnimatorFinish(Mode)) ModeExit = true;
				break;
			
			case "GameExit":
				// Ends the puzzle. Normal games go back to setup for another round, and invasion
				// games to the top page.
				GameController.Finish();
				if (GameType == GameTypeNormal) {
					ExitMode("GameSetUpCom");
				} else if (GameType == GameTypeInvasion) {
					ExitMode("TopPageCom");
				}
				break;
			
			//////////////////////////////////////////
		}
		
		// Applies to every transition. Entering a section's first mode switches AssetPhase to that
		// section. Each ModeNext matches at most one of these tests, so no assignment overrides
		// another.
		if (ModeExit) {
			if (ModeNext == "DebugPage0") AssetPhase = AssetPhaseInitial;
			if (ModeNext == "DebugPage1") AssetPhase = AssetPhaseInitial;
			if (ModeNext == "DebugPage2") AssetPhase = AssetPhaseInitial;
			if (ModeNext == "Movie") AssetPhase = AssetPhaseMovie;
			if (ModeNext == "TitleCom") AssetPhase = AssetPhaseTitle;
			if (ModeNext == "Tutorial00") AssetPhase = AssetPhaseTutorial;
			if (ModeNext == "Tutorial12") AssetPhase = AssetPhaseTutorial;
			if (ModeNext == "TopPageCom") AssetPhase = AssetPhaseTopPage;
			if (ModeNext == "MyPageCom") AssetPhase = AssetPhaseMyPage;
			if (ModeNext == "GameSetUpCom") AssetPhase = AssetPhaseGameSetUp;
			if (ModeNext == "SupporterListCom") AssetPhase = AssetPhaseSupporterList;
			if (ModeNext == "GachaCom") AssetPhase = AssetPhaseGacha;
			if (ModeNext == "OptionCom") AssetPhase = AssetPhaseOption;
			if (ModeNext == "GameStartCom") AssetPhase = AssetPhaseInGame;
			if (ModeNext == "GameEndCom") AssetPhase = AssetPhaseInGameEnd;
			// Entering one of the six main pages is diverted to ReLoginCom when CommonController
			// reports a login due. The re-login then leads through News and the bonus chain.
			if (ModeNext == "TopPage" || ModeNext == "MyPage" || ModeNext == "GameSetUp" || ModeNext == "SupporterList" ||
					ModeNext == "Gacha" || ModeNext == "Option" ) {
				if (CommonController.CheckNextLogin()) {
					ModeNext = "ReLoginCom";
				}
			}
		}
		
		// Finalizing
		this.PostUpdate();
		
		// With debug on, taps above y 478 jump: x between -210 and -160 opens DebugPage0, between
		// -50 and 50 starts a normal game, and between 160 and 210 returns to TitleCom. None fire
		// while loading. A puzzle in progress is finished first, and time scale is restored.
		if (debug) {
			Vector2 touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			if (!Loading.CheckOn() && Input.GetMouseButtonDown(0) && touchPosition.y > 478.0f) {
				if (touchPosition.x > -210.0f && touchPosition.x < -160.0f) {
					if (ScenePositionByMode[Mode] >= ScenePositionByMode["Game"]) {
						GameController.Finish();
					}
					Time.timeScale = 1;
					ExitMode("DebugPage0");
				} if (touchPosition.x > -50.0f && touchPosition.x < 50.0f) {
					if (ScenePositionByMode[Mode] >= ScenePositionByMode["Game"]) {
						GameController.Finish();
					}
					GameType = GameTypeNormal;
					Time.timeScale = 1;
					ExitMode("GameStartCom");
				} if (touchPosition.x > 160.0f && touchPosition.x < 210.0f) {
					if (ScenePositionByMode[Mode] >= ScenePositionByMode["Game"]) {
						GameController.Finish();
					}
					Time.timeScale = 1;
					ExitMode("TitleCom");
				}
			}
		}
	}
	
	/// <summary>
	/// Billing connection callback. It unsubscribes first, so one connect produces one handler
	/// call. Success sets Completed and rebuilds the product map; a repeated product id would make
	/// Dictionary.Add throw. Failure sets Error with code 99998 for InitializeBillingCom to poll.
	/// </summary>
	private void OnBillingConnectFinishedAction(UM_BillingConnectionResult result)
	{
		UM_InAppPurchaseManager.Client.OnServiceConnected -= OnBillingConnectFinishedAction;
		if (result.isSuccess) {
			
			ServerAPIController.Completed = true;
			
			InAppProductList = new Dictionary<string, UM_InAppProduct>();
			foreach (UM_InAppProduct product in UM_InAppPurchaseManager.InAppProducts) {
				InAppProductList.Add(product.id, product);
			} if (debug) {
				Utility.DebugPrint(debugHeaderAction, "Initialize Billing Succeeded");
				foreach (KeyValuePair<string, UM_InAppProduct> product in InAppProductList) {
					UM_InAppProduct value = product.Value;
					Utility.DebugPrint(debugHeaderAction,
			    	"Id: " + value.id +
			    	" / IsConsumable: " + value.IsConsumable +
			     	" / Title: " + value.Title +
			      	" / Description: " + value.Description +
			       	" / Price: " + value.ActualPriceValue);
				}
			}
		} else {
			ServerAPIController.Error = true;
			ServerAPIController.ErrorCode = 99998;
			if (debug) {
				Utility.DebugPrint(debugHeaderAction, "Initialize Billing Failed");
			}
		}
	}
	
	private void OnPushIdLoaded(UM_PushRegistrationResult result)
	{
		if (result.IsSucceeded) {
			
			PushId = result.deviceId;
			ServerAPIController.Completed = true;
			
			if (debug) {
				Utility.DebugPrint(debugHeaderAction, "Initialize Push Succeeded / Push Id: " + PushId);
			}
		} else {
			ServerAPIController.Error = true;
			ServerAPIController.ErrorCode = 99997;
			if (debug) {
				Utility.DebugPrint(debugHeaderAction, "Initialize Push Failed");
			}
		}
	}
	
	/// <summary>
	/// Purchase callback. It unsubscribes itself and stores the result for MakeReceipt before
	/// setting the flags that ShopDiamond_P polls. Failure sets Error with code 99996, which sends
	/// the flow to ShopDiamond_PE.
	/// </summary>
	private void OnPurchaseFlowFinishedAction(UM_PurchaseResult result)
	{
		UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFlowFinishedAction;
		PurchaseResult = result;
		if (result.isSuccess) {
			
			ServerAPIController.Completed = true;
			
			if (debug) {
				Utility.DebugPrint(debugHeaderAction, "Product Id: "
					+ result.product.id + " Purchase Suceeded (" + result.ResponceCode + ")");
			}
		} else {
			ServerAPIController.Error = true;
			ServerAPIController.ErrorCode = 99996;
			if (debug) {
				Utility.DebugPrint(debugHeaderAction, "Product Id: "
					+ result.product.id + " Purchase Failed (" + result.ResponceCode + ")");
			}
		}
	}
	
	private void OnReceiptLoaded(ISN_LocalReceiptResult result)
	{
		ISN_Security.OnReceiptLoaded -= OnReceiptLoaded;
		receiptLoaded = true;
		receiptString = Convert.ToBase64String(result.Receipt);
	}
	
	/// <summary>
	/// Builds the receipt JSON for StoresPurchase from the last purchase. It reads five fields of
	/// the store's original purchase JSON and nests them as Payload.json next to Payload.signature,
	/// then adds Store and TransactionID from the order id. A missing field in the store JSON makes
	/// the dictionary lookup throw.
	/// </summary>
	public string MakeReceipt()
	{
		string receipt = string.Empty;
		Dictionary<string, object> Payload = new Dictionary<string, object>();
		Dictionary<string, object> Inner = new Dictionary<string, object>();
		Dictionary<string, object> Final = new Dictionary<string, object>();
		Dictionary<string, object> purchaseJson = Json.Deserialize(PurchaseResult.Google_PurchaseInfo.OriginalJson) as Dictionary<string, object>;
		Final["packageName"] = purchaseJson["packageName"];
		Final["productId"] = purchaseJson["productId"];
		Final["purchaseState"] = purchaseJson["purchaseState"];
		Final["purchaseTime"] = purchaseJson["purchaseTime"];
		Final["purchaseToken"] = purchaseJson["purchaseToken"];
		Inner["json"] = Final;
		Inner["signature"] = PurchaseResult.Google_PurchaseInfo.Signature;
		Payload["Payload"] = Inner;
		Payload["Store"] = "GooglePlay";
		Payload["TransactionID"] = PurchaseResult.Google_PurchaseInfo.OrderId;
		receipt = Json.Serialize(Payload);
		return receipt;
	}
	
	private bool CheckLoginRankingWeekly()
	{
		return false;
	}
	
	private bool CheckLoginBonusDaily()
	{
		return ResponseLogins.LoginBonusDaily != null;
	}
	
	private bool CheckLoginBonusTotal()
	{
		return ResponseLogins.LoginBonusTotal != null;
	}
	
	private bool CheckLoginBonusLimited()
	{
		return ResponseLogins.LoginBonusLimited != null;
	}
	
	/// <summary>
	/// Returns 0 with no monthly bonus, 1 for a bonus_count of 9 or less, and 2 for 10 or more; a
	/// count of 10 selects the second monthly panel.
	/// </summary>
	private int CheckLoginBonusMonthly()
	{
		if (ResponseLogins.LoginBonusMonthly == null) {
			return 0;
		}
		if (ResponseLogins.LoginBonusMonthly.bonus_count <= 9) {
			return 1;
		} else {
			return 2;
		}
	}
	
	/// <summary>
	/// Each check reads one flag from the last game result; the result screens use them in priority
	/// order to choose the next announcement.
	/// </summary>
	private bool CheckHighScore()
	{
		return ResponseGamesResult.Result.RecordInfo.weekly_high_score_flg != 0;
	}
	
	private bool CheckScoreRankUp()
	{
		return ResponseGamesResult.Result.RecordInfo.ranking_flg != 0;
	}
	
	private bool CheckDailyMissionReward()
	{
		return ResponseGamesResult.Result.DailyMissionInfo.no != 0;
	}
	
	private bool CheckPanelMissionReward()
	{
		return ResponseGamesResult.NewlyOpenedPanelCount > 0;
	}
	
	private bool CheckScoreBonusUp()
	{
		return ResponseGamesResult.Result.RecordInfo.subjugation_flg != 0;
	}
	
	private bool CheckUserRankUp()
	{
		return ResponseGamesResult.Result.RecordInfo.UserLevelInfo.level_up_flg != 0;
	}
	
	/// <summary>
	/// Replaces the shared rank registry with an empty one, so a fresh ranking load starts with
	/// nothing merged.
	/// </summary>
	private void InitializeRankingRegist()
	{
		SceneController.RankingRegist = new Dictionary<int, DBC_ranking>();
	}
	
	/// <summary>
	/// Merges a page of rankings keyed by rank, replacing any entry that already has that rank.
	/// Loading ranks 1 to 50 and then 51 to 100 keeps all 100, and reloading a page overwrites only
	/// its own ranks.
	/// </summary>
	private void RegistRankingRegist(List<DBC_ranking> rankingList)
	{
		foreach (DBC_ranking ranking in rankingList) {
			int key = ranking.rank;
			if (SceneController.RankingRegist.ContainsKey(key)) {
				SceneController.RankingRegist.Remove(key);
			}
			SceneController.RankingRegist.Add(key, ranking);
		}
	}
	
	/// <summary>
	/// Runs a gacha pull in three steps kept in PullState. A downward slide starts the pull
	/// animation, releasing the touch triggers the attack, and reaching the exit animation state
	/// opens the result. The result screen is GachaResult when new_flg is 1 and the level-up
	/// version otherwise. SelectedValue chooses normal or premium state names, and SelectedValue2
	/// plays the attack sound once.
	/// </summary>
	private void ProcessGacha(string pageName, string lastAnimatorState)
	{
		if (ModeTimer == 0) {
			this.ResetFlick();
		}
		this.FlashKeyEscape();
		
		switch (PullState) {
			case 0:
				// A downward slide starts the pull.
				int slide = CheckSlide(20.0f, 10);
				if (slide == FlickDown) {
					Utility.SetAnimatorTrigger(pageName, "Pull");
					PullState++;
				} break;
			case 1:
				if (Input.GetMouseButtonUp(0)) {
					Utility.SetAnimatorTrigger(pageName, "Attack");
					PullState++;
				} break;
			case 2:
				string token = "Gacha_Nomal_Exit";
				if (SelectedValue == 1) token = "Gacha_Premium_Exit";
				if (GameObject.Find(pageName).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).shortNameHash == Animator.StringToHash(token)) {
					if (ResponseGachasExecute.GachaResult.new_flg == 1) {
						ExitMode("GachaResult");
					} else {
						ExitMode("GachaResultLevelUp");
					}
				} break;
		} if (SelectedValue2 == 0) {
			string token = "Gacha_Nomal_Attack";
			if (SelectedValue == 1) token = "Gacha_Premium_Attack";
			// Compares the current animator state's short name hash with the attack state, so the
			// sound starts when the attack animation begins; setting SelectedValue2 keeps it from
			// repeating.
			if (GameObject.Find(pageName).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).shortNameHash == Animator.StringToHash(token)) {
				if (SelectedValue == 0) {
					SoundController.PlayOneShot("se097");
				} else {
					SoundController.PlayOneShot("se098");
				} SelectedValue2 = 1;
			}
		}
	}
	
	/// <summary>
	/// Shared body of the web page modes. It sets the page title sprite on entry and opens the web
	/// view after the display wait, but only if none exists yet. A header overlay hides the web
	/// view; footer navigation and Back close it before leaving.
	/// </summary>
	private void ProcessOptionWebView(string URL, string returnMode, string textureGroup, string textureName)
	{
		if (ModeTimer == 0) {
			Utility.SetGameObjectSprite("Title_PageTitle", textureGroup, textureName);
		}
		this.CheckKeyEscape("Btn_Back");
		if (ModeTimer == DefineWebViewDisplayWait) {
			WebViewDisplay = true;
			if (WebViewControl == null) {
				base.OpenWebView(URL, new Vector2(0.0f, -0.3f), new Vector2(3.0f, 3.0f));
			}
		} if (this.CheckHeader()) {
			WebViewDisplay = false;
		} if (this.CheckFooter()) {
			CloseWebView();
		} if (this.CheckCloseAll("Btn_Back", returnMode, false)) {
			CloseWebView();
		} if (this.CheckAnimatorFinishAll()) {
			ModeExit = true;
		}
	}
	
	/// <summary>
	/// Handles the header buttons shared by the main pages: the three shop overlays and the user
	/// name link to Performance. Each saves a return mode first. The result tells the caller a
	/// header button fired, which ProcessOptionWebView uses to hide its web view.
	/// </summary>
	private bool CheckHeader()
	{
		bool status = false;
		if (this.CheckOverlay("Btn_Plus_Brown_1", "ShopDiamondCom", true)) {
			status = true;
			this.CheckHeaderRegistModeRestore();
		}
		if (this.CheckOverlay("Btn_Plus_Brown_2", "ShopCoinCom", true)) {
			status = true;
			this.CheckHeaderRegistModeRestore();
		}
		if (this.CheckOverlay("Btn_Plus_Brown", "ShopStaminaCom", true)) {
			status = true;
			this.CheckHeaderRegistModeRestore();
		}
		if (this.CheckCloseAll("Btn_Username", "PerformanceCom", true)) {
			status = true;
			this.CheckHeaderRegistModeRestore();
		} return status;
	}
	
	/// <summary>
	/// Saves the current mode for return, replacing a page by its loading mode so the page reloads
	/// its data when the player comes back. SkillList is saved as SkillListCom, while modes not
	/// listed, such as Option, are saved as they are.
	/// </summary>
	private void CheckHeaderRegistModeRestore()
	{
		string token = Mode;
		if (token == "TopPage") token = "TopPageCom";
		if (token == "MyPage") token = "MyPageCom";
		if (token == "SupporterList") token = "SupporterListCom";
		if (token == "GameSetUp") token = "GameSetUpCom";
		if (token == "CharacterList") token = "CharacterListCom";
		if (token == "Gacha") token = "GachaCom";
		if (token == "SkillList") token = "SkillListCom";
		this.RegistModeRestore(token);
	}
	
	/// <summary>
	/// Handles the footer shared by the main pages. Each button is skipped on its own page, so
	/// tapping the current page's button does nothing. The supporter button clears ModeReturn and
	/// focuses the main character, and Play sets a normal game. The result tells the caller that
	/// navigation fired.
	/// </summary>
	private bool CheckFooter()
	{
		bool status = false;
		if (Mode != "TopPage" && this.CheckCloseAll("Btn_Top", "TopPageCom", true)) {
			status = true;
		}
		if (Mode != "MyPage" && this.CheckCloseAll("Btn_Mypage", "MyPageCom", true)) {
			status = true;
		}
		if (Mode != "GameSetUp" && this.CheckCloseAll("Btn_Play", "GameSetUpCom", true)) {
			GameType = GameTypeNormal;
			status = true;
		}
		if (Mode != "SupporterList" && this.CheckCloseAll("Btn_Supporter", "SupporterListCom", true)) {
			ModeReturn = string.Empty;
			DefaultCharacterId = ResponseMypages.TUser.MainCharaInfo.character_id;
			status = true;
		}
		if (Mode != "Gacha" && this.CheckCloseAll("Btn_Gacha", "GachaCom", true)) {
			status = true;
		}
		if (Mode != "Option" && this.CheckCloseAll("Btn_Option", "OptionCom", true)) {
			status = true;
		} return status;
	}
}
