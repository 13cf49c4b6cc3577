/*
 * Holds position, offset, scale, color and sprite state for a scene object and copies chosen parts
 * of it to the Transform and SpriteRenderer through bit flags. The update loop is expected to call
 * ModePreProcess, then change Mode, then call ModePostProcess, which resets ModeTimer when Mode
 * changed and otherwise advances it. The TaskInitialize overloads fill progressively more fields
 * and push just those fields to the display.
 */
using UnityEngine;

public class TaskObject : MonoBehaviour {
  // タスクタイプ
  public int              TaskType = -1;

  // タスク固定値
  public const int        TaskTypeEtc       = 1;
  public const int        TaskTypeBg        = 2;
  public const int        TaskTypeBlock     = 3;
  public const int        TaskTypeEffect    = 4;
  public const int        TaskTypeUIDisplay = 5;

  // 2の乗数のパターンでフラグで管理
  public const int Display____ = 0;
  public const int DisplayP___ = 1;
  public const int Display_S__ = 1 << 1;
  public const int DisplayPS__ = DisplayP___ | Display_S__;
  public const int Display__C_ = 1 << 2;
  public const int DisplayP_C_ = DisplayP___ | Display__C_;
  public const int Display_SC_ = Display_S__ | Display__C_;
  public const int DisplayPSC_ = DisplayPS__ | Display__C_;
  public const int Display___S = 1 << 3;
  public const int DisplayP__S = DisplayP___ | Display___S;
  public const int Display_S_S = Display_S__ | Display___S;
  public const int DisplayPS_S = DisplayPS__ | Display___S;
  public const int Display__CS = Display__C_ | Display___S;
  public const int DisplayP_CS = DisplayP_C_ | Display___S;
  public const int Display_SCS = Display_SC_ | Display___S;
  public const int DisplayPSCS = DisplayPSC_ | Display___S;

  // 番号
  // 0 通常
  // 1 投げ斬り開始
  // 4 投げ撃ち開始・アイテム演出用開始・次へアニメパターン変更
  // 5 投げ撃ち終了
  // 6 投げ斬り終了
  // 12 人間ボス戦ムービー用1
  // 13 分身演出人間用
  public int              Number;
  public int              Type;

  // 座標
  public Vector2                  Position = new Vector2(0.0f, 0.0f);

  // オフセット
  public Vector2                  Offset = new Vector2(0.0f, 0.0f);

  // スケール
  public Vector3                Scale = new Vector2(1.0f, 1.0f);

  // モード
  // 0 通常
  // 1 投げ――
  public int              Mode;
  public int              ModeOld;
  public float            ModeTimer;

  // 通常タイマー
  public float            GeneralTimer;

  // 色
  public Color  TaskColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);

  // スプライト
  public Sprite[]                Sprites;
  public int              SpriteNumber;

  // ポーズ
  public bool CheckPause () {
    return (CommonController.SystemPause || GameController.GamePause);
  }

  // モード変更
  public void SetMode (int mode) {
    // Setting ModeOld as well hides the change from ModePostProcess. Called between the pre and
    // post steps, ModeTimer goes 0 then 1, whereas assigning Mode directly would leave it at 0.
    Mode = ModeOld = mode;
    ModeTimer = 0.0f;
  }

  // 前処理
  public void ModePreProcess () {
    ModeOld = Mode;
  }

  // 後処理
  public void ModePostProcess () {
    if (Mode != ModeOld) {
      ModeTimer = 0.0f;
    } else {
      // Timers count calls, not seconds, so at one call per frame a ModeTimer of 60 means sixty
      // frames in the mode.
      ModeTimer++;
    }

    // 通常タイマー
    GeneralTimer++;
  }

  // 表示処理
  public void TaskDisplay (int flags) {
    if ((flags & DisplayP___) != 0) {
      // Offset is added only here, so Position (10, 20) with Offset (0, -5) places the object at
      // (10, 15, 0) locally.
      this.transform.localPosition = Position + Offset;
    }

    if ((flags & Display_S__) != 0) {
      this.transform.localScale = Scale;
    }

    if ((flags & Display__C_) != 0) {
      GetComponent<SpriteRenderer>().color = TaskColor;
    }

    if ((flags & Display___S) != 0) {
      // Sprites must be assigned and SpriteNumber must be inside its range whenever the sprite bit
      // is set.
      GetComponent<SpriteRenderer>().sprite = Sprites[SpriteNumber];
    }
  }

  // 初期化
  public void TaskInitialize (int taskType) {
    TaskType = taskType;
  }

  // 初期化
  public void TaskInitialize (int taskType, int type) {
    TaskType = taskType;
    Type = type;
  }

  // 初期化
  public void TaskInitialize (int taskType, int type, int mode, Vector2 position) {
    TaskType = taskType;
    Type = type;
    SetMode(mode);
    // Restarts both timers so the new mode counts from zero.
    GeneralTimer = 0.0f;
    Position = position;


    // Only the position is pushed here; scale, color and sprite keep whatever the object already
    // shows.
    TaskDisplay(DisplayP___);
  }


  // 初期化
  public void TaskInitialize (int taskType, int type, int mode, Vector2 position, Vector2 scale, Color color) {
    TaskType = taskType;
    Type = type;
    SetMode(mode);
    GeneralTimer = 0.0f;
    Position = position;
    Scale = scale;
    TaskColor = color;
    TaskDisplay(DisplayPSC_);
  }

  // 初期化
  public void TaskInitialize (int taskType, int type, int mode, Vector2 position, Vector2 scale, Color color, Sprite[] sprites, int spriteNumber) {
    TaskType = taskType;
    Type = type;
    SetMode(mode);
    GeneralTimer = 0.0f;
    Position = position;
    Scale = scale;
    Sprites = sprites;
    SpriteNumber = spriteNumber;
    TaskColor = color;

    TaskDisplay(DisplayPSCS);
  }
}
