// Stand-in for Unity's UI packages (UnityEngine.UI, UnityEngine.Events) and TextMeshPro (TMPro), written for
// this project: not their code. Nothing is drawn; the components hold what a screen would show.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		/// <summary>Removes a listener equal to this delegate; a new lambda equals none that was added.</summary>
		public void RemoveListener(UnityAction call) { calls.Remove(call); }
		public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }
	}
}

namespace UnityEngine.UI
{
	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Image : MonoBehaviour
	{
		public float fillAmount = 1;
	}

	/// <summary>Setting a new value runs the listeners of onValueChanged, as the player's drag would.</summary>
	public class Slider : MonoBehaviour
	{
		public class SliderEvent : UnityEvent<float> { }
		public SliderEvent onValueChanged = new SliderEvent();
		float current;

		public float value
		{
			get { return current; }
			set
			{
				if (current == value) return;
				current = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	/// <summary>Holds the typed text; focus and the label redraw have nothing to act on without a window.</summary>
	public class InputField : MonoBehaviour
	{
		public enum ContentType { Standard, IntegerNumber }
		public string text = "";
		public ContentType contentType;
		public void ForceLabelUpdate() { }
		public void Select() { }
		public void ActivateInputField() { }
	}
}

namespace TMPro
{
	public class TextMeshProUGUI : UnityEngine.MonoBehaviour
	{
		public string text = "";
	}
}
