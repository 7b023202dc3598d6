using UnityEngine;

/// <summary>
/// The fight scene's menu: the pause button and the way back to the main menu after a loss.
/// </summary>
public class NGameMenu : MonoBehaviour {
	public enum NGameMenuState {
		Fight,
		Pause
	}

	public static NGameMenu Instance;

	public NGameMenuState State = NGameMenuState.Fight;
	public GameObject pauseButton;

	void Awake () {
		Instance = this;
	}

	/// <summary>
	/// Toggles the pause: time stops while paused and runs again on the way back to the fight.
	/// </summary>
	public void OnPauseButton_Click () {
		if (State == NGameMenuState.Fight) {
			State = NGameMenuState.Pause;
			Time.timeScale = 0f;
		} else {
			State = NGameMenuState.Fight;
			Time.timeScale = 1f;
		}
	}

	public void OnLost () {
		pauseButton.SetActive(false);
		Application.LoadLevel("menu");
	}
}
