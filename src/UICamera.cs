/*
 * Fits the attached orthographic Camera so that a 638 by 1054 design area shows whole on any
 * screen, shrinking the viewport to bar the extra width or height. It stores the computed ratios
 * in static fields for other code. It then removes only itself, leaving the Camera configured.
 */
using UnityEngine;

public class UICamera : MonoBehaviour {
  // 最適化用アスペクト比（ カメラアスペクト比 = y : x ）
  public const float   MustWidth  = 638.0f;
  public const float   MustHeight = 1054.0f;

  public const float   MaxWidth   = 790.0f;
  public const float   MaxHeight  = 1134.0f;

  // 最適化用アスペクト比
  public static float MustAspect;

  // デバイスアスペクト比
  public static float DeviceAspect;

  // 見かけ上の
  public static float DisplayWidth;
  public static float DisplayHeight;

  // 見かけ上の
  public static float DisplayAspect;

  // 変化アスペクト比
  public static float ChangeAspect;

  // 完全シーンか
  public bool  DontDestroy;

  void Awake () {
    Camera cameraObject = this.gameObject.GetComponent<Camera>();

    // 最適画面比率（ カメラ比率 ）を計算
    MustAspect = MustHeight / MustWidth;

    // デバイズ画面比率を計算
    DeviceAspect = (float)Screen.height / (float)Screen.width;

    // よこから突入しようとしたいたらとりあえずRectX
    if (DeviceAspect <= MustAspect) {
      // デバイス・ディスプレイ比率
      DisplayWidth = MustHeight / DeviceAspect;

      // 限界にハマってる時
      if (DisplayWidth > MaxWidth) {
        // Wider screens are capped at 790 units: a 1536 by 2048 portrait screen gives 1054 / 1.333
        // = 790.5, clipped to 790, so the viewport width becomes about 0.9994 of the screen.
        DisplayWidth = MaxWidth;
      }

      // デバイス・ディスプレイ比率
      DisplayHeight = MustHeight;

      // 見かけ上のアスペクト２０１７/０９/１１追加
      DisplayAspect = DisplayHeight / DisplayWidth;

      // 変化アスペクト２０１７/０９/１１追加
      ChangeAspect = DeviceAspect / DisplayAspect;

      // 実際のRECTを変えて全体を表示するようにする
      cameraObject.rect = new Rect((1.0f - ChangeAspect) * 0.5f, 0.0f, ChangeAspect, 1.0f);

      // Y方指の範囲を固定。これをしないと画面がボケる
      cameraObject.orthographicSize = DisplayHeight / 2.0f;

    // たてから突入しようとしていたらとりあえずRecYをいじる
    } else {
      // デバイス・ディスプレイ比率
      DisplayWidth = MustWidth;
      // Taller screens keep 638 units of width: a 1080 by 1920 screen gives 638 × 1.778 ≈ 1134.2,
      // capped at 1134, with orthographicSize 567.
      DisplayHeight = MustWidth * DeviceAspect;

      // 限界にハマってる時
      if (DisplayHeight > MaxHeight) {
        DisplayHeight = MaxHeight;
      }

      // 見かけ上のアスペクト
      //2017/09/11追加
      DisplayAspect = DisplayHeight / DisplayWidth;

      // 変化アスペクト
      //２０１７/０９/１１追加
      ChangeAspect = DisplayAspect / DeviceAspect;

      cameraObject.rect = new Rect(0.0f, (1.0f - ChangeAspect) * 0.5f, 1.0f, ChangeAspect);

      // Y方指の範囲を固定。これをしないと画面がボケる
      cameraObject.orthographicSize = DisplayHeight / 2.0f;
    }

    // このスクリプト不要かと思うが消しておく
    Destroy(this);

    // タイトルはDON'TDESTORYにしておく
    if (DontDestroy == true) {
      // Destroy is deferred to the end of the frame, so this line still runs and keeps the
      // camera's GameObject across scene loads.
      DontDestroyOnLoad(this.gameObject);
    }
  }
}
