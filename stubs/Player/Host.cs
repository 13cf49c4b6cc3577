// Part of the stand-in for the engine's player on the phone, the host (stubs/Player).
// What a person does with the phone, as commands: run frames, wait for a screen, tap a button,
// type into a field, touch, move and release on the screen, press the back key, answer a native
// dialog, and look at the screen. The player program and the tests drive the game through it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
	public class Host
	{
		static readonly string[] colourNames = { "red", "blue", "yellow", "green", "orange" };

		public void Boot()
		{
			Scenes.Register();
			EngineLoop.Start(Scenes.Boot);
		}

		public bool Quit
		{
			get { return EngineLoop.QuitRequested; }
		}

		public string Mode
		{
			get { return SceneController.Current == null ? null : SceneController.Current.Mode; }
		}

		public void Run(int frames)
		{
			for(int i = 0; i < frames && !Quit; i++) EngineLoop.Frame();
		}

		// Runs until the game shows the mode (true), or the limit of frames passes (false).
		public bool RunUntil(string mode, int limit)
		{
			for(int i = 0; i < limit && !Quit; i++) {
				if(Mode == mode && SceneController.Current.ModeTimer > 0) return true;
				EngineLoop.Frame();
			}
			return Mode == mode;
		}

		// The active object at a path (as the engine finds one), or null.
		public GameObject Find(string path)
		{
			return GameObject.Find(path);
		}

		// Taps a button, or flips a toggle.
		public bool Tap(string path)
		{
			GameObject target = Find(path);
			Toggle toggle = target == null ? null : target.GetComponent<Toggle>();
			if(toggle != null) {
				toggle.isOn = !toggle.isOn;
				Run(1);
				return true;
			}
			Button button = target == null ? null : target.GetComponent<Button>();
			if(button == null || !button.enabled || !button.interactable) return false;
			button.onClick.Invoke();
			Run(1);
			return true;
		}

		public bool Type(string path, string text)
		{
			GameObject target = Find(path);
			InputField field = target == null ? null : target.GetComponent<InputField>();
			if(field == null) return false;
			field.text = text;
			Run(1);
			return true;
		}

		// Moves a slider to a value.
		public bool Slide(string path, float value)
		{
			GameObject target = Find(path);
			Slider slider = target == null ? null : target.GetComponent<Slider>();
			if(slider == null) return false;
			slider.value = value;
			Run(1);
			return true;
		}

		public void Touch(float x, float y)
		{
			EngineLoop.Pointer(x, y);
			EngineLoop.Press();
			Run(1);
		}

		public void Move(float x, float y)
		{
			EngineLoop.Pointer(x, y);
			Run(1);
		}

		public void Release()
		{
			EngineLoop.Release();
			Run(1);
		}

		public void Back()
		{
			EngineLoop.Key(KeyCode.Escape, true);
			Run(1);
			EngineLoop.Key(KeyCode.Escape, false);
			Run(2);
		}

		// Sends the app to the background and back.
		public void Background()
		{
			EngineLoop.Pause(true);
			EngineLoop.Pause(false);
			Run(1);
		}

		// Answers the open native message (any answer) or dialog (yes or no).
		public bool Answer(string answer)
		{
			if(MobileNativeMessage.Open != null) MobileNativeMessage.Open.Answer();
			else if(MobileNativeDialog.Open != null) MobileNativeDialog.Open.Answer(answer == "yes" ? MNDialogResult.YES : MNDialogResult.NO);
			else return false;
			Run(1);
			return true;
		}

		// The screen as text: the mode, an open dialog or web view, every active text, input,
		// button, slider and toggle by its path, every image with its screen position, and in a
		// round the blocks and bombs.
		public string Show()
		{
			StringBuilder screen = new StringBuilder();
			screen.AppendLine("mode " + Mode);
			if(MobileNativeMessage.Open != null) screen.AppendLine("message \"" + MobileNativeMessage.Open.Title + "\" \"" + MobileNativeMessage.Open.Message + "\"");
			if(MobileNativeDialog.Open != null) screen.AppendLine("dialog \"" + MobileNativeDialog.Open.Title + "\" \"" + MobileNativeDialog.Open.Message + "\" (yes/no)");
			foreach(WebViewObject view in Resources.FindObjectsOfTypeAll<WebViewObject>()) {
				if(view.Visible) screen.AppendLine("webview " + view.Url);
			}
			GameObject canvas = GameObject.Find("Page_Wrapper");
			if(canvas != null) {
				foreach(Transform process in canvas.transform) Describe(process, process.name, screen);
			}
			Camera camera = SceneController.CameraGame;
			if(camera != null) {
				foreach(Block block in Resources.FindObjectsOfTypeAll<Block>().Where(b => b.gameObject.activeInHierarchy)) {
					Vector3 p = camera.WorldToScreenPoint(block.transform.position);
					string colour = block.Color >= 0 && block.Color < colourNames.Length ? colourNames[block.Color] : "none";
					bool selected = GameController.SelectedBlockList.Contains(block);
					screen.AppendLine(string.Format("block {0:0} {1:0} {2} {3} size {4}{5}", p.x, p.y, colour, block.Character, block.Size, selected ? " selected" : string.Empty));
				}
				foreach(BombBlock bomb in Resources.FindObjectsOfTypeAll<BombBlock>().Where(b => b.gameObject.activeInHierarchy)) {
					Vector3 p = camera.WorldToScreenPoint(bomb.transform.position);
					screen.AppendLine(string.Format("bomb {0:0} {1:0} type {2}", p.x, p.y, bomb.Type));
				}
			}
			return screen.ToString();
		}

		static void Describe(Transform t, string path, StringBuilder screen)
		{
			if(!t.gameObject.activeSelf) return;
			Text text = t.GetComponent<Text>();
			if(text != null && text.enabled) screen.AppendLine("text " + path + " \"" + text.text + "\"");
			InputField field = t.GetComponent<InputField>();
			if(field != null) screen.AppendLine("input " + path + " \"" + field.text + "\"");
			Button button = t.GetComponent<Button>();
			if(button != null && button.enabled) screen.AppendLine("button " + path);
			Slider slider = t.GetComponent<Slider>();
			if(slider != null) screen.AppendLine("slider " + path + " " + slider.value);
			Toggle toggle = t.GetComponent<Toggle>();
			if(toggle != null) screen.AppendLine("toggle " + path + " " + (toggle.isOn ? "on" : "off"));
			Image image = t.GetComponent<Image>();
			if(image != null && image.sprite != null) {
				// Where it stands on the screen, for the touch and move commands.
				Vector3 p = Camera.main.WorldToScreenPoint(t.position);
				screen.AppendLine(string.Format("image {0} {1} at {2:0} {3:0}", path, image.sprite.name, p.x, p.y));
			}
			foreach(Transform child in t) Describe(child, path + "/" + child.name, screen);
		}
	}
}
