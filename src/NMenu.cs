using UnityEngine;

/// <summary>
/// The main menu; the Selector shows its buttons only while the menu is on its main page.
/// </summary>
public class NMenu : MonoBehaviour {
	public enum MenuState {
		Main
	}

	public static NMenu Instance;

	public MenuState State = MenuState.Main;

	void Awake () {
		Instance = this;
	}
}
