// Stand-in for the NGUI library: the widgets keep their values for a host to read; nothing is
// drawn. Localization reads its languages from the header row of the Localization.csv shipped
// beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text;
}

public class UISlider : MonoBehaviour {
	public float value;
}

public class UISprite : MonoBehaviour {
	public Color color;
}

public class UITexture : MonoBehaviour {
	public Texture mainTexture;

	public Transform cachedTransform {
		get { return transform; }
	}
}

public class EventDelegate {
	public delegate void Callback ();

	Callback callback;

	public static void Add (List<EventDelegate> list, Callback callback) {
		list.Add(new EventDelegate { callback = callback });
	}

	internal static void Execute (List<EventDelegate> list) {
		foreach (EventDelegate d in list.ToArray()) d.callback();
	}
}

public class UIPopupList : MonoBehaviour {
	public static UIPopupList current;

	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string mSelected;

	/// <summary>
	/// A new value makes this list the current one and runs its onChange.
	/// </summary>
	public string value {
		get { return mSelected; }
		set {
			if (mSelected == value) return;
			mSelected = value;
			current = this;
			EventDelegate.Execute(onChange);
		}
	}
}

public static class Localization {
	public static string[] knownLanguages = Load();
	public static string language = knownLanguages != null ? knownLanguages[0] : null;

	/// <summary>
	/// The header row: KEY, then one column a language.
	/// </summary>
	static string[] Load () {
		string file = Path.Combine(AppContext.BaseDirectory, "Localization.csv");
		if (!File.Exists(file)) return null;
		string[] header = File.ReadAllLines(file)[0].Split(',');
		return header[1..];
	}
}
