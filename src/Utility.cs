/*
 * Wraps Unity calls in one static class so that game code can reach scene objects by path strings
 * and prefabs, sprites and clips by resource paths. Prefabs go out through MakeInstance and come
 * back through FinishInstance. instancePool and instancePoolOwner are the state these two share:
 * pooled objects are reused, and all others are created and destroyed. Most UI setters find their
 * object with GameObject.Find, so they do nothing when the object is missing or inactive. The
 * Forcibly variant falls back on a name index of every loaded object. Asset loaders choose between
 * asset bundles and Resources by the CommonController flags.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// The game's helpers: instances and their pools, finding objects by path, the setters and
/// getters of the UI, sprites and sounds from the asset bundles or Resources, files, time and
/// numbers, and the debug output.
/// </summary>
public static class Utility
{
	// デバッグ情報を表示するか否か
	public static bool debug = false;
	/// <summary>
	/// Prefixed to the pool messages that MakeInstance logs while debug is true.
	/// </summary>
	private static string debugHeader = "[Utility] ";

	//
	// インスタンスのプール
	//
	// パス毎のプール(生成済みインスタンス)
	private static Dictionary<string, List<GameObject>> instancePool = new Dictionary<string, List<GameObject>>();
	// プールに属するインスタンスとそのパス
	private static Dictionary<GameObject, string> instancePoolOwner = new Dictionary<GameObject, string>();

	//
	// 非アクティブを含むゲームオブジェクトの名前引き
	//
	private static Dictionary<string, List<GameObject>> lookUp;

	//
	// フォント
	//
	// 入力文字の判定に使うフォント
	private static List<Font> fontList;
	/// <summary>
	/// Resources paths tried by InitializeFontList; a path that does not load is skipped.
	/// </summary>
	private static string[] fontName = new string[] { "Font/UIFont" };

	//
	// スプライト
	//
	// UI素材のアセットバンドル
	private const string BundleUI = "res01";
	// バナーのアセットバンドル
	private const string BundleBanner = "res08";
	// Resourcesの場合のUI素材の場所
	private const string ResourcesUI = "UIResources/aaa_Texture/";

	//
	// インスタンス
	//

	// プレハブをインスタンス化する(プールがあればプールから取り出す)
	public static GameObject MakeInstance(string path)
	{
		GameObject instance = null;
		// Pooled path: the first inactive member is reused, and if every member is active the pool
		// grows by one, so a request is never refused. Example: a pool of 3 with all 3 active
		// instantiates a fourth, and the logged count becomes 4.
		if(instancePool.ContainsKey(path)) {
			List<GameObject> pool = instancePool[path];
			// Destroyed members (for example under a removed process) drop out of the pool.
			pool.RemoveAll(pooled => pooled == null);
			// Tests activeSelf rather than activeInHierarchy, so a member hidden only because its
			// parent is inactive still counts as in use.
			instance = pool.Find(pooled => !pooled.activeSelf);
			if(instance == null) {
				instance = Instantiate(path);
				pool.Add(instance);
				// Registering the owner lets FinishInstance return this new member to the pool
				// instead of destroying it.
				instancePoolOwner[instance] = path;
			}
			// Free members were left inactive by GenerateInstancePool or FinishInstance, so they
			// must be activated before they are handed out.
			instance.SetActive(true);
			if(debug) DebugPrint(debugHeader, "Pooled Instance: " + path + " (" + pool.Count + ")");
		}
		else {
			// Unpooled path: a fresh instance on every call, which FinishInstance later destroys.
			instance = Instantiate(path);
		}
		return instance;
	}

	// プレハブをインスタンス化してコンポーネントを返す
	public static T MakeInstance<T>(string path)
	{
		// The instance is created or taken from the pool even if its root has no T component. In
		// that case the result is null and the object stays active.
		return MakeInstance(path).GetComponent<T>();
	}

	// プレハブをインスタンス化してゲームオブジェクトとコンポーネントを返す
	public static void MakeInstance<T>(string path, out GameObject instance, out T component)
	{
		// Also returns the GameObject, so the caller can pass it to FinishInstance later.
		instance = MakeInstance(path);
		component = instance.GetComponent<T>();
	}

	// プレハブをロードして複製する(名前はパスの最後の要素)
	private static GameObject Instantiate(string path)
	{
		// The instance name and the bundle asset name are the last path segment, e.g.
		// "UIGroup/Menu/Item" gives "Item".
		string name = Path.GetFileName(path);
		GameObject prefab = null;
		// Element prefabs come from the UI and effect bundles when those are in use; whatever a
		// bundle does not hold is taken from Resources.
		if(path.StartsWith("UIGroup/") && CommonController.EnableAssetBundleUI) prefab = LoadBundleAsset<GameObject>("res00", name);
		if(path.StartsWith("FXGroup/") && CommonController.EnableAssetBundleFX) prefab = LoadBundleAsset<GameObject>("res02", name);
		// If neither source has the prefab, it stays null, and UnityEngine.Object.Instantiate then
		// throws.
		if(prefab == null) prefab = Resources.Load(path) as GameObject;
		GameObject instance = (GameObject)UnityEngine.Object.Instantiate(prefab);
		// Replaces the "(Clone)" suffix Unity adds, so lookups by path see the prefab's own name.
		instance.name = name;
		return instance;
	}

	// インスタンスのプールを生成する(プールは必要に応じて増える)
	public static void GenerateInstancePool(string path, int count)
	{
		// Calling again for the same path adds count more members instead of resetting. A count of
		// zero only registers an empty pool, which still makes MakeInstance pool that path.
		if(!instancePool.ContainsKey(path)) {
			instancePool.Add(path, new List<GameObject>());
		}
		List<GameObject> pool = instancePool[path];
		for(int i = 0; i < count; i++) {
			GameObject instance = Instantiate(path);
			// Pre-created members start inactive so MakeInstance sees them as free.
			instance.SetActive(false);
			pool.Add(instance);
			instancePoolOwner[instance] = path;
		}
	}

	// インスタンスの使用を終える(プールに属するものはプールに戻し、それ以外は破棄する)
	public static void FinishInstance(GameObject instance)
	{
		// Pooled instances are detached from their parent, so destroying that parent later does
		// not take them along. They wait inactive at the scene root until MakeInstance takes them
		// again.
		if(instancePoolOwner.ContainsKey(instance)) {
			instance.SetActive(false);
			instance.transform.SetParent(null);
		}
		else {
			// Anything not in a pool is destroyed, including objects not made by MakeInstance.
			// Unity carries out the destroy after the current update loop.
			UnityEngine.Object.Destroy(instance);
		}
	}

	//
	// ゲームオブジェクトの検索
	//

	// ゲームオブジェクトの名前引きを初期化する
	public static void InitializeGameObjectLookUp()
	{
		// Rebuilt from scratch on each call, so objects created after the last call are missing
		// until it runs again. Objects with the same name share one list.
		lookUp = new Dictionary<string, List<GameObject>>();
		foreach(GameObject gob in Resources.FindObjectsOfTypeAll<GameObject>()) {
			if(!lookUp.ContainsKey(gob.name)) {
				lookUp.Add(gob.name, new List<GameObject>());
			}
			lookUp[gob.name].Add(gob);
		}
	}

	// パスでアクティブなゲームオブジェクトを検索する(無ければnull)
	public static GameObject FindGameObject(string path)
	{
		// GameObject.Find sees only active objects; a leading "/" restricts the search to root
		// objects.
		return GameObject.Find(path);
	}

	// ゲームオブジェクトが存在するか
	public static bool GetGameObjectExists(string path)
	{
		return FindGameObject(path) != null;
	}

	// 非アクティブを含めてパスでゲームオブジェクトを検索する
	private static GameObject FindGameObjectForcibly(string path)
	{
		GameObject found = FindGameObject(path);
		if(found != null) return found;
		// Trim('/') makes "/Root/Child" and "Root/Child" split alike into {"Root","Child"}. The
		// last name is the key into the look-up.
		string[] names = path.Trim('/').Split('/');
		// The look-up is built after each SetMode. Processes are initialised before that, so a
		// miss rebuilds it once from the live objects.
		for(int pass = 0; pass < 2; pass++) {
			// Each pass ends with a rebuild, so a path missing from both passes rebuilds the index
			// twice and then returns null.
			if(lookUp != null && lookUp.ContainsKey(names[names.Length - 1])) {
				foreach(GameObject candidate in lookUp[names[names.Length - 1]]) {
					// candidate != null skips objects destroyed since the index was built.
					// MatchPath checks only the tail of the hierarchy, so "Panel/Button" matches
					// any Button whose parent is Panel, at any depth, and the first match in index
					// order wins.
					if(candidate != null && MatchPath(candidate.transform, names)) return candidate;
				}
			}
			InitializeGameObjectLookUp();
		}
		return null;
	}

	// Transformが親を辿ってパスの名前に一致するか
	private static bool MatchPath(Transform target, string[] names)
	{
		// Walks up from the target while reading the names backward. Example: names {"A","B"}
		// checks target "B", then its parent "A". Running out of parents first fails; extra
		// ancestors above the path are allowed.
		for(int i = names.Length - 1; i >= 0; i--) {
			if(target == null || target.name != names[i]) return false;
			target = target.parent;
		}
		return true;
	}

	// 親のパスから子のゲームオブジェクトを検索する(子は非アクティブでもよい)
	private static GameObject FindChild(GameObject parent, string childPath)
	{
		if(parent == null) return null;
		// Transform.Find searches below the parent, inactive children included, and accepts a
		// slash path relative to it.
		Transform child = parent.transform.Find(childPath);
		return child == null ? null : child.gameObject;
	}

	// 子孫のすべてのゲームオブジェクトをリストに追加する(非アクティブを含む)
	public static void GetGameObjectChildren(GameObject root, ref List<GameObject> list)
	{
		// Depth-first preorder: the root first, then each child's subtree in sibling order. The
		// list is appended to, never cleared.
		list.Add(root);
		foreach(Transform child in root.transform) {
			GetGameObjectChildren(child.gameObject, ref list);
		}
	}

	//
	// ゲームオブジェクトの有効/無効
	//

	// 親の下にある子のゲームオブジェクトの有効/無効
	public static void ActivateGameObject(string parentPath, string childPath, bool active)
	{
		// The parent must be active to be found, but the child may be inactive, so this can switch
		// a hidden child on.
		ActivateGameObject(FindGameObject(parentPath), childPath, active);
	}

	// 親の下にある子のゲームオブジェクトの有効/無効
	public static void ActivateGameObject(GameObject parent, string childPath, bool active)
	{
		GameObject child = FindChild(parent, childPath);
		if(child != null) child.SetActive(active);
	}

	// 親が非アクティブであっても子のゲームオブジェクトの有効/無効を設定する
	public static void ActivateGameObjectForcibly(string parentPath, string childPath, bool active)
	{
		// For a parent that may itself be inactive, which GameObject.Find would miss.
		GameObject child = FindChild(FindGameObjectForcibly(parentPath), childPath);
		if(child != null) child.SetActive(active);
	}

	// 名前が指定された文字列で始まる子のゲームオブジェクトをすべて有効/無効にする
	public static void ActivateChildObjectAll(string parentPath, string prefix, bool active)
	{
		GameObject parent = FindGameObject(parentPath);
		if(parent == null) return;
		foreach(Transform child in parent.transform) {
			// Only direct children are tested, and an empty prefix matches every child.
			if(child.name.StartsWith(prefix)) child.gameObject.SetActive(active);
		}
	}

	//
	// テキスト
	//

	// テキストの設定
	public static void SetGameObjectText(GameObject gob, string text)
	{
		if(gob == null) return;
		// A missing object or a missing Text component is ignored without error.
		Text target = gob.GetComponent<Text>();
		if(target != null) target.text = text;
	}

	public static void SetGameObjectText(GameObject gob, int value)
	{
		SetGameObjectText(gob, value.ToString());
	}

	public static void SetGameObjectText(string path, string text)
	{
		SetGameObjectText(FindGameObject(path), text);
	}

	public static void SetGameObjectText(string path, int value)
	{
		SetGameObjectText(FindGameObject(path), value.ToString());
	}

	public static void SetGameObjectText(string parentPath, string childPath, string text)
	{
		// The parent is found only among active objects; the child is found below it even when
		// inactive.
		SetGameObjectText(FindChild(FindGameObject(parentPath), childPath), text);
	}

	public static void SetGameObjectText(string parentPath, string childPath, int value)
	{
		SetGameObjectText(FindChild(FindGameObject(parentPath), childPath), value.ToString());
	}

	// テキストの表示幅
	public static float GetGameObjectTextWidth(GameObject gob)
	{
		// sizeDelta.x is the on-screen width only when the anchors do not stretch horizontally.
		return gob.GetComponent<RectTransform>().sizeDelta.x;
	}

	// テキストの幅を文章に合わせる
	public static void AdjustGameObjectTextWidthPreferred(GameObject gob)
	{
		RectTransform rect = gob.GetComponent<RectTransform>();
		// preferredWidth is the width the current text needs without wrapping; the height is kept.
		rect.sizeDelta = new Vector2(gob.GetComponent<Text>().preferredWidth, rect.sizeDelta.y);
	}

	//
	// 入力フィールド
	//

	// 入力フィールドの文字列
	public static string GetInputFieldText(string path)
	{
		GameObject gob = FindGameObject(path);
		// A missing object reads as an empty string, not null.
		return gob == null ? string.Empty : gob.GetComponent<InputField>().text;
	}

	public static void SetInputFieldText(string path, string text)
	{
		GameObject gob = FindGameObject(path);
		if(gob != null) gob.GetComponent<InputField>().text = text;
	}

	// フォントで表示できない文字を入力フィールドから取り除く
	public static void ExcludeUnsupportedCodeInputFieldText(string path)
	{
		GameObject gob = FindGameObject(path);
		if(gob == null) return;
		InputField field = gob.GetComponent<InputField>();
		StringBuilder supported = new StringBuilder();
		foreach(char c in field.text) {
			// Each char is kept if any loaded font has a glyph for it. With fontList empty, every
			// character is dropped. The test works per UTF-16 char, so each half of a surrogate
			// pair is checked on its own.
			if(fontList.Exists(font => font.HasCharacter(c))) supported.Append(c);
		}
		// The field is written only when a character was actually removed.
		if(supported.ToString() != field.text) {
			field.text = supported.ToString();
		}
	}

	// 使用するフォントを保持する
	public static void InitializeFontList()
	{
		// Replaces the list on every call instead of appending to it.
		fontList = new List<Font>();
		foreach(string name in fontName) {
			Font font = Resources.Load<Font>(name);
			if(font != null) fontList.Add(font);
		}
	}

	//
	// スライダー、トグル、画像
	//

	public static float GetGameObjectSlider(string path)
	{
		GameObject gob = FindGameObject(path);
		// A missing object reads as 0 here and as false in GetGameObjectToggle.
		return gob == null ? 0.0f : gob.GetComponent<Slider>().value;
	}

	public static void SetGameObjectSlider(string path, float value)
	{
		GameObject gob = FindGameObject(path);
		if(gob != null) gob.GetComponent<Slider>().value = value;
	}

	public static bool GetGameObjectToggle(string path)
	{
		GameObject gob = FindGameObject(path);
		return gob != null && gob.GetComponent<Toggle>().isOn;
	}

	public static void SetGameObjectToggle(string path, bool value)
	{
		GameObject gob = FindGameObject(path);
		if(gob != null) gob.GetComponent<Toggle>().isOn = value;
	}

	// 画像の塗りつぶし量(0～100)
	public static void SetGameObjectFillAmount(string path, int percent)
	{
		GameObject gob = FindGameObject(path);
		// Converts the integer percent to the 0..1 fillAmount: 75 becomes 0.75. Image clamps
		// values outside that range.
		if(gob != null) gob.GetComponent<Image>().fillAmount = percent / 100.0f;
	}

	// 画像の色
	public static void SetGameObjectImageColor(string path, Color color)
	{
		GameObject gob = FindGameObject(path);
		if(gob != null) gob.GetComponent<Image>().color = color;
	}

	//
	// 位置と大きさ
	//

	public static Vector3 GetGameObjectPosition(string path)
	{
		GameObject gob = FindGameObject(path);
		// Returns the world position. A missing object gives Vector3.zero, which cannot be told
		// apart from an object at the origin.
		return gob == null ? Vector3.zero : gob.transform.position;
	}

	public static float GetGameObjectPositionX(string path)
	{
		return GetGameObjectPosition(path).x;
	}

	public static void SetGameObjectPosition(string path, Vector3 position)
	{
		GameObject gob = FindGameObject(path);
		if(gob != null) gob.transform.position = position;
	}

	public static float GetGameObjectRectWidth(string path)
	{
		GameObject gob = FindGameObject(path);
		// These read sizeDelta, so with stretched anchors they return offsets from the anchor
		// rectangle, not the full size.
		return gob == null ? 0.0f : gob.GetComponent<RectTransform>().sizeDelta.x;
	}

	public static float GetGameObjectRectHeight(string path)
	{
		GameObject gob = FindGameObject(path);
		return gob == null ? 0.0f : gob.GetComponent<RectTransform>().sizeDelta.y;
	}

	public static void SetGameObjectRectWidth(string path, float width)
	{
		GameObject gob = FindGameObject(path);
		if(gob == null) return;
		RectTransform rect = gob.GetComponent<RectTransform>();
		rect.sizeDelta = new Vector2(width, rect.sizeDelta.y);
	}

	public static void SetGameObjectRectHeight(string path, float height)
	{
		GameObject gob = FindGameObject(path);
		if(gob == null) return;
		RectTransform rect = gob.GetComponent<RectTransform>();
		rect.sizeDelta = new Vector2(rect.sizeDelta.x, height);
	}

	public static float GetGameObjectRectPositionY(string path)
	{
		GameObject gob = FindGameObject(path);
		// anchoredPosition is measured from the anchors, unlike the world position that
		// GetGameObjectPosition returns.
		return gob == null ? 0.0f : gob.GetComponent<RectTransform>().anchoredPosition.y;
	}

	public static void SetGameObjectRectPositionY(string path, float y)
	{
		GameObject gob = FindGameObject(path);
		if(gob == null) return;
		RectTransform rect = gob.GetComponent<RectTransform>();
		rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, y);
	}

	public static Vector3 GetGameObjectRectScale(string path)
	{
		GameObject gob = FindGameObject(path);
		// A missing object reports a scale of one.
		return gob == null ? Vector3.one : gob.transform.localScale;
	}

	//
	// アニメーション
	//

	// 子を含むすべてのアニメーターの速度
	public static void SetAnimatorSpeed(GameObject root, float speed)
	{
		// includeInactive is true, so animators under hidden children change as well; the same
		// holds for the Animation and trigger helpers below.
		foreach(Animator animator in root.GetComponentsInChildren<Animator>(true)) {
			animator.speed = speed;
		}
	}

	// 子を含むすべてのアニメーションの速度
	public static void SetAnimationSpeed(GameObject root, float speed)
	{
		foreach(Animation animation in root.GetComponentsInChildren<Animation>(true)) {
			animation.speed = speed;
		}
	}

	// 子を含むアニメーターのトリガー
	public static void SetAnimatorTrigger(GameObject root, string trigger)
	{
		foreach(Animator animator in root.GetComponentsInChildren<Animator>(true)) {
			animator.SetTrigger(trigger);
		}
	}

	public static void SetAnimatorTrigger(string path, string trigger)
	{
		GameObject gob = FindGameObject(path);
		if(gob != null) SetAnimatorTrigger(gob, trigger);
	}

	public static void ResetAnimatorTrigger(GameObject root, string trigger)
	{
		foreach(Animator animator in root.GetComponentsInChildren<Animator>(true)) {
			animator.ResetTrigger(trigger);
		}
	}

	//
	// スプライト
	//

	// アセットバンドルの要素をロードする(アセットバンドルが無ければnull)
	private static T LoadBundleAsset<T>(string bundle, string name) where T : UnityEngine.Object
	{
		// Returns null both when no bundles are loaded and when the named bundle is absent.
		// LoadAsset also gives null for an unknown name.
		if(AssetController.AssetBundleList == null || !AssetController.AssetBundleList.ContainsKey(bundle)) return null;
		return AssetController.AssetBundleList[bundle].LoadAsset(name, typeof(T)) as T;
	}

	// UI素材のスプライト
	private static Sprite LoadSprite(string bundle, string name)
	{
		// With bundles enabled there is no Resources fallback, so an asset missing from the bundle
		// becomes a null sprite.
		if(CommonController.EnableAssetBundleUI) {
			return LoadBundleAsset<Sprite>(bundle, name);
		}
		// The Resources path is ResourcesUI plus the name, whatever bundle was passed.
		return Resources.Load<Sprite>(ResourcesUI + name);
	}

	// スプライトシートの中のスプライト
	private static Sprite LoadSheetSprite(string sheet, string name)
	{
		Sprite[] sprites;
		if(CommonController.EnableAssetBundleUI) {
			if(!AssetController.AssetBundleList.ContainsKey(BundleUI)) return null;
			// Loads every sub-sprite of the sheet asset; Array.Find then picks one by name, or
			// null if none matches.
			sprites = AssetController.AssetBundleList[BundleUI].LoadAssetWithSubAssets<Sprite>(sheet);
		}
		else {
			sprites = Resources.LoadAll<Sprite>(ResourcesUI + sheet);
		}
		return Array.Find(sprites, sprite => sprite.name == name);
	}

	// ImageかSpriteRendererにスプライトを設定する
	private static void SetSprite(GameObject gob, Sprite sprite)
	{
		// Image takes precedence: if both components exist, only the Image is set. A null sprite
		// clears the component's current sprite.
		if(gob == null) return;
		Image image = gob.GetComponent<Image>();
		if(image != null) {
			image.sprite = sprite;
			return;
		}
		SpriteRenderer spriteRenderer = gob.GetComponent<SpriteRenderer>();
		if(spriteRenderer != null) spriteRenderer.sprite = sprite;
	}

	// スプライトシートのスプライトを設定する
	public static void SetGameObjectSprite(string path, string sheet, string name)
	{
		SetSprite(FindGameObject(path), LoadSheetSprite(sheet, name));
	}

	// 文字画像グループのスプライトを設定する
	public static void SetGameObjectSpriteIG(string path, string group, string name)
	{
		// Same lookup as SetGameObjectSprite, with group used as the sheet name.
		SetSprite(FindGameObject(path), LoadSheetSprite(group, name));
	}

	// キャラクターの画像
	public static void SetGameObjectCharacterSprite(GameObject gob, string characterId)
	{
		SetSprite(gob, LoadSprite(BundleUI, characterId));
	}

	public static void SetGameObjectCharacterSprite(string path, string characterId)
	{
		SetGameObjectCharacterSprite(FindGameObject(path), characterId);
	}

	// キャラクターの名前の画像
	public static void SetGameObjectCharacterNameSprite(string path, string characterId)
	{
		// Name and detail images are separate assets keyed by the id plus a suffix, so id "x"
		// loads "xa" here and "xc" for the detail.
		SetSprite(FindGameObject(path), LoadSprite(BundleUI, characterId + "a"));
	}

	// キャラクターの詳細の画像
	public static void SetGameObjectCharacterDetail(string path, string characterId)
	{
		SetSprite(FindGameObject(path), LoadSprite(BundleUI, characterId + "c"));
	}

	// 巨人の画像
	public static void SetGameObjectTitanSprite(string path, string titanId)
	{
		SetSprite(FindGameObject(path), LoadSprite(BundleUI, titanId + "_big"));
	}

	// 巨人のサムネイル
	public static void SetGameObjectTitanSpriteThumbnail(string path, string titanId)
	{
		SetSprite(FindGameObject(path), LoadSprite(BundleUI, titanId));
	}

	// 巨人の名前の画像
	public static void SetGameObjectTitanNameSprite(string path, string titanId)
	{
		SetSprite(FindGameObject(path), LoadSprite(BundleUI, titanId + "a"));
	}

	// 巨人の詳細の画像
	public static void SetGameObjectTitanDetail(string path, string titanId)
	{
		SetSprite(FindGameObject(path), LoadSprite(BundleUI, titanId + "c"));
	}

	// スキルのアイコン(スキルIDでもスキル種別IDでもよい)
	public static void SetGameObjectSkillIconSpriteB(GameObject gob, string skillId)
	{
		// SkillTypeId cuts the id to its type, so a full skill id and its type id load the same
		// icon.
		SetSprite(gob, LoadSprite(BundleUI, SkillTypeId(skillId) + "B"));
	}

	public static void SetGameObjectSkillIconSpriteB(string path, string skillId)
	{
		SetGameObjectSkillIconSpriteB(FindGameObject(path), skillId);
	}

	// スキルのサムネイル
	public static void SetGameObjectSkillThumbnail(string path, string skillId)
	{
		SetSprite(FindGameObject(path), LoadSprite(BundleUI, SkillTypeId(skillId) + "T"));
	}

	// スキルID(種別ID+レベル2桁)から種別IDを取り出す
	private static string SkillTypeId(string skillId)
	{
		// Ids of six or fewer characters pass through unchanged, while "abcdef03" gives "abcdef".
		return skillId.Length > 6 ? skillId.Substring(0, 6) : skillId;
	}

	// アビリティのアイコン
	public static void SetGameObjectAbilityIcon(string path, string abilityTypeId)
	{
		SetSprite(FindGameObject(path), LoadSprite(BundleUI, abilityTypeId));
	}

	// アイテムのアイコン
	public static void SetGameObjectItemIconSprite(string path, string itemId)
	{
		SetSprite(FindGameObject(path), LoadSprite(BundleUI, itemId));
	}

	// プレゼントのアイコン
	public static void SetGameObjectPresentIconSprite(string path, string presentId)
	{
		SetSprite(FindGameObject(path), LoadSprite(BundleUI, presentId));
	}

	// プレゼントの大きいアイコン
	public static void SetGameObjectPresentIconLargeSprite(string path, string presentId)
	{
		SetSprite(FindGameObject(path), LoadSprite(BundleUI, presentId + "_l"));
	}

	// バナー
	public static void SetGameObjectBannerSprite(string path, string bannerId)
	{
		// Banners have their own bundle flag; when it is off, they load from the same Resources
		// folder as UI sprites.
		Sprite sprite = CommonController.EnableAssetBundleBanner ? LoadBundleAsset<Sprite>(BundleBanner, bannerId) : Resources.Load<Sprite>(ResourcesUI + bannerId);
		SetSprite(FindGameObject(path), sprite);
	}

	// マイページの背景
	public static void SetGameObjectMyPageSkin(string path, string skinId)
	{
		SetSprite(FindGameObject(path), LoadSprite(BundleUI, skinId));
	}

	//
	// サウンド
	//

	// オーディオクリップのロード(RS_は常駐のためResourcesから、それ以外はアセットバンドルから)
	public static AudioClip LoadAudioClip(string path)
	{
		string name = Path.GetFileName(path);
		// Each category uses its own bundle only while its flag is on. Unlike Instantiate, this
		// has no Resources fallback, so a clip missing from the bundle gives null. Paths outside
		// these three prefixes always load from Resources.
		if(path.StartsWith("Bgm/") && CommonController.EnableAssetBundleBgm) return LoadBundleAsset<AudioClip>("res04", name);
		if(path.StartsWith("SE/") && CommonController.EnableAssetBundleSE) return LoadBundleAsset<AudioClip>("res05", name);
		if(path.StartsWith("Voice/") && CommonController.EnableAssetBundleVoice) return LoadBundleAsset<AudioClip>("res06", name);
		return Resources.Load<AudioClip>(path);
	}

	//
	// ファイル
	//

	public static bool CheckFileExists(string directory, string fileName)
	{
		// With Path.Combine, an absolute fileName replaces directory.
		return File.Exists(Path.Combine(directory, fileName));
	}

	// ファイルの文字列(無ければ空文字列)
	public static string LoadFile(string directory, string fileName)
	{
		string path = Path.Combine(directory, fileName);
		// A missing file reads as empty, the same as an empty file. ReadAllText detects a
		// byte-order mark and otherwise reads UTF-8.
		return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
	}

	public static void SaveFile(string directory, string fileName, string text)
	{
		// CreateDirectory does nothing when the directory exists and lets the first save succeed.
		// The file is overwritten, as UTF-8 without a byte-order mark.
		Directory.CreateDirectory(directory);
		File.WriteAllText(Path.Combine(directory, fileName), text);
	}

	public static void SaveFile(string directory, string fileName, byte[] bytes)
	{
		Directory.CreateDirectory(directory);
		File.WriteAllBytes(Path.Combine(directory, fileName), bytes);
	}

	//
	// 時刻
	//

	// 端末の時刻からUNIX時間(秒)
	public static long DateTimeToUnixTime(DateTime dateTime)
	{
		// DateTimeOffset applies the local offset to Local and Unspecified values and a zero
		// offset to Utc ones.
		return new DateTimeOffset(dateTime).ToUnixTimeSeconds();
	}

	// UNIX時間(秒)から端末の時刻
	public static DateTime UnixTimeToDateTime(long unixTime)
	{
		// The result is converted to the device's local time zone.
		return DateTimeOffset.FromUnixTimeSeconds(unixTime).LocalDateTime;
	}

	// 日付を表す整数(yyyyMMdd)
	public static int DateTimeToDate(DateTime dateTime)
	{
		// Year Y, month M and day D give Y*10000+M*100+D, so the digits read as yyyyMMdd and later
		// days compare greater.
		return dateTime.Year * 10000 + dateTime.Month * 100 + dateTime.Day;
	}

	// 表示用の時刻
	public static string FormatTimeStamp(int unixTime)
	{
		// The int widens to long. The "/" and ":" in the pattern become the current culture's
		// separators.
		return UnixTimeToDateTime(unixTime).ToString("yyyy/MM/dd HH:mm");
	}

	//
	// 数値
	//

	// 比率から値を求める
	public static float GetValueByRatio(float ratio, float start, float end)
	{
		// Linear interpolation without clamping: ratio 0.5 from 10 to 20 gives 15, and ratio 1.5
		// gives 25.
		return start + (end - start) * ratio;
	}

	public static Vector2 GetValueByRatio(float ratio, Vector2 start, Vector2 end)
	{
		return start + (end - start) * ratio;
	}

	// 値から比率を求める
	public static float GetRatioByValue(float value, float start, float end)
	{
		// Inverse of GetValueByRatio. If start equals end, the float division gives infinity or
		// NaN.
		return (value - start) / (end - start);
	}

	// 値を範囲に収める
	public static void LimitCheck(ref float value, float min, float max)
	{
		// If min exceeds max, the value ends at max, because the second test runs after the first.
		if(value < min) value = min;
		if(value > max) value = max;
	}

	// リストを並べ替える
	public static void ShuffleList<T>(ref List<T> list)
	{
		// Fisher–Yates shuffle: each i, from the end down, swaps with a random j in 0..i. The
		// integer Random.Range excludes its upper bound, hence i + 1.
		for(int i = list.Count - 1; i > 0; i--) {
			int j = UnityEngine.Random.Range(0, i + 1);
			T temp = list[i];
			list[i] = list[j];
			list[j] = temp;
		}
	}

	//
	// デバッグ出力
	//

	public static void DebugPrint(string header, string message)
	{
		UnityEngine.Debug.Log(header + message);
	}

	public static void DebugPrint<T>(string header, string separator, List<T> list)
	{
		StringBuilder message = new StringBuilder(header);
		foreach(T item in list) {
			// The separator comes before every item, including the first, right after the header.
			message.Append(separator).Append(item);
		}
		UnityEngine.Debug.Log(message.ToString());
	}

	public static void DebugPrint<TKey, TValue>(string header, string separator, Dictionary<TKey, TValue> dictionary)
	{
		StringBuilder message = new StringBuilder(header);
		foreach(KeyValuePair<TKey, TValue> entry in dictionary) {
			message.Append(separator).Append(entry.Key).Append(": ").Append(entry.Value);
		}
		UnityEngine.Debug.Log(message.ToString());
	}

	public static void DebugPrint<TKey, TValue>(string header, string separator, Dictionary<TKey, List<TValue>> dictionary)
	{
		StringBuilder message = new StringBuilder(header);
		foreach(KeyValuePair<TKey, List<TValue>> entry in dictionary) {
			// Each entry's list values are joined with commas.
			message.Append(separator).Append(entry.Key).Append(": ").Append(string.Join(",", entry.Value));
		}
		UnityEngine.Debug.Log(message.ToString());
	}
}
