// Stand-in for NGUI, the Unity interface library: the widgets, events, popup list and localization
// that the project's scripts use. Nothing is drawn: widgets keep their sizes and draw calls, and
// clicks arrive as OnClick messages sent by the engine's part (the example, the tests).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIPanel : MonoBehaviour { }

public class UIDrawCall
{
	public int renderQueue;
}

public class UIWidget : MonoBehaviour
{
	public int width, height;

	/// <summary>Set by the panel that draws the widget; null until then.</summary>
	public UIDrawCall drawCall;
}

public class UILabel : UIWidget
{
	public string text;
}

public class UIAtlas : MonoBehaviour { }

/// <summary>A constrained root fitting a 1280x720 design inside the screen.</summary>
public class UIRoot : MonoBehaviour
{
	/// <summary>720, or more on screens narrower than 16:9.</summary>
	public int activeHeight => Screen.width * 720 < Screen.height * 1280 ? (int)System.Math.Round(1280.0 * Screen.height / Screen.width) : 720;

	public float pixelSizeAdjustment => (float)activeHeight / Screen.height;
}

public class EventDelegate
{
	public delegate void Callback();

	readonly Callback mCallback;

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		var del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate del in list.ToArray())
		{
			del.mCallback();
		}
	}
}

public class UIEventTrigger : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>NGUI clicks by raycast, so only an object with an enabled collider is clicked.</summary>
	void OnClick()
	{
		BoxCollider col = GetComponent<BoxCollider>();
		if (col != null && col.enabled)
		{
			EventDelegate.Execute(onClick);
		}
	}
}

public class UIPopupList : MonoBehaviour
{
	/// <summary>The list raising onChange, while it does.</summary>
	public static UIPopupList current;

	public List<string> items = new List<string>();

	public List<EventDelegate> onChange = new List<EventDelegate>();

	string mValue;

	/// <summary>A new value runs onChange.</summary>
	public string value
	{
		get => mValue;
		set
		{
			if (mValue == value)
			{
				return;
			}
			mValue = value;
			current = this;
			EventDelegate.Execute(onChange);
			current = null;
		}
	}

	public void Clear() => items.Clear();
}

public static class Localization
{
	static string[] mLanguages;

	static string mLanguage;

	/// <summary>The header row of Resources "Localization" (CSV: KEY,language,...); null without it.</summary>
	public static string[] knownLanguages =>
		mLanguages ??= Resources.Load<TextAsset>("Localization")?.text.Split('\n')[0].Trim().Split(',').Skip(1).ToArray();

	/// <summary>The first known language until one is set.</summary>
	public static string language
	{
		get => mLanguage ?? knownLanguages?.FirstOrDefault();
		set => mLanguage = value;
	}
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state) => go.SetActive(state);
}
