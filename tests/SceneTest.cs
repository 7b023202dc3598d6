using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, cleared PlayerPrefs and no one listening to the fight
/// engine or the ad plug-in.
/// </summary>
public abstract class SceneTest {
	protected SceneTest () {
		Engine.Reset();
		UFE.OnGameBegin = null;
		UFE.OnGameEnds = null;
		UFE.OnRoundBegins = null;
		UFE.OnRoundEnds = null;
		UFE.OnTimer = null;
		UFE.OnLifePointsChange = null;
		AMEvents.Ad.CrossClicked = null;
		AMEvents.Ad.Interstitial.Impression = null;
		AMEvents.Ad.Interstitial.VideoImpression = null;
		AMEvents.Ad.Interstitial.VideoFinished = null;
		AMEvents.Ad.Interstitial.Finished = null;
		typeof(Glob).GetField("_inst", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	protected static void Frames (int count, float seconds = 0.1f) {
		for (int i = 0; i < count; i++) Engine.Frame(seconds);
	}

	/// <summary>
	/// A script's own state that no scene object shows.
	/// </summary>
	protected static T Field<T> (object script, string name) {
		return (T)script.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(script);
	}

	/// <summary>
	/// An object holding T, woken once its fields are set.
	/// </summary>
	protected static T Script<T> () where T : Component {
		return Scenes.Inactive().AddComponent<T>();
	}
}
