/*
 * Generate instantiates the UITextBox prefab, and Initialize places it and parents it under a
 * GameObject found by name. Initialize then sizes it, sets its text and font size, and calls
 * BitmapFontScaling.OnValidate once those values are in place.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITextBox : MonoBehaviour {
  // Use this for initialization
  void Awake () {
  }

  void Start () {
  }

  // Update is called once per frame
  void Update () {
  }

  // 初期化
  public void Initialize (string parentName, Vector3 position, Vector2 sizeDelta, int fontSize, string text) {
    // 座標を設定
    this.transform.position = position;

    // 親を探してくっつける
    this.transform.SetParent(GameObject.Find(parentName).transform);

    // 大きさ
    GetComponent<RectTransform>().sizeDelta = sizeDelta;

    // テキスト
    GetComponent<Text>().text = text;

    // フォントサイズ
    GetComponent<Text>().fontSize = fontSize;

    // フォーマッティング
    GetComponent<BitmapFontScaling>().OnValidate();
  }

  // テキストボックス生成
  public static void Generate (string parentName, Vector3 position, Vector2 sizeDelta, int fontSize, string text) {
    // The prefab needs Text, RectTransform and BitmapFontScaling components. parentName must name
    // an active GameObject, since GameObject.Find only finds active ones.
    UITextBox uiTextBox = Utility.MakeInstance<UITextBox>("Prefab/UITextBox");
    uiTextBox.Initialize(parentName, position, sizeDelta, fontSize, text);
  }
}
