/*
 * Draws an integer as a row of sprites, one per character of its formatted text, and can count it
 * from a start value to an end value over a set number of frames. Initialize stores the settings
 * and draws the first frame. Update then advances a frame counter and redraws until the counter
 * reaches countFrames. Display works out the current value, clamps it and lays out pooled
 * SpriteRenderer children, adding more when the text grows and hiding the extras when it shrinks.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows a number with one sprite a character (Texture/figure_0 … figure_9, figure_,), counting
/// from a start value to an end value.
/// </summary>
public class FigureSet : MonoBehaviour
{
	// 表示中の数値
	public int Value;
	// 表示中の文字列
	public string Figure = string.Empty;

	private int valueStart;
	private int valueEnd;
	private int countFrames;
	private int valueMin;
	private int valueMax;
	private string format;
	private float letterWidth;
	private Color color;
	private int sortingOrder;
	private int timer;
	private List<SpriteRenderer> letters = new List<SpriteRenderer>();

	void Update()
	{
		if(timer < countFrames) {
			timer++;
			Display();
		}
	}

	// valueStartからvalueEndまでcountFramesフレームで数え、valueMin～valueMaxに収めてformatで表示する
	public void Initialize(int valueStart, int valueEnd, int countFrames, int valueMin, int valueMax, int letterSpace, string format, bool visible, bool leftAligned, Vector2 position, Vector2 scale, Color color, int sortingOrder, int layer)
	{
		this.valueStart = valueStart;
		this.valueEnd = valueEnd;
		this.countFrames = countFrames;
		this.valueMin = valueMin;
		this.valueMax = valueMax;
		this.format = format;
		this.color = color;
		this.sortingOrder = sortingOrder;
		// Letter pitch in local units: letterSpace 0 gives 0.2, and letterSpace 10 gives 0.3.
		letterWidth = 0.2f + letterSpace * 0.01f;
		transform.localPosition = position;
		transform.localScale = scale;
		gameObject.layer = layer;
		gameObject.SetActive(visible);
		timer = 0;
		Display();
		if(leftAligned) {
			// Letters are centred on the object, so moving it right by half the text width lines
			// the row up from position.x; for example, 3 characters at pitch 0.2 move it by 0.3.
			transform.localPosition = new Vector2(position.x + Figure.Length * letterWidth / 2.0f, position.y);
		}
	}

	private void Display()
	{
		// A countFrames of 0 or less shows the end value at once and Update never redraws.
		float ratio = countFrames <= 0 ? 1.0f : (float)timer / countFrames;
		Value = (int)Utility.GetValueByRatio(ratio, valueStart, valueEnd);
		// Taking Min and Max lets valueMin and valueMax be given in either order.
		Value = Mathf.Clamp(Value, Mathf.Min(valueMin, valueMax), Mathf.Max(valueMin, valueMax));
		Figure = string.Format(format, Value);
		while(letters.Count < Figure.Length) {
			letters.Add(Utility.MakeInstance("Prefab/Sprite").GetComponent<SpriteRenderer>());
			letters[letters.Count - 1].transform.SetParent(transform);
		}
		for(int i = 0; i < letters.Count; i++) {
			letters[i].gameObject.SetActive(i < Figure.Length);
			if(i >= Figure.Length) continue;
			letters[i].sprite = Resources.Load<Sprite>("Texture/figure_" + Figure[i]);
			letters[i].color = color;
			letters[i].sortingOrder = sortingOrder;
			letters[i].transform.localPosition = new Vector2((i - (Figure.Length - 1) / 2.0f) * letterWidth, 0.0f);
		}
	}
}
