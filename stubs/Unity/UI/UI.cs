// Stand-in for the engine's UI components (UnityEngine.UI) and events (UnityEngine.Events).
// They keep their values for the game to read and for the host to show; a button's listeners
// run when the host taps it.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			listeners.Add(call);
		}

		public void RemoveAllListeners()
		{
			listeners.Clear();
		}

		public void Invoke()
		{
			foreach(UnityAction call in listeners.ToArray()) call();
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;

		internal override void CopyTo(Component copy)
		{
			base.CopyTo(copy);
			((Graphic)copy).color = color;
		}
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
		public int fontSize = 14;

		// Width of the text as laid out: half the font size a character.
		public float preferredWidth
		{
			get { return text.Length * fontSize * 0.5f; }
		}

		internal override void CopyTo(Component copy)
		{
			base.CopyTo(copy);
			((Text)copy).text = text;
			((Text)copy).fontSize = fontSize;
		}
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;

		internal override void CopyTo(Component copy)
		{
			base.CopyTo(copy);
			((Image)copy).sprite = sprite;
			((Image)copy).fillAmount = fillAmount;
		}
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : Events.UnityEvent
		{
		}

		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		internal override void CopyTo(Component copy)
		{
			base.CopyTo(copy);
			((Button)copy).interactable = interactable;
		}
	}

	public class Slider : Behaviour
	{
		public float value;

		internal override void CopyTo(Component copy)
		{
			base.CopyTo(copy);
			((Slider)copy).value = value;
		}
	}

	public class Toggle : Behaviour
	{
		public bool isOn;

		internal override void CopyTo(Component copy)
		{
			base.CopyTo(copy);
			((Toggle)copy).isOn = isOn;
		}
	}

	public class InputField : Behaviour
	{
		public string text = string.Empty;

		internal override void CopyTo(Component copy)
		{
			base.CopyTo(copy);
			((InputField)copy).text = text;
		}
	}

	public class ScrollRect : Behaviour
	{
	}
}
