/*
 * Fills and refreshes the widgets of one UI scene object, chosen by a scene name, from static
 * server response holders and from the selections kept on SceneController. Initialize runs once
 * per name and parameter pair and does the setup for that scene. It then calls PreUpdate, which
 * Update also calls every frame before PostUpdate; PreUpdate redraws live values such as the
 * header, count-ups and pooled ranking rows, and PostUpdate advances the frame counters. The
 * Multiply helpers clone template objects into lists, grids, page dots and banners, and write
 * page, grid and scroll state into SceneController static fields. The GridChange, pagination,
 * clipping and ranking helpers then read that state, so a grid must be built with
 * MultiplyObjectGrid before its pagination or grid redraw runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Class that represents a scene.
/// </summary>
public class SceneProcess : MonoBehaviour
{
  //-------------------------------------------------------------------------
  /// <summary>
  /// Define if you are in debug mode or not.
  /// </summary>
  public static bool debug = true;
  /// <summary>
  /// This is the log header.
  /// </summary>
  private static string debugHeader = "[SceneProcess] ";

  /// <summary>
  /// Name.
  /// </summary>
  public string           Name;
  /// <summary>
  /// List of parameters.
  /// </summary>
  public string           Parameters;
  /// <summary>
  /// List of parameters.
  /// </summary>
  public List<string>     Parameter;

  /// <summary>
  /// Mode.
  /// </summary>
  public int              Mode;
  /// <summary>
  /// Holds the value Mode had when PreUpdate began this frame. PostUpdate compares it with Mode to
  /// decide whether ModeTimer restarts at zero or counts on, so ModeTimer and GlobalTimer count
  /// frames, not seconds.
  /// </summary>
  public int              ModeOld;
  /// <summary>
  /// Mode counter.
  /// </summary>
  public float            ModeTimer;
  /// <summary>
  /// Total timer.
  /// </summary>
  public float            GlobalTimer;

	/// <summary>
	/// Super Table
	/// </summary>
  public string[,] ShopDiamondElementButtonTexture = new string[,]
  {
    { "shingeki0001", "text_store_price_120"  },
    { "shingeki0002", "text_store_price_600"  },
    { "shingeki0003", "text_store_price_1200" },
    { "shingeki0004", "text_store_price_3000" },
    { "shingeki0005", "text_store_price_4800" },
    { "shingeki0006", "text_store_price_7800" },
    { "shingeki0007", "text_store_price_9800" },
  };
  /// <summary>
  /// Lookup from the first column of ShopDiamondElementButtonTexture to the second, keyed by
  /// product id. It stays null until MakeShopDiamondElementButtonTextureList builds it, and
  /// SetShopDiamondElement reads it with the indexer, so a product id missing from the table raises
  /// KeyNotFoundException.
  /// </summary>
  private Dictionary<string, string> ShopDiamondElementButtonTextureList;

	/// <summary>
	/// Super Table
	/// </summary>
  private static string[] GameSetUpItemTexture = new string[]
  {
    "Ico_Score_Up", "Ico_Coin_Up", "Ico_Exp_Up", "Ico_Bomb_Plus",
    "Ico_time_plus_N", "Ico_time_plus_T", "Ico_Block",
  };
	/// <summary>
	/// Super Table
	/// </summary>
  private static string[] GameSetUpTicketTexture = new string[]
  {
    "Img_Ticket_Score", "Img_Ticket_Coin", "Img_Ticket_Exp", "Img_Ticket_Bomb",
    "Img_Ticket_Time_N", "Img_Ticket_Time_T", "Img_Ticket_Block",
  };
  
  //-------------------------------------------------------------------------
  void Awake()
  {
    // Initialize clears and refills this list, so it must exist before the first Initialize call.
    // Unity calls Awake when the object is first active, which is why the list is created here and
    // not in Start.
    Parameter = new List<string>();
  }
  
  //-------------------------------------------------------------------------
  /// <summary>
  /// Use this for initialization.
  /// </summary>
  void Start()
  {
    // Puts the Animator and legacy Animation playback on this object back to normal speed through
    // the Utility helpers, once, before the first Update.
    Utility.SetAnimatorSpeed(gameObject, 1.0f);
    Utility.SetAnimationSpeed(gameObject, 1.0f);
  }
  
  //-------------------------------------------------------------------------
  /// <summary>
  /// Update is called once per frame.
  /// </summary>
  void Update()
  {
    // PreUpdate must run before PostUpdate in each frame, since PreUpdate copies Mode into ModeOld
    // and PostUpdate compares the two to reset or advance ModeTimer.
    PreUpdate();
    
    // noop.
    
    PostUpdate();
  }
  
  //-------------------------------------------------------------------------
  /// <summary>
  /// Initialize Scene.
  /// </summary>
  /// <param name="name">Target scene name.</param>
  /// <param name="parameters">List of parameters.</param>
  /// <param name="started">Whether this controller has started or not.</param>
  public void Initialize(string name, string parameters, bool started)
  {
    // A repeat call with the same name and parameter string returns at once and also skips the
    // closing PreUpdate call. A change to the parameters alone still runs the whole scene setup
    // again.
    if (this.Name == name && this.Parameters == parameters)
    {
      return;
    }
    
    this.Name = name;
    this.Parameters = parameters;
    
    // The token list is emptied before it is split again, so tokens from the previous scene never
    // stay in Parameter.
    Parameter.Clear();
    
    // An empty string leaves Parameter empty. Otherwise the string is split on single spaces: "3
    // abc" gives "3" and "abc", and two spaces in a row give an empty token between them.
    if (Parameters != string.Empty)
    {
      string[] parameters2 = parameters.Split(' ');
      foreach (string parameter in parameters2)
      {
        Parameter.Add(parameter);
      }
    }
    
    // Each case fills the widgets of one scene from the ResponseXxx holders and the
    // SceneController selections, which must already hold data when the scene is shown. A name
    // with no case gets no setup here, only the PreUpdate call at the end.
    switch (name)
    {
      case "Title":
        // The title page shows the version string and the stored user id.
        Utility.SetGameObjectText("Title/Page_Tuto_Title/Info_Ver/Num_General", CommonController.GetVersion());
        Utility.SetGameObjectText("Title/Page_Tuto_Title/User_ID/Num_General", Preferences.UserId);
        // The user ID row is shown only once the nickname is registered.
        Utility.ActivateGameObject("Title/Page_Tuto_Title", "User_ID", SceneController.ProgressLevel >= SceneController.ProgressNameRegistCompleted);
        break;
      case "DeviceChangeResult":
        // The device change result screen reads name, level and user id from the take-over
        // response.
        Utility.SetGameObjectText("Title_Nickname/Text", ResponseOptionsExecuteTakeOver.TUser.name);
        Utility.SetGameObjectText("Title_UserRank/Num_Gene", ResponseOptionsExecuteTakeOver.TUser.level);
        Utility.SetGameObjectText("Title_Use_ID/Num_Gene", ResponseOptionsExecuteTakeOver.TUser.take_over_user_id);
        break;
      case "NameRegist":
        // SelectedString is copied back into the input field. PreUpdate writes the typed text into
        // SelectedString every frame, so returning from the confirm step shows the name the user
        // already typed.
        Utility.SetInputFieldText("Popup_NickName_01/Wrap_Contents/InputField", SceneController.SelectedString);
        break;
      case "NameRegistConfirm":
        // The confirm popup shows the same SelectedString that the NameRegist input filled in.
        Utility.SetGameObjectText("Popup_NickName_02/Wrap_Contents/InputField/Text", SceneController.SelectedString);
        break;
      case "Tutorial00":
        // The three flags are previous, next and skip, in that order. Tutorial00 shows only next,
        // 01 previous and next, 02 only previous, 03 next and skip, 04 to 11 all three, and 12
        // none.
        ActivateTutorialButton(name, false, true, false);
        break;
      case "Tutorial01":
        ActivateTutorialButton(name, true, true, false);
        break;
      case "Tutorial02":
        ActivateTutorialButton(name, true, false, false);
        break;
      case "Tutorial03":
        ActivateTutorialButton(name, false, true, true);
        break;
      case "Tutorial04":
      case "Tutorial05":
      case "Tutorial06":
      case "Tutorial07":
      case "Tutorial08":
      case "Tutorial09":
      case "Tutorial10":
      case "Tutorial11":
        ActivateTutorialButton(name, true, true, true);
        break;
      case "Tutorial12":
        ActivateTutorialButton(name, false, false, false);
        break;
      case "TutorialSkip":
        break;
      case "News":
        // The News toggle starts off each time the scene opens.
        Utility.SetGameObjectToggle("Toggle", false);
        break;
      case "LoginRankingWeeklyReward":
        // Do nothing.
        break;
      case "LoginBonusDailyPanel":
        {
          // Seven day boxes are split into past, today and future by the server's bonus_count.
          // With bonus_count 3, boxes 1 and 2 get a still stamp, box 3 plays its stamp animation,
          // and boxes 4 to 7 show only the day number and item canvas.
          int bonusCount = ResponseLogins.LoginBonusDaily.bonus_count;
          for (int i = 1; i <= 7; i ++)
          {
            // The name parameter is reused here as the path of box i, so from this point on this
            // case no longer holds the scene name in it.
            name = "Wrap_BoxWing_" + i + "/Ico_BoxWing_1";
            // Days before today: the box animation is stopped, the stamp shown with both smoke
            // children hidden, and the stamp's own Animation disabled, so the stamp stays still.
            if (bonusCount > i)
            {
              GameObject.Find(name).GetComponent<Animation>().enabled = false;
              Utility.ActivateGameObject(name, "LoginBonus_Stamp_Anim", true);
              Utility.ActivateGameObject(name, "LoginBonus_Stamp_Anim/Smoke_001_1", false);
              Utility.ActivateGameObject(name, "LoginBonus_Stamp_Anim/Smoke_001_2", false);
              GameObject.Find(name + "/LoginBonus_Stamp_Anim").GetComponent<Animation>().enabled = false;
            }
            else if (bonusCount == i)
            {
              // Today's box keeps its animation enabled and only turns the stamp on, so the stamp
              // plays.
              Utility.ActivateGameObject(name, "LoginBonus_Stamp_Anim", true);
            }
            else
            {
              // Days after today: the box animation is stopped, every child is hidden, and then
              // the day number and item canvas are shown again while the Canvas_item child named
              // as given stays hidden.
              GameObject.Find(name).GetComponent<Animation>().enabled = false;
              Utility.ActivateChildObjectAll(name, string.Empty, false);
              Utility.ActivateGameObject(name, "Num_Day", true);
              Utility.ActivateGameObject(name, "Canvas_item", true);
              Utility.ActivateGameObject(name, "Canvas_item/ Item", false);
            }
          }
        }
        break;
      case "LoginBonusTotalReward":
        // Shows the total bonus count and a skin name from MasterSkin column 0, keyed by the
        // present_id of the first bonus item, so BonusItemArray must hold at least one entry.
        Utility.SetGameObjectText("Text_PresentBox_Confirmation_Caption/Text", ResponseLogins.LoginBonusTotal.bonus_count);
        Utility.SetGameObjectText("Text_Design_Title", CommonController.MasterSkin[ResponseLogins.LoginBonusTotal.BonusItemArray[0].present_id][0]);
        break;
      case "LoginBonusLimitedPanel":
        {
          // The limited panel works like the daily panel but has three boxes, so a bonus_count of
          // 3 or more leaves box 3 as today or every box stamped.
          int bonusCount = ResponseLogins.LoginBonusLimited.bonus_count;
          for (int i = 1; i <= 3; i ++)
          {
            name = "Wrap_BoxWing_" + i + "/Ico_BoxWing_1";
            if (bonusCount > i)
            {
              GameObject.Find(name).GetComponent<Animation>().enabled = false;
              Utility.ActivateGameObject(name, "LoginBonus_Stamp_Anim", true);
              Utility.ActivateGameObject(name, "LoginBonus_Stamp_Anim/Smoke_001_1", false);
              Utility.ActivateGameObject(name, "LoginBonus_Stamp_Anim/Smoke_001_2", false);
              GameObject.Find(name + "/LoginBonus_Stamp_Anim").GetComponent<Animation>().enabled = false;
            }
            else if (bonusCount == i)
            {
              Utility.ActivateGameObject(name, "LoginBonus_Stamp_Anim", true);
            }
            else
            {
              GameObject.Find(name).GetComponent<Animation>().enabled = false;
              Utility.ActivateChildObjectAll(name, string.Empty, false);
              Utility.ActivateGameObject(name, "Num_Day", true);
              Utility.ActivateGameObject(name, "Canvas_item", true);
              Utility.ActivateGameObject(name, "Canvas_item/ Item", false);
            }
          }
        }
        break;
      case "LoginBonusMonthlyPanel1":
        {
          int bonusCount = ResponseLogins.LoginBonusMonthly.bonus_count;
          // The first monthly page shows nine boxes, and box i reads bonus item i - 1.
          for (int i = 1; i <= 9; i ++)
          {
            name = "Wrap_BoxWing_" + i + "/Ico_BoxWing_1";
            // A past box is stamped only when its item count is 1. A past box with another count
            // fails this test and, since bonusCount is not equal to i, falls into the blank branch
            // below.
            if (bonusCount > i && ResponseLogins.LoginBonusMonthly.BonusItemArray[i - 1].count == 1)
            {
              GameObject.Find(name).GetComponent<Animation>().enabled = false;
              Utility.ActivateGameObject(name, "LoginBonus_Stamp_Anim", true);
              Utility.ActivateGameObject(name, "LoginBonus_Stamp_Anim/Smoke_001_1", false);
              Utility.ActivateGameObject(name, "LoginBonus_Stamp_Anim/Smoke_001_2", false);
              GameObject.Find(name + "/LoginBonus_Stamp_Anim").GetComponent<Animation>().enabled = false;
            }
            else if (bonusCount == i)
            {
              Utility.ActivateGameObject(name, "LoginBonus_Stamp_Anim", true);
            }
            else
            {
              GameObject.Find(name).GetComponent<Animation>().enabled = false;
              Utility.ActivateChildObjectAll(name, string.Empty, false);
              Utility.ActivateGameObject(name, "Num_Day", true);
              Utility.ActivateGameObject(name, "Canvas_item", true);
              Utility.ActivateGameObject(name, "Canvas_item/ Item", false);
            }
          }
        }
        break;
      case "LoginBonusMonthlyPanel2":
        {
          // The second monthly page starts at the tenth day, so 9 is taken off the count. With
          // bonus_count 11, bonusCount is 2: box 1 reads item index 9 and is stamped if its count
          // is 1, box 2 animates, and box 3 is blank. A bonus_count of 9 or less leaves all three
          // boxes blank.
          int bonusCount = ResponseLogins.LoginBonusMonthly.bonus_count - 9;
          for (int i = 1; i <= 3; i ++)
          {
            name = "Wrap_BoxWing_" + i + "/Ico_BoxWing_1";
            // Box i on this page reads bonus item i + 8, which continues the nine entries used by
            // the first page.
            if (bonusCount > i && ResponseLogins.LoginBonusMonthly.BonusItemArray[i + 8].count == 1)
            {
              GameObject.Find(name).GetComponent<Animation>().enabled = false;
              Utility.ActivateGameObject(name, "LoginBonus_Stamp_Anim", true);
              Utility.ActivateGameObject(name, "LoginBonus_Stamp_Anim/Smoke_001_1", false);
              Utility.ActivateGameObject(name, "LoginBonus_Stamp_Anim/Smoke_001_2", false);
              GameObject.Find(name + "/LoginBonus_Stamp_Anim").GetComponent<Animation>().enabled = false;
            }
            else if (bonusCount == i)
            {
              Utility.ActivateGameObject(name, "LoginBonus_Stamp_Anim", true);
            }
            else
            {
              GameObject.Find(name).GetComponent<Animation>().enabled = false;
              Utility.ActivateChildObjectAll(name, string.Empty, false);
              Utility.ActivateGameObject(name, "Num_Day", true);
              Utility.ActivateGameObject(name, "Canvas_item", true);
              Utility.ActivateGameObject(name, "Canvas_item/ Item", false);
            }
          }
        }
        break;
      case "Header":
        break;
      case "FooterA":
        // Both footer variants hide their Wrap_Rental child.
        Utility.ActivateGameObject("Parts_Footer_A", "Wrap_Rental", false);
        break;
      case "FooterB":
        Utility.ActivateGameObject("Parts_Footer_B", "Wrap_Rental", false);
        break;
      case "TopPage":
        {
          // The static debug flag adds a text box with build, asset, server and device details at
          // the top of the page.
          if (debug)
          {
            UITextBox.Generate(
              "TopPage",
              new Vector3(0.0f, 310.0f, 0.0f),
              new Vector2(1280.0f, 240.0f),
              20,
              "Binary Ver." + CommonController.GetVersion() +
              "   Rev." + CommonController.BinaryVersion +
              "\nUI Asset Rev." + CommonController.UIAssetVersion +
              "\nServer: " + CommonController.ServerPhase +
              "\nUser ID: " + Preferences.UserId +
              "\nDevice: " + CommonController.DeviceModel +
              "\nOperating System: " + CommonController.OperatingSystem);
          }
          // The ranking button is hidden and the Contents rect is set to 640 wide before the
          // banners are cloned into it.
          Utility.ActivateGameObject("Wrap_Contents", "Btn_Top_Ranking", false);
          Utility.SetGameObjectRectWidth("Contents", 640.0f);
          // Page state is reset to zero first. With no banners it stays at zero, so the TopPage
          // arrows in PreUpdate stay hidden because Page is neither above PageMin nor below
          // PageMax.
          SceneController.PageMax = 0;
          SceneController.PageMin = 0;
          SceneController.Page = 0;
          if (ResponseToppages.BannerArray.Count > 0)
          {
            // Banners are spaced one display width apart and start on page 0. MultiplyBanner sets
            // PageMax to the banner count minus one.
            MultiplyBanner("Contents", "Btn_Campaign_Banner_2", new Vector3(UICamera.DisplayWidth, 0.0f, 0.0f), "Banner", ResponseToppages.BannerArray, 0);
          }
          // These hide the templates only. The clones are named Banner0, Banner1 and on, so they
          // stay visible.
          Utility.ActivateGameObject("Contents", "Btn_Campaign_Banner_1", false);
          Utility.ActivateGameObject("Contents", "Btn_Campaign_Banner_2", false);
          Utility.ActivateGameObject("Contents", "Btn_Campaign_Banner_3", false);
          // Every button and block whose name starts with these prefixes is hidden, so at most the
          // one for the current onslaught is shown again below.
          Utility.ActivateChildObjectAll("Wrap_Contents", "Btn_Top_Titan_", false);
          Utility.ActivateChildObjectAll("Wrap_Contents", "TitanBlock_", false);
          // The event id is cleared first, so an id from an earlier visit does not remain when no
          // onslaught is listed.
          SceneControllerGame.InvasionEventId = string.Empty;
          if (ResponseToppages.TitanOnslaughtArray.Count > 0)
          {
            string targetTitan = string.Empty;
            string targetSound = string.Empty;
            float targetVolume = 0.0f;
            // Only the first onslaught entry is used. Its icon id selects the button suffix, sound
            // and volume. An icon id with no case leaves all three empty, so the button name
            // becomes the bare prefix.
            switch (ResponseToppages.TitanOnslaughtArray[0].titan_onslaught_icon_id)
            {
              case "toi0001":
                targetTitan = "Berthold";
                targetSound = "se104";
                targetVolume = 1.0f;
                break;
              case "toi0002":
                targetTitan = "Liner";
                targetSound = "se106";
                targetVolume = 1.0f;
                break;
              case "toi0003":
                targetTitan = "Ani";
                targetSound = "se105";
                targetVolume = 1.0f;
                break;
            }
            SceneControllerGame.InvasionEventId = ResponseToppages.TitanOnslaughtArray[0].titan_onslaught_id;
            SceneControllerGame.InvasionButtonName = "Btn_Top_Titan_" + targetTitan;
            Utility.ActivateGameObject("Wrap_Contents", SceneControllerGame.InvasionButtonName, true);
            // The cut-in shows only when cutin_flg is 1. A true InvasionDemoMask suppresses one
            // showing and is then cleared, so the next TopPage entry shows the cut-in.
            if (ResponseToppages.TitanOnslaughtArray[0].cutin_flg == 1)
            {
              if (SceneControllerGame.InvasionDemoMask == false)
              {
                Utility.ActivateGameObject("Wrap_Contents", "Parts_Cutin_TitanBlock_" + targetTitan, true);
                // The sound runs as a coroutine on this component, and Unity stops it if this
                // object is destroyed.
                StartCoroutine(SoundController.PlayOneShot(targetSound, targetVolume));
              }
              else
              {
                SceneControllerGame.InvasionDemoMask = false;
              }
            }
          }
        }
        break;
      case "TopPageInvasion":
        // The caption and its two numbers are switched on only for the text writes and switched
        // off again, so they end hidden but already filled.
        Utility.ActivateGameObject("Page_Top_Event_TA_Popup/Wrap_Contents", "Text_Special_PresentCaption", true);
        Utility.ActivateGameObject("Page_Top_Event_TA_Popup/Wrap_Contents", "Text_Special_PresentCaption/Num_Chain", true);
        Utility.ActivateGameObject("Page_Top_Event_TA_Popup/Wrap_Contents", "Text_Special_PresentCaption/Num_Per", true);
        Utility.SetGameObjectText("Text_Special_PresentCaption/Num_Chain", ResponseToppages.TitanOnslaughtArray[0].chain_count);
        Utility.SetGameObjectText("Text_Special_PresentCaption/Num_Per", ResponseToppages.TitanOnslaughtArray[0].select_probability);
        Utility.ActivateGameObject("Page_Top_Event_TA_Popup/Wrap_Contents", "Text_Special_PresentCaption", false);
        Utility.ActivateGameObject("Page_Top_Event_TA_Popup/Wrap_Contents", "Text_Special_PresentCaption/Num_Chain", false);
        Utility.ActivateGameObject("Page_Top_Event_TA_Popup/Wrap_Contents", "Text_Special_PresentCaption/Num_Per", false);
        break;
      case "ShopDiamond":
        {
          // The product lookup is rebuilt here because SetShopDiamondElement reads it for each
          // row.
          MakeShopDiamondElementButtonTextureList();
          // CleanUpFlags runs for Btn_Buy before the rows are cloned and for Btn_Bg_Window_Mid
          // after. The coin and stamina shops call it only for Btn_Bg_Window_Mid, before cloning.
          SceneController.Current.CleanUpFlags("Btn_Buy");
          int exchangeListArrayCount = ResponseStoresGetList.ExchangeListArray.Count;
          // One row is cloned per exchange entry, named Element0 upward, and the count and total
          // are equal, so the scroll rect is sized for every row.
          MultiplyObjectVertical("Page_Shop_Dia/Wrap_Contents/Wrap_Windows_1", "Window_01", "Window_02", "Element", exchangeListArrayCount, exchangeListArrayCount);
          SceneController.Current.CleanUpFlags("Btn_Bg_Window_Mid");
          for (int i = 0; i < exchangeListArrayCount; i ++)
          {
            // Row i is filled from exchange entry i.
            SetShopDiamondElement("Page_Shop_Dia/Wrap_Contents/Wrap_Windows_1/Element" + i, i);
          }
        }
        break;
      case "ShopDiamondConfirm":
        MakeShopDiamondElementButtonTextureList();
        // The confirm popup reuses SetShopDiamondElement with SelectedValue as the index into the
        // same exchange list, so the lookup is rebuilt here as well.
        SetShopDiamondElement("Popup_Shop_Dia_Buy_Q/Wrap_Contents/Window_01", SceneController.SelectedValue);
        break;
      case "ShopDiamondResult":
        break;
      case "ShopCoin":
        {
          SceneController.Current.CleanUpFlags("Btn_Bg_Window_Mid");
          // The coin shop clones one row per coin exchange entry and fills row i from entry i.
          int exchangeListArrayCount = ResponseExchangesGetListCoin.ExchangeListArray.Count;
          MultiplyObjectVertical("Page_Shop_Coins/Wrap_Contents/Wrap_Windows_1", "Window_01", "Window_02", "Element", exchangeListArrayCount, exchangeListArrayCount);
          for (int i = 0; i < exchangeListArrayCount; i ++)
          {
            SetShopCoinElement("Page_Shop_Coins/Wrap_Contents/Wrap_Windows_1/Element" + i, i);
          }
        }
        break;
      case "ShopCoinConfirm":
        // Confirm and result popups fill one panel from the entry at SelectedValue.
        // SetShopCoinElement checks which child objects exist, so the same method fits both
        // layouts.
        SetShopCoinElement("Popup_Shop_Coin_Buy_Q/Wrap_Contents/Window_01", SceneController.SelectedValue);
        break;
      case "ShopCoinResult":
        SetShopCoinElement("Popup_Shop_Coin_Buy_A/Wrap_Contents/Window_01", SceneController.SelectedValue);
        break;
      case "ShopStamina":
        {
          SceneController.Current.CleanUpFlags("Btn_Bg_Window_Mid");
          // The stamina shop works like the coin shop but reads the ResponseExchangesGetListAp
          // list.
          int exchangeListArrayCount = ResponseExchangesGetListAp.ExchangeListArray.Count;
          MultiplyObjectVertical("Page_Shop_Stamina/Wrap_Contents/Wrap_Windows_1", "Window_01", "Window_02", "Element", exchangeListArrayCount, exchangeListArrayCount);
          for (int i = 0; i < exchangeListArrayCount; i ++)
          {
            SetShopStaminaElement("Page_Shop_Stamina/Wrap_Contents/Wrap_Windows_1/Element" + i, i);
          }
        }
        break;
      case "ShopStaminaConfirm":
        SetShopStaminaElement("Popup_Shop_Stamina_Buy_Q/Wrap_Contents/Window_01", SceneController.SelectedValue);
        break;
      case "ShopStaminaResult":
        SetShopStaminaElement("Popup_Shop_Stamina_Buy_A/Wrap_Contents/Window_01", SceneController.SelectedValue);
        break;
      #region Alert System
      case "Confirm":
        // Both dialog types show the title and text stored on the current SceneController.
        Utility.SetGameObjectText("Dialog_Title", SceneController.Current.ConfirmTitle);
        Utility.SetGameObjectText("Dialog_Text", SceneController.Current.ConfirmText);
        break;
      case "ConfirmSelect":
        Utility.SetGameObjectText("Dialog_Title", SceneController.Current.ConfirmTitle);
        Utility.SetGameObjectText("Dialog_Text", SceneController.Current.ConfirmText);
        break;
      #endregion
      case "ComError":
        {
          // The dialog is looked up under two names, and the second is tried only when the first
          // is not found.
          GameObject dialog = Utility.FindGameObject("Parts_Dialog_A");
          if (dialog == null)
          {
            dialog = Utility.FindGameObject("RS_Parts_Dialog_A");
          }
          Canvas canvas = dialog.GetComponent<Canvas>();
          // Sorting order 999 is one above the 998 that GamePause uses, so this dialog draws over
          // the pause panel.
          canvas.overrideSorting = true;
          canvas.sortingOrder = 999;
          string title;
          string text;
          // Codes 99900 to 99999 shown here select fixed texts. 99999 also adds the server
          // message, and any other code shows the code number and the message. 99900 and 99901
          // show the same text.
          switch (ServerAPIController.ErrorCode)
          {
            case 99999:
              title = "アプリエラー";
              text = "Failed to deserialize JSON.\n\n" + ServerAPIController.ErrorMessage;
              break;
            case 99998:
              title = "アプリエラー";
              text = "課金情報の取得に失敗しました。";
              break;
            case 99997:
              title = "アプリエラー";
              text = "プッシュ通知IDの取得に失敗しました。";
              break;
            case 99996:
              title = "ダイヤ購入";
              text = "ダイヤの購入を中止しました。";
              break;
            case 99995:
              title = "プレゼント受取";
              text = "所持数上限を超えています。";
              break;
            case 99994:
              title = "イベント終了";
              text = "イベント期間は終了しました。\n次の開催をお待ちください。";
              break;
            case 99993:
              title = "セール終了";
              text = "セール期間は終了しました。\n次の開催をお待ちください。";
              break;
            case 99901:
              title = "通信エラー";
              text = "通信エラーが発生しました。";
              break;
            case 99900:
              title = "通信エラー";
              text = "通信エラーが発生しました。";
              break;
            default:
              title = "アプリエラー";
              text = "不明なエラー" + ServerAPIController.ErrorCode + "が発生しました。\n\n" + ServerAPIController.ErrorMessage;
              break;
          }
          Utility.SetGameObjectText("Dialog_Title", title);
          Utility.SetGameObjectText("Dialog_Text", text);
		    }
        break;
      case "Performance":
        // Each record field from ResponseOptionsUserRecord goes into its own number text on the
        // performance page.
        Utility.SetGameObjectText("Page_Performance_Top/Wrap_Contents/Wrap_User_Name/Text_User_Name", ResponseOptionsUserRecord.TUser.name);
        Utility.SetGameObjectText("Page_Performance_Top/Wrap_Contents/Wrap_User_Name/Text_User_Rank_Mini/Num_General", ResponseOptionsUserRecord.TUser.level);
        Utility.SetGameObjectText("Page_Performance_Top/Wrap_Contents/Wrap_Titan_Count/Text_Titan_Attack_Count/Num_General", ResponseOptionsUserRecord.TUser.titan_subjugation_count);
        Utility.SetGameObjectText("Page_Performance_Top/Wrap_Contents/Wrap_Titan_Count/Text_Titan_Attack_Bonus/Num_General", ResponseOptionsUserRecord.TUser.titan_score_bonus);
        Utility.SetGameObjectText("Page_Performance_Top/Wrap_Contents/Wrap_Titan_Hiscore/Text_Hi_Score_Mini/Num_General", ResponseOptionsUserRecord.TUser.high_score);
        Utility.SetGameObjectText("Page_Performance_Top/Wrap_Contents/Wrap_Max_Chain/Text_Max_Chain/Num_General", ResponseOptionsUserRecord.TUser.max_chain);
        Utility.SetGameObjectText("Page_Performance_Top/Wrap_Contents/Wrap_Max_Combo/Text_Max_Combo/Num_General", ResponseOptionsUserRecord.TUser.max_combo);
        Utility.SetGameObjectText("Page_Performance_Top/Wrap_Contents/Wrap_Max_Coin/Text_Max_Coin/Num_General", ResponseOptionsUserRecord.TUser.max_coin);
        Utility.SetGameObjectText("Page_Performance_Top/Wrap_Contents/Wrap_Collection_Count/Text_Collection_Count/Num_General", ResponseOptionsUserRecord.TUser.collection);
        Utility.SetGameObjectText("Page_Performance_Top/Wrap_Contents/Wrap_Total_Play_Count/Text_Total_Play_Count/Num_General", ResponseOptionsUserRecord.TUser.play_count);
        Utility.SetGameObjectText("Page_Performance_Top/Wrap_Contents/Wrap_Total_Block_Count/Text_Total_Block_Count/Num_General", ResponseOptionsUserRecord.TUser.del_block_count);
        break;
      case "PerformanceTitanList":
        {
          // The titan grid has 4 columns and 2 rows, 8 per page, and starts on element 0.
          int arrayDefaultNumber = 0;
          MultiplyObjectGrid(
            "Page_Performance_TitanList/Wrap_Contents/ScrollView/Wrap_Windows",
            "ch901001",
            "ch901002",
            "Element", 4, 2, ResponseOptionsSubjugationDetail.Titan.Count, arrayDefaultNumber);
          // The grid redraw and pagination must follow MultiplyObjectGrid, since they read
          // GridObjectList and PageMax from it.
          TitanListGridChange(true);
          MultiplyPagination("Pagenation_01", "Pagenation_02", "Pagination");
          ChangePagination("Pagination");
        }
        break;
      case "PerformanceTitanInformation":
        {
          // MasterTitanDetails is keyed by the first five characters of the titan id, so the id
          // must have at least five. Column 1 holds the profile, where a literal backslash-n pair
          // becomes a line break.
          string titanId = SceneController.SelectedTitan.titan_id;
          Utility.SetGameObjectText("Page_TitanInfo/Wrap_Contents/Bg_Window_Small/Text_Chara_Prof",
            CommonController.MasterTitanDetails[titanId.Substring(0, 5)][1].Replace("\\n", "\n"));
          Utility.SetGameObjectTitanDetail("Page_TitanInfo/Wrap_Contents/Parts_Detail_Titan/ch901001c", titanId);
          Utility.SetGameObjectTitanNameSprite("Page_TitanInfo/Wrap_Contents/Bg_NameSpeace_B/Parts_CharaName_T_10/ch901001a/Name_ch901001a", titanId);
        }
        break;
      case "MyPage":
        {
          // The skin id picks the background of the page.
          Utility.SetGameObjectMyPageSkin("BackGroundMP/Mypage_Bg_000", ResponseMypages.TUser.skin_id);
          // The present badge hides at 0, shows the count from 1 to 9, and shows "!" from 10 on.
          if (ResponseMypages.present_count_close == 0)
          {
            Utility.ActivateGameObject("Wrap_Side_Present", "Wrap_Notice_Present", false);
          }
          else if (ResponseMypages.present_count_close < 10)
          {
            Utility.SetGameObjectText("Wrap_Notice_Present/Text_NoticeCount", ResponseMypages.present_count_close);
          }
          else
          {
            Utility.SetGameObjectText("Wrap_Notice_Present/Text_NoticeCount", "!");
          }
          // The "#,0" format adds group separators, so 1234567 prints as 1,234,567 with the
          // separator of the current culture.
          Utility.SetGameObjectText("Wrap_Hiscore/Num_General", string.Format("{0:#,0}", ResponseMypages.TUser.weekly_high_score));
          Utility.SetGameObjectCharacterSprite("Btn_Chara_L/Chractor_L/Charactor_Coma_Single/Support1/Parts_Chara_Img_Human/ch001001/Img", ResponseMypages.TUser.MainCharaInfo.character_id);
          Utility.SetGameObjectText("Btn_Chara_L/Wrap_Chara_L_Data/Num_General", ResponseMypages.TUser.MainCharaInfo.level);
          Utility.SetGameObjectCharacterNameSprite("Btn_Chara_L/Wrap_Chara_L_Data/Parts_CharaName_N_10/ch000000a/Name_ch000000a", ResponseMypages.TUser.MainCharaInfo.character_id);
          // An empty sub character id shows the placeholder character ch000000, and its level
          // number and icon are hidden.
          if (ResponseMypages.TUser.SubCharaInfo.character_id == string.Empty)
          {
            Utility.SetGameObjectCharacterSprite("Btn_Chara_R/Chractor_R/Charactor_Coma_Single/Support1/Parts_Chara_Img_Human/ch001001/Img", "ch000000");
            Utility.SetGameObjectCharacterNameSprite("Btn_Chara_R/Wrap_Chara_R_Data/Parts_CharaName_N_10/ch000000a/Name_ch000000a", "ch000000");
            Utility.ActivateGameObject("Btn_Chara_R/Wrap_Chara_R_Data", "Num_General", false);
            Utility.ActivateGameObject("Btn_Chara_R/Wrap_Chara_R_Data", "Ico_Lv_White", false);
          }
          else
          {
            Utility.SetGameObjectCharacterSprite("Btn_Chara_R/Chractor_R/Charactor_Coma_Single/Support1/Parts_Chara_Img_Human/ch001001/Img", ResponseMypages.TUser.SubCharaInfo.character_id);
            Utility.SetGameObjectCharacterNameSprite("Btn_Chara_R/Wrap_Chara_R_Data/Parts_CharaName_N_10/ch000000a/Name_ch000000a", ResponseMypages.TUser.SubCharaInfo.character_id);
            Utility.SetGameObjectText("Btn_Chara_R/Wrap_Chara_R_Data/Num_General", ResponseMypages.TUser.SubCharaInfo.level);
          }
          Utility.SetGameObjectSkillIconSpriteB("Parts_Skill_Name_W/skl101nw/Ico_Skill", ResponseMypages.TUser.SkillInfo.skill_id);
          Utility.SetGameObjectText("Parts_Skill_Name_W/skl101nw/Text_Skillname_Caption", CommonController.MasterSkills[ResponseMypages.TUser.SkillInfo.skill_id][0]);
          // special_skill_flg 0 writes level and max into the W texts and clears the O texts; any
          // other value does the opposite, so only one colour shows.
          if (ResponseMypages.TUser.SkillInfo.special_skill_flg == 0)
          {
            Utility.SetGameObjectText("Btn_Skill/Num_General_W", ResponseMypages.TUser.SkillInfo.skill_level);
            Utility.SetGameObjectText("Btn_Skill/Num_General_O", string.Empty);
            Utility.SetGameObjectText("Btn_Skill/Num_General_Max_W", ResponseMypages.TUser.SkillInfo.skill_max_lv);
            Utility.SetGameObjectText("Btn_Skill/Num_General_Max_O", string.Empty);
          }
          else
          {
            Utility.SetGameObjectText("Btn_Skill/Num_General_W", string.Empty);
            Utility.SetGameObjectText("Btn_Skill/Num_General_O", ResponseMypages.TUser.SkillInfo.skill_level);
            Utility.SetGameObjectText("Btn_Skill/Num_General_Max_W", string.Empty);
            Utility.SetGameObjectText("Btn_Skill/Num_General_Max_O", ResponseMypages.TUser.SkillInfo.skill_max_lv);
          }
          Utility.SetGameObjectFillAmount("Gauge_Orange", ResponseMypages.TUser.SkillInfo.skill_exp);
          // The MAX label shows when the skill level equals its maximum.
          Utility.ActivateGameObject("Btn_Skill/Parts_Gauge_Skill_Lv", "Text_Lv_MAX", ResponseMypages.TUser.SkillInfo.skill_level == ResponseMypages.TUser.SkillInfo.skill_max_lv);
          // Two supporters times two abilities each. The ability key is the id, an underscore and
          // the level padded to two digits, so level 3 gives "_03". A missing ability hides every
          // child of its slot, and AbilityArraySupporter must hold two lists.
          for (int j = 0; j < 2; j ++)
          {
            for (int i = 0; i < 2; i ++)
            {
              string targetName = "Page_Mypage/Wrap_Contents/Wrap_Skill_Support_" + (j + 1) + "/Bg_Skill/" + (i + 1);
              if (ResponseMypages.AbilityArraySupporter[j].Count > i)
              {
                DBC_ability ability = ResponseMypages.AbilityArraySupporter[j][i];
                Utility.SetGameObjectText(targetName + "/Skill_Name_W/skl101nw/Text_Skillname_Caption", CommonController.MasterAbilities[string.Format("{0}_{1:00}", ability.ability_id, ability.ability_level)][0]);
                Utility.SetGameObjectText(targetName + "/Num_General_Orange", ability.ability_level);
                Utility.SetGameObjectText(targetName + "/Num_General", ability.ability_max_level);
                Utility.SetGameObjectAbilityIcon(targetName + "/Skill_Name_W/skl101nw/Ico_Skill2", ability.ability_type_id);
              }
              else
              {
                Utility.ActivateChildObjectAll(targetName, string.Empty, false);
              }
            }
          }
          // The marquee is set up once here, and PreUpdate advances it each frame while the scene
          // is MyPage.
          SceneController.InitializeMarquee(
            "Page_Mypage/Wrap_Contents/Wrap_Marquee/Bg_Img",
            "Page_Mypage/Wrap_Contents/Wrap_Marquee/Text",
            ResponseMypages.MarqueeArray);
        }
        break;
      case "Review":
        // The review popup is switched on inside the Review object.
        Utility.ActivateGameObject("Review", "Popup_Option_Basic_Play_Review", true);
        break;
      case "SupporterList":
        // The true argument makes SupporterListInitialize build the grid and page dots as well as
        // fill them.
        SupporterListInitialize(true);
        break;
      case "SupporterInformation":
        {
          // Both MAX labels need the level at its maximum and the exp at exactly 100.
          DB_t_user_characters character = SceneController.SelectedCharacter;
          Utility.SetGameObjectCharacterNameSprite("Popup_Chara_Detail/Wrap_Contents/Title_WindowTitle", character.character_id);
          Utility.SetGameObjectCharacterSprite("Popup_Chara_Detail/Wrap_Contents/Wrap_Chara/Support1/Parts_Chara_Img_Human/ch001001/Img", character.character_id);
          Utility.SetGameObjectText("Popup_Chara_Detail/Wrap_Contents/Wrap_Chara_Propaty/Bg_PropatyBox_1/Ico_Chara_Lv/Num_General", character.level);
          Utility.SetGameObjectText("Popup_Chara_Detail/Wrap_Contents/Wrap_Chara_Propaty/Bg_PropatyBox_1/Ico_Chara_Lv/Num_General/Num_General", character.level_max);
          Utility.SetGameObjectFillAmount("Popup_Chara_Detail/Wrap_Contents/Wrap_Chara_Propaty/Bg_PropatyBox_1/Parts_Gauge_Chara_Lv/Gauge_Red", character.level_exp);
          Utility.ActivateGameObject("Popup_Chara_Detail/Wrap_Contents/Wrap_Chara_Propaty/Bg_PropatyBox_1/Parts_Gauge_Chara_Lv", "Text_Lv_MAX", character.level == character.level_max && character.level_exp == 100);
          Utility.SetGameObjectText("Popup_Chara_Detail/Wrap_Contents/Wrap_Chara_Propaty/Bg_PropatyBox_1/Ico_Score/Num_General", character.score);
          Utility.SetGameObjectSkillIconSpriteB("Popup_Chara_Detail/Wrap_Contents/Wrap_Chara_Propaty/Bg_PropatyBox_1/Text_Skill_Specialty/skl101nw/Ico_Skill", character.skill_type_id);
          // The skill name key is the skill type id followed by the special skill level padded to
          // two digits.
          Utility.SetGameObjectText("Popup_Chara_Detail/Wrap_Contents/Wrap_Chara_Propaty/Bg_PropatyBox_1/Text_Skill_Specialty/skl101nw/Text_Skillname_Caption", CommonController.MasterSkills[string.Format("{0}{1:00}", character.skill_type_id, character.special_skill_level)][0]);
          Utility.SetGameObjectText("Popup_Chara_Detail/Wrap_Contents/Wrap_Chara_Propaty/Bg_PropatyBox_1/Ico_Favorite_Skill/Num_General", character.special_skill_level);
          Utility.SetGameObjectText("Popup_Chara_Detail/Wrap_Contents/Wrap_Chara_Propaty/Bg_PropatyBox_1/Ico_Favorite_Skill/Num_General/Num_General", character.max_special_skill_level);
          Utility.SetGameObjectFillAmount("Popup_Chara_Detail/Wrap_Contents/Wrap_Chara_Propaty/Bg_PropatyBox_1/Parts_Gauge_Skill_Lern/Gauge_Yellow", character.special_skill_level_exp);
          Utility.ActivateGameObject("Popup_Chara_Detail/Wrap_Contents/Wrap_Chara_Propaty/Bg_PropatyBox_1/Parts_Gauge_Skill_Lern", "Text_Lv_MAX", character.special_skill_level == character.max_special_skill_level && character.special_skill_level_exp == 100);
          string prefix = "Popup_Chara_Detail/Wrap_Contents/Wrap_Chara_Propaty";
          // Ability boxes 2 and 3 show only for abilities the character has. Their text uses
          // column 1 of MasterAbilities, where MyPage uses column 0.
          for (int i = 0; i < 2; i ++)
          {
            string objectName = "Bg_PropatyBox_" + (i + 2);
            bool isActive = character.AbilityArray.Count > i;
            Utility.ActivateGameObject(prefix, objectName, isActive);
            if (isActive == true)
            {
              Utility.SetGameObjectAbilityIcon(prefix + "/" + objectName + "/Bg_Skill/Btn_Skill_Name_W/skl101nw/Ico_Skill", character.AbilityArray[i].ability_type_id);
              Utility.SetGameObjectText(prefix + "/" + objectName + "/Bg_Skill/Num_General_Orange", character.AbilityArray[i].ability_level);
              Utility.SetGameObjectText(prefix + "/" + objectName + "/Bg_Skill/Num_General", character.AbilityArray[i].ability_max_level);
              Utility.SetGameObjectText(prefix + "/" + objectName + "/Text_Detail_Ability_01/Text", CommonController.MasterAbilities[string.Format("{0}_{1:00}", character.AbilityArray[i].ability_id, character.AbilityArray[i].ability_level)][1]);
            }
          }
        }
        break;
      case "SupporterLimitConfirm":
        {
          DB_t_user_characters character = SceneController.SelectedCharacter;
          string prefix = "Popup_CharaLIst_LvUnlimited_Q/Wrap_Contents";
          // The release cost is shown with group separators beside the character's level, portrait
          // and name.
          Utility.SetGameObjectText(prefix + "/Num_General", string.Format("{0:#,0}", character.level_limit_release));
          Utility.SetGameObjectText(prefix + "/Wrap_Current_Charactor/Ico_Chara_Lv_LB/Num_General", character.level);
          Utility.SetGameObjectCharacterSprite(prefix + "/Wrap_Current_Charactor/Charactor_Coma_Single_05/Support1/Parts_Chara_Img_Human/ch001001/Img", character.character_id);
          Utility.SetGameObjectCharacterNameSprite(prefix + "/Wrap_Current_Charactor/Parts_CharaName_N_10/ch001001a/Name_ch001001a", character.character_id);
        }
        break;
      case "SupporterListSkill":
        // The skill detail and grid come from the skill held in SelectedSkill.
        SupporterListSkillInitialize(SceneController.SelectedSkill);
        break;
      case "CharacterList":
        CharacterListInitialize(true);
        break;
      case "CharacterInformation":
        {
          string characterId = SceneController.SelectedCharacter.character_id;
          // Column 2 of MasterCharacters holds the profile text, and a literal backslash-n pair
          // becomes a line break.
          Utility.SetGameObjectText("Page_CharaInfo/Wrap_Contents/Bg_Window_Small/Text_Chara_Prof",
            CommonController.MasterCharacters[characterId][2].Replace("\\n", "\n"));
          Utility.SetGameObjectCharacterDetail("Page_CharaInfo/Wrap_Contents/Parts_Detail_Human/ch001001c", characterId);
          Utility.SetGameObjectCharacterNameSprite("Page_CharaInfo/Wrap_Contents/Bg_NameSpeace_B/Parts_CharaName_N_10/ch001001a/Name_ch001001a", characterId);
        }
        break;
      case "SkillList":
        {
          // The loop does not stop at a match, so the last skill with set_flg 1 becomes the
          // default selection, and 0 is used when none is set.
          int arrayDefaultNumber = 0;
          for (int i = 0; i < ResponseSkillsGetList.SkillArray.Count; i ++)
          {
            if (ResponseSkillsGetList.SkillArray[i].set_flg == 1)
            {
              arrayDefaultNumber = i;
            }
          }
          MultiplyObjectGrid(
            "Page_SkillList/Wrap_Contents/ScrollView/Wrap_Windows/",
            "Btn_Skillcoma_1",
            "Btn_Skillcoma_2",
            "Element",
            2, 3, ResponseSkillsGetList.SkillArray.Count, arrayDefaultNumber);
          // Unreleased skills have their buttons turned off by index in GridObjectList, so this
          // must follow MultiplyObjectGrid.
          SkillListMaskUnreleasedButton();
          SkillListGridChange(true);
          MultiplyPagination("Pagenation_01", "Pagenation_02", "Pagination");
          ChangePagination("Pagination");
        }
        break;
      case "Present":
        {
          // Popups left in the list are hidden and the confirmation buttons reset before the rows
          // are rebuilt.
          Utility.ActivateChildObjectAll("Page_Presentbox/Wrap_Contents/Wrap_Windows", "Popup", false);
          SceneController.Current.CleanUpFlags("Btn_Confirmation");
          int presentArrayCount = ResponsePresentsGetList.PresentArray.Count;
          // MyPage's badge count is set to the number of presents listed, so it matches the list
          // when MyPage opens again.
          ResponseMypages.present_count_close = presentArrayCount;
          // The template row is emptied before cloning, so each clone starts with only the window
          // instantiated into it below.
          Utility.ActivateChildObjectAll("Page_Presentbox/Wrap_Contents/Wrap_Windows/Window_01", string.Empty, false);
          MultiplyObjectVertical("Page_Presentbox/Wrap_Contents/Wrap_Windows", "Window_01", "Window_02", "Element", presentArrayCount, presentArrayCount);
          for (int i = 0; i < presentArrayCount; i ++)
          {
            int presentNum = ResponsePresentsGetList.PresentArray[i].present_num;
            string presentTextId = ResponsePresentsGetList.PresentArray[i].present_text_id;
            string prefix = "Page_Presentbox/Wrap_Contents/Wrap_Windows/Element" + i;
            string baseName = prefix + "/Present_Window_Common";

            #region Present
            // Each row gets its own instantiated window, parented under the row at local z -700,
            // and its confirmation button is registered.
            GameObject presentWindowCommon = Utility.MakeInstance("UIGroup/Present_Window_Common");
            presentWindowCommon.transform.SetParent(GameObject.Find(prefix).transform);
            presentWindowCommon.transform.localPosition = new Vector3(0, 0, -700);
            SceneController.Current.RegistButton(GameObject.Find(baseName + "/Btn_Confirmation"));
            #endregion

            #region Icon
            Utility.SetGameObjectPresentIconSprite(baseName + "/Img_Item", ResponsePresentsGetList.PresentArray[i].present_id);
            #endregion

            #region Presentbox Derail
            // "##" in the present text becomes a line break.
            Utility.SetGameObjectText(baseName + "/Txt_General", ResponsePresentsGetList.PresentArray[i].present_text.Replace("##", "\n"));
            #endregion

            #region Title Date
            Utility.SetGameObjectText(baseName + "/Bg_Window_Cornor_Nomal/Num_General", Utility.FormatTimeStamp(ResponsePresentsGetList.PresentArray[i].created));
            #endregion

            #region Limit Date
            // A limit_timestamp of 0 means no limit, so the limit label is hidden and no date
            // written.
            bool limit = ResponsePresentsGetList.PresentArray[i].limit_timestamp != 0;
            Utility.ActivateGameObject(baseName, "Text_Presentbox_Limit", limit);
            if (limit == true)
            {
              Utility.SetGameObjectText(baseName + "/Text_Presentbox_Limit/Num_General", Utility.FormatTimeStamp(ResponsePresentsGetList.PresentArray[i].limit_timestamp));
            }
            #endregion
            
            Utility.SetGameObjectText(baseName + "/Txt_Num", string.Format("{0:#,0}", presentNum));
          }
          Utility.SetGameObjectText("Page_Presentbox/Wrap_Others/Bg_Num/Text", ResponsePresentsGetList.present_count);
          // The collect-all button shows only when at least one present is listed.
          Utility.ActivateGameObject("Wrap_Others", "Btn_Collectively_Receive", ResponsePresentsGetList.PresentArray.Count > 0);
        }
        break;
      case "PresentReceiveConfirm":
        // The popup shows the selected present's large icon, text with "##" turned into line
        // breaks, and amount.
        Utility.SetGameObjectPresentIconLargeSprite("Popup_Presentbox_Common/Wrap_Contents/Item", SceneController.SelectedPresent.present_id);
        Utility.SetGameObjectText("Popup_Presentbox_Common/Wrap_Contents/Txt_Name", SceneController.SelectedPresent.reward_text.Replace("##", "\n"));
        Utility.SetGameObjectText("Num_Bonus", string.Format("{0:#,0}", SceneController.SelectedPresent.present_num));
        break;
      case "Friend":
        {
          // Each friend row gets portraits, high score and name. The stamina button shows when
          // send is 1 and the new icon when new_flg is 1.
          SceneController.Current.CleanUpFlags("Btn_Stamina_Green");
          SceneController.Current.CleanUpFlags("Btn_Release");
          Utility.SetGameObjectText("Page_Wrapper/Friend/Page_FriendList/Wrap_Contents/Wrap_FriendCount/Num_CurrentFriendCount", ResponseFriendsGetList.FriendCount);
          Utility.SetGameObjectText("Page_Wrapper/Friend/Page_FriendList/Wrap_Contents/Wrap_FriendCount/Num_MaxFriendCount", Config.DefineMaxFriendCount);
          int friendArrayCount = ResponseFriendsGetList.TUserFriends.Count;
          MultiplyObjectVertical("Page_FriendList/Wrap_Contents/Wrap_Windows", "FriendList_Window_01", "FriendList_Window_02", "Element", friendArrayCount, friendArrayCount);
          for (int i = 0; i < friendArrayCount; i ++)
          {
            string prefix = "Page_FriendList/Wrap_Contents/Wrap_Windows/Element" + i;
            // Every portrait variant is hidden and then only ch001001 is shown again, so the
            // sprite written below is the one seen.
            Utility.ActivateChildObjectAll(prefix + "/Charactor_Coma_Set_05/Support1/Parts_Chara_Img_Human", string.Empty, false);
            Utility.ActivateGameObject(prefix + "/Charactor_Coma_Set_05/Support1/Parts_Chara_Img_Human", "ch001001", true);
            Utility.SetGameObjectCharacterSprite(prefix + "/Charactor_Coma_Set_05/Support1/Parts_Chara_Img_Human/ch001001/Img", ResponseFriendsGetList.TUserFriends[i].main_character_id);
            string subCharacterId = ResponseFriendsGetList.TUserFriends[i].sub_character_id;
            // An empty sub character id shows the placeholder character ch000000.
            if (subCharacterId == string.Empty)
            {
              subCharacterId = "ch000000";
            }
            Utility.SetGameObjectCharacterSprite(prefix + "/Charactor_Coma_Set_05/Support2/Parts_Chara_Img_Human/ch001001/Img", subCharacterId);
            Utility.SetGameObjectText(prefix + "/Num_General_4", string.Format("{0:#,0}", ResponseFriendsGetList.TUserFriends[i].high_score));
            Utility.SetGameObjectText(prefix + "/User_Name", ResponseFriendsGetList.TUserFriends[i].name);
            Utility.ActivateGameObject(prefix, "Btn_Stamina_Green", ResponseFriendsGetList.TUserFriends[i].send == 1);
            Utility.ActivateGameObject(prefix, "Ico_New", ResponseFriendsGetList.TUserFriends[i].new_flg == 1);
          }
        }
        break;
      case "FriendSendConfirm":
        break;
      case "FriendSendResult":
        break;
      case "FriendReleaseConfirm":
        Utility.SetGameObjectText("Wrap_Contents/FriendList_Window_01/Ico_User_Rank_Lb/Num_General_4", SceneController.SelectedFriend.level);
        Utility.SetGameObjectText("Wrap_Contents/FriendList_Window_01/User_Name", SceneController.SelectedFriend.name);
        Utility.SetGameObjectCharacterSprite("Wrap_Contents/FriendList_Window_01/Charactor_Coma_Set_05/Support1/Parts_Chara_Img_Human/ch001001/Img", SceneController.SelectedFriend.main_character_id);
        // C# puts case bodies without braces into one shared switch scope, so each such case needs
        // a different variable name, hence the numbered suffixes.
        string subCharacterId2 = SceneController.SelectedFriend.sub_character_id;
        if (subCharacterId2 == string.Empty)
        {
          subCharacterId2 = "ch000000";
        }
        Utility.SetGameObjectCharacterSprite("Wrap_Contents/FriendList_Window_01/Charactor_Coma_Set_05/Support2/Parts_Chara_Img_Human/ch001001/Img", subCharacterId2);
        break;
      case "FriendApprove":
        {
          // The approval list works like the friend list but shows level instead of high score and
          // has no stamina button.
          SceneController.Current.CleanUpFlags("Btn_Stamina_Green");
          SceneController.Current.CleanUpFlags("Btn_Approval");
          int friendArrayCount = ResponseFriendsGetList.TUserFriends.Count;
          MultiplyObjectVertical("Page_FriendList_Approval/Wrap_Contents/Wrap_Windows", "FriendList_Window_01", "FriendList_Window_02", "Element", friendArrayCount, friendArrayCount);
          for (int i = 0; i < friendArrayCount; i ++)
          {
            string prefix = "Page_FriendList_Approval/Wrap_Contents/Wrap_Windows/Element" + i;
            Utility.ActivateChildObjectAll(prefix + "/Charactor_Coma_Set_05/Support1/Parts_Chara_Img_Human", string.Empty, false);
            Utility.ActivateGameObject(prefix + "/Charactor_Coma_Set_05/Support1/Parts_Chara_Img_Human", "ch001001", true);
            Utility.SetGameObjectCharacterSprite(prefix + "/Charactor_Coma_Set_05/Support1/Parts_Chara_Img_Human/ch001001/Img", ResponseFriendsGetList.TUserFriends[i].main_character_id);
            string subCharacterId = ResponseFriendsGetList.TUserFriends[i].sub_character_id;
            if (subCharacterId == string.Empty)
            {
              subCharacterId = "ch000000";
            }
            Utility.SetGameObjectCharacterSprite(prefix + "/Charactor_Coma_Set_05/Support2/Parts_Chara_Img_Human/ch001001/Img", subCharacterId);
            Utility.SetGameObjectText(prefix + "/Num_General_4", string.Format("{0:#,0}", ResponseFriendsGetList.TUserFriends[i].level));
            Utility.SetGameObjectText(prefix + "/User_Name", ResponseFriendsGetList.TUserFriends[i].name);
            Utility.ActivateGameObject(prefix, "Ico_New", ResponseFriendsGetList.TUserFriends[i].new_flg == 1);
          }
        }
        break;
      case "FriendApproveAcceptConfirm":
        {
          // The accept confirm and accept result popups fill the same fields from SelectedFriend
          // under their own root paths and show the rank badge.
          string prefix = "Page_Wrapper/FriendApproveAcceptConfirm/Popup_FriendList_Approval_Q/Wrap_Contents/FriendList_Window_01";
          Utility.ActivateChildObjectAll(prefix + "/Charactor_Coma_Set_05/Support1/Parts_Chara_Img_Human", string.Empty, false);
          Utility.ActivateGameObject(prefix + "/Charactor_Coma_Set_05/Support1/Parts_Chara_Img_Human", "ch001001", true);
          Utility.SetGameObjectCharacterSprite(prefix + "/Charactor_Coma_Set_05/Support1/Parts_Chara_Img_Human/ch001001/Img", SceneController.SelectedFriend.main_character_id);
          string subCharacterId = SceneController.SelectedFriend.sub_character_id;
          if (subCharacterId == string.Empty)
          {
            subCharacterId = "ch000000";
          }
          Utility.SetGameObjectCharacterSprite(prefix + "/Charactor_Coma_Set_05/Support2/Parts_Chara_Img_Human/ch001001/Img", subCharacterId);
          Utility.ActivateGameObject(prefix, "Ico_User_Rank_Lb", true);
          Utility.SetGameObjectText(prefix + "/Ico_User_Rank_Lb/Num_General_4", string.Format("{0:#,0}", SceneController.SelectedFriend.level));
          Utility.SetGameObjectText(prefix + "/User_Name", SceneController.SelectedFriend.name);
        }
        break;
      case "FriendApproveAcceptResult":
        {
          string prefix = "Page_Wrapper/FriendApproveAcceptResult/Popup_FriendList_Approval_A/Wrap_Contents/FriendList_Window_01";
          Utility.ActivateChildObjectAll(prefix + "/Charactor_Coma_Set_05/Support1/Parts_Chara_Img_Human", string.Empty, false);
          Utility.ActivateGameObject(prefix + "/Charactor_Coma_Set_05/Support1/Parts_Chara_Img_Human", "ch001001", true);
          Utility.SetGameObjectCharacterSprite(prefix + "/Charactor_Coma_Set_05/Support1/Parts_Chara_Img_Human/ch001001/Img", SceneController.SelectedFriend.main_character_id);
          string subCharacterId = SceneController.SelectedFriend.sub_character_id;
          if (subCharacterId == string.Empty)
          {
            subCharacterId = "ch000000";
          }
          Utility.SetGameObjectCharacterSprite(prefix + "/Charactor_Coma_Set_05/Support2/Parts_Chara_Img_Human/ch001001/Img", subCharacterId);
          Utility.ActivateGameObject(prefix, "Ico_User_Rank_Lb", true);
          Utility.SetGameObjectText(prefix + "/Ico_User_Rank_Lb/Num_General_4", string.Format("{0:#,0}", SceneController.SelectedFriend.level));
          Utility.SetGameObjectText(prefix + "/User_Name", SceneController.SelectedFriend.name);
        }
        break;
      case "FriendSearchConfirm":
        // The search confirm popup shows the found friend's level, name and portraits, with the
        // placeholder for an empty sub character.
        Utility.SetGameObjectText("Wrap_FriendSearch_Q/FriendList_Window_01/Ico_User_Rank_Lb/Num_General_4", SceneController.SelectedFriend.level);
        Utility.SetGameObjectText("Wrap_FriendSearch_Q/FriendList_Window_01/User_Name", SceneController.SelectedFriend.name);
        Utility.SetGameObjectCharacterSprite("Wrap_FriendSearch_Q/FriendList_Window_01/Charactor_Coma_Set_05/Support1/Parts_Chara_Img_Human/ch001001/Img", SceneController.SelectedFriend.main_character_id);
        string subCharacterId3 = SceneController.SelectedFriend.sub_character_id;
        if (subCharacterId3 == string.Empty)
        {
          subCharacterId3 = "ch000000";
        }
        Utility.SetGameObjectCharacterSprite("Wrap_FriendSearch_Q/FriendList_Window_01/Charactor_Coma_Set_05/Support2/Parts_Chara_Img_Human/ch001001/Img", subCharacterId3);
        break;
      case "FriendInvite":
        // The invite page shows the player's own user id for sharing.
        Utility.SetGameObjectText("Wrap_Yout_ID/Num_General", Preferences.UserId);
        break;
      case "FriendSearchResult":
        Utility.SetGameObjectText("Wrap_Contents/FriendList_Window_01/Ico_User_Rank_Lb/Num_General_4", SceneController.SelectedFriend.level);
        Utility.SetGameObjectText("Wrap_Contents/FriendList_Window_01/User_Name", SceneController.SelectedFriend.name);
        Utility.SetGameObjectCharacterSprite("Wrap_Contents/FriendList_Window_01/Charactor_Coma_Set_05/Support1/Parts_Chara_Img_Human/ch001001/Img", SceneController.SelectedFriend.main_character_id);
        // The search result hides the second portrait when there is no sub character, where other
        // friend panels show the placeholder.
        Utility.ActivateGameObject("Wrap_Contents/FriendList_Window_01/Charactor_Coma_Set_05", "Support2", SceneController.SelectedFriend.sub_character_id != string.Empty);
        if (SceneController.SelectedFriend.sub_character_id != string.Empty)
        {
          Utility.SetGameObjectCharacterSprite("Wrap_Contents/FriendList_Window_01/Charactor_Coma_Set_05/Support2/Parts_Chara_Img_Human/ch001001/Img", SceneController.SelectedFriend.sub_character_id);
        }
        break;
      case "FriendErrorNotFound":
        break;
      case "FriendErrorNotFoundWithId":
        break;
      case "FriendErrorAlreadyFriend":
        // The already-friend and already-offered errors show the same friend card as the search
        // confirm.
        Utility.SetGameObjectText("FriendList_Window_01/Ico_User_Rank_Lb/Num_General_4", SceneController.SelectedFriend.level);
        Utility.SetGameObjectText("FriendList_Window_01/User_Name", SceneController.SelectedFriend.name);
        Utility.SetGameObjectCharacterSprite("FriendList_Window_01/Charactor_Coma_Set_05/Support1/Parts_Chara_Img_Human/ch001001/Img", SceneController.SelectedFriend.main_character_id);
        string subCharacterId4 = SceneController.SelectedFriend.sub_character_id;
        if (subCharacterId4 == string.Empty)
        {
          subCharacterId4 = "ch000000";
        }
        Utility.SetGameObjectCharacterSprite("FriendList_Window_01/Charactor_Coma_Set_05/Support2/Parts_Chara_Img_Human/ch001001/Img", subCharacterId4);
        break;
      case "FriendErrorAlreadyOffered":
        Utility.SetGameObjectText("FriendList_Window_01/Ico_User_Rank_Lb/Num_General_4", SceneController.SelectedFriend.level);
        Utility.SetGameObjectText("FriendList_Window_01/User_Name", SceneController.SelectedFriend.name);
        Utility.SetGameObjectCharacterSprite("FriendList_Window_01/Charactor_Coma_Set_05/Support1/Parts_Chara_Img_Human/ch001001/Img", SceneController.SelectedFriend.main_character_id);
        string subCharacterId5 = SceneController.SelectedFriend.sub_character_id;
        if (subCharacterId5 == string.Empty)
        {
          subCharacterId5 = "ch000000";
        }
        Utility.SetGameObjectCharacterSprite("FriendList_Window_01/Charactor_Coma_Set_05/Support2/Parts_Chara_Img_Human/ch001001/Img", subCharacterId5);
        break;
      case "FriendErrorMyFriendMax":
        break;
      case "FriendErrorFriendFriendMax":
        break;
      case "Option":
        // The back button is hidden and both sliders are set to the stored volumes.
        Utility.ActivateGameObject("Page_Option/Wrap_PageTitle", "Btn_Back", false);
        OptionGetVolume();
        break;
      case "OptionHowToPlayAbout":
        // The root object name is the first SceneProcessDefine entry for the scene without its
        // "UIGroup/" prefix. The Forcibly variant is used for these buttons, and the About page
        // hides only skip and close.
        Utility.ActivateGameObjectForcibly(SceneController.SceneProcessDefine[name][0].Replace("UIGroup/", string.Empty) + "/Wrap_PageTitle", "Btn_PageName_Skip", false);
        Utility.ActivateGameObjectForcibly(SceneController.SceneProcessDefine[name][0].Replace("UIGroup/", string.Empty) + "/Wrap_Contents", "Btn_Close", false);
        break;
      case "OptionHowToPlayCombo":
        Utility.ActivateGameObjectForcibly(SceneController.SceneProcessDefine[name][0].Replace("UIGroup/", string.Empty) + "/Wrap_PageTitle", "Btn_PageName_Skip", false);
        Utility.ActivateGameObjectForcibly(SceneController.SceneProcessDefine[name][0].Replace("UIGroup/", string.Empty) + "/Wrap_Contents/Bg_Window_Small", "Btn_Close", false);
        Utility.ActivateGameObjectForcibly(SceneController.SceneProcessDefine[name][0].Replace("UIGroup/", string.Empty) + "/Wrap_Contents/Bg_Window_Small", "Btn_Training", false);
        Utility.ActivateGameObjectForcibly(SceneController.SceneProcessDefine[name][0].Replace("UIGroup/", string.Empty) + "/Wrap_Contents/Bg_Window_Small", "Btn_Prev", false);
        Utility.ActivateGameObjectForcibly(SceneController.SceneProcessDefine[name][0].Replace("UIGroup/", string.Empty) + "/Wrap_Contents/Bg_Window_Small", "Btn_Next", false);
        break;
      case "OptionHowToPlaySupporter0":
        // Supporter page 0 also switches on its first explain panel.
        Utility.ActivateGameObject(name, "Page_Option_Support_Explain_01", true);
        Utility.ActivateGameObjectForcibly(SceneController.SceneProcessDefine[name][0].Replace("UIGroup/", string.Empty) + "/Wrap_PageTitle", "Btn_PageName_Skip", false);
        Utility.ActivateGameObjectForcibly(SceneController.SceneProcessDefine[name][0].Replace("UIGroup/", string.Empty) + "/Wrap_Contents/Bg_Window_Small", "Btn_Close", false);
        Utility.ActivateGameObjectForcibly(SceneController.SceneProcessDefine[name][0].Replace("UIGroup/", string.Empty) + "/Wrap_Contents/Bg_Window_Small", "Btn_Training", false);
        Utility.ActivateGameObjectForcibly(SceneController.SceneProcessDefine[name][0].Replace("UIGroup/", string.Empty) + "/Wrap_Contents/Bg_Window_Small", "Btn_Prev", false);
        Utility.ActivateGameObjectForcibly(SceneController.SceneProcessDefine[name][0].Replace("UIGroup/", string.Empty) + "/Wrap_Contents/Bg_Window_Small", "Btn_Next", true);
        break;
      case "OptionHowToPlayBasic0":
      case "OptionHowToPlaySkill0":
      case "OptionHowToPlayAbility0":
      case "OptionHowToPlayFever0":
        // First pages of each guide show only Next. Skip, Close and Training stay hidden on every
        // guide page.
        Utility.ActivateGameObjectForcibly(SceneController.SceneProcessDefine[name][0].Replace("UIGroup/", string.Empty) + "/Wrap_PageTitle", "Btn_PageName_Skip", false);
        Utility.ActivateGameObjectForcibly(SceneController.SceneProcessDefine[name][0].Replace("UIGroup/", string.Empty) + "/Wrap_Contents/Bg_Window_Small", "Btn_Close", false);
        Utility.ActivateGameObjectForcibly(SceneController.SceneProcessDefine[name][0].Replace("UIGroup/", string.Empty) + "/Wrap_Contents/Bg_Window_Small", "Btn_Training", false);
        Utility.ActivateGameObjectForcibly(SceneController.SceneProcessDefine[name][0].Replace("UIGroup/", string.Empty) + "/Wrap_Contents/Bg_Window_Small", "Btn_Prev", false);
        Utility.ActivateGameObjectForcibly(SceneController.SceneProcessDefine[name][0].Replace("UIGroup/", string.Empty) + "/Wrap_Contents/Bg_Window_Small", "Btn_Next", true);
        break;
      case "OptionHowToPlayBasic1":
      case "OptionHowToPlayBasic2":
      case "OptionHowToPlayBasic3":
      case "OptionHowToPlayBasic4":
      case "OptionHowToPlayBasic5":
      case "OptionHowToPlaySupporter1":
      case "OptionHowToPlaySkill1":
      case "OptionHowToPlaySkill2":
      case "OptionHowToPlaySkill3":
        // Middle pages show both Prev and Next.
        Utility.ActivateGameObjectForcibly(SceneController.SceneProcessDefine[name][0].Replace("UIGroup/", string.Empty) + "/Wrap_PageTitle", "Btn_PageName_Skip", false);
        Utility.ActivateGameObjectForcibly(SceneController.SceneProcessDefine[name][0].Replace("UIGroup/", string.Empty) + "/Wrap_Contents/Bg_Window_Small", "Btn_Close", false);
        Utility.ActivateGameObjectForcibly(SceneController.SceneProcessDefine[name][0].Replace("UIGroup/", string.Empty) + "/Wrap_Contents/Bg_Window_Small", "Btn_Training", false);
        Utility.ActivateGameObjectForcibly(SceneController.SceneProcessDefine[name][0].Replace("UIGroup/", string.Empty) + "/Wrap_Contents/Bg_Window_Small", "Btn_Prev", true);
        Utility.ActivateGameObjectForcibly(SceneController.SceneProcessDefine[name][0].Replace("UIGroup/", string.Empty) + "/Wrap_Contents/Bg_Window_Small", "Btn_Next", true);
        break;
      case "OptionHowToPlayBasic6":
      case "OptionHowToPlayBasic7":
      case "OptionHowToPlaySupporter2":
      case "OptionHowToPlaySkill4":
      case "OptionHowToPlayAbility1":
      case "OptionHowToPlayFever1":
        // Last pages show only Prev.
        Utility.ActivateGameObjectForcibly(SceneController.SceneProcessDefine[name][0].Replace("UIGroup/", string.Empty) + "/Wrap_PageTitle", "Btn_PageName_Skip", false);
        Utility.ActivateGameObjectForcibly(SceneController.SceneProcessDefine[name][0].Replace("UIGroup/", string.Empty) + "/Wrap_Contents/Bg_Window_Small", "Btn_Close", false);
        Utility.ActivateGameObjectForcibly(SceneController.SceneProcessDefine[name][0].Replace("UIGroup/", string.Empty) + "/Wrap_Contents/Bg_Window_Small", "Btn_Training", false);
        Utility.ActivateGameObjectForcibly(SceneController.SceneProcessDefine[name][0].Replace("UIGroup/", string.Empty) + "/Wrap_Contents/Bg_Window_Small", "Btn_Prev", true);
        Utility.ActivateGameObjectForcibly(SceneController.SceneProcessDefine[name][0].Replace("UIGroup/", string.Empty) + "/Wrap_Contents/Bg_Window_Small", "Btn_Next", false);
        break;
      case "OptionPurchaseInformation":
        // Paid and free coin and diamond totals are shown with group separators.
        Utility.SetGameObjectText("Page_Option_Buy/Wrap_Contents/Coin/Text_Pay/Num_General", string.Format("{0:#,0}", ResponseOptionsPurchaseInfo.TUser.coin_charge));
        Utility.SetGameObjectText("Page_Option_Buy/Wrap_Contents/Coin/Text_Free/Num_General", string.Format("{0:#,0}", ResponseOptionsPurchaseInfo.TUser.coin_free));
        Utility.SetGameObjectText("Page_Option_Buy/Wrap_Contents/Diamond/Text_Pay/Num_General", string.Format("{0:#,0}", ResponseOptionsPurchaseInfo.TUser.diamond_charge));
        Utility.SetGameObjectText("Page_Option_Buy/Wrap_Contents/Diamond/Text_Free/Num_General", string.Format("{0:#,0}", ResponseOptionsPurchaseInfo.TUser.diamond_free));
        break;
      case "OptionDeviceChange2":
        // The issued take-over code and password go into their text fields.
        Utility.SetGameObjectText("Title_Takeover_ID_W/Num_General", ResponseOptionsIssueTakeOver.TUser.take_over_cord);
        Utility.SetGameObjectText("TItle_Password_W/Num_General", ResponseOptionsIssueTakeOver.TUser.password);
        break;
      case "OptionNameChange":
        // The page shows the current name; PreUpdate then watches the input field.
        Utility.SetGameObjectText("Page_Option_Rename/Wrap_Contents/Text_Username", ResponseMypages.TUser.name);
        break;
      case "RankingWeekly":
        // The ranking opens at the server's start_rank, and ranking_count is the highest rank that
        // can be shown.
        SceneController.RankingRankTarget = ResponseRankingsGetList.start_rank;
        SceneController.RankingRankMax = ResponseRankingsGetList.ranking_count;
        // Each list caches one child per pooled row so PreUpdate can write rows each frame without
        // looking up paths.
        SceneController.RankingObjectListElement = new List<GameObject>();
        SceneController.RankingObjectListElementRank1 = new List<GameObject>();
        SceneController.RankingObjectListElementRank2 = new List<GameObject>();
        SceneController.RankingObjectListElementRank3 = new List<GameObject>();
        SceneController.RankingObjectListElementRankX = new List<GameObject>();
        SceneController.RankingObjectListElementRankXNumber = new List<GameObject>();
        SceneController.RankingObjectListElementName = new List<GameObject>();
        SceneController.RankingObjectListElementRank = new List<GameObject>();
        SceneController.RankingObjectListElementSkillName = new List<GameObject>();
        SceneController.RankingObjectListElementSkillIcon = new List<GameObject>();
        SceneController.RankingObjectListElementHighScore = new List<GameObject>();
        SceneController.RankingObjectListElementSupporter1Icon = new List<GameObject>();
        SceneController.RankingObjectListElementSupporter2Icon = new List<GameObject>();
        // Six row objects are reused for every rank as the list scrolls.
        SceneController.RankingElementCount = 6;
        SceneController.RankingElementScale = Utility.GetGameObjectRectScale("Rank_Window_01").y;
        // The row step is the distance between the two template rows times the rect scale. With
        // the second template 90 below the first and a scale of 1, the offset is 90.
        SceneController.RankingElementOffset = -(GameObject.Find("Rank_Window_02").transform.position.y - GameObject.Find("Rank_Window_01").transform.position.y) * SceneController.RankingElementScale;
        // The position list holds only rank 1 at 0, so GetPositionFromRank and GetRankFromPosition
        // place every other rank one offset further per rank.
        SceneController.RankingElementPosition = new List<float>();
        float rankingY = 0.0f;
        SceneController.RankingElementPosition.Add(rankingY);
        // Only six rows are cloned, but passing ranking_count + 1 as the total sizes the scroll
        // rect for every rank.
        MultiplyObjectVertical("Wrap_Contents/Wrap_Windows", "Rank_Window_01", "Rank_Window_02", "Element", SceneController.RankingElementCount, SceneController.RankingRankMax + 1);
        for (int i = 0; i < SceneController.RankingElementCount; i ++)
        {
          string prefix = "Element" + i;
          SceneController.RankingObjectListElement.Add(GameObject.Find(prefix));
          SceneController.RankingObjectListElementRank1.Add(GameObject.Find(prefix + "/Ico_Ranks/Ico_Rank_1"));
          SceneController.RankingObjectListElementRank2.Add(GameObject.Find(prefix + "/Ico_Ranks/Ico_Rank_2"));
          SceneController.RankingObjectListElementRank3.Add(GameObject.Find(prefix + "/Ico_Ranks/Ico_Rank_3"));
          SceneController.RankingObjectListElementRankX.Add(GameObject.Find(prefix + "/Ico_Ranks/Ico_Rank_X"));
          SceneController.RankingObjectListElementRankXNumber.Add(GameObject.Find(prefix + "/Ico_Ranks/Ico_Rank_X/Bg_Rank_Bord/Num_Rank"));
          SceneController.RankingObjectListElementName.Add(GameObject.Find(prefix + "/Ico_UserName/User_Name"));
          SceneController.RankingObjectListElementRank.Add(GameObject.Find(prefix + "/Ico_UserRank/Num_General_1"));
          SceneController.RankingObjectListElementSkillName.Add(GameObject.Find(prefix + "/Wrap_Skill/skl101n/Text_Skillname_Caption"));
          SceneController.RankingObjectListElementSkillIcon.Add(GameObject.Find(prefix + "/Wrap_Skill/skl101n/Ico_Skill"));
          SceneController.RankingObjectListElementHighScore.Add(GameObject.Find(prefix + "/Ico_Score/Num_General_4"));
          SceneController.RankingObjectListElementSupporter1Icon.Add(GameObject.Find(prefix + "/Charactor_Coma_Set_05/Support1/Parts_Chara_Img_Human/ch001001/Img"));
          SceneController.RankingObjectListElementSupporter2Icon.Add(GameObject.Find(prefix + "/Charactor_Coma_Set_05/Support2/Parts_Chara_Img_Human/ch001001/Img"));
        }
        // The scroll position is kept between half the view height and the content height plus
        // 1387 plus that same half height.
        float minimum = Utility.GetGameObjectRectHeight("Wrap_Contents") / 2.0f;
        float min = 0.0f + minimum;
        float max = Utility.GetGameObjectRectHeight("Wrap_Contents/Wrap_Windows") + 1387.0f + minimum;
        // With target rank 5, offset 90 and scale 1, GetPositionFromRank gives -360, so rankingY
        // is (360 + 45) / 1 = 405 before the clamp below.
        rankingY = (-GetPositionFromRank(SceneController.RankingRankTarget) + SceneController.RankingElementOffset / 2.0f) / SceneController.RankingElementScale;
        if (rankingY < min)
        {
          rankingY = min;
        }
        if (rankingY > max)
        {
          rankingY = max;
        }
        Utility.SetGameObjectRectPositionY("Wrap_Contents/Wrap_Windows", rankingY);
        break;
      case "RankingScoreAttack":
        break;
      case "DesignSelect":
        // The design page is drawn from the owned skin list.
        DesignSelectGridChange();
        break;
      case "MissionDaily":
        {
          Utility.ActivateGameObject("Page_Mission_DailyMission/Wrap_PageTitle", "Btn_Back", true);
          // The cleared and total mission counts go into the header.
          Utility.SetGameObjectText("Page_Mission_DailyMission/Wrap_Others/Text_MIssion_Dailymission_LoA/Num_General_Now", ResponseMissionsGetListDaily.mission_clear_count);
          Utility.SetGameObjectText("Page_Mission_DailyMission/Wrap_Others/Text_MIssion_Dailymission_LoA/Num_General_Max", ResponseMissionsGetListDaily.mission_total_count);
          int count = ResponseMissionsGetListDaily.DailyMissionArray.Count;
          MultiplyObjectVertical("Page_Mission_DailyMission/Wrap_Contents/Wrap_Windows", "DailyMission_Window_01", "DailyMission_Window_02", "Element", count, count);
          // The third template row is hidden, since only the first two serve as clone source and
          // spacing.
          Utility.ActivateGameObject("Page_Mission_DailyMission/Wrap_Contents/Wrap_Windows", "DailyMission_Window_03", false);
          for (int i = 0; i < count; i ++)
          {
            // Each row shows the first reward, progress as "progress/border" and the gauge. The
            // gauge area hides when accept_status is 1 and the clear effect shows when status is
            // 1, so MissionRewardArray must not be empty.
            DBC_userMissions mission = ResponseMissionsGetListDaily.DailyMissionArray[i];
            string prefix = "Page_Mission_DailyMission/Wrap_Contents/Wrap_Windows/Element" + i + "/DailyMission_00";
            Utility.SetGameObjectText(prefix + "/Bg_PropatyBox/Text_Common", mission.mission_text);
            Utility.SetGameObjectItemIconSprite(prefix + "/Item_Icon/Ico_Stamina", mission.MissionRewardArray[0].present_id);
            Utility.SetGameObjectText(prefix + "/Item_Icon/Num_General", string.Format("{0:#,0}", mission.MissionRewardArray[0].present_num));
            Utility.SetGameObjectText(prefix + "/Bg_Rate/Parts_Gauge/Bg_Rate/Num_General", string.Format("{0:#,0}", mission.progress_value) + "/" + string.Format("{0:#,0}", mission.border_value));
            Utility.SetGameObjectFillAmount(prefix + "/Bg_Rate/Parts_Gauge/Gauge_Red", mission.border_percent);
            Utility.ActivateGameObject(prefix, "Bg_Rate", mission.accept_status != 1);
            Utility.ActivateGameObject(prefix, "Cleared_Icon_Fx", mission.status == 1);
          }
        }
        break;
      case "MissionAchievement":
        {
          Utility.ActivateGameObject("Page_Mission_AchievementMission/Wrap_PageTitle", "Btn_Back", true);
          // Reward button flags are reset before the rows are cloned and registered again.
          SceneController.Current.CleanUpFlags("Btn_Reward");
          int count = ResponseMissionsGetList.MissionArray.Count;
          MultiplyObjectVertical("Page_Mission_AchievementMission/Wrap_Contents/Wrap_Windows", "DailyMission_Window_01", "DailyMission_Window_02", "Element", count, count);
          Utility.ActivateGameObject("Page_Mission_AchievementMission/Wrap_Contents/Wrap_Windows", "DailyMission_Window_03", false);
          for (int i = 0; i < count; i ++)
          {
            DBC_userMissions mission = ResponseMissionsGetList.MissionArray[i];
            string prefix = "Page_Mission_AchievementMission/Wrap_Contents/Wrap_Windows/Element" + i + "/DailyMission_00";
            Utility.SetGameObjectText(prefix + "/Bg_PropatyBox/Text_Common", mission.mission_text);
            Utility.SetGameObjectItemIconSprite(prefix + "/Item_Icon/Ico_Stamina", mission.MissionRewardArray[0].present_id);
            Utility.SetGameObjectText(prefix + "/Item_Icon/Num_General", string.Format("{0:#,0}", mission.MissionRewardArray[0].present_num));
            Utility.SetGameObjectText(prefix + "/Bg_Rate/Parts_Gauge/Bg_Rate/Num_General", string.Format("{0:#,0}", mission.progress_value) + "/" + string.Format("{0:#,0}", mission.border_value));
            Utility.SetGameObjectFillAmount(prefix + "/Bg_Rate/Parts_Gauge/Gauge_Red", mission.border_percent);
            Utility.ActivateGameObject(prefix, "Bg_Rate", mission.accept_status != 1);
            // Unity's GameObject.Find returns only active objects, so the reward button is turned
            // on to register it and then set to show only when accept_status is 1.
            Utility.ActivateGameObject(prefix, "Btn_Reward", true);
            SceneController.Current.RegistButton(GameObject.Find(prefix + "/Btn_Reward"));
            Utility.ActivateGameObject(prefix, "Btn_Reward", mission.accept_status == 1);
            Utility.ActivateGameObject(prefix, "Cleared_Icon_Fx", mission.status == 1);
            // The new icon shows when status is 2.
            Utility.ActivateGameObject(prefix, "Ico_New", mission.status == 2);
          }
        }
        break;
      case "MissionAchievementConfirm":
        // The large icon sprite name is the reward's present_id with "_l" added.
        Utility.SetGameObjectItemIconSprite("Popup_Mission_AchievementMission_Confirm/Wrap_Contents/Item/Img_Item", SceneController.SelectedMission.MissionRewardArray[0].present_id + "_l");
        Utility.SetGameObjectText("Popup_Mission_AchievementMission_Confirm/Wrap_Contents/Item/Txt_Item_Num", SceneController.SelectedMission.MissionRewardArray[0].present_num);
        break;
      case "GameSetUp":
        // The setup screen always shows seven item slots, so ItemArray and ItemSelected must hold
        // at least seven entries.
        for (int i = 0; i < 7; i ++)
        {
          DB_t_user_items item = ResponseGames.ItemArray[i];
          string prefix = string.Format("Btn_Case_Item_{0}", i + 1);
          // Characters 5 to 7 of the item id give a 1-based number: "003" there gives itemNumber
          // 2, the third texture in both texture tables, so the number must be 1 to 7.
          int itemNumber = int.Parse(item.item_id.Substring(5, 3)) - 1;
          Utility.ActivateGameObject(prefix, "Img_Item_Nouse", item.disable_flg == 1);
          // A disabled item gets the no-use overlay and its button turned off.
          SceneController.Current.ActivateButton(prefix + "/Ico_Item", item.disable_flg != 1);
          Utility.SetGameObjectSprite(prefix + "/Ico_Item", "Static_Sheet_004", GameSetUpItemTexture[itemNumber]);
          Utility.ActivateGameObject(prefix, "Bg_Ico_Case_Selected", ResponseGames.ItemSelected[i]);
          // item_view_k 0 shows the coin price and 1 the sale price with the sale label. 2 shows
          // the ticket image with its quantity, and any other value leaves the slot as it was.
          switch (item.item_view_k)
          {
            case 0:
              Utility.ActivateGameObject(prefix, "Ico_Coin", true);
              Utility.ActivateGameObject(prefix, "Ico_Num_General", true);
              Utility.ActivateGameObject(prefix, "Ico_Ticket", false);
              Utility.SetGameObjectText(prefix + "/Ico_Num_General", item.normal_price);
              Utility.ActivateGameObject(prefix, "Sale_Rabel", false);
              break;
            case 1:
              Utility.ActivateGameObject(prefix, "Ico_Coin", true);
              Utility.ActivateGameObject(prefix, "Ico_Num_General", true);
              Utility.ActivateGameObject(prefix, "Ico_Ticket", false);
              Utility.SetGameObjectText(prefix + "/Ico_Num_General", item.sale_price);
              Utility.ActivateGameObject(prefix, "Sale_Rabel", true);
              Utility.ActivateGameObject(prefix + "/Sale_Rabel", "Img_ItemSale", true);
              Utility.ActivateGameObject(prefix + "/Sale_Rabel", "Img_ItemSale_One", false);
              break;
            case 2:
              Utility.ActivateGameObject(prefix, "Ico_Coin", false);
              Utility.ActivateGameObject(prefix, "Ico_Num_General", false);
              Utility.ActivateGameObject(prefix, "Ico_Ticket", true);
              Utility.SetGameObjectSprite(prefix + "/Ico_Ticket", "Static_Sheet_003", GameSetUpTicketTexture[itemNumber]);
              Utility.SetGameObjectText(prefix + "/Ico_Ticket/Num_General", item.quantity);
              Utility.ActivateGameObject(prefix, "Sale_Rabel", false);
              break;
          }
        }
        // -1 hides all seven item description texts until an item is chosen.
        GameSetUpItemMessage(-1);
        break;
      case "StaminaOffer":
        {
          SceneController.Current.CleanUpFlags("Btn_Approval");
          // Each request row shows portraits and name, and the approval button shows when send is
          // 1.
          int friendArrayCount = ResponseSupportRequestsGetList.TUserFriends.Count;
          MultiplyObjectVertical("Page_Friend_Assistance/Wrap_Contents/Wrap_Windows", "Friend_Window_01", "Friend_Window_02", "Element", friendArrayCount, friendArrayCount);
          for (int i = 0; i < friendArrayCount; i ++)
          {
            string prefix = "Page_Friend_Assistance/Wrap_Contents/Wrap_Windows/Element" + i;
            Utility.SetGameObjectCharacterSprite(prefix + "/Charactor1_Coma_S/ch000000n/Img", ResponseSupportRequestsGetList.TUserFriends[i].main_character_id);
            string subCharacterId = ResponseSupportRequestsGetList.TUserFriends[i].sub_character_id;
            if (subCharacterId == string.Empty)
            {
              subCharacterId = "ch000000";
            }
            Utility.SetGameObjectCharacterSprite(prefix + "/Charactor1_Coma_S/ch001001/Img", subCharacterId);
            Utility.SetGameObjectText(prefix + "/User_Name", ResponseSupportRequestsGetList.TUserFriends[i].name);
            Utility.ActivateGameObject(prefix, "Btn_Approval", ResponseSupportRequestsGetList.TUserFriends[i].send == 1);
          }
        }
        break;
      case "StaminaOfferAcceptConfirm":
        {
          string prefix = "Page_Wrapper/StaminaOfferAcceptConfirm/Popup_Friend_Assistance_Q/Wrap_Friend_Contents/FriendList_Window_01";
          // The accept confirm popup shows the selected friend's portraits and name.
          Utility.SetGameObjectCharacterSprite(prefix + "/Charactor1_Coma_S/ch000000n/Img", SceneController.SelectedFriend.main_character_id);
          string subCharacterId = SceneController.SelectedFriend.sub_character_id;
          if (subCharacterId == string.Empty)
          {
            subCharacterId = "ch000000";
          }
          Utility.SetGameObjectCharacterSprite(prefix + "/Charactor1_Coma_S/ch001001/Img", subCharacterId);
          Utility.SetGameObjectText(prefix + "/User_Name", SceneController.SelectedFriend.name);
        }
        break;
      case "StaminaOfferAcceptResult":
        break;
      case "Gacha":
        {
          // status 0 shows the open art and status 1 the locked art. A ticket_num above 0 shows
          // the ticket button with the count, otherwise the coin button with the price. The same
          // is then done for the premium gacha.
          DBC_gachaInfo gachaInfo = ResponseGachasGetList.GachaInfoNormal;
          Utility.ActivateGameObject("Wrap_Gacha", "Img_Gacha_Nomal", gachaInfo.status == 0);
          Utility.ActivateGameObject("Wrap_Gacha", "Img_Gacha_Lock_N", gachaInfo.status == 1);
          string prefix = "Page_Gacha/Wrap_Contents/Wrap_Gacha/Img_Gacha_Nomal";
          bool free = gachaInfo.ticket_num > 0;
          Utility.SetGameObjectText(prefix + "/Btn_Gacha_Coin/NUm_General", string.Format("{0:#,0}", gachaInfo.virtual_price));
          Utility.ActivateGameObject(prefix, "Btn_Gacha_Coin", free == false);
          Utility.SetGameObjectText(prefix + "/Btn_Gacha_Ticket/NUm_General", string.Format("{0:#,0}", gachaInfo.ticket_num));
          Utility.ActivateGameObject(prefix, "Btn_Gacha_Ticket", free == true);
          gachaInfo = ResponseGachasGetList.GachaInfoPremium;
          Utility.ActivateGameObject("Wrap_Gacha", "Img_Gacha_Premire", gachaInfo.status == 0);
          Utility.ActivateGameObject("Wrap_Gacha", "Img_Gacha_Lock_T", gachaInfo.status == 1);
          prefix = "Page_Gacha/Wrap_Contents/Wrap_Gacha/Img_Gacha_Premire";
          free = gachaInfo.ticket_num > 0;
          Utility.SetGameObjectText(prefix + "/Btn_Premire_Coin/Num_General", string.Format("{0:#,0}", gachaInfo.virtual_price));
          Utility.ActivateGameObject(prefix, "Btn_Premire_Coin", free == false);
          Utility.SetGameObjectText(prefix + "/Btn_Premire_Ticket/Num_General", string.Format("{0:#,0}", gachaInfo.ticket_num));
          Utility.ActivateGameObject(prefix, "Btn_Premire_Ticket", free == true);
        }
        break;
      case "GachaConfirm":
        // SelectedGacha 0 picks the normal title and text, 1 the premium ones, and other values
        // leave the popup unchanged.
        switch (SceneController.SelectedGacha)
        {
          case 0:
            Utility.ActivateGameObject("Popup_Gacha_Confirm/Wrap_Contents", "Title_WindowTitle_Normal", true);
            Utility.ActivateGameObject("Popup_Gacha_Confirm/Wrap_Contents", "Title_WindowTitle_Premium", false);
            Utility.SetGameObjectText("Popup_Gacha_Confirm/Wrap_Contents/Body_WindowBody", ResponseGachasGetList.GachaInfoNormal.confirm_text.Replace("##", "\n"));
            break;
          case 1:
            Utility.ActivateGameObject("Popup_Gacha_Confirm/Wrap_Contents", "Title_WindowTitle_Normal", false);
            Utility.ActivateGameObject("Popup_Gacha_Confirm/Wrap_Contents", "Title_WindowTitle_Premium", true);
            Utility.SetGameObjectText("Popup_Gacha_Confirm/Wrap_Contents/Body_WindowBody", ResponseGachasGetList.GachaInfoPremium.confirm_text.Replace("##", "\n"));
            break;
        }
        break;
      case "GachaResult":
        #region Character
        {
          string prefix = "Page_Gacha_Decision_NoLvup";
          // The drawn character's portrait and name are shown.
          Utility.ActivateGameObject(prefix, "Cha_001", true);
          Utility.SetGameObjectCharacterSprite("Cha_001", ResponseGachasExecute.GachaResult.character_id);
          Utility.ActivateGameObject(prefix, "Parts_Chara_Name", true);
          Utility.SetGameObjectCharacterNameSprite("Parts_Chara_Name/ch001001a", ResponseGachasExecute.GachaResult.character_id);
        }
        #endregion
        break;
      case "GachaResultLevelUp":
        #region Character
        {
          string prefix = "Page_Gacha_Decision_Lvup";
          Utility.ActivateGameObject(prefix, "Cha_001", true);
          Utility.SetGameObjectCharacterSprite("Cha_001", ResponseGachasExecute.GachaResult.character_id);
          Utility.ActivateGameObject(prefix, "Parts_Chara_Name", true);
          Utility.SetGameObjectCharacterNameSprite("Parts_Chara_Name/ch001001a", ResponseGachasExecute.GachaResult.character_id);
        }
        #endregion
        // The first call sets up the skill gauge count-up; PreUpdate continues it each frame with
        // false.
        SetGachaResultLevelUpElement(true);
        break;
      case "GamePause":
        {
          // The pause panel is looked up under two names, and its canvas is put at order 998, one
          // below the error dialog.
          GameObject pause = Utility.FindGameObject("Parts_Puzzle_Pause");
          if (pause == null)
          {
            pause = Utility.FindGameObject("Parts_Puzzle_Pause_Debug");
          }
          Canvas canvas = pause.GetComponent<Canvas>();
          canvas.overrideSorting = true;
          canvas.sortingOrder = 998;
          // The AI button is hidden here. PreUpdate only writes its label when debugAI is on.
          Utility.ActivateGameObject("Wrap_Contents", "Btn_AI", false);
        }
        break;
      case "GameTutorial00":
      case "GameTutorial01":
        // Both in-game tutorial pages show only the next button.
        ActivateTutorialButton(name, false, true, false);
        break;
      case "GameContinueConfirm":
        // The weekly high score and the current round score are shown before choosing a continue.
        Utility.SetGameObjectText("Parts_Puzzle_Extension_Elen/Wrap_Contents/Text_Weekly_Highscore/Num_General", string.Format("{0:#,0}", ResponseGamesStart.TUser.weekly_high_score));
        Utility.SetGameObjectText("Parts_Puzzle_Extension_Elen/Wrap_Contents/Text_Current_Score/Num_General", string.Format("{0:#,0}", GameController.RoundScore));
        Utility.ActivateGameObject("Parts_Puzzle_Extension_Elen/Wrap_Contents", "Parts_Time_Extention_Dia", true);
        Utility.ActivateGameObject("Parts_Puzzle_Extension_Elen/Wrap_Contents", "Parts_Time_Extention_Ticket", true);
        // With no time extension tickets, the diamond route shows the diamonds owned, the extra
        // seconds and the diamond cost. Otherwise the ticket route shows the ticket count, the
        // same seconds and a cost of 1.
        if (ResponseGamesStart.TUser.time_extend_count == 0)
        {
          Utility.ActivateGameObject("Parts_Puzzle_Extension_Elen/Wrap_Contents", "Parts_Time_Extention_Ticket", false);
          Utility.SetGameObjectText("Parts_Time_Extention_Dia/Bg_Window_Br/Bg_NameBox/Num_General", string.Format("{0:#,0}", ResponseMypages.TUser.diamond));
          Utility.SetGameObjectText("Parts_Time_Extention_Dia/Text_Sec_Extention/Num_General", string.Format("{0:#,0}", Config.DefineContinueSecond));
          Utility.SetGameObjectText("Parts_Time_Extention_Dia/Dia_Num_General", string.Format("{0:#,0}", Config.DefineContinueDiamondCost));
        }
        else
        {
          Utility.ActivateGameObject("Parts_Puzzle_Extension_Elen/Wrap_Contents", "Parts_Time_Extention_Dia", false);
          Utility.SetGameObjectText("Parts_Time_Extention_Ticket/Bg_Window_Br/Bg_NameBox/Num_General", string.Format("{0:#,0}", ResponseGamesStart.TUser.time_extend_count));
          Utility.SetGameObjectText("Parts_Time_Extention_Ticket/Text_Sec_Extention/Num_General", string.Format("{0:#,0}", Config.DefineContinueSecond));
          Utility.SetGameObjectText("Parts_Time_Extention_Ticket/Dia_Num_General", 1);
        }
        break;

      case "GameLastBonusSkillLottery5":
        // The five-choice lottery writes the first five characters of CharaArray into the five
        // cases, so the array needs at least five; the four-choice form below needs four.
        Utility.SetGameObjectCharacterSprite("Case1/Red/Img_LastBonus_Bg_Red/CharaBox/Ch001001", ResponseGamesStart.Block.CharaBlockInfo.CharaArray[0].character_id);
        Utility.SetGameObjectCharacterSprite("Case2/Blue/Img_LastBonus_Bg_Red/CharaBox/Ch001001", ResponseGamesStart.Block.CharaBlockInfo.CharaArray[1].character_id);
        Utility.SetGameObjectCharacterSprite("Case3/Yellow/Img_LastBonus_Bg_Red/CharaBox/Ch001001", ResponseGamesStart.Block.CharaBlockInfo.CharaArray[2].character_id);
        Utility.SetGameObjectCharacterSprite("Case4/Green/Img_LastBonus_Bg_Red/CharaBox/Ch001001", ResponseGamesStart.Block.CharaBlockInfo.CharaArray[3].character_id);
        Utility.SetGameObjectCharacterSprite("Case5/Purple/Img_LastBonus_Bg_Red/CharaBox/Ch001001", ResponseGamesStart.Block.CharaBlockInfo.CharaArray[4].character_id);
        break;
      case "GameLastBonusSkillResult5":
        // The result shows the character at SelectedValue in CharaArray.
        Utility.SetGameObjectCharacterSprite("Wrap_LastBonus_Confirm/CharaBox/ch001001", ResponseGamesStart.Block.CharaBlockInfo.CharaArray[SceneController.SelectedValue].character_id);
        break;
      case "GameLastBonusSkillLottery4":
        Utility.SetGameObjectCharacterSprite("Case1/Red/Img_LastBonus_Bg_Red/CharaBox/Ch001001", ResponseGamesStart.Block.CharaBlockInfo.CharaArray[0].character_id);
        Utility.SetGameObjectCharacterSprite("Case2/Blue/Img_LastBonus_Bg_Red/CharaBox/Ch001001", ResponseGamesStart.Block.CharaBlockInfo.CharaArray[1].character_id);
        Utility.SetGameObjectCharacterSprite("Case3/Yellow/Img_LastBonus_Bg_Red/CharaBox/Ch001001", ResponseGamesStart.Block.CharaBlockInfo.CharaArray[2].character_id);
        Utility.SetGameObjectCharacterSprite("Case4/Green/Img_LastBonus_Bg_Red/CharaBox/Ch001001", ResponseGamesStart.Block.CharaBlockInfo.CharaArray[3].character_id);
        break;
      case "GameLastBonusSkillResult4":
        Utility.SetGameObjectCharacterSprite("Wrap_LastBonus_Confirm/CharaBox/ch001001", ResponseGamesStart.Block.CharaBlockInfo.CharaArray[SceneController.SelectedValue].character_id);
        break;
      case "GameResultCharacterExp":
        // Every character window is hidden, and SetGameResultCharacterExpElement shows one for
        // each result character.
        Utility.ActivateChildObjectAll("Popup_Puzzle_Chara_Exp_Get/Wrap_Contents", "Charactor_Window", false);
        SetGameResultCharacterExpElement(true);
        break;
      case "GameResultSkillExp":
        // The first call sets up the skill exp count-up; PreUpdate continues it.
        SetGameResultSkillExpElement(true);
        break;
      case "GameResultScore":
        break;
      case "GameHighScore":
        // The weekly high score is shown with group separators.
        Utility.SetGameObjectText("Page_HighScore/Wrap_Page_HighScore/Bg_ScoreBox/Num_Rank", string.Format("{0:#,0}", ResponseGamesResult.Result.PuzzleInfo.weekly_high_score));
        break;
      case "GameScoreRankUp":
        // The player's panel is built from the result and game start data; the second panel shows
        // the overtaken player from ChangeUserInfo.
        SetRankUpPanel("Wrap_Champion/Rank_Window_01", ResponseGamesResult.Result.RecordInfo.ranking_no, ResponseMypages.TUser.name, ResponseGamesResult.Result.RecordInfo.UserLevelInfo.level_after, ResponseGamesStart.TUser.MainCharaInfo.character_id, ResponseGamesStart.TUser.SubCharaInfo.character_id, ResponseGamesStart.TUser.SkillInfo.skill_type_id, ResponseGamesResult.Result.PuzzleInfo.high_score);
        SetRankUpPanel("Wrap_Challenger/Rank_Window_02", ResponseGamesResult.Result.RecordInfo.ChangeUserInfo.ranking, ResponseGamesResult.Result.RecordInfo.ChangeUserInfo.name, ResponseGamesResult.Result.RecordInfo.ChangeUserInfo.rank, ResponseGamesResult.Result.RecordInfo.ChangeUserInfo.main_character_id, ResponseGamesResult.Result.RecordInfo.ChangeUserInfo.sub_character_id, ResponseGamesResult.Result.RecordInfo.ChangeUserInfo.skill_type_id, ResponseGamesResult.Result.RecordInfo.ChangeUserInfo.high_score);
        break;
      case "GameDailyMissionReward1":
      case "GameDailyMissionReward2":
      case "GameDailyMissionReward3":
        // Each of the three reward popups shows the daily mission item count.
        Utility.SetGameObjectText("Num_Bonus", ResponseGamesResult.Result.DailyMissionInfo.item_count);
        break;
      case "GamePanelMissionReward":
        Utility.SetGameObjectText("Num_Bonus", ResponseGamesResult.NewlyOpenedPanelCount);
        break;
      case "GameScoreBonusUp":
        SetGameScoreBonusUpElement(true);
        break;
      case "GameUserRankUpRewardDiamond":
        // Both rank-up rewards show the new level and the item count.
        Utility.SetGameObjectText("Num_Rank", ResponseGamesResult.Result.RecordInfo.UserLevelInfo.level_after);
        Utility.SetGameObjectText("Num_Bonus", ResponseGamesResult.Result.RecordInfo.UserLevelInfo.item_count);
        break;
      case "GameUserRankUpRewardCoin":
        Utility.SetGameObjectText("Num_Rank", ResponseGamesResult.Result.RecordInfo.UserLevelInfo.level_after);
        Utility.SetGameObjectText("Num_Bonus", ResponseGamesResult.Result.RecordInfo.UserLevelInfo.item_count);
        break;
      case "GameUserRankUpRewardSkill":
        Utility.SetGameObjectText("Popup_UserRankUp_Skill/Wrap_Contents/Jump_Anim/Text_USerRank_Achivement/Num_Rank", ResponseGamesResult.Result.RecordInfo.UserLevelInfo.level_after);
        // The first new skill is shown, and its name key is the type id with "01" added.
        string skillTypeId = ResponseGamesResult.Result.SkillLevelInfo.NewSkillArray[0].skill_type_id;
        Utility.SetGameObjectSkillIconSpriteB("skl101nw/Ico_Skill", skillTypeId);
        Utility.SetGameObjectText("skl101nw/Text_Skillname_Caption", CommonController.MasterSkills[skillTypeId + "01"][0]);
        break;
    }
    // PreUpdate runs once right away, so live widgets show values and ModeOld is set before the
    // first frame. PreUpdate switches on the inherited name, the GameObject's name, not on the
    // scene name passed in here.
    PreUpdate();
  }

  //-------------------------------------------------------------------------
  public void Finish()
  {
    // Unity destroys the object at the end of the current frame, so code after this call in the
    // same frame still sees it.
    Destroy(gameObject);
  }
  
  //-------------------------------------------------------------------------
  public void RemoveObject(string name)
  {
    // Destroys the first active object that GameObject.Find returns for the given name or path.
    Destroy(GameObject.Find(name));
  }

  //-------------------------------------------------------------------------
  public void ClipElementHorizontal(string parentName, string elementName, float screenRatioMinimum, float screenRatioMax)
  {
    // Turns each child whose name starts with elementName on or off by whether its world x lies
    // within the two fractions of the display width.
    GameObject parent = GameObject.Find(parentName);
    foreach (Transform component in GameObject.Find(parentName).transform)
    {
      if (component.name.StartsWith(elementName))
      {
        GameObject element = component.gameObject;
        // With DisplayWidth 640 and the -0.75 to 0.75 range used by the lists, children with x
        // from -480 to 480 stay on and the rest are hidden, so grid pages off screen are culled
        // each frame.
        element.SetActive(
          component.position.x >= UICamera.DisplayWidth * screenRatioMinimum &&
          component.position.x <= UICamera.DisplayWidth * screenRatioMax);
      }
    }
  }

  //-------------------------------------------------------------------------
  public void ClipElementVertical(string parentName, string elementName, float screenRatioMinimum, float screenRatioMax)
  {
    // Works like ClipElementHorizontal on the y axis against the display height.
    GameObject parent = GameObject.Find(parentName);
    foreach (Transform component in GameObject.Find(parentName).transform)
    {
      if (component.name.StartsWith(elementName))
      {
        GameObject element = component.gameObject;
        // With DisplayHeight 1000 and the -0.6 to 0.75 range used by the lists, rows with y from
        // -600 to 750 stay on.
        element.SetActive(
          component.position.y >= UICamera.DisplayHeight * screenRatioMinimum &&
          component.position.y <= UICamera.DisplayHeight * screenRatioMax);
      }
    }
  }

  //-------------------------------------------------------------------------
  public void MultiplyObjectVertical(string rectName, string sourceName, string referName, string elementName, int count, int countAll)
  {
    // This stores the pooled-row state that LoopScrollVertical uses: count live rows that show
    // item numbers from 0 to countAll - 1.
    SceneController.LoopScrollElementCount = count;
    SceneController.LoopScrollElementNumberMin = 0;
    SceneController.LoopScrollElementNumberMax = countAll - 1;
    SceneController.LoopScrollElementNumber = new List<int>();
    SceneController.LoopScrollElementTransform = new List<Transform>();

    // Height and scale come from the source template and size the scroll rect at the end.
    float sourceHeight = Utility.GetGameObjectRectHeight(sourceName);
    float scale = Utility.GetGameObjectRectScale(sourceName).y;
    GameObject source = GameObject.Find(rectName + "/" + sourceName);
    GameObject parent = source.transform.parent.gameObject;
    GameObject refer = GameObject.Find(rectName + "/" + referName);
    // The step between rows is the offset from the source template to the refer template, so clone
    // i sits at source plus i steps.
    Vector3 feed = refer.transform.position - source.transform.position;
    SceneController.LoopScrollElementFeed = feed;
    Vector3 position = source.transform.position;
    for (int i = 0; i < count; i ++)
    {
      // Each clone is named elementName plus its index and put under the template's parent. Its
      // world position is set after SetParent so the parent's transform does not shift it.
      GameObject myObject = (GameObject)Instantiate(source);
      myObject.name = elementName + i;
      myObject.transform.SetParent(parent.transform);
      myObject.transform.position = position;
      SceneController.LoopScrollElementNumber.Add(i);
      SceneController.LoopScrollElementTransform.Add(myObject.transform);
      position = position + feed;
      // Every transform in the clone, the clone itself included, is passed to RegistButton.
      // GetComponentsInChildren skips inactive children by default, so those are not registered.
      foreach (Transform component in myObject.GetComponentsInChildren<Transform>())
      {
        GameObject myComponent = component.gameObject;
        SceneController.Current.RegistButton(myComponent);
      }
    }
    // Both templates are hidden so only the clones show.
    Utility.ActivateGameObject(parent, sourceName, false);
    Utility.ActivateGameObject(parent, referName, false);
    // With a step of -120, countAll 10, template height 110 and scale 1, the rect height is (120 *
    // 9 + 110) * 1 = 1190.
    Utility.SetGameObjectRectHeight(rectName, (Mathf.Abs(feed.y) * (countAll - 1) + sourceHeight) * scale);
  }
  
  //-------------------------------------------------------------------------
  public static void MultiplyObjectGrid(string rectName, string sourceName, string referName, string elementName, int gridWidth, int gridHeight, int count, int defaultGrid)
  {
    // Grid state goes into SceneController for the GridChange, pagination and arrow code, with the
    // default element as both the selection and the start page.
    SceneController.Grid = defaultGrid;
    SceneController.GridMin = 0;
    SceneController.GridMax = count - 1;
    SceneController.GridPerPage = gridWidth * gridHeight;
    SceneController.GridObjectList = new List<GameObject>();
    // With 14 elements, a 2 by 3 grid and default 7: 6 per page, Page 1, GridMax 13, PageMax 13 /
    // 6 = 2, and pageCount 3. A count of 0 gives GridMax -1 and PageMax 0, since integer division
    // truncates toward zero.
    SceneController.Page = defaultGrid / (gridWidth * gridHeight);
    SceneController.PageMin = 0;
    SceneController.PageMax = SceneController.GridMax / (gridWidth * gridHeight);
    GameObject source = GameObject.Find(sourceName);
    GameObject parent = SceneController.GridParentObject = source.transform.parent.gameObject;
    GameObject refer = GameObject.Find(referName);
    Vector3 feed = refer.transform.position - source.transform.position;
    Vector3 position = source.transform.position;
    // Rounding up gives a last page that is only partly filled, such as 2 of 6 when the count is
    // 14.
    int pageCount = Mathf.CeilToInt((float)count / (float)(gridWidth * gridHeight));
    // The whole grid shifts left by one display width per page, so the page holding the default
    // element starts at the template's position.
    position.x -= UICamera.DisplayWidth * SceneController.Page;
    int id = 0;
    for (int p = 0; p < pageCount; p ++)
    {
      for (int h = 0; h < gridHeight; h ++)
      {
        for (int w = 0; w < gridWidth; w ++)
        {
          // Ids run row by row within each page. Slots past count are skipped, but id still
          // advances, so names stay equal to the index.
          if (id < count)
          {
            GameObject myObject = (GameObject)Instantiate(source);
            myObject.name = elementName + id;
            myObject.transform.SetParent(parent.transform);
            // Each page sits one display width right of the one before, with columns stepped by
            // the x of the step and rows by its y.
            myObject.transform.position = position + new Vector3(UICamera.DisplayWidth * p + feed.x * w, feed.y * h, 0);
            foreach (Transform component in myObject.GetComponentsInChildren<Transform>())
            {
              GameObject myComponent = component.gameObject;
              SceneController.Current.RegistButton(myComponent);
            }
            SceneController.GridObjectList.Add(myObject);
          }
          id ++;
        }
      }
    }
    Utility.ActivateGameObject(parent, sourceName, false);
    Utility.ActivateGameObject(parent, referName, false);
    // The named rect is stored as the scroll target for the page swipe.
    SceneController.ScrollRectObject = GameObject.Find(rectName);
  }

  //-------------------------------------------------------------------------
  public static void MultiplyPagination(string sourceName, string referName, string elementName)
  {
    // One dot is made per page, from 0 to PageMax, so MultiplyObjectGrid or MultiplyBanner must
    // set PageMax first.
    GameObject source = GameObject.Find(sourceName);
    GameObject parent = source.transform.parent.gameObject;
    GameObject refer = GameObject.Find(referName);
    Vector3 feed = refer.transform.position - source.transform.position;
    // The dots are centred on the template: with PageMax 2 they land at one step before it, on it,
    // and one step after it.
    Vector3 position = source.transform.position - feed * (float)SceneController.PageMax / 2.0f;
    for (int p = 0; p <= SceneController.PageMax; p ++)
    {
      GameObject myObject = (GameObject)Instantiate(source);
      myObject.name = elementName + p;
      myObject.transform.SetParent(parent.transform);
      myObject.transform.position = position + feed * p;
      foreach (Transform component in myObject.GetComponentsInChildren<Transform>())
      {
        GameObject myComponent = component.gameObject;
        // The dots are registered in the "Pagination" group; ChangePagination switches their On
        // and Off children by the current page.
        SceneController.Current.RegistButton(myComponent, "Pagination");
      }
    }
    Utility.ActivateGameObject(parent, sourceName, false);
    Utility.ActivateGameObject(parent, referName, false);
  }

  //-------------------------------------------------------------------------
  public static float GetPositionFromRank(int rank)
  {
    // Rank is 1-based. Ranks inside the position list return their stored value, and ranks past it
    // extend from the last stored value by one offset each. With the list [0] and offset 90, rank
    // 5 returns -(0 + 90 * 4) = -360.
    rank --;
    int count = SceneController.RankingElementPosition.Count;
    if (rank < count)
    {
      return -SceneController.RankingElementPosition[rank];
    }
    else
    {
      return -(SceneController.RankingElementPosition[count - 1] + SceneController.RankingElementOffset * (rank - (count - 1)));
    }
  }

  //-------------------------------------------------------------------------
  public static int GetRankFromPosition(float position)
  {
    // This is the inverse of GetPositionFromRank. The position is scaled first, a position at or
    // above the first stored value gives rank 1, and later ranks count whole offsets past the last
    // stored value.
    position *= SceneController.RankingElementScale;
    int count = SceneController.RankingElementPosition.Count;
    for (int i = 0; i < count; i ++)
    {
      if (position <= SceneController.RankingElementPosition[i])
      {
        // Index 0 is lifted to 1, since ranks start at 1.
        if(i < 1)
        {
          i = 1;
        }
        return i;
      }
    }
    // With the list [0], offset 90 and scaled position 250: floor(250 / 90) + 1 = 3.
    return Mathf.FloorToInt((position - SceneController.RankingElementPosition[count - 1]) / SceneController.RankingElementOffset) + count;
  }

  //-------------------------------------------------------------------------
  public static void ChangePagination(string elementName)
  {
    // Each dot from 0 to PageMax shows On when it matches Page and Off otherwise.
    for (int p = 0; p <= SceneController.PageMax; p ++)
    {
      bool active = SceneController.Page == p;
      Utility.ActivateGameObject(elementName + p, "Off", !active);
      Utility.ActivateGameObject(elementName + p, "On", active);
    }
  }
  
  public void MultiplyBanner(string rectName, string sourceName, Vector3 feed, string elementName, List<DBC_banner> bannerList, int defaultPage)
  {
    // Banners use the same page state as grids. PageMax is the banner count minus one, so an empty
    // list gives -1.
    SceneController.Page = defaultPage;
    SceneController.PageMin = 0;
    SceneController.PageMax = bannerList.Count - 1;
    GameObject source = GameObject.Find(sourceName);
    GameObject parent = source.transform.parent.gameObject;
    Vector3 position = source.transform.position;
    // The row shifts left by one display width per page so the default banner starts at the
    // template's position.
    position.x -= UICamera.DisplayWidth * SceneController.Page;
    for (int p = 0; p < bannerList.Count; p ++)
    {
      GameObject myObject = (GameObject)Instantiate(source);
      myObject.name = elementName + p;
      myObject.transform.SetParent(parent.transform);
      myObject.transform.position = position + feed * p;
      foreach (Transform component in myObject.GetComponentsInChildren<Transform>())
      {
        GameObject myComponent = component.gameObject;
        SceneController.Current.RegistButton(myComponent, "Banner");
      }
      // The banner sprite is written through the clone's name, so banner clone names must be
      // unique in the scene.
      Utility.SetGameObjectBannerSprite(elementName + p, bannerList[p].banner_id);
    }
    // Banners have no refer template; the step comes from the caller, so only the source is
    // hidden.
    Utility.ActivateGameObject(parent.name, sourceName, false);
    SceneController.ScrollRectObject = GameObject.Find(rectName);
  }
  
  public void MakeShopDiamondElementButtonTextureList()
  {
    // A new dictionary is built each call. Dictionary.Add throws on a duplicate key, so a rebuild
    // avoids adding the table twice into one map.
    ShopDiamondElementButtonTextureList = new Dictionary<string, string>();
    for (int i = 0; i < ShopDiamondElementButtonTexture.GetLength(0); i ++)
    {
      ShopDiamondElementButtonTextureList.Add(ShopDiamondElementButtonTexture[i, 0], ShopDiamondElementButtonTexture[i, 1]);
    }
  }
  
  public void SetShopDiamondElement(string parentName, int number)
  {
    // The count shown is prize plus bonus. The percent is the bonus over the prize, truncated:
    // prize 100 and bonus 25 give 25.
    int price = ResponseStoresGetList.ExchangeListArray[number].prize_count + ResponseStoresGetList.ExchangeListArray[number].bonus_count;
    int percent = (int)((float)ResponseStoresGetList.ExchangeListArray[number].bonus_count / (float)ResponseStoresGetList.ExchangeListArray[number].prize_count * 100.0f);
    int sale = ResponseStoresGetList.ExchangeListArray[number].sale_flg;
    string message = ResponseStoresGetList.ExchangeListArray[number].ex_sale_message;
    // The product id selects the price text sprite from the table, so every product id sent by the
    // server must be in ShopDiamondElementButtonTexture.
    string price2 = ShopDiamondElementButtonTextureList[ResponseStoresGetList.ExchangeListArray[number].product_id];
    Utility.SetGameObjectText(parentName + "/Btn_Bg_Window_Mid/Bg_PropatyBox/Num_General", price);
    Utility.SetGameObjectText(parentName + "/Bg_Ico_Case/Num_General", price);
    Utility.SetGameObjectText(parentName + "/Btn_Bg_Window_Mid/Bg_Additional/Text_Cmn", message);
    Utility.SetGameObjectSpriteIG(parentName + "/Btn_Bg_Window_Mid/Btn_Buy/Image", "cr_text_000", price2);
    
    // The Time child is always hidden for diamond rows.
    Utility.ActivateGameObject(parentName, "Time", false);
    // sale_flg 0 shows neither marker, 1 the sale label, 2 the foreground image where the row has
    // one, and 3 both. Img_ItemSale_One stays off, and other values leave the row unchanged.
    switch (sale)
    {
      case 0:
        if (Utility.GetGameObjectExists(parentName + "/Fg_Img") == true)
        {
          Utility.ActivateGameObject(parentName, "Fg_Img", false);
        }
        Utility.ActivateGameObject(parentName, "Sale_Rabel_L", false);
        Utility.ActivateGameObject(parentName + "/Sale_Rabel_L", "Img_ItemSale", false);
        Utility.ActivateGameObject(parentName + "/Sale_Rabel_L", "Img_ItemSale_One", false);
        break;
      case 1:
        if (Utility.GetGameObjectExists(parentName + "/Fg_Img") == true)
        {
          Utility.ActivateGameObject(parentName, "Fg_Img", false);
        }
        Utility.ActivateGameObject(parentName, "Sale_Rabel_L", true);
        Utility.ActivateGameObject(parentName + "/Sale_Rabel_L", "Img_ItemSale", true);
        Utility.ActivateGameObject(parentName + "/Sale_Rabel_L", "Img_ItemSale_One", false);
        break;
      case 2:
        if (Utility.GetGameObjectExists(parentName + "/Fg_Img") == true)
        {
          Utility.ActivateGameObject(parentName, "Fg_Img", true);
        }
        Utility.ActivateGameObject(parentName, "Sale_Rabel_L", false);
        Utility.ActivateGameObject(parentName + "/Sale_Rabel_L", "Img_ItemSale", false);
        Utility.ActivateGameObject(parentName + "/Sale_Rabel_L", "Img_ItemSale_One", false);
        break;
      case 3:
        if (Utility.GetGameObjectExists(parentName + "/Fg_Img") == true)
        {
          Utility.ActivateGameObject(parentName, "Fg_Img", true);
        }
        Utility.ActivateGameObject(parentName, "Sale_Rabel_L", true);
        Utility.ActivateGameObject(parentName + "/Sale_Rabel_L", "Img_ItemSale", true);
        Utility.ActivateGameObject(parentName + "/Sale_Rabel_L", "Img_ItemSale_One", false);
        break;
    }
  }
  
  //-------------------------------------------------------------------------
  public void SetShopCoinElement(string parentName, int number)
  {
    // amount is prize plus bonus, price is the cost, and percent is the bonus over the prize
    // truncated to an integer.
    int amount = ResponseExchangesGetListCoin.ExchangeListArray[number].prize_count + ResponseExchangesGetListCoin.ExchangeListArray[number].bonus_count;
    int price = ResponseExchangesGetListCoin.ExchangeListArray[number].price;
    int percent = (int)((float)ResponseExchangesGetListCoin.ExchangeListArray[number].bonus_count / (float)ResponseExchangesGetListCoin.ExchangeListArray[number].prize_count * 100.0f);
    int sale = ResponseExchangesGetListCoin.ExchangeListArray[number].sale_flg;
    // Rows and popups use different layouts, so each text is written only where its object exists.
    if (Utility.GetGameObjectExists(parentName + "/Btn_Bg_Window_Mid") == true)
    {
      Utility.SetGameObjectText(parentName + "/Btn_Bg_Window_Mid/Bg_PropatyBox/Num_General", string.Format("{0:#,0}", amount));
    }
    if (Utility.GetGameObjectExists(parentName + "/Bg_Window_Mid") == true)
    {
      Utility.SetGameObjectText(parentName + "/Bg_Window_Mid/Bg_PropatyBox/Num_General", string.Format("{0:#,0}", amount));
    }
    Utility.SetGameObjectText(parentName + "/Num_DiaCount", string.Format("{0:#,0}", price));
    if (Utility.GetGameObjectExists(parentName + "/Bg_Ico_Case/Num_General") == true)
    {
      Utility.SetGameObjectText(parentName + "/Bg_Ico_Case/Num_General", string.Format("{0:#,0}", amount));
    }
    if (Utility.GetGameObjectExists(parentName + "/Item_Icon/Num_General") == true)
    {
      Utility.SetGameObjectText(parentName + "/Item_Icon/Num_General", string.Format("{0:#,0}", amount));
    }
    // A percent of 0 hides the bonus badge; otherwise it reads "+" with the number and "%", so
    // prize 100 and bonus 30 give "+30%".
    if (percent == 0)
    {
      Utility.ActivateGameObject(parentName, "Ico_Plus", false);
    }
    else
    {
      Utility.ActivateGameObject(parentName, "Ico_Plus", true);
      Utility.SetGameObjectText(parentName + "/Ico_Plus/Text", "+" + percent + "%");
    }
    // The sale markers follow the same four-value rule as the diamond rows.
    switch (sale)
    {
      case 0:
        if (Utility.GetGameObjectExists(parentName + "/Fg_Img") == true)
        {
          Utility.ActivateGameObject(parentName, "Fg_Img", false);
        }
        Utility.ActivateGameObject(parentName, "Sale_Rabel_L", false);
        Utility.ActivateGameObject(parentName + "/Sale_Rabel_L", "Img_ItemSale", false);
        Utility.ActivateGameObject(parentName + "/Sale_Rabel_L", "Img_ItemSale_One", false);
        break;
      case 1:
        if (Utility.GetGameObjectExists(parentName + "/Fg_Img") == true)
        {
          Utility.ActivateGameObject(parentName, "Fg_Img", false);
        }
        Utility.ActivateGameObject(parentName, "Sale_Rabel_L", true);
        Utility.ActivateGameObject(parentName + "/Sale_Rabel_L", "Img_ItemSale", true);
        Utility.ActivateGameObject(parentName + "/Sale_Rabel_L", "Img_ItemSale_One", false);
        break;
      case 2:
        if (Utility.GetGameObjectExists(parentName + "/Fg_Img") == true)
        {
          Utility.ActivateGameObject(parentName, "Fg_Img", true);
        }
        Utility.ActivateGameObject(parentName, "Sale_Rabel_L", false);
        Utility.ActivateGameObject(parentName + "/Sale_Rabel_L", "Img_ItemSale", false);
        Utility.ActivateGameObject(parentName + "/Sale_Rabel_L", "Img_ItemSale_One", false);
        break;
      case 3:
        if (Utility.GetGameObjectExists(parentName + "/Fg_Img") == true)
        {
          Utility.ActivateGameObject(parentName, "Fg_Img", true);
        }
        Utility.ActivateGameObject(parentName, "Sale_Rabel_L", true);
        Utility.ActivateGameObject(parentName + "/Sale_Rabel_L", "Img_ItemSale", true);
        Utility.ActivateGameObject(parentName + "/Sale_Rabel_L", "Img_ItemSale_One", false);
        break;
    }
  }
  
  public void SetShopStaminaElement(string parentName, int number)
  {
    // This uses the same amount, price and percent rules as SetShopCoinElement, reading the
    // stamina exchange list.
    int amount = ResponseExchangesGetListAp.ExchangeListArray[number].prize_count + ResponseExchangesGetListAp.ExchangeListArray[number].bonus_count;
    int price = ResponseExchangesGetListAp.ExchangeListArray[number].price;
    int percent = (int)((float)ResponseExchangesGetListAp.ExchangeListArray[number].bonus_count / (float)ResponseExchangesGetListAp.ExchangeListArray[number].prize_count * 100.0f);
    int sale = ResponseExchangesGetListAp.ExchangeListArray[number].sale_flg;
    if (Utility.GetGameObjectExists(parentName + "/Btn_Bg_Window_Mid") == true)
    {
      Utility.SetGameObjectText(parentName + "/Btn_Bg_Window_Mid/Bg_PropatyBox/Num_General", string.Format("{0:#,0}", amount));
    }
    if (Utility.GetGameObjectExists(parentName + "/Bg_Window_Mid") == true)
    {
      Utility.SetGameObjectText(parentName + "/Bg_Window_Mid/Bg_PropatyBox/Num_General", string.Format("{0:#,0}", amount));
    }
    // The price goes into whichever of the two price text locations the layout has.
    if (Utility.GetGameObjectExists(parentName + "/Btn_Bg_Window_Mid") == true)
    {
      Utility.SetGameObjectText(parentName + "/Btn_Bg_Window_Mid/Num_DiaCount", string.Format("{0:#,0}", price));
    }
    if (Utility.GetGameObjectExists(parentName + "/Num_DiaCount") == true)
    {
      Utility.SetGameObjectText(parentName + "/Num_DiaCount", string.Format("{0:#,0}", price));
    }
    Utility.SetGameObjectText(parentName + "/Item_Icon/Num_General", string.Format("{0:#,0}", amount));
    if (percent == 0)
    {
      Utility.ActivateGameObject(parentName, "Ico_Plus", false);
    }
    else
    {
      Utility.ActivateGameObject(parentName, "Ico_Plus", true);
      Utility.SetGameObjectText(parentName + "/Ico_Plus/Text", "+" + percent + "%");
    }
    switch (sale)
    {
      case 0:
        if (Utility.GetGameObjectExists(parentName + "/Fg_Img") == true)
        {
          Utility.ActivateGameObject(parentName, "Fg_Img", false);
        }
        Utility.ActivateGameObject(parentName, "Sale_Rabel_L", false);
        Utility.ActivateGameObject(parentName + "/Sale_Rabel_L", "Img_ItemSale", false);
        Utility.ActivateGameObject(parentName + "/Sale_Rabel_L", "Img_ItemSale_One", false);
        break;
      case 1:
        if (Utility.GetGameObjectExists(parentName + "/Fg_Img") == true)
        {
          Utility.ActivateGameObject(parentName, "Fg_Img", false);
        }
        Utility.ActivateGameObject(parentName, "Sale_Rabel_L", true);
        Utility.ActivateGameObject(parentName + "/Sale_Rabel_L", "Img_ItemSale", true);
        Utility.ActivateGameObject(parentName + "/Sale_Rabel_L", "Img_ItemSale_One", false);
        break;
      case 2:
        if (Utility.GetGameObjectExists(parentName + "/Fg_Img") == true)
        {
          Utility.ActivateGameObject(parentName, "Fg_Img", true);
        }
        Utility.ActivateGameObject(parentName, "Sale_Rabel_L", false);
        Utility.ActivateGameObject(parentName + "/Sale_Rabel_L", "Img_ItemSale", false);
        Utility.ActivateGameObject(parentName + "/Sale_Rabel_L", "Img_ItemSale_One", false);
        break;
      case 3:
        if (Utility.GetGameObjectExists(parentName + "/Fg_Img") == true)
        {
          Utility.ActivateGameObject(parentName, "Fg_Img", true);
        }
        Utility.ActivateGameObject(parentName, "Sale_Rabel_L", true);
        Utility.ActivateGameObject(parentName + "/Sale_Rabel_L", "Img_ItemSale", true);
        Utility.ActivateGameObject(parentName + "/Sale_Rabel_L", "Img_ItemSale_One", false);
        break;
    }
  }

  public void SetRankUpPanel(string parentName, int rank, string name, int userRank, string supporterId0, string supporterId1, string skillTypeId, int highScore)
  {
    // An empty second supporter id shows the placeholder character ch000000.
    if (supporterId1 == string.Empty)
    {
      supporterId1 = "ch000000";
    }
    // Ranks 1, 2 and 3 show their own icons, and any other rank shows the generic icon with the
    // number written in.
    Utility.ActivateGameObject(parentName + "/Ico_Ranks", "Ico_Rank_1", rank == 1);
    Utility.ActivateGameObject(parentName + "/Ico_Ranks", "Ico_Rank_2", rank == 2);
    Utility.ActivateGameObject(parentName + "/Ico_Ranks", "Ico_Rank_3", rank == 3);
    Utility.SetGameObjectText(parentName + "/Ico_Ranks/Ico_Rank_X/Bg_Rank_Bord/Num_Rank", rank);
    Utility.ActivateGameObject(parentName + "/Ico_Ranks", "Ico_Rank_X", rank != 1 && rank != 2 && rank != 3);
    Utility.SetGameObjectText(parentName + "/Ico_UserName/User_Name", name);
    Utility.SetGameObjectText(parentName + "/Ico_UserRank/Num_General_1", userRank);
    Utility.SetGameObjectCharacterSprite(parentName + "/Charactor_Coma_Set_05/Support1/Parts_Chara_Img_Human/ch001001/Img", supporterId0);
    Utility.SetGameObjectCharacterSprite(parentName + "/Charactor_Coma_Set_05/Support2/Parts_Chara_Img_Human/ch001001/Img", supporterId1);
    Utility.SetGameObjectSkillIconSpriteB(parentName + "/Wrap_Skill/skl101n/Ico_Skill", skillTypeId);
    // The skill name comes from MasterSkills with "01" added to the type id.
    Utility.SetGameObjectText(parentName + "/Wrap_Skill/skl101n/Text_Skillname_Caption", CommonController.MasterSkills[skillTypeId + "01"][0]);
    Utility.SetGameObjectText(parentName + "/Ico_Score/Num_General_4", highScore);
  }

  //-------------------------------------------------------------------------
  public bool PreUpdate()
  {
    // ModeOld is copied first so PostUpdate can tell whether Mode changed during this frame. The
    // switch keys on the GameObject's name, and the method always returns false.
    ModeOld = Mode;
    string prefix;
    switch (name)
    {
      case "Loading":
        {
          // The loading text is pushed to z 100 every frame.
          Vector3 position = Utility.GetGameObjectPosition("Text_Loading");
          position.z = 100.0f;
          Utility.SetGameObjectPosition("Text_Loading", position);
        }
        break;
      case "Download":
        Utility.SetGameObjectFillAmount("Img_DL_Pnel/Img_DL_Gauge", AssetController.LoadedRatio);
        // LoadedRatio goes straight into the gauge fill and the text, with "%" added.
        Utility.SetGameObjectText("Img_DL_Gauge/Num_General", AssetController.LoadedRatio + "%");
        break;
      case "DeviceChangeInput":
        // Both take-over input fields are filtered every frame while the user types.
        Utility.ExcludeUnsupportedCodeInputFieldText("Title_Takeover_ID_W/InputField");
        Utility.ExcludeUnsupportedCodeInputFieldText("Title_Password_W/InputField");
        break;
      case "NameRegist":
        Utility.ExcludeUnsupportedCodeInputFieldText("Popup_NickName_01/Wrap_Contents/InputField");
        // The typed name is copied into SelectedString each frame, and Next shows only while it is
        // not empty.
        SceneController.SelectedString = Utility.GetInputFieldText("Popup_NickName_01/Wrap_Contents/InputField");
        Utility.ActivateGameObject("Popup_NickName_01/Wrap_Contents/", "Btn_Next", SceneController.SelectedString != string.Empty);
        break;
      case "Header":
        Utility.SetGameObjectText("Btn_Username", ResponseMypages.TUser.name);
        Utility.SetGameObjectText("Text_Rank", ResponseMypages.TUser.level);
        Utility.SetGameObjectFillAmount("Gauge_Green/Image", ResponseMypages.TUser.exp);
        Utility.SetGameObjectText("Wrap_Diamond/Num_General", string.Format("{0:#,0}", ResponseMypages.TUser.diamond));
        int coin = ResponseMypages.TUser.coin;
        // During game setup, CoinBorrow is taken off the coins shown in the header.
        if (SceneController.Current.ProcessName[1] == "GameSetUp")
        {
          coin = coin - SceneControllerGame.CoinBorrow;
        }
        Utility.SetGameObjectText("Wrap_Coin/Num_General", string.Format("{0:#,0}", coin));
        // Alpha rises from 0 to 1 over 20 ticks, falls back to 0 by tick 40, and stays 0 until
        // tick 100. Timer 130 gives 30 / 20 = 1.5, so the alpha becomes 2 - 1.5 = 0.5.
        float blinkAlpha = (CommonController.Timer % 100) / 20.0f;
        if (blinkAlpha > 1.0f)
        {
          blinkAlpha = (2.0f - blinkAlpha);
          if (blinkAlpha < 0.0f)
          {
            blinkAlpha = 0.0f;
          }
        }
        Color transparent = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        Color blink = new Color(1.0f, 1.0f, 1.0f, blinkAlpha);
        // Each sale icon blinks while its sale flag is not 0 and is fully transparent otherwise.
        if (ResponseMypages.TUser.hp_sale_flg != 0)
        {
          Utility.SetGameObjectImageColor("Ico_Sale_01", blink);
        }
        else
        {
          Utility.SetGameObjectImageColor("Ico_Sale_01", transparent);
        }
        if (ResponseMypages.TUser.diamond_sale_flg != 0)
        {
          Utility.SetGameObjectImageColor("Ico_Sale_02", blink);
        }
        else
        {
          Utility.SetGameObjectImageColor("Ico_Sale_02", transparent);
        }
        if (ResponseMypages.TUser.coin_sale_flg != 0)
        {
          Utility.SetGameObjectImageColor("Ico_Sale_03", blink);
        }
        else
        {
          Utility.SetGameObjectImageColor("Ico_Sale_03", transparent);
        }
        // All five gauges are hidden and then gauge i is shown when hp is at least i, so hp 3
        // shows gauges 1 to 3.
        for (int i = 1; i <= 5; i ++)
        {
          Utility.ActivateGameObject("Wrap_Poteto", "Gau_Poteto" + i, false);
        }
        for (int i = 1; i <= 5; i ++)
        {
          Utility.ActivateGameObject("Wrap_Poteto", "Gau_Poteto" + i, ResponseMypages.TUser.hp >= i);
        }
        // hp 7 gives 2 and shows the overflow panel with 2. hp 5 gives 0 and shows neither the
        // overflow panel nor the timer. hp 3 gives -2 and shows the recovery timer.
        int hpOverflow = ResponseMypages.TUser.hp - 5;
        Utility.ActivateGameObject("Wrap_Stamina", "Wrap_Stamina_overflow", hpOverflow > 0);
        Utility.SetGameObjectText("Parts_Header", "Wrap_Stamina/Wrap_Stamina_overflow/Num_General", hpOverflow);
        Utility.ActivateGameObject("Wrap_Stamina", "Text_Kaifuku", hpOverflow < 0);
        Utility.ActivateGameObject("Wrap_Stamina", "Num_General_Gold", hpOverflow < 0);
        // Seconds are cut to whole numbers, held between 0 and 5999, and raised by one, so 125.7
        // prints as "02:06".
        int remainSecond = (int)CommonController.HpRecoverTimeLeft;
        if (remainSecond < 0)
        {
          remainSecond = 0;
        }
        if (remainSecond > 5999)
        {
          remainSecond = 5999;
        }
        remainSecond ++;
        Utility.SetGameObjectText("Parts_Header", "Wrap_Stamina/Num_General_Gold", string.Format("{0:00}:{1:00}", remainSecond / 60, remainSecond % 60));
        break;
      case "PerformanceTitanList":
        // Arrows show only when there is a page on that side. The dots and the off-screen culling
        // are then refreshed each frame.
        Utility.ActivateGameObject("Page_Performance_TitanList/Wrap_Contents", "Btn_Arrow_L_T", SceneController.Page > SceneController.PageMin);
        Utility.ActivateGameObject("Page_Performance_TitanList/Wrap_Contents", "Btn_Arrow_R_T", SceneController.Page < SceneController.PageMax);
        ChangePagination("Pagination");
        ClipElementHorizontal("Wrap_Windows", "Element", -0.75f, 0.75f);
        break;
      case "MyPage":
        // The marquee set up in Initialize advances here.
        SceneController.ProcessMarquee();
        break;
      case "TopPage":
        // The banner arrows use the page range that MultiplyBanner set, or zero when there are no
        // banners.
        Utility.ActivateGameObject("Page_TopPage", "Btn_Arrow_L", SceneController.Page > SceneController.PageMin);
        Utility.ActivateGameObject("Page_TopPage", "Btn_Arrow_R", SceneController.Page < SceneController.PageMax);
        break;
      case "SupporterList":
        Utility.ActivateGameObject("Page_Support/Wrap_Contents", "Btn_Arrow_L", SceneController.Page > SceneController.PageMin);
        Utility.ActivateGameObject("Page_Support/Wrap_Contents", "Btn_Arrow_R", SceneController.Page < SceneController.PageMax);
        // Sort direction 0 and 1 pick the Asc and Desc buttons, and condition 0, 1 and 2 pick
        // name, level and skill; only the current ones show.
        Utility.ActivateGameObject("Page_Support/Wrap_Contents/Tabs/Sort_Left", "Btn_Asc", SceneController.CharacterListSortDirection == 0);
        Utility.ActivateGameObject("Page_Support/Wrap_Contents/Tabs/Sort_Left", "Btn_Desc", SceneController.CharacterListSortDirection == 1);
        Utility.ActivateGameObject("Page_Support/Wrap_Contents/Tabs/Sort_Right", "Btn_Name", SceneController.CharacterListSortCondition == 0);
        Utility.ActivateGameObject("Page_Support/Wrap_Contents/Tabs/Sort_Right", "Btn_Chara_Lv", SceneController.CharacterListSortCondition == 1);
        Utility.ActivateGameObject("Page_Support/Wrap_Contents/Tabs/Sort_Right", "Btn_Skill_Learn", SceneController.CharacterListSortCondition == 2);
        ChangePagination("Pagination");
        ClipElementHorizontal("Wrap_Windows", "Element", -0.75f, 0.75f);
        break;
      case "SupporterListSkill":
        Utility.ActivateGameObject("Page_SkillFavarit/Wrap_Contents", "Btn_Arrow_L", SceneController.Page > SceneController.PageMin);
        Utility.ActivateGameObject("Page_SkillFavarit/Wrap_Contents", "Btn_Arrow_R", SceneController.Page < SceneController.PageMax);
        ChangePagination("Pagination");
        ClipElementHorizontal("Wrap_Windows", "Element", -0.75f, 0.75f);
        break;
      case "CharacterList":
        Utility.ActivateGameObject("Page_CharaList/Wrap_Contents", "Btn_Arrow_L", SceneController.Page > SceneController.PageMin);
        Utility.ActivateGameObject("Page_CharaList/Wrap_Contents", "Btn_Arrow_R", SceneController.Page < SceneController.PageMax);
        Utility.ActivateGameObject("Page_CharaList/Wrap_Contents/Tabs/Sort_Left", "Btn_Asc", SceneController.CharacterListSortDirection == 0);
        Utility.ActivateGameObject("Page_CharaList/Wrap_Contents/Tabs/Sort_Left", "Btn_Desc", SceneController.CharacterListSortDirection == 1);
        Utility.ActivateGameObject("Page_CharaList/Wrap_Contents/Tabs/Sort_Right", "Btn_Name", SceneController.CharacterListSortCondition == 0);
        Utility.ActivateGameObject("Page_CharaList/Wrap_Contents/Tabs/Sort_Right", "Btn_Chara_Lv", SceneController.CharacterListSortCondition == 1);
        Utility.ActivateGameObject("Page_CharaList/Wrap_Contents/Tabs/Sort_Right", "Btn_Skill_Learn", SceneController.CharacterListSortCondition == 2);
        ChangePagination("Pagination");
        ClipElementHorizontal("Wrap_Windows", "Element", -0.75f, 0.75f);
        break;
      case "SkillList":
        Utility.ActivateGameObject("Page_SkillList/Wrap_Contents", "Btn_Arrow_L", SceneController.Page > SceneController.PageMin);
        Utility.ActivateGameObject("Page_SkillList/Wrap_Contents", "Btn_Arrow_R", SceneController.Page < SceneController.PageMax);
        ChangePagination("Pagination");
        // The skill grid is culled under Window_1, where the other grids use Wrap_Windows.
        ClipElementHorizontal("Window_1", "Element", -0.75f, 0.75f);
        break;
      case "Present":
        // Vertical lists keep rows from -0.6 to 0.75 of the display height active.
        ClipElementVertical("Wrap_Windows", "Element", -0.6f, 0.75f);
        break;
      case "OptionDeviceChange1":
        Utility.ExcludeUnsupportedCodeInputFieldText("Title_Password_W/InputField");
        Utility.ExcludeUnsupportedCodeInputFieldText("Title_PassSet_W/InputField");
        break;
      case "OptionNameChange":
        Utility.ExcludeUnsupportedCodeInputFieldText("Page_Option_Rename/Wrap_Contents/InputField");
        // The rename page uses the same SelectedString rule as NameRegist, with its change button
        // in place of Next.
        SceneController.SelectedString = Utility.GetInputFieldText("Page_Option_Rename/Wrap_Contents/InputField");
        Utility.ActivateGameObject("Page_Option_Rename/Wrap_Contents", "Btn_Henkou", SceneController.SelectedString != string.Empty);
        break;
      case "Friend":
        ClipElementVertical("Wrap_Windows", "Element", -0.6f, 0.75f);
        break;
      case "FriendApprove":
        ClipElementVertical("Wrap_Windows", "Element", -0.6f, 0.75f);
        break;
      case "FriendSearch":
        Utility.ExcludeUnsupportedCodeInputFieldText("InputField");
        // Send shows only while the search field is not empty.
        Utility.ActivateGameObject("Popup_FriendList_FriendSearch_ID/Wrap_Contetnts", "Btn_Send_Red", Utility.GetInputFieldText("InputField") != string.Empty);
        break;
      case "RankingWeekly":
        SceneController.RankingScrollPositionYOld = SceneController.RankingScrollPositionY;
        // The scroll position is the Wrap_Windows rect's y less half the view height. The value
        // from the frame before is kept to tell the scroll direction.
        SceneController.RankingScrollPositionY = Utility.GetGameObjectRectPositionY("Wrap_Contents/Wrap_Windows") - Utility.GetGameObjectRectHeight("Wrap_Contents") / 2;
        // The first pooled row shows the rank found 300 units above the current scroll position.
        int rankStart = GetRankFromPosition(SceneController.RankingScrollPositionY - 300);
        for (int i = 0; i < SceneController.RankingElementCount; i ++)
        {
          // Ranks below 1 or above RankingRankMax hide their row. rankStart still advances, so
          // each row keeps its own rank.
          if (rankStart >= 1 && rankStart <= SceneController.RankingRankMax)
          {
            SceneController.RankingObjectListElement[i].SetActive(true);
            // Rank 1 sits at y 0 and each later rank one offset lower.
            SceneController.RankingObjectListElement[i].transform.localPosition = new Vector3(0.0f, GetPositionFromRank(rankStart), 0.0f);
            switch (rankStart)
            {
              case 1:
                SceneController.RankingObjectListElementRank1[i].SetActive(true);
                SceneController.RankingObjectListElementRank2[i].SetActive(false);
                SceneController.RankingObjectListElementRank3[i].SetActive(false);
                SceneController.RankingObjectListElementRankX[i].SetActive(false);
                break;
              case 2:
                SceneController.RankingObjectListElementRank1[i].SetActive(false);
                SceneController.RankingObjectListElementRank2[i].SetActive(true);
                SceneController.RankingObjectListElementRank3[i].SetActive(false);
                SceneController.RankingObjectListElementRankX[i].SetActive(false);
                break;
              case 3:
                SceneController.RankingObjectListElementRank1[i].SetActive(false);
                SceneController.RankingObjectListElementRank2[i].SetActive(false);
                SceneController.RankingObjectListElementRank3[i].SetActive(true);
                SceneController.RankingObjectListElementRankX[i].SetActive(false);
                break;
              default:
                SceneController.RankingObjectListElementRank1[i].SetActive(false);
                SceneController.RankingObjectListElementRank2[i].SetActive(false);
                SceneController.RankingObjectListElementRank3[i].SetActive(false);
                SceneController.RankingObjectListElementRankX[i].SetActive(true);
                Utility.SetGameObjectText(SceneController.RankingObjectListElementRankXNumber[i], string.Format("{0:#,0}", rankStart));
                break;
            }
            // Loaded rows are read from RankingRegist by rank; the sub portrait falls back to the
            // placeholder.
            if (SceneController.RankingRegist.ContainsKey(rankStart) == true)
            {
              DBC_ranking ranking = SceneController.RankingRegist[rankStart];
              Utility.SetGameObjectText(SceneController.RankingObjectListElementName[i], ranking.name);
              Utility.SetGameObjectText(SceneController.RankingObjectListElementRank[i], ranking.level);
              Utility.SetGameObjectText(SceneController.RankingObjectListElementSkillName[i], CommonController.MasterSkills[ranking.skill_id + "01"][0]);
              Utility.SetGameObjectSkillIconSpriteB(SceneController.RankingObjectListElementSkillIcon[i], ranking.skill_id);
              Utility.SetGameObjectText(SceneController.RankingObjectListElementHighScore[i], string.Format("{0:#,0}", ranking.weekly_high_score));
              Utility.SetGameObjectCharacterSprite(SceneController.RankingObjectListElementSupporter1Icon[i], ranking.main_character_id);
              string characterId = ranking.sub_character_id;
              if (characterId == string.Empty)
              {
                characterId = "ch000000";
              }
              Utility.SetGameObjectCharacterSprite(SceneController.RankingObjectListElementSupporter2Icon[i], characterId);
            }
            else
            {
              // Ranks not loaded yet show question marks and placeholder art.
              Utility.SetGameObjectText(SceneController.RankingObjectListElementName[i], "????????????");
              Utility.SetGameObjectText(SceneController.RankingObjectListElementRank[i], "???");
              Utility.SetGameObjectText(SceneController.RankingObjectListElementSkillName[i], "????????");
              Utility.SetGameObjectSkillIconSpriteB(SceneController.RankingObjectListElementSkillIcon[i], "skl101");
              Utility.SetGameObjectText(SceneController.RankingObjectListElementHighScore[i], "????????");
              Utility.SetGameObjectCharacterSprite(SceneController.RankingObjectListElementSupporter1Icon[i], "ch000000");
              Utility.SetGameObjectCharacterSprite(SceneController.RankingObjectListElementSupporter2Icon[i], "ch000000");
              // Only one load is set while RankingLoadingStatus is 0. When the scroll position
              // grew since the last frame the target is rankStart + 24, capped at RankingRankMax;
              // otherwise rankStart - 25, raised to at least 1. rankStart 40 gives 64 or 15.
              if (SceneController.RankingLoadingStatus == 0)
              {
                SceneController.RankingLoadingStatus = 1;
                if (SceneController.RankingScrollPositionY > SceneController.RankingScrollPositionYOld)
                {
                  SceneController.RankingLoadingRank = rankStart + 24;
                  if (SceneController.RankingLoadingRank > SceneController.RankingRankMax)
                  {
                    SceneController.RankingLoadingRank = SceneController.RankingRankMax;
                  }
                }
                else
                {
                  SceneController.RankingLoadingRank = rankStart - 25;
                  if (SceneController.RankingLoadingRank < 1)
                  {
                    SceneController.RankingLoadingRank = 1;
                  }
                }
              }
            }
          }
          else
          {
            SceneController.RankingObjectListElement[i].SetActive(false);
          }
          rankStart ++;
        }
        break;
      case "GameSetUp":
        // Ticket counts are redrawn each frame as quantity less the ItemBorrow entry for the slot,
        // together with the selection highlight.
        for (int i = 0; i < 7; i ++)
        {
          DB_t_user_items item = ResponseGames.ItemArray[i];
          string prefix2 = string.Format("Btn_Case_Item_{0}", i + 1);
          Utility.ActivateGameObject(prefix2, "Bg_Ico_Case_Selected", ResponseGames.ItemSelected[i]);
          if (item.item_view_k == 2)
          {
            Utility.SetGameObjectText(prefix2 + "/Ico_Ticket/Num_General", item.quantity - SceneControllerGame.ItemBorrow[i]);
          }
        }
        break;
      case "StaminaOffer":
        ClipElementVertical("Wrap_Windows", "Element", -0.6f, 0.75f);
        break;
      case "GachaResultLevelUp":
        SetGachaResultLevelUpElement(false);
        break;
      case "GamePause":
        // The AI label shows the stored switch only in debugAI mode.
        if (CommonController.debugAI == true)
        {
          if (Preferences.AiSwitch == 0)
          {
            Utility.SetGameObjectText("Btn_AI/Text", "AI OFF");
          }
          else
          {
            Utility.SetGameObjectText("Btn_AI/Text", "AI ON");
          }
        }
        break;
      case "GameContinueConfirm":
        // The diamond count is refreshed every frame while the diamond route is shown.
        if (ResponseGamesStart.TUser.time_extend_count == 0)
        {
          Utility.SetGameObjectText("Parts_Time_Extention_Dia/Bg_Window_Br/Bg_NameBox/Num_General", string.Format("{0:#,0}", ResponseMypages.TUser.diamond));
        }
        break;
      case "GameResultCharacterExp":
        SetGameResultCharacterExpElement(false);
        break;
      case "GameResultSkillExp":
        SetGameResultSkillExpElement(false);
        break;
      case "GameResultScore":
        {
          // SceneController.Current's ModeTimer counts frames, so the result values count up over
          // 30 frames: at frame 15 the ratio is 0.5 and a score of 10000 shows 5,000.
          float ratio = SceneController.Current.ModeTimer / 30.0f;
          if (ratio > 1.0f)
          {
            ratio = 1.0f;
          }
          // A tick sound plays every third frame while the count-up is still running.
          if (ratio < 1.0f && SceneController.Current.ModeTimer % 3 == 0)
          {
            SoundController.PlayOneShot("se108");
          }
          prefix = "Page_Puzzle_Result/Wrap_Contents";
          Utility.SetGameObjectText(prefix + "/Wrap_Score_Result/Num_Result", string.Format("{0:#,0}", ResponseGamesResult.Result.PuzzleInfo.score * ratio));
          Utility.SetGameObjectText(prefix + "/Text_Result_DownCount/Num_General_1", string.Format("{0:#,0}", ResponseGamesResult.Result.PuzzleInfo.subjugation_bonus_value * ratio));
          Utility.SetGameObjectText(prefix + "/Text_AbiltyBonus/Num_General_2", string.Format("{0:#,0}", ResponseGamesResult.Result.PuzzleInfo.ability_bonus_value * ratio));
          Utility.SetGameObjectText(prefix + "/Text_itemBonus/Num_General_2", string.Format("{0:#,0}", ResponseGamesResult.Result.PuzzleInfo.item_bonus_value * ratio));
          Utility.SetGameObjectText(prefix + "/Ico_Exp/Text_Exp/Num_General_3", string.Format("{0:#,0}", ResponseGamesResult.Result.PuzzleInfo.user_exp * ratio));
          Utility.SetGameObjectText(prefix + "/Text_Coin/Num_General_3", string.Format("{0:#,0}", ResponseGamesResult.Result.PuzzleInfo.coin * ratio));
          Utility.SetGameObjectText(prefix + "/Text_HighScore_Weekly/Num_General_5", string.Format("{0:#,0}", ResponseGamesResult.Result.PuzzleInfo.weekly_high_score * ratio));
          Utility.SetGameObjectText(prefix + "/Text_HighScore_Past/Num_General_6", string.Format("{0:#,0}", ResponseGamesResult.Result.PuzzleInfo.high_score * ratio));
        }
        break;
      case "GameScoreBonusUp":
        SetGameScoreBonusUpElement(false);
        break;
    }
    return false;
  }

  private int LoopScrollVertical()
  {
    // Pooled rows that leave the view move a whole pool's length to the other end and take item
    // numbers count higher or lower. With 6 rows and a step of -100, a row above the top moves
    // down 600 and its number grows by 6. Returns 1 or -1 for the last move made, or 0.
    int rankRepositionStatus = 0;
    for (int i = 0; i < SceneController.LoopScrollElementCount; i ++)
    {
      int number = SceneController.LoopScrollElementNumber[i];
      Vector2 position = SceneController.LoopScrollElementTransform[i].position;
      while (position.y > UICamera.DisplayHeight / 2)
      {
        // The loop stops before a number would pass LoopScrollElementNumberMax, so rows at the end
        // of the list stay put.
        if (number > SceneController.LoopScrollElementNumberMax - SceneController.LoopScrollElementCount)
        {
          break;
        }
        number += SceneController.LoopScrollElementCount;
        position.y += SceneController.LoopScrollElementFeed.y * SceneController.LoopScrollElementCount;
        rankRepositionStatus = 1;
      }
      while (position.y < - UICamera.DisplayHeight / 2)
      {
        // The loop stops before a number would drop below LoopScrollElementNumberMin.
        if (number < SceneController.LoopScrollElementNumberMin + SceneController.LoopScrollElementCount)
        {
          break;
        }
        number -= SceneController.LoopScrollElementCount;
        position.y -= SceneController.LoopScrollElementFeed.y * SceneController.LoopScrollElementCount;
        rankRepositionStatus = -1;
      }
      SceneController.LoopScrollElementNumber[i] = number;
      SceneController.LoopScrollElementTransform[i].position = position;
    }
    return rankRepositionStatus;
  }
  
  public static void SupporterListInitialize(bool first)
  {
    // Back shows only when the current controller has a return mode.
    Utility.ActivateGameObject("Page_Support/Wrap_PageTitle", "Btn_Back", SceneController.Current.ModeReturn != string.Empty);
    // The list is sorted with index 0 as the remembered entry before the default is searched.
    SortCharacterList(ResponseSupporters.TUserChara, 0, SceneController.CharacterListSortCondition, SceneController.CharacterListSortDirection);
    int arrayDefaultNumber = 0;
    // The default selection is the first entry matching the current main supporter, or 0 when none
    // matches.
    for (int i = 0; i < ResponseSupporters.TUserChara.Count; i ++)
    {
      if (ResponseSupporters.TUserChara[i].character_id == ResponseSupporters.TUserSupporter.main_character_id)
      {
        arrayDefaultNumber = i;
        break;
      }
    }
    // Opened from a tapped supporter, the list selects that character instead.
    if (SceneController.DefaultCharacterId != string.Empty) arrayDefaultNumber = SupporterListFirstSort(arrayDefaultNumber);
    // Only the first call builds the 2 by 3 grid; later calls redraw the grid that already exists.
    if (first == true)
    {
      MultiplyObjectGrid(
        "Page_Support/Wrap_Contents/ScrollView/Wrap_Windows",
        "Btn_ch001001",
        "Btn_ch001002",
        "Element", 2, 3, ResponseSupporters.TUserChara.Count, arrayDefaultNumber);
      for (int i = 0; i < ResponseSupporters.TUserChara.Count; i ++)
      {
        // Every element button is turned off after the grid is built.
        SceneController.Current.ActivateButton(SceneController.GridObjectList[i], false);
      }
    }
    SupporterListGridChange(ResponseSupporters.TUserChara, ResponseSupporters.TUserSupporter.main_character_id, ResponseSupporters.TUserSupporter.sub_character_id, true);
    if (first == true)
    {
      MultiplyPagination("Pagenation_01", "Pagenation_02", "Pagination");
    }
    ChangePagination("Pagination");
    // When Element0 has a reset button, the earlier Btn_Reset and Btn_Reset_1 registrations are
    // removed and this one is registered instead.
    GameObject button = GameObject.Find("Element0/Btn_Reset");
    if (button != null)
    {
      SceneController.Current.RemoveButton("Btn_Reset");
      SceneController.Current.RemoveButton("Btn_Reset_1");
      SceneController.Current.RegistButton(button);
    }
    // The level-up animation is hidden whenever the list is drawn.
    Utility.ActivateGameObject("Page_Support", "Chara_Lv_Anim", false);
  }

  public static void SupporterListSkillInitialize(DB_t_user_skills skill)
  {
    // The skill supporter grid always rebuilds, starts on element 0, and turns off every element
    // button.
    MultiplyObjectGrid(
      "Page_SkillFavarit/Wrap_Contents/ScrollView/Wrap_Windows",
      "Btn_ch001001",
      "Btn_ch001002",
      "Element", 2, 3, ResponseSupporters.TUserChara.Count, 0);
    for (int i = 0; i < ResponseSupporters.TUserChara.Count; i ++)
    {
      SceneController.Current.ActivateButton(SceneController.GridObjectList[i], false);
    }
    SupporterListSkillGridChange(ResponseSupporters.TUserChara, true);
    MultiplyPagination("Pagenation_01", "Pagenation_02", "Pagination");
    ChangePagination("Pagination");
    Utility.ActivateGameObject("Page_SkillFavarit/Wrap_Skill_Propaty/Bg_PropatyBox_1/Parts_Gauge_Skill_Lv_Enable", "Fx_Gauge_Fire", false);
    // The detail key is the skill type id followed by the level padded to two digits, and columns
    // 0, 1 and 2 go to the name, detail and range texts.
    string skillId = string.Format("{0}{1:00}", skill.skill_type_id, skill.skill_level);
    string baseName = "Page_SkillFavarit/Wrap_Skill_Propaty/Bg_PropatyBox_1";
    Utility.SetGameObjectSkillIconSpriteB("Bg_Skill/Ico_Skill", skill.skill_type_id);
    Utility.SetGameObjectSkillThumbnail("Parts_Skill_Thum/skl101T", skill.skill_type_id);
    Utility.SetGameObjectText("Bg_Skill/Text_Skillname_Name", CommonController.MasterSkills[skillId][0]);
    Utility.SetGameObjectText("Bg_Skill/Text_Skillname_Detail", CommonController.MasterSkills[skillId][1]);
    Utility.SetGameObjectText("Bg_Radius/Text_EffectRange_Caption", CommonController.MasterSkills[skillId][2]);
    Utility.SetGameObjectText("Bg_PropatyBox_1/Num_General", skill.skill_level);
    Utility.SetGameObjectText("Bg_PropatyBox_1/Num_General_Max", skill.skill_max_level);
    bool flag = true;
    if (flag == true)
    {
      Utility.ActivateGameObject(baseName, "Parts_Gauge_Skill_Lv_Disable", true);
      Utility.ActivateGameObject(baseName, "Parts_Gauge_Skill_Lv_Enable", false);
      Utility.SetGameObjectFillAmount("Parts_Gauge_Skill_Lv_Disable/Gauge_Orange", skill.skill_exp);
      Utility.ActivateGameObject(baseName, "Parts_Gauge_Skill_Lv_Disable/Text_Lv_MAX", skill.skill_level == skill.skill_max_level);
    }
    else
    {
      Utility.ActivateGameObject(baseName, "Parts_Gauge_Skill_Lv_Disable", false);
      Utility.ActivateGameObject(baseName, "Parts_Gauge_Skill_Lv_Enable", true);
      Utility.SetGameObjectFillAmount("Parts_Gauge_Skill_Lv_Enable/Gauge_Orange", skill.skill_exp);
      Utility.ActivateGameObject(baseName, "Parts_Gauge_Skill_Lv_Enable/Text_Lv_MAX", skill.skill_level == skill.skill_max_level);
    }
  }

  //-------------------------------------------------------------------------
  //-------------------------------------------------------------------------
  public static void CharacterListInitialize(bool first)
  {
    // The character list is sorted by the current condition and direction before the default
    // selection is looked up.
    SortCharacterList(ResponseOptionsGetCharaList.TUserChara, 0, SceneController.CharacterListSortCondition, SceneController.CharacterListSortDirection);
    int arrayDefaultNumber = 0;
    // A requested character becomes the default selection once, and the request is cleared, so
    // later redraws start at 0 unless a new id is set.
    if (SceneController.DefaultCharacterId != string.Empty)
    {
      for (int i = 0; i < ResponseOptionsGetCharaList.TUserChara.Count; i ++)
      {
        if (ResponseOptionsGetCharaList.TUserChara[i].character_id == SceneController.DefaultCharacterId)
        {
          arrayDefaultNumber = i;
          SceneController.DefaultCharacterId = string.Empty;
          break;
        }
      }
    }
    // As in the supporter list, only the first call builds the grid and page dots.
    if (first == true)
    {
      MultiplyObjectGrid(
        "Page_CharaList/Wrap_Contents/ScrollView/Wrap_Windows",
        "Btn_ch001001",
        "Btn_ch001002",
        "Element", 2, 3, ResponseOptionsGetCharaList.TUserChara.Count, arrayDefaultNumber);
    }
    CharacterListGridChange(ResponseOptionsGetCharaList.TUserChara, true);
    if (first == true)
    {
      MultiplyPagination("Pagenation_01", "Pagenation_02", "Pagination");
    }
    ChangePagination("Pagination");
    Utility.ActivateGameObject("Page_CharaList", "Chara_Lv_Anim", false);
  }

  //-------------------------------------------------------------------------
  public static int SupporterListFirstSort(int currentNumber)
  {
    // The list is sorted again and the index of DefaultCharacterId is returned, or 0 when it is
    // empty or not found. A match clears the id so it applies only once.
    SortCharacterList(ResponseSupporters.TUserChara, currentNumber, SceneController.CharacterListSortCondition, SceneController.CharacterListSortDirection);
    int number = 0;
    if (SceneController.DefaultCharacterId != string.Empty)
    {
      for (int i = 0; i < ResponseSupporters.TUserChara.Count; i ++)
      {
        if (ResponseSupporters.TUserChara[i].character_id == SceneController.DefaultCharacterId)
        {
          number = i;
          SceneController.DefaultCharacterId = string.Empty;
          break;
        }
      }
    }
    return number;
  }

  //-------------------------------------------------------------------------
  public static int SortCharacterList(List<DB_t_user_characters> characterList, int currentNumber, int sortCondition, int sortDirection)
  {
    /* キャラクタ一覧更新前にカレントのキャラクタを記憶 */
    DB_t_user_characters current = characterList[currentNumber];
    // The element at currentNumber is remembered before sorting, so currentNumber must be a valid
    // index and the list must not be empty. Condition 0 sorts by name, 1 by level and 2 by skill
    // level; other values leave the order as it is.
    switch (sortCondition)
    {
      case 0:
        SortCharacterListByName(characterList, sortDirection);
        break;
      case 1:
        SortCharacterListByLevel(characterList, sortDirection);
        break;
      case 2:
        SortCharacterListBySkillLevel(characterList, sortDirection);
        break;
    }
    // The new index of the remembered entry is found by id. The scan does not stop, so if an id
    // appears twice the last match wins.
    int number = 0;
    foreach (DB_t_user_characters character in characterList)
    {
      if (character.character_id == current.character_id)
      {
        currentNumber = number;
      }
      number ++;
    }
    return currentNumber;
  }

  //-------------------------------------------------------------------------
  public static void SortCharacterListByName(List<DB_t_user_characters> characterList, int direction)
  {
    bool sortable;
    // A bubble sort where RemoveAt followed by Insert swaps two neighbours in place. Ascending [3,
    // 1, 2] by nameSequence becomes [1, 2, 3] after two passes.
    for (int i = 0; i < characterList.Count - 1; i ++)
    {
      for (int j = 0; j < characterList.Count - 1 - i; j ++)
      {
        sortable = characterList[j].nameSequence > characterList[j + 1].nameSequence;
        // Direction 1 negates the test, which turns the order into descending.
        if (direction == 1)
        {
          sortable = ! sortable;
        }
        if (sortable == true)
        {
          DB_t_user_characters temp = characterList[j + 1];
          characterList.RemoveAt(j + 1);
          characterList.Insert (j, temp);
        }
      }
    }
  }

  //-------------------------------------------------------------------------
  public static void SortCharacterListByLevel(List<DB_t_user_characters> characterList, int direction)
  {
    // The list is sorted by name first. The ascending level pass swaps only on a strictly higher
    // level, so equal levels keep their name order.
    SortCharacterListByName(characterList, direction);
    bool sortable;
    for (int i = 0; i < characterList.Count - 1; i ++)
    {
      for (int j = 0; j < characterList.Count - 1 - i; j ++)
      {
        sortable = characterList[j].level > characterList[j + 1].level;
        if (direction == 1)
        {
          sortable = ! sortable;
        }
        if (sortable == true)
        {
          DB_t_user_characters temp = characterList[j + 1];
          characterList.RemoveAt(j + 1);
          characterList.Insert (j, temp);
        }
      }
    }
  }

  //-------------------------------------------------------------------------
  public static void SortCharacterListBySkillLevel(List<DB_t_user_characters> characterList, int direction)
  {
    // This follows the same two-stage rule as SortCharacterListByLevel, using special_skill_level
    // as the second key.
    SortCharacterListByName(characterList, direction);
    bool sortable;
    for (int i = 0; i < characterList.Count - 1; i ++)
    {
      for (int j = 0; j < characterList.Count - 1 - i; j ++)
      {
        sortable = characterList[j].special_skill_level > characterList[j + 1].special_skill_level;
        if (direction == 1)
        {
          sortable = ! sortable;
        }
        if (sortable == true)
        {
          DB_t_user_characters temp = characterList[j + 1];
          characterList.RemoveAt(j + 1);
          characterList.Insert (j, temp);
        }
      }
    }
  }

  //-------------------------------------------------------------------------
  public static void SupporterListGridChange(List<DB_t_user_characters> characterList, string mainCharacterId, string subCharacterId, bool updateAll)
  {
    // Main and sub portraits are drawn at the top before the grid rows.
    Utility.SetGameObjectCharacterSprite("Page_Support/Wrap_Chara/Support1/Btn_Chara_Img_Human/ch001001/Img", mainCharacterId);
    Utility.ActivateGameObject("Page_Support/Wrap_Chara/Support1", "Btn_Lock_Base", false);
    // subExists is true when the sub id is empty, so the switch and cancel buttons show only while
    // a sub character is set, and an empty sub id shows the placeholder.
    bool subExists = subCharacterId == string.Empty;
    Utility.ActivateGameObject("Page_Support/Wrap_Chara_Propaty/Bg_PropatyBox_1", "Btn_Switch", !subExists);
    Utility.ActivateGameObject("Page_Support/Wrap_Chara/Support2", "Btn_Cancel", !subExists);
    if (subExists == true)
    {
      subCharacterId = "ch000000";
    }
    Utility.SetGameObjectCharacterSprite("Page_Support/Wrap_Chara/Support2/Btn_Chara_Img_Human/ch001001/Img", subCharacterId);
    Utility.ActivateGameObject("Page_Support/Wrap_Chara/Support2", "Btn_Lock_Base", false);
    GameObject grid = SceneController.GridParentObject;
    for (int i = 0; i < characterList.Count; i ++)
    {
      DB_t_user_characters character = characterList[i];
      string name = "Element" + i;
      GameObject element = SceneController.GridObjectList[i];
      // Each element is switched on for the writes and set back to its earlier state afterwards,
      // so the culling done by ClipElementHorizontal is kept.
      bool active = element.activeSelf;
      element.SetActive(true);
      if (updateAll == true)
      {
        Utility.SetGameObjectCharacterSprite(name + "/ch001001/Img", character.character_id);
        Utility.SetGameObjectCharacterNameSprite(name + "/ch001001a/Name_ch001001a", character.character_id);
        // Conditions 0 and 1 show level and score; condition 2 replaces the score with the skill
        // level.
        switch (SceneController.CharacterListSortCondition)
        {
          case 0:
          case 1:
            Utility.ActivateGameObject(name, "Bg_Chara_Lv", true);
            Utility.ActivateGameObject(name, "Bg_Score", true);
            Utility.ActivateGameObject(name, "Bg_Skill_Lv", false);
            Utility.SetGameObjectText(name + "/Bg_Chara_Lv/Bg_Lv/Num_General", character.level);
            Utility.SetGameObjectText(name + "/Bg_Chara_Lv/Bg_Lv/Num_General (1)", character.level_max);
            Utility.SetGameObjectText(name + "/Bg_Score/Num_General", character.score);
            break;
          case 2:
            Utility.ActivateGameObject(name, "Bg_Chara_Lv", true);
            Utility.ActivateGameObject(name, "Bg_Score", false);
            Utility.ActivateGameObject(name, "Bg_Skill_Lv", true);
            Utility.SetGameObjectText(name + "/Bg_Chara_Lv/Bg_Lv/Num_General", character.level);
            Utility.SetGameObjectText(name + "/Bg_Chara_Lv/Bg_Lv/Num_General (1)", character.level_max);
            Utility.SetGameObjectText(name + "/Bg_Skill_Lv/Bg_Lv/Num_General", character.special_skill_level);
            Utility.SetGameObjectText(name + "/Bg_Skill_Lv/Bg_Lv/Num_General (1)", character.max_special_skill_level);
            break;
        }
      }
      // Both markers are cleared before the main and sub characters are marked again.
      Utility.ActivateGameObject(name, "Bg_Characoma_Selected", false);
      Utility.ActivateGameObject(name, "Bg_Characoma_Seted", false);

      // A level_limit_flg of 1 locks the row and also shows the lock badge, with the release cost,
      // on the matching portrait slot.
      bool isLocked = character.level_limit_flg == 1;

      // Main and sub marks share one marker object and differ only in the label sprite.
      if (character.character_id == mainCharacterId)
      {
        Utility.ActivateGameObject(name, "Bg_Characoma_Seted", true);
        Utility.SetGameObjectSpriteIG(name + "/Bg_Characoma_Seted/Img_Support_1/Img_Text", "cr_text_000", "supporter_chara_list_window_0_label_text_1");
        Utility.ActivateGameObject("Page_Support/Wrap_Chara/Support1", "Btn_Lock_Base", isLocked);
        if (isLocked == true)
        {
          Utility.SetGameObjectText("Page_Support/Wrap_Chara/Support1/Btn_Lock_Base/Txt_Lock_Num", string.Format("{0:#,0}", character.level_limit_release));
        }
      }
      if (character.character_id == subCharacterId)
      {
        Utility.ActivateGameObject(name, "Bg_Characoma_Seted", true);
        Utility.SetGameObjectSpriteIG(name + "/Bg_Characoma_Seted/Img_Support_1/Img_Text", "cr_text_000", "supporter_chara_list_window_0_label_text_2");
        Utility.ActivateGameObject("Page_Support/Wrap_Chara/Support2", "Btn_Lock_Base", isLocked);
        if (isLocked == true)
        {
          Utility.SetGameObjectText("Page_Support/Wrap_Chara/Support2/Btn_Lock_Base/Txt_Lock_Num", string.Format("{0:#,0}", character.level_limit_release));
        }
      }
      Utility.ActivateGameObject(name, "Img_Lock", isLocked);
      Utility.ActivateGameObject(name, "Ico_New", false);
      element.SetActive(active);
    }
  }
  
  //-------------------------------------------------------------------------
  public static void SupporterListSkillGridChange(List<DB_t_user_characters> characterList, bool updateAll)
  {
    // Rows are redrawn with level and skill level. The main and sub supporters get marker labels,
    // and selection, lock and new icons are cleared.
    GameObject grid = SceneController.GridParentObject;
    for (int i = 0; i < characterList.Count; i ++)
    {
      DB_t_user_characters character = characterList[i];
      string name = "Element" + i;
      GameObject element = SceneController.GridObjectList[i];
      bool active = element.activeSelf;
      element.SetActive(true);
      if (updateAll == true)
      {
        Utility.SetGameObjectCharacterSprite(name + "/ch001001/Img", character.character_id);
        Utility.SetGameObjectCharacterNameSprite(name + "/ch001001a/Name_ch001001a", character.character_id);
        Utility.ActivateGameObject(name, "Bg_Chara_Lv", true);
        Utility.ActivateGameObject(name, "Bg_Skill_Lv", true);
        Utility.SetGameObjectText(name + "/Bg_Chara_Lv/Bg_Lv/Num_General", character.level);
        Utility.SetGameObjectText(name + "/Bg_Chara_Lv/Bg_Lv/Num_General (1)", character.level_max);
        Utility.SetGameObjectText(name + "/Bg_Skill_Lv/Bg_Lv/Num_General", character.special_skill_level);
        Utility.SetGameObjectText(name + "/Bg_Skill_Lv/Bg_Lv/Num_General (1)", character.max_special_skill_level);
      }
      if (character.character_id == ResponseSupporters.TUserSupporter.main_character_id)
      {
        Utility.ActivateGameObject(name, "Bg_Characoma_Seted", true);
        Utility.SetGameObjectSpriteIG(name + "/Bg_Characoma_Seted/Img_Support_1/Img_Text", "cr_text_000", "supporter_chara_list_window_0_label_text_1");
      }
      else if (character.character_id == ResponseSupporters.TUserSupporter.sub_character_id)
      {
        Utility.ActivateGameObject(name, "Bg_Characoma_Seted", true);
        Utility.SetGameObjectSpriteIG(name + "/Bg_Characoma_Seted/Img_Support_1/Img_Text", "cr_text_000", "supporter_chara_list_window_0_label_text_2");
      }
      else
      {
        Utility.ActivateGameObject(name, "Bg_Characoma_Seted", false);
      }
      Utility.ActivateGameObject(name, "Bg_Characoma_Selected", false);
      Utility.ActivateGameObject(name, "Img_Lock", false);
      Utility.ActivateGameObject(name, "Ico_New", false);
      element.SetActive(active);
    }
  }

  //-------------------------------------------------------------------------
  public static void CharacterListGridChange(List<DB_t_user_characters> characterList, bool updateAll)
  {
    // Like the supporter grid, but the row at SceneController.Grid also fills the detail panel.
    GameObject grid = SceneController.GridParentObject;
    for (int i = 0; i < characterList.Count; i ++)
    {
      DB_t_user_characters character = characterList[i];
      string name = "Element" + i;
      GameObject element = SceneController.GridObjectList[i];
      bool active = element.activeSelf;
      element.SetActive(true);
      if (updateAll == true)
      {
        Utility.SetGameObjectCharacterSprite(name + "/ch001001/Img", character.character_id);
        Utility.SetGameObjectCharacterNameSprite(name + "/ch001001a/Name_ch001001a", character.character_id);
        switch (SceneController.CharacterListSortCondition)
        {
          case 0:
          case 1:
            Utility.ActivateGameObject(name, "Bg_Chara_Lv", true);
            Utility.ActivateGameObject(name, "Bg_Score", true);
            Utility.ActivateGameObject(name, "Bg_Skill_Lv", false);
            Utility.SetGameObjectText(name + "/Bg_Chara_Lv/Bg_Lv/Num_General", character.level);
            Utility.SetGameObjectText(name + "/Bg_Chara_Lv/Bg_Lv/Num_General (1)", character.level_max);
            Utility.SetGameObjectText(name + "/Bg_Score/Num_General", character.score);
            break;
          case 2:
            Utility.ActivateGameObject(name, "Bg_Chara_Lv", true);
            Utility.ActivateGameObject(name, "Bg_Score", false);
            Utility.ActivateGameObject(name, "Bg_Skill_Lv", true);
            Utility.SetGameObjectText(name + "/Bg_Chara_Lv/Bg_Lv/Num_General", character.level);
            Utility.SetGameObjectText(name + "/Bg_Chara_Lv/Bg_Lv/Num_General (1)", character.level_max);
            Utility.SetGameObjectText(name + "/Bg_Skill_Lv/Bg_Lv/Num_General", character.special_skill_level);
            Utility.SetGameObjectText(name + "/Bg_Skill_Lv/Bg_Lv/Num_General (1)", character.max_special_skill_level);
            break;
        }
      }
      // The row matching Grid gets the selected frame and fills the detail panel.
      bool active2 = i == SceneController.Grid;
      Utility.ActivateGameObject(name, "Bg_Characoma_Selected", active2);
      if (active2 == true)
      {
        // new_flg is cleared on the data itself, so the new icon for this character stays hidden
        // on later redraws.
        character.new_flg = 0;
        Utility.SetGameObjectCharacterSprite(
          "Page_CharaList/Wrap_Chara/Support1/Parts_Chara_Img_Human/ch001001/Img",
          character.character_id);
        Utility.SetGameObjectCharacterNameSprite(
          "Page_CharaList/Wrap_Chara_Propaty/Name_ch001001a",
          character.character_id);
        string prefix = "Page_CharaList/Wrap_Chara_Propaty/Bg_PropatyBox_1";
        Utility.SetGameObjectText(prefix + "/Ico_Chara_Lv/Num_General_Now", character.level);
        Utility.SetGameObjectText(prefix + "/Ico_Chara_Lv/Num_General_Max", character.level_max);
        Utility.SetGameObjectFillAmount(prefix + "/Parts_Gauge_Chara_Lv/Gauge_Red", character.level_exp);
        Utility.ActivateGameObject(prefix, "Parts_Gauge_Chara_Lv/Text_Lv_MAX", character.level == character.level_max && character.level_exp == 100);
        Utility.SetGameObjectText(prefix + "/Ico_Score/Num_General", character.score);
        Utility.SetGameObjectSkillIconSpriteB(prefix + "/Text_Skill_Specialty/skl101nw/Ico_Skill", character.skill_type_id);
        Utility.SetGameObjectText(prefix + "/Text_Skill_Specialty/skl101nw/Text_Skillname_Caption",
          CommonController.MasterSkills[string.Format("{0}{1:00}", character.skill_type_id, character.special_skill_level)][0]);
        Utility.SetGameObjectText(prefix + "/Ico_Favorite_Skill/Num_General_Now", character.special_skill_level);
        Utility.SetGameObjectText(prefix + "/Ico_Favorite_Skill/Num_General_Max", character.max_special_skill_level);
        Utility.SetGameObjectFillAmount(prefix + "/Parts_Gauge_Skill_Lern/Gauge_Yellow", character.special_skill_level_exp);
        Utility.ActivateGameObject(prefix, "Parts_Gauge_Skill_Lern/Text_Lv_MAX", character.special_skill_level == character.max_special_skill_level && character.special_skill_level_exp == 100);
        prefix = "Page_CharaList/Wrap_Chara_Propaty/Bg_PropatyBox_2";
        // Up to two ability parts show; those past the character's ability count are hidden.
        for (int j = 0; j < 2; j ++)
        {
          string objectName = "Parts_AbilityText_" + (j + 1);
          if (j < character.AbilityArray.Count)
          {
            Utility.ActivateGameObject(prefix, objectName, true);
            DBC_ability ability = character.AbilityArray[j];
            Utility.SetGameObjectAbilityIcon(prefix + "/" + objectName + "/Bg_Skill/Skill_Name_W/skl101nw/Ico_Skill", ability.ability_type_id);
            Utility.SetGameObjectText(prefix + "/" + objectName + "/Bg_Skill/Num_General_Orange", ability.ability_level);
            Utility.SetGameObjectText(prefix + "/" + objectName + "/Bg_Skill/Num_General", ability.ability_max_level);
            Utility.SetGameObjectText(prefix + "/" + objectName + "/Text", CommonController.MasterAbilities[string.Format("{0}_{1:00}", ability.ability_id, ability.ability_level)][0]);
          }
          else
          {
            Utility.ActivateGameObject(prefix, objectName, false);
          }
        }
      }
      Utility.ActivateGameObject(name, "Img_Lock", false);
      Utility.ActivateGameObject(name, "Ico_New", character.new_flg != 0);
      element.SetActive(active);
    }
  }

  //-------------------------------------------------------------------------
  public static void TitanListGridChange(bool updateAll)
  {
    GameObject grid = SceneController.GridParentObject;
    // An empty titan list hides the large image, name, count and info button, and draws no rows.
    if (ResponseOptionsSubjugationDetail.Titan.Count == 0)
    {
      Utility.ActivateGameObject("Wrap_Chara/Parts_Chara_Img_T_14/ch901001_big", "Img", false);
      Utility.ActivateGameObject("Wrap_Titan_Propaty/Bg_PropatyBox_1/Text_TitanName/Parts_CharaName_T_10/ch901001a", "Name_ch901001a", false);
      Utility.ActivateGameObject("Text_Titan_Attack_Count", "Num_General", false);
      Utility.ActivateGameObject("Wrap_Chara", "Btn_Chara_Info", false);
      return;
    }
    for (int i = 0; i < ResponseOptionsSubjugationDetail.Titan.Count; i ++)
    {
      DBC_titanRecord titanRecord = ResponseOptionsSubjugationDetail.Titan[i];
      string name = "Element" + i;
      GameObject element = SceneController.GridObjectList[i];
      bool active = element.activeSelf;
      element.SetActive(true);
      bool selected = i == SceneController.Grid;
      // A titan with view_flg 0 shows the not-acquired cover in place of its button.
      bool acquisition = titanRecord.view_flg != 0;
      Utility.ActivateGameObject(name, "Btn_ch901001/Titan_SeleCted", selected);
      if (updateAll == true)
      {
        Utility.ActivateGameObject(name, "Btn_ch901001", acquisition);
        Utility.ActivateGameObject(name, "N_Get", !acquisition);
        if (acquisition == true)
        {
          Utility.SetGameObjectTitanSpriteThumbnail(name + "/Btn_ch901001", titanRecord.titan_id);
          Utility.SetGameObjectTitanNameSprite(name + "/Btn_ch901001/ch901001a/Name_ch901001a", titanRecord.titan_id);
        }
      }
      // The detail panel updates only when the selected titan has been acquired, so it otherwise
      // keeps what it showed before.
      if (i == SceneController.Grid && acquisition == true)
      {
        Utility.SetGameObjectTitanSprite("Wrap_Chara/Parts_Chara_Img_T_14/ch901001_big/Img", titanRecord.titan_id);
        Utility.SetGameObjectTitanNameSprite("Wrap_Titan_Propaty/Bg_PropatyBox_1/Text_TitanName/Parts_CharaName_T_10/ch901001a/Name_ch901001a", titanRecord.titan_id);
        Utility.SetGameObjectText("Text_Titan_Attack_Count/Num_General", titanRecord.subjugation_count);
        Utility.ActivateGameObject("Page_Performance_TitanList/Wrap_Titan_Propaty/Bg_PropatyBox_1", "Text_Titan_Score", true);
        Utility.SetGameObjectText("Page_Performance_TitanList/Wrap_Titan_Propaty/Bg_PropatyBox_1/Text_Titan_Score/Num_General", titanRecord.score);
      }
      element.SetActive(active);
    }
  }

  //-------------------------------------------------------------------------
  private static void SkillListMaskUnreleasedButton()
  {
    // Skills with release_flg 0 have the button at the same index in GridObjectList turned off.
    for (int i = 0; i < ResponseSkillsGetList.SkillArray.Count; i ++)
    {
      DB_t_user_skills skill = ResponseSkillsGetList.SkillArray[i];
      if (skill.release_flg == 0)
      {
        SceneController.Current.ActivateButton(SceneController.GridObjectList[i], false);
      }
    }
  }
  
  //-------------------------------------------------------------------------
  public static DB_t_user_characters FindSupporter(string characterId)
  {
    // This is a linear search by character id. When no entry matches, the index equals Count and
    // the list indexer throws ArgumentOutOfRangeException, so the id must be in the list.
    int arrayNumber = 0;
    for (; arrayNumber < ResponseSupporters.TUserChara.Count; arrayNumber ++)
    {
      if (ResponseSupporters.TUserChara[arrayNumber].character_id == characterId)
      {
        break;
      }
    }
    return ResponseSupporters.TUserChara[arrayNumber];
  }

  //-------------------------------------------------------------------------
  public static void SkillListGridChange(bool updateAll)
  {
    // Rows are found under Window_1 with Transform.Find, which also finds inactive children, so
    // culled rows can still be reached.
    GameObject grid = GameObject.Find("Window_1");
    for (int i = 0; i < ResponseSkillsGetList.SkillArray.Count; i ++)
    {
      DB_t_user_skills skill = ResponseSkillsGetList.SkillArray[i];
      // The skill key is the type id followed by the level padded to two digits, so level 3 adds
      // "03".
      string skillId = string.Format("{0}{1:00}", skill.skill_type_id, skill.skill_level);
      string name = "Element" + i;
      GameObject element = grid.transform.Find(name).gameObject;
      bool active = element.activeSelf;
      element.SetActive(true);
      bool selected = i == SceneController.Grid;
      bool set = skill.set_flg != 0;
      bool unreleased = skill.release_flg == 0;
      // A skill_open_level other than 0 marks an unreleased skill as known.
      bool known = skill.skill_open_level != 0;
      Utility.ActivateGameObject(name, "Bg_Skillcoma_Selected", selected);
      Utility.ActivateGameObject(name, "Bg_Skillcoma_Seted", set);
      if (updateAll == true)
      {
        // An unreleased known skill shows its open level, an unreleased unknown skill shows the
        // unknown cover, and a released skill shows its icon, name and level.
        Utility.ActivateGameObject(name, "Skillcoma_Unmastery", unreleased && known);
        Utility.ActivateGameObject(name, "Skillcoma_Unknown", unreleased && ! known);
        Utility.ActivateGameObject(name, "Ico_Skill_Lv", ! unreleased);
        Utility.ActivateGameObject(name, "skl101B", ! unreleased);
        Utility.ActivateGameObject(name, "skl101now", ! unreleased);
      }
      if (unreleased == true)
      {
        if (known == true)
        {
          Utility.SetGameObjectText(name + "/Skillcoma_Unmastery/Text_Skill_Rank_Get/Text", skill.skill_open_level);
        }
      }
      else
      {
        Utility.SetGameObjectSkillIconSpriteB(name + "/skl101B", skill.skill_type_id);
        Debug.Log("!!!!!!!!!!!!!!!" + skillId);
        Utility.SetGameObjectText(name + "/skl101now/Text_Skillname_Caption", CommonController.MasterSkills[skillId][0]);
        Utility.SetGameObjectText(name + "/Ico_Skill_Lv/Num_General", skill.skill_level);
        Utility.SetGameObjectText(name + "/Ico_Skill_Lv/Text", "/" + skill.skill_max_level);
        bool flag = true;
        if (flag == true)
        {
          Utility.ActivateGameObject(name, "Ico_Skill_Lv/Parts_Gauge_Skill_Lv_Disable", true);
          Utility.ActivateGameObject(name, "Ico_Skill_Lv/Parts_Gauge_Skill_Lv_Enable", false);
          Utility.SetGameObjectFillAmount(name + "/Ico_Skill_Lv/Parts_Gauge_Skill_Lv_Disable/Gauge_Orange", skill.skill_exp);
          Utility.ActivateGameObject(name, "Ico_Skill_Lv/Parts_Gauge_Skill_Lv_Disable/Text_Lv_MAX", skill.skill_level == skill.skill_max_level);
        }
        else
        {
          Utility.ActivateGameObject(name, "Ico_Skill_Lv/Parts_Gauge_Skill_Lv_Disable", false);
          Utility.ActivateGameObject(name, "Ico_Skill_Lv/Parts_Gauge_Skill_Lv_Enable", true);
          Utility.SetGameObjectFillAmount(name + "/Ico_Skill_Lv/Parts_Gauge_Skill_Lv_Enable/Gauge_Orange", skill.skill_exp);
          Utility.ActivateGameObject(name, "Ico_Skill_Lv/Parts_Gauge_Skill_Lv_Enable/Text_Lv_MAX", skill.skill_level == skill.skill_max_level);
        }
      }
      
      if (selected == true)
      {
        // The selected skill's new flag is cleared on the data, and the detail panel shows either
        // the set button or the setting mark by set_flg.
        skill.new_flg = 0;
        string prefix = "Page_SkillList/Wrap_Skill_Propaty/Bg_PropatyBox_1";
        Utility.SetGameObjectSkillIconSpriteB("Bg_Skill/Ico_Skill", skill.skill_type_id);
        Utility.SetGameObjectSkillThumbnail("Parts_Skill_Thum/skl101T", skill.skill_type_id);
        Utility.SetGameObjectText("Bg_Skill/Text_Skillname_Name", CommonController.MasterSkills[skillId][0]);
        Utility.SetGameObjectText("Bg_Skill/Text_Skillname_Detail", CommonController.MasterSkills[skillId][1]);
        Utility.SetGameObjectText("Bg_Radius/Text_EffectRange_Caption", CommonController.MasterSkills[skillId][2]);
        Utility.SetGameObjectText("Bg_PropatyBox_1/Num_General", skill.skill_level);
        Utility.SetGameObjectText("Bg_PropatyBox_1/Num_General_Max", skill.skill_max_level);
        bool flag = true;
        if (flag == true)
        {
          Utility.ActivateGameObject(prefix, "Parts_Gauge_Skill_Lv_Disable", true);
          Utility.ActivateGameObject(prefix, "Parts_Gauge_Skill_Lv_Enable", false);
          Utility.SetGameObjectFillAmount("Parts_Gauge_Skill_Lv_Disable/Gauge_Orange", skill.skill_exp);
          Utility.ActivateGameObject(prefix, "Parts_Gauge_Skill_Lv_Disable/Text_Lv_MAX", skill.skill_level == skill.skill_max_level);
        }
        else
        {
          Utility.ActivateGameObject(prefix, "Parts_Gauge_Skill_Lv_Disable", false);
          Utility.ActivateGameObject(prefix, "Parts_Gauge_Skill_Lv_Enable", true);
          Utility.SetGameObjectFillAmount("Parts_Gauge_Skill_Lv_Enable/Gauge_Orange", skill.skill_exp);
          Utility.ActivateGameObject(prefix, "Parts_Gauge_Skill_Lv_Enable/Text_Lv_MAX", skill.skill_level == skill.skill_max_level);
        }
        Utility.ActivateGameObject(prefix, "Btn_Set", ! set);
        Utility.ActivateGameObject(prefix, "Img_Setting", set);
      }
      Utility.ActivateGameObject(name, "Ico_New", skill.new_flg != 0);
      element.SetActive(active);
    }
  }

  public void SetGachaResultLevelUpElement(bool first)
  {
    if (first == true)
    {
      // One value is added to group 0, running from special_skil_exp_before to special_skil_exp,
      // where an exp of 0 is taken as 100. Each frame reads its current value back.
      SceneController.InitializeDisplayValue(1);
      float before = ResponseGachasExecute.GachaResult.special_skil_exp;
      if (before == 0)
      {
        before = 100;
      }
      SceneController.AddDisplayValue(0, ResponseGachasExecute.GachaResult.special_skil_exp_before, before);
    }
    int skill = (int)SceneController.GetDisplayValue(0, 0);
    if (GameObject.Find("Parts_Gauge_Skill_Pro_Lv") != null)
    {
      Utility.SetGameObjectFillAmount("Parts_Gauge_Skill_Pro_Lv/Gauge_Yellow", skill);
      // MAX shows only when the displayed value is 100 and the special skill level is at its
      // maximum.
      Utility.ActivateGameObject("Parts_Gauge_Skill_Pro_Lv", "Text_Lv_MAX", skill == 100 && ResponseGachasExecute.GachaResult.special_skill_level == ResponseGachasExecute.GachaResult.max_special_skill_level);
    }
  }

  public void SetGameResultCharacterExpElement(bool first)
  {
    if (first == true)
    {
      // The display group is reset only on the first call, and each result character adds one
      // entry to it, in order.
      SceneController.InitializeDisplayValue(1);
    }
    int characterId = 0;
    foreach(DBC_gameResultCharacter character in ResponseGamesResult.Result.CharaArray)
    {
      string prefix = "Charactor_Window" + (characterId + 1);
      if (first == true)
      {
        // Level and exp are packed as level * 100 + exp, so one value covers both. Level 4 exp 30
        // to level 5 exp 10 runs from 430 to 510, and exp must stay below 100.
        SceneController.AddDisplayValue(0, character.chara_level_before * 100 + character.chara_exp_before, character.chara_level_after * 100 + character.chara_exp_after);
        Utility.ActivateChildObjectAll("Popup_Puzzle_Chara_Exp_Get/Wrap_Contents", prefix, true);
        Utility.SetGameObjectCharacterSprite(prefix + "/Charactor_Coma_Single_05/Support1/Parts_Chara_Img_Human/ch001001/Img", character.chara_id);
        Utility.SetGameObjectCharacterNameSprite(prefix + "/Parts_CharaName_N_10/ch001001a/Name_ch001001a", character.chara_id);
        Utility.SetGameObjectText(prefix + "/Num_General", character.delete_count);
        Utility.ActivateGameObject(prefix, "Charactor_Coma_Single_05/Support1/Image", false);
      }
      // Entry n belongs to the n-th character. A value of 470 shows level 4 with the gauge at 70.
      int exp = (int)SceneController.GetDisplayValue(0, characterId);
      Utility.SetGameObjectText(prefix + "/Chara_Lv/Chara_Lv/Num_General_Now", exp / 100);
      Utility.SetGameObjectText(prefix + "/Chara_Lv/Chara_Lv/Num_General_Max", character.cap_level);
      Utility.SetGameObjectFillAmount(prefix + "/Chara_Lv/Parts_Gauge_Chara_Lv/Gauge_Red", exp % 100);
      // At the cap level, level_cap_flg 1 shows the unlimited image and 0 shows the MAX label.
      Utility.ActivateGameObject(prefix, "Chara_Lv/Img_Lv_Unlimited", (exp / 100) == character.cap_level && character.level_cap_flg == 1);
      Utility.ActivateGameObject(prefix, "Chara_Lv/Parts_Gauge_Chara_Lv/Text_Lv_MAX", (exp / 100) == character.cap_level && character.level_cap_flg == 0);
      // The level-up image shows once the displayed level passes the level before the game.
      Utility.ActivateGameObject(prefix, "Charactor_Coma_Single_05/Support1/Image", (exp / 100) > character.chara_level_before);
      characterId ++;
    }
  }
  
  public void SetGameResultSkillExpElement(bool first)
  {
    string basename = "Popup_Puzzle_Skill_Exp_Get/Wrap_Contents/Bg_Window_Small";
    DBC_skillLevelInfo result = ResponseGamesResult.Result.SkillLevelInfo;
    if (first == true)
    {
      SceneController.InitializeDisplayValue(1);
      // Skill level and exp use the same level * 100 + exp packing as the character exp.
      SceneController.AddDisplayValue(0, result.skill_level_before * 100 + result.skill_exp_before, result.skill_level_after * 100 + result.skill_exp_after);
      string skillTypeId = result.skill_type_id;
      Utility.SetGameObjectSkillIconSpriteB(basename + "/Parts_SkillIcon_Bo_08/skl101B", skillTypeId);
      Utility.SetGameObjectText(basename + "/Parts_Skill_Name_W/skl101now/Text_Skillname_Caption", CommonController.MasterSkills[skillTypeId + "01"][0]);
    }
    int exp = (int)SceneController.GetDisplayValue(0, 0);
    Utility.SetGameObjectText(basename + "/Ico_SkillLv_Br/Num_General", exp / 100);
    Utility.SetGameObjectText(basename + "/Ico_SkillLv_Br/Num_General2", result.skill_level_max);

    bool flag = true;
    if (flag == true)
    {
      Utility.ActivateGameObject(basename, "Parts_Gauge_Skill_Lv_Disable", true);
      Utility.ActivateGameObject(basename, "Parts_Gauge_Skill_Lv_Enable", false);
      Utility.SetGameObjectFillAmount(basename + "/Parts_Gauge_Skill_Lv_Disable/Gauge_Orange", exp % 100);
      // MAX shows once the level has reached the skill's maximum level.
      Utility.ActivateGameObject(basename, "Parts_Gauge_Skill_Lv_Disable/Text_Lv_MAX", exp / 100 == result.skill_level_max);
    }
    else
    {
      Utility.ActivateGameObject(basename, "Parts_Gauge_Skill_Lv_Disable", false);
      Utility.ActivateGameObject(basename, "Parts_Gauge_Skill_Lv_Enable", true);
      Utility.SetGameObjectFillAmount(basename + "/Parts_Gauge_Skill_Lv_Enable/Gauge_Orange", exp % 100);
      Utility.ActivateGameObject(basename, "Parts_Gauge_Skill_Lv_Enable/Text_Lv_MAX", exp / 100 == result.skill_level_max);
    }
  }
  
  public void SetGameScoreBonusUpElement(bool first)
  {
    if (first == true)
    {
      SceneController.InitializeDisplayValue(1);
      // The bonus counts up from the value before to the new value; the before value is written
      // once as a fixed label.
      SceneController.AddDisplayValue(0, ResponseGamesResult.Result.RecordInfo.subjugation_bonus_before, ResponseGamesResult.Result.RecordInfo.subjugation_bonus);
      Utility.SetGameObjectText("Num_Cur_Per", ResponseGamesResult.Result.RecordInfo.subjugation_bonus_before);
    }
    int bonus = (int)SceneController.GetDisplayValue(0, 0);
    Utility.SetGameObjectText("Num_Next_Per", bonus);
  }
  
  public static void DesignSelectGridChange()
  {
    // Six design slots are checked against the owned skins with ids "skn001" to "skn006".
    for (int i = 0; i < 6; i ++)
    {
      bool acquisition = false;
      DBC_skin design = null;
      foreach (DBC_skin skin in ResponseOptionsGetSkinList.SkinArray)
      {
        if (skin.skin_id == string.Format("skn{0:000}", i + 1))
        {
          acquisition = true;
          design = skin;
          break;
        }
      }
      string prefix = string.Format("Mypage_Design_{0:00}", i);
      Utility.ActivateGameObject(prefix, "Btn_Design_Set", acquisition);
      Utility.ActivateGameObject(prefix, "Btn_Design_Set_Gray", !acquisition);
      Utility.ActivateGameObject(prefix, "Coming_Soon", !acquisition);
      // Slots not owned show question marks in place of a name.
      string name = "??????";
      if (acquisition == true)
      {
        name = CommonController.MasterSkin[string.Format("skn{0:000}", i + 1)][0];
      }
      Utility.SetGameObjectText(prefix + "/Title_Scene_W/Text_Design_Title", name);
      if (acquisition == true)
      {
        // For an owned skin the flag is reused to mean set_flg not 0, so the current mark shows
        // only on the skin in use.
        acquisition = design.set_flg != 0;
      }
      Utility.ActivateGameObject(prefix, "Img_Current_Set", acquisition);
    }
  }
  
  public static void ActivateTutorialButton(string name, bool prev, bool next, bool skip)
  {
    // The root object name comes from the scene's first SceneProcessDefine entry with "UIGroup/"
    // removed. The back button is always hidden.
    Utility.ActivateGameObjectForcibly(SceneController.SceneProcessDefine[name][0].Replace("UIGroup/", string.Empty) + "/Wrap_Contents/Bg_Window_Small", "Btn_Prev", prev);
    Utility.ActivateGameObjectForcibly(SceneController.SceneProcessDefine[name][0].Replace("UIGroup/", string.Empty) + "/Wrap_Contents/Bg_Window_Small", "Btn_Next", next);
    Utility.ActivateGameObjectForcibly(SceneController.SceneProcessDefine[name][0].Replace("UIGroup/", string.Empty) + "/Wrap_PageTitle", "Btn_PageName_Skip", skip);
    Utility.ActivateGameObjectForcibly(SceneController.SceneProcessDefine[name][0].Replace("UIGroup/", string.Empty) + "/Wrap_PageTitle", "Btn_Back", false);
  }

  //-------------------------------------------------------------------------
  public static void GameSetUpItemMessage(int number)
  {
    // -1 hides all seven texts. Otherwise the item's id gives a number as in the setup slots, and
    // only that text shows.
    int itemNumber;
    if (number == -1)
    {
      itemNumber = -1;
    }
    else
    {
      DB_t_user_items item = ResponseGames.ItemArray[number];
      itemNumber = int.Parse(item.item_id.Substring(5, 3)) - 1;
    }
    for (int i = 0; i < 7; i ++)
    {
      Utility.ActivateGameObject("Bg_Window_Coner_Nomal", string.Format("ItemText_{0:00}", i + 1), i == itemNumber);
    }
  }

  public static void OptionGetVolume()
  {
    // The sliders take the stored BGM and sound effect volumes.
    Utility.SetGameObjectSlider("Slider_Bgm", Preferences.BgmVolume);
    Utility.SetGameObjectSlider("Slider_Se", Preferences.SoundVolume);
  }

  //-------------------------------------------------------------------------
  /// <summary>
  /// Post Update.
  /// </summary>
  public void PostUpdate()
  {
    // ModeTimer counts frames since Mode last changed. If Mode goes from 1 to 2 during a frame,
    // this frame sets it to 0 and the following frames count 1, 2 and on, while GlobalTimer counts
    // every frame.
    if (Mode != ModeOld)
    {
      ModeTimer = 0.0f;
    }
    else
    {
      ModeTimer ++;
    }
    GlobalTimer ++;
  }
}
