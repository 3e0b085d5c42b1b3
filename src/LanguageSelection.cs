using UnityEngine;

/// <summary>
/// Language selection is a simple way to change the localization language on the fly.
/// </summary>

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	void Awake ()
	{
		mList = GetComponent<UIPopupList>();
		// Filled in Awake, so the list holds the languages before any Start runs.
		Refresh();
	}

	void Start ()
	{
		// UIPopupList.current is the list raising onChange, and its new value becomes the
		// language.
		EventDelegate.Add(mList.onChange, delegate() { Localization.language = UIPopupList.current.value; });
	}
	/// <summary>
	/// Refresh the drop-down list's contents.
	/// </summary>

	public void Refresh ()
	{
		if (mList != null && Localization.knownLanguages != null)
		{
			mList.Clear();

			for (int i = 0; i < Localization.knownLanguages.Length; ++i)
			{
				mList.items.Add(Localization.knownLanguages[i]);
			}

			// Shows the language already in use.
			mList.value = Localization.language;
		}
	}
}
