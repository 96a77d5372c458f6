// Stand-in for Unity's UI (UnityEngine.UI), UnityEngine.Events and UnityEngine.EventSystems: the components keep their
// values, and Button, Toggle and Slider fire their events as in Unity (Toggle.isOn and Slider.value only on a change;
// a Toggle turned on turns the others of its ToggleGroup off). There is no rendering or input routing: the start and
// the tests call onClick.Invoke() for a press.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	// A listener set on a prefab (Unity's persistent call): its target's method by name, which a copy of the prefab points
	// at the copy's target. Listeners added by code are not copied.
	[Serializable]
	internal class PersistentCall
	{
		public Object target;
		public string methodName;
	}

	public abstract class UnityEventBase { }

	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void Invoke() { foreach (UnityAction a in calls.ToArray()) a(); }
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		[SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void AddPersistentListener(Object target, string methodName) { m_PersistentCalls.Add(new PersistentCall { target = target, methodName = methodName }); }
		public void Invoke(T0 arg0)
		{
			foreach (PersistentCall p in m_PersistentCalls)
				p.target.GetType().GetMethod(p.methodName, new[] { typeof(T0) }).Invoke(p.target, new object[] { arg0 });
			foreach (UnityAction<T0> a in calls.ToArray()) a(arg0);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour { }

	public class BaseEventData { }
}

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		[SerializeField] Color m_Color = Color.white;
		[SerializeField] Material m_Material;
		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
		public virtual Material material { get { return m_Material; } set { m_Material = value; } }
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
		/// <summary>
		/// Image does not override this in this stub, so it does nothing there, unlike Unity, where
		/// Image sizes its RectTransform to its sprite.
		/// </summary>
		public virtual void SetNativeSize() { }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		[SerializeField] string m_Text = "";
		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
		/// <summary>
		/// Always 0 in this stub, whatever the text, unlike Unity, which measures the laid-out
		/// text.
		/// </summary>
		public virtual float preferredHeight { get { return 0f; } }
	}

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced }

		[SerializeField] Sprite m_Sprite;
		[SerializeField] Type m_Type;
		[SerializeField] float m_FillAmount = 1f;
		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public Type type { get { return m_Type; } set { m_Type = value; } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
	}

	public class Selectable : UIBehaviour
	{
		[SerializeField] bool m_Interactable = true;
		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
	}

	public class Toggle : Selectable
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool> { }

		[SerializeField] bool m_IsOn;
		[SerializeField] ToggleGroup m_Group;
		public ToggleEvent onValueChanged = new ToggleEvent();
		/// <summary>
		/// This stub only adds the toggle to the new group, so null throws. Unity instead takes the
		/// toggle out of its old group and accepts null.
		/// </summary>
		public ToggleGroup group { get { return m_Group; } set { m_Group = value; value.RegisterToggle(this); } }

		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				// The group's only toggle on stays on (Unity's allowSwitchOff is off).
				if (m_IsOn == value || !value && m_Group != null && !m_Group.AnyOtherOn(this)) return;
				m_IsOn = value;
				if (value && m_Group != null) m_Group.NotifyToggleOn(this);
				onValueChanged.Invoke(value);
			}
		}
	}

	public class ToggleGroup : UIBehaviour
	{
		[SerializeField] List<Toggle> m_Toggles = new List<Toggle>();
		public void RegisterToggle(Toggle toggle) { m_Toggles.Add(toggle); }
		internal bool AnyOtherOn(Toggle toggle) { return m_Toggles.Exists(t => t != toggle && t.isOn); }
		public void NotifyToggleOn(Toggle toggle)
		{
			foreach (Toggle t in m_Toggles)
				if (t != toggle) t.isOn = false;
		}
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> { }

		[SerializeField] float m_MinValue;
		[SerializeField] float m_MaxValue = 1f;
		[SerializeField] float m_Value;
		SliderEvent m_OnValueChanged = new SliderEvent();
		public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

		public virtual float value
		{
			get { return m_Value; }
			set
			{
				float v = Mathf.Clamp(value, m_MinValue, m_MaxValue);
				if (m_Value == v) return;
				m_Value = v;
				m_OnValueChanged.Invoke(v);
			}
		}
	}

	public class ScrollRect : UIBehaviour
	{
		/// <summary>
		/// Only stores the value in this stub, unlike Unity, where setting it moves the content.
		/// </summary>
		public Vector2 normalizedPosition { get; set; }
	}

	public abstract class LayoutGroup : UIBehaviour { }

	public class GridLayoutGroup : LayoutGroup
	{
		[SerializeField] Vector2 m_CellSize = new Vector2(100f, 100f);
		public Vector2 cellSize { get { return m_CellSize; } set { m_CellSize = value; } }
	}
}
