// Stand-in for Unity's UI (UnityEngine.UI), events and event systems: component state only.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
	public class Canvas : Behaviour
	{
		public Camera worldCamera;
	}

}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public class UnityEventBase
	{
		/// <summary>The persistent (inspector) and runtime listeners alike.</summary>
		protected List<Delegate> listeners = new List<Delegate>();

		/// <summary>The copy that Instantiate makes: listeners on objects of the copied tree call the copies.</summary>
		internal UnityEventBase copy(Func<object, object> remap)
		{
			UnityEventBase c = (UnityEventBase)Activator.CreateInstance(GetType(), true);
			foreach (Delegate d in listeners)
				c.listeners.Add(d.Target is Object ? Delegate.CreateDelegate(d.GetType(), remap(d.Target), d.Method) : d);
			return c;
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void Invoke(T0 arg) { foreach (UnityAction<T0> a in listeners.ToArray()) a(arg); }
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
	using UnityEngine.EventSystems;

	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public Material material;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		bool on;
		public bool isOn
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				onValueChanged.Invoke(on);
			}
		}
	}


	public class Slider : Selectable
	{
		[Serializable] public class SliderEvent : UnityEvent<float> { }
		public SliderEvent onValueChanged = new SliderEvent();
		public float minValue;
		public float maxValue = 1f;
		float current;
		public float value
		{
			get { return current; }
			set
			{
				float v = Mathf.Clamp(value, minValue, maxValue);
				if (v == current) return;
				current = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	public class InputField : Selectable
	{
		/// <summary>
		/// A plain field here; setting Unity's InputField.text also raises its value-changed event.
		/// </summary>
		public string text = "";
	}

	/// <summary>
	/// Does nothing here; Unity's ContentSizeFitter resizes its RectTransform to fit the content.
	/// </summary>
	public class ContentSizeFitter : UIBehaviour
	{
	}

	public class LayoutElement : UIBehaviour
	{
		public float preferredWidth = -1;
	}
}
