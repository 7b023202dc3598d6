/*
 * Tests a built fight scene by raising the fight engine's static events (UFE.OnGameBegin, OnTimer,
 * OnLifePointsChange, OnRoundEnds, OnGameEnds) and stepping frames. After each step they check the
 * AI's relayed input, the HUD, the pause menu, the PlayerPrefs keys and the loaded level. Begin
 * runs one frame and then raises OnGameBegin with the first two characters and the first stage, so
 * most tests call it before their other events. Input is read back from the controllers'
 * InputEvents: Axis picks an axis entry and AnyPressed scans the button list.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class FightTests : SceneTest {
	GlobalInfo config;
	Scenes.Fight f;

	/// <summary>
	/// xUnit creates a new instance for each test after SceneTest's reset, so every test gets its
	/// own fight, with characters[0] as player 1 and characters[1] as player 2.
	/// </summary>
	public FightTests () {
		config = Scenes.Configure();
		f = Scenes.BuildFight(config.characters[0], config.characters[1]);
	}

	void Begin () {
		Frames(1);
		UFE.OnGameBegin(config.characters[0], config.characters[1], config.stages[0]);
	}

	InputEvents Axis (AbstractInputController c, bool horizontal) {
		// The controller's inputs are keyed by axis name: horizontal reads the horizontalAxis
		// entry, otherwise the verticalAxis entry, and callers read its axisRaw.
		return c.inputs[horizontal ? c.horizontalAxis : c.verticalAxis];
	}

	bool AnyPressed (AbstractInputController c) {
		// True when at least one of the controller's buttons has its button flag set, and false
		// when the button list is empty.
		return c.buttons.Exists(b => c.inputs[b].button);
	}

	/// <summary>
	/// Player 2 close to player 1, the fight's action button pressed each frame.
	/// </summary>
	void AttackFromClose (bool jumping) {
		// Setting x to -0.5 moves player 2 half a unit left of the origin, and the jumping flag on
		// its PhysicsScript selects either the airborne case or the grounded case.
		f.p2Controls.transform.position = new Vector3(-0.5f, 0f, 0f);
		f.p2Controls.GetComponent<PhysicsScript>().jumping = jumping;
		// Each of the six frames is followed by one GenerateRandomAttack call, and one more frame
		// runs after the last call before callers read player 2's buttons.
		for (int i = 0; i < 6; i++) {
			Frames(1);
			f.ai.GenerateRandomAttack();
		}
		Frames(1);
	}

	// The AI's fake input is relayed by InputInterface.
	[Fact]
	public void ComputerClosesInJumpsAndAttacks () {
		// Frames default to 0.1 s, so the four frames after the timer event add up to 0.4 s, past
		// the 0.3 s jump delay. The AI is then expected to hold horizontal at -1 and vertical at
		// +1.
		f.ai.jumpDelay = 0.3f;
		Begin();
		UFE.OnTimer(59f);
		Frames(4);
		Assert.Equal(-1f, Axis(f.p2Input, true).axisRaw);
		Assert.Equal(1f, Axis(f.p2Input, false).axisRaw);

		AttackFromClose(true);
		Assert.True(AnyPressed(f.p2Input));
		// P1ButtonPress is expected to drive player 1's controller, not only player 2's.
		f.ai.P1ButtonPress();
		Assert.True(AnyPressed(f.p1Input));
	}

	/// <summary>
	/// Every case expects no horizontal input after three frames: a timer of 60 or 0, or a timer of
	/// 30 while player 2 is Down or in HitStun.
	/// </summary>
	[Theory]
	[InlineData(60f, PossibleStates.Stand)]
	[InlineData(0f, PossibleStates.Stand)]
	[InlineData(30f, PossibleStates.Down)]
	[InlineData(30f, PossibleStates.HitStun)]
	public void ComputerStaysStillUntilTheTimerCountsAndWhileDown (float timer, PossibleStates state) {
		Begin();
		f.p2Controls.currentState = state;
		UFE.OnTimer(timer);
		Frames(3);
		Assert.Equal(0f, Axis(f.p2Input, true).axisRaw);
	}

	/// <summary>
	/// A blockChance of 100 expects player 2 to press no attack button while grounded, but attack
	/// buttons still come through while jumping.
	/// </summary>
	[Theory]
	[InlineData(false, false)]
	[InlineData(true, true)]
	public void FullBlockChanceHoldsBackOnTheGroundOnly (bool jumping, bool attacks) {
		f.ai.blockChance = 100;
		Begin();
		UFE.OnTimer(59f);
		AttackFromClose(jumping);
		Assert.Equal(attacks, AnyPressed(f.p2Input));
	}

	/// <summary>
	/// A held UpArrow does not set button1 during that frame. The frame after the key is released
	/// sets it, while the matching p1AttackButtons entry stays unpressed.
	/// </summary>
	[Fact]
	public void ArrowKeyBecomesOnePressOfTheControllersButton () {
		Begin();
		InputEvents button1 = f.p1Input.inputs[f.p1Input.buttons[0]];
		Input.PressKey(KeyCode.UpArrow);
		Frames(1);
		Assert.False(button1.button);
		Input.keys.Clear();
		Frames(1);
		Assert.True(button1.button);
		Assert.False(f.input.p1AttackButtons["P1Button1"].pressed);
		// Once the test clears the flag, the next frame leaves it clear, so one key press gives
		// exactly one button press.
		button1.button = false;
		Frames(1);
		Assert.False(button1.button);
	}

	/// <summary>
	/// A stick value of 0.2 is below the threshold and gives 0, while ±0.5 drives the raw axis all
	/// the way to ±1.
	/// </summary>
	[Theory]
	[InlineData(0.2f, 0f)]
	[InlineData(0.5f, 1f)]
	[InlineData(-0.5f, -1f)]
	public void JoystickPastTheThresholdDrivesTheAxisFully (float stick, float axis) {
		Begin();
		// The joystick is disabled so that hor keeps the value set here when the frame reads it.
		f.joystick.enabled = false;
		f.joystick.hor = stick;
		Frames(1);
		Assert.Equal(axis, Axis(f.p1Input, true).axisRaw);
	}

	/// <summary>
	/// Showing the guide activates it and stops time (timeScale 0). Any key, here Space, hides it
	/// and brings timeScale back to 1.
	/// </summary>
	[Fact]
	public void GuideStopsTimeUntilAnyKey () {
		f.gui.showGuide = true;
		Frames(1);
		Assert.True(f.gui.guide.gameObject.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Input.PressKey(KeyCode.Space);
		Frames(1);
		Assert.False(f.gui.guide.gameObject.activeSelf);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void HudShowsTimerBarsMarkersAndPause () {
		Begin();
		Assert.Equal("60", f.gui.tmr.text);
		// 59.5 shows "60" and 58.5 shows "58", so both halves go to the even neighbour, which
		// matches round-half-to-even.
		UFE.OnTimer(59.5f);
		Assert.Equal("60", f.gui.tmr.text);
		UFE.OnTimer(58.5f);
		Assert.Equal("58", f.gui.tmr.text);
		// 250 life points for player 2 are expected to show as a bar of 0.25, while player 1's bar
		// stays at 1.
		config.characters[1].currentLifePoints = 250f;
		UFE.OnLifePointsChange(750f, config.characters[1]);
		Assert.Equal(1f, f.gui.p1HPBar.value);
		Assert.Equal(0.25f, f.gui.p2HPBar.value);
		// The gauge bar follows currentGaugePoints on the next frame: 30 points give 0.3, compared
		// to 5 decimal places.
		config.characters[0].currentGaugePoints = 30f;
		Frames(1);
		Assert.Equal(0.3f, f.gui.p1GaugeBar.value, 5);
		Assert.Equal(1f, f.gui.p2GaugeBar.value);

		UFE.OnRoundEnds(config.characters[0], config.characters[1]);
		UFE.OnRoundEnds(config.characters[0], config.characters[1]);
		Assert.True(f.gui.p1win1Txtr.enabled);
		Assert.False(f.gui.p1win2Txtr.enabled);
		Assert.False(f.gui.p2win1Txtr.enabled);

		// With the menu paused, keys Q and E are expected to set player 2's life to 10 and the
		// "Govno" pref to 6 within one frame.
		f.menu.OnPauseButton_Click();
		Input.PressKey(KeyCode.Q);
		Input.PressKey(KeyCode.E);
		Frames(1);
		Assert.True(f.gui.PuaceCounteiner.activeSelf);
		Assert.Equal(10f, config.characters[1].currentLifePoints);
		Assert.Equal(6, PlayerPrefs.GetInt("Govno"));
	}

	/// <summary>
	/// A streak of -1 leaves "Govno" unset, so GetInt reads 0 and the win makes it 1, while a
	/// stored 2 becomes 3. Either way "Best Score" becomes 1, "skipmenu" becomes 1 and the menu
	/// level is loaded.
	/// </summary>
	[Theory]
	[InlineData(-1, 1, false)]
	[InlineData(2, 3, true)]
	public void PlayerOneWinCountsTheStreakAndSkipsTheMenu (int streak, int after, bool reloaded) {
		if (streak >= 0) PlayerPrefs.SetInt("Govno", streak);
		if (reloaded) {
			Begin();
			// The reloaded case loads the fight level and rebuilds the fight into f, so the win is
			// counted the same way in a second build.
			Application.LoadLevel("FNgame");
			Frames(1);
			f = Scenes.BuildFight(config.characters[0], config.characters[1]);
		}
		Begin();
		UFE.OnGameEnds(config.characters[0], config.characters[1]);
		Frames(1);
		Assert.Equal(1, PlayerPrefs.GetInt("Best Score"));
		Assert.Equal(after, PlayerPrefs.GetInt("Govno"));
		Assert.Equal(1, PlayerPrefs.GetInt("skipmenu"));
		Assert.Equal("menu", Application.loadedLevelName);
	}

	/// <summary>
	/// A stored streak of 7 plus this win makes the eighth. The win label and menu button show, the
	/// pause button hides, both keys are deleted, and the fight level stays loaded instead of menu.
	/// </summary>
	[Fact]
	public void EighthStraightWinShowsTheWinScreen () {
		PlayerPrefs.SetInt("Govno", 7);
		Begin();
		UFE.OnGameEnds(config.characters[0], config.characters[1]);
		Assert.True(f.gui.WinLabel.activeSelf);
		Assert.True(f.gui.MenuButton.activeSelf);
		Assert.False(f.menu.pauseButton.activeSelf);
		Assert.False(PlayerPrefs.HasKey("Govno"));
		Assert.False(PlayerPrefs.HasKey("skipmenu"));
		Assert.Equal("FNgame", Application.loadedLevelName);
	}

	/// <summary>
	/// When player 2 wins, the streak key is deleted and "Best Score" stays at 0.
	/// </summary>
	[Fact]
	public void PlayerTwoWinEndsTheStreak () {
		PlayerPrefs.SetInt("Govno", 3);
		Begin();
		UFE.OnGameEnds(config.characters[1], config.characters[0]);
		Assert.False(PlayerPrefs.HasKey("Govno"));
		Assert.False(f.menu.pauseButton.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("Best Score"));
	}

	/// <summary>
	/// State and timeScale toggle together, Pause with 0 and Fight with 1. After OnLost, one frame
	/// hides the pause button and loads the menu level.
	/// </summary>
	[Fact]
	public void PauseButtonTogglesTimeAndALossGoesBackToTheMenu () {
		Frames(1);
		f.menu.OnPauseButton_Click();
		Assert.Equal(NGameMenu.NGameMenuState.Pause, f.menu.State);
		Assert.Equal(0f, Time.timeScale);
		f.menu.OnPauseButton_Click();
		Assert.Equal(NGameMenu.NGameMenuState.Fight, f.menu.State);
		Assert.Equal(1f, Time.timeScale);
		f.menu.OnLost();
		Frames(1);
		Assert.False(f.menu.pauseButton.activeSelf);
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void LoggerWritesOneLineAnEvent () {
		// Begin raises its own OnGameBegin before the capture starts, so only the second one
		// appears in the log.
		Begin();
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		// The finally puts the console back even if an event throws, so later tests do not write
		// into this StringWriter.
		try {
			UFE.OnGameBegin(config.characters[0], config.characters[1], config.stages[0]);
			UFE.OnRoundBegins(1);
			UFE.OnTimer(59f);
			UFE.OnRoundEnds(config.characters[0], config.characters[1]);
			UFE.OnGameEnds(config.characters[1], config.characters[0]);
		} finally {
			Console.SetOut(console);
		}
		// RemoveEmptyEntries drops the empty piece after the last newline, leaving one line for
		// each of the five events in the order they were raised.
		Assert.Equal(new[] { "Game Begin Event", "Round Begin Event", "Timer Event", "Round End Event", "Game End Event" },
			log.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
	}
}
