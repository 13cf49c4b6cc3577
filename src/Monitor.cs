/*
 * Draws a one-row debug text strip of letter sprites along the top of the screen while debug is
 * set. Awake builds the sprite grid and loads the font. Each Update calls Display, which refills
 * the row through AddInformation and maps each character code to a sprite. AddMessage writes into
 * the same static buffer.
 */
using UnityEngine;

public class Monitor : MonoBehaviour {
	public static bool debug = true;
	public static bool debugMeasure = true;
	static bool enable = true;
	static char[,] letterBuffer;
	static GameObject[,] letterObject;
	static int letterBufferWidth;
	static int letterBufferHeight;
	static Sprite[] sprites;
	static int tapTimer = 0;
	static bool enableChanged = false;
	static Vector2 touchPosition;
	static Vector2 touchPositionOld;
	static int fps = 0;
	static int timer = 0;
	static float UsingMemorySize;
	static Vector2 letterSize = new Vector2(0.16f, 0.2f);
	static Vector2 textureSize = new Vector2(0.32f, 0.4f);
	static Vector2 letterScale = new Vector2(1.5f, 1.5f);
	public static string Mode;
	
	void Awake() {
		if (!debug) {
			return;
		}
		
		// for resident object
		DontDestroyOnLoad(gameObject);

		// Column count is the display width divided by 100, then by the cell width: 640 gives 6.4
		// / 0.16 = 40 columns.
		letterBufferWidth = (int)(UICamera.DisplayWidth / 100.0f / letterSize.x);
		letterBufferHeight = 1;
		letterBuffer = new char[letterBufferWidth, letterBufferHeight];
		letterObject = new GameObject[letterBufferWidth, letterBufferHeight];
		// The first cell's center sits half a letter plus a 0.1 margin inside the top-left corner,
		// at half the display size divided by 100.
		Vector2 topLeftPosition = new Vector2(UICamera.DisplayWidth / -200.0f + letterSize.x / 2.0f + 0.1f, UICamera.DisplayHeight / 200.0f - letterSize.y / 2.0f - 0.1f);
		Vector2 position = topLeftPosition;
		for (int y = 0; y < letterBufferHeight; y++) {
			for (int x = 0; x < letterBufferWidth; x++) {
				GameObject o = Utility.MakeInstance("Prefab/MonitorLetter");
				DontDestroyOnLoad(o);
				o.transform.position = position;
				// With the shown values, both axes scale to 0.16 / 0.32 * 1.5 = 0.2 / 0.4 * 1.5 =
				// 0.75.
				o.transform.localScale = new Vector2(letterSize.x / textureSize.x * letterScale.x, letterSize.y / textureSize.y * letterScale.y);
				o.transform.parent = transform;
				letterObject[x, y] = o;
				position.x += letterSize.x;
			}
			position.x = topLeftPosition.x;
			position.y -= letterSize.y;
		}
		sprites = Resources.LoadAll<Sprite>("Texture/systemfont");
		tapTimer = 0;
		enableChanged = false;

		fps = 0;
		timer = 0;
		SetEnabled();
		Display();
	}
	
	// Use this for initialization
	void Start () {
		if (!debug) {
			return;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (!debug) {
			return;
		}
		Display();
		timer++;
	}

	void Display() {
		if (!debug || !enable) {
			return;
		}

		AddInformation();
		for (int y = 0; y < letterBufferHeight; y++) {
			for (int x = 0; x < letterBufferWidth; x++) {
				// The character code is the sprite index, so '\0' shows sprite 0.
				letterObject[x, y].GetComponent<SpriteRenderer>().sprite = sprites[letterBuffer[x, y]];
			}
		}
	}
	
	static void SetEnabled() {
		if (!debug) {
			return;
		}
		for (int y = 0; y < letterBufferHeight; y++) {
			for (int x = 0; x < letterBufferWidth; x++) {
				letterObject[x, y].GetComponent<Renderer>().enabled = enable;
			}
		}
	}

	public static void AddMessage(string message) {
		if (!debug) {
			return;
		}
		foreach (string sourceLine in message.Split('\n')) {
			string s = sourceLine;
			int ofs = 0;
			// A source line is cut to eight rows' worth, for example 320 characters at 40 columns.
			// It is then fed in one-row chunks, and each chunk scrolls into the bottom row.
			int length = letterBufferWidth * 8;
			int restLength = s.Length;
			if (restLength > length) {
				s = s.Substring(0, length);
				restLength = length;
			}

			while (restLength > 0) {
				int lineLength = restLength;
				if (lineLength > letterBufferWidth) {
					lineLength = letterBufferWidth;
				}
				string line = s.Substring(ofs, lineLength);
				ofs += lineLength;
				restLength -= lineLength;

				// スクロール
				for (int y = 1; y < letterBufferHeight; y++) {
					for (int x = 0; x < letterBufferWidth; x++) {
						letterBuffer[x, y - 1] = letterBuffer[x, y];
					}
				}

				// 最終行クリア
				for (int x = 0; x < letterBufferWidth; x++) {
					letterBuffer[x, letterBufferHeight - 1] = '\0';
				}

				// 最終行転送
				for (int x = 0; x < lineLength; x++) {
					char c = line[x];
					// Codes 128 and above become '.', so added text indexes only the first 128
					// sprites.
					if (c >= 128) {
						c = '.';
					}
					letterBuffer[x, letterBufferHeight - 1] = c;
				}
			}
		}
	}

	void AddInformation() {
		if (!debug) {
			return;
		}
		// 最終行クリア
		for (int x = 0; x < letterBufferWidth; x++) {
			letterBuffer[x, 0] = '\0';
		}

		// フレームレート
		if ((timer & 3) == 0) {
			fps = (int)(1.0f / Time.deltaTime);
			if (fps > 60) {
				fps = 60;
			}
			if (fps < 0) {
				fps = 0;
			}
		}
		string s = string.Empty + fps;
		for (int x = 0; x < s.Length; x++) {
			letterBuffer[x, 0] = s[x];
		}

		// メモリ容量
		if (debugMeasure && timer % 60 == 0) {
			UsingMemorySize = CommonController.GetUsingMemorySize();
		}
		// Memory is refreshed every 60 frames and shown divided by 1024, starting at column 4.
		s = string.Empty + (long)(UsingMemorySize / 1024.0f);
		for (int x = 0; x < s.Length; x++) {
			letterBuffer[x + 4, 0] = s[x];
		}

		// アセットの数
		s = string.Empty + SceneController.AssetPhase;
		for (int x = 0; x < s.Length; x++) {
			// Asset phase starts at column 16 and Mode at column 19, and each stops after writing
			// the last column.
			letterBuffer[x + 16, 0] = s[x];
			if (x + 16 == letterBufferWidth - 1) {
				break;
			}
		}
		
		// モード文字
		s = string.Empty + Mode;
		for (int x = 0; x < s.Length; x++) {
			letterBuffer[x + 19, 0] = s[x];
			if (x + 19 == letterBufferWidth - 1) {
				break;
			}
		}
	}
}
