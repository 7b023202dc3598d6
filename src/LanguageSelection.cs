using UnityEngine;

/// <summary>
/// Language selection script -- put it on a button and select the "Language" callback.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Language Selection")]
[RequireComponent(typeof(UIPopupList))]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	/// <summary>
	/// Filled in Awake so the list is ready before other scripts read it in Start.
	/// </summary>
	void Awake ()
	{
		mList = GetComponent<UIPopupList>();
		Refresh();
	}
	
	void Start ()
	{
		// Uses UIPopupList.current, the list raising the change, to set the active language.
		EventDelegate.Add(mList.onChange, delegate() { Localization.language = UIPopupList.current.value; } );
	}

	/// <summary>
	/// Refresh the drop-down items list so that it's in sync with Localization.
	/// </summary>

	public void Refresh ()
	{
		// Does nothing until languages are known; the current language is then reselected in the
		// rebuilt list.
		if (mList != null && Localization.knownLanguages != null)
		{
			mList.items.Clear();

			for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
				mList.items.Add(Localization.knownLanguages[i]);

			mList.value = Localization.language;
		}
	}
}
