// Stand-in for Unity's components that only keep their state (Animator, which plays only its clips' active curves,
// AudioSource, AudioListener, CanvasGroup, Renderer, SpriteRenderer), immediate-mode GUI, the device calls
// (AndroidJavaObject/Class, answered by the Android plugin's stand-in, and Handheld), and the attributes and enums the
// game names.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		// The active curves of the controller's clips: a bool parameter set shows the object at its path (below the
		// Animator's, "" its own), cleared hides it; a trigger's clip or a state played shows it or, for a hiding curve,
		// hides it.
		[SerializeField] List<string> m_ActiveCurves = new List<string>();
		// The entry state's trigger, whose clip plays once the Animator's object and its children first wake.
		[SerializeField] string m_EntryState;
		public string entryState { set { m_EntryState = value; } }
		public void AddActiveCurve(string parameter, string path, bool shows = true) { m_ActiveCurves.Add((shows ? "+" : "-") + parameter + "/" + path); }
		public void SetTrigger(string name) { SetBool(name, true); }
		public void SetBool(string name, bool value)
		{
			foreach (string curve in m_ActiveCurves)
				if (curve.Substring(1).StartsWith(name + "/"))
				{
					string path = curve.Substring(name.Length + 2);
					transform.Find(path).gameObject.SetActive(value == (curve[0] == '+'));
				}
		}
		internal void Enter()
		{
			string state = m_EntryState;
			m_EntryState = null;
			if (state != null) SetTrigger(state);
		}
		public void Play(string stateName) { SetTrigger(stateName); }
		public void CrossFade(string stateName, float transitionDuration) { }
		public void Rebind() { }
	}

	public class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_Clip;
		[SerializeField] bool m_Mute;
		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public bool mute { get { return m_Mute; } set { m_Mute = value; } }
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioListener : Behaviour { }

	public class CanvasGroup : Behaviour
	{
		[SerializeField] float m_Alpha = 1f;
		public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
	}

	public class Renderer : Component { }

	public class SpriteRenderer : Renderer
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] Color m_Color = Color.white;
		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public Color color { get { return m_Color; } set { m_Color = value; } }
	}

	public static class GUI
	{
		public static bool Button(Rect position, string text) { return false; }
	}

	public static class GUILayout
	{
		public static void Space(float pixels) { }
	}

	// A Java object or class: the calls go to the Android plugin's stand-in (stubs/Android); others answer defaults.
	public class AndroidJavaObject : IDisposable
	{
		readonly string className;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }
		public void Call(string methodName, params object[] args) { AndroidPlugin.Call(className, methodName, args); }
		public void CallStatic(string methodName, params object[] args) { Call(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return (T)(AndroidPlugin.Call(className, methodName, args) ?? default(T)); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public static class Handheld
	{
		public static void Vibrate() { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class CreateAssetMenuAttribute : Attribute
	{
		public string fileName { get; set; }
		public string menuName { get; set; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	[Flags]
	public enum HideFlags
	{
		HideInHierarchy = 1
	}

	public enum KeyCode
	{
		None = 0, Escape = 27, A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public enum SystemLanguage
	{
		Chinese, English, Portuguese, Spanish, ChineseSimplified, ChineseTraditional
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}
}
