/*
 * Runs the game's own scripts through a menu, a fight and the menu again, and prints what they
 * left in widgets, config and prefs. Every scene change keeps one order: Application.LoadLevel,
 * then one frame, at whose end Engine.Frame destroys every object, and only then the next
 * Scenes.Build call, so the new scene isn't wiped along with the old one. Between the stages the
 * fighters and stage are read from UFE.config, which BuildMenu replaces.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the engine's part: builds the menu, the fight and the menu again from the real scripts,
/// runs their frames, raises the fight engine's events, and prints what the scripts did.
/// </summary>
public static class Program {

	/// <summary>
	/// Each frame is 0.1 seconds before Time.timeScale, so ten frames make one second of a running
	/// fight.
	/// </summary>
	static void Frames (int count) {
		for (int i = 0; i < count; i++) Engine.Frame(0.1f);
	}

	static string Level () {
		// After a load by index the name is null, so the index is printed instead, e.g. "2".
		return Application.loadedLevelName ?? Application.loadedLevel.ToString();
	}

	static void Main () {
		Console.WriteLine("== menu");
		Scenes.Menu menu = Scenes.BuildMenu();
		Frames(1);
		Selector selector = menu.selector;
		selector.OnCharButton();
		selector.NextBotton();
		selector.NextBotton();
		selector.PreviousBotton();
		// Needs at least two items; only a value different from the current one runs the list's
		// onChange.
		menu.languages.value = menu.languages.items[1];
		GlobalInfo config = UFE.config;
		Console.WriteLine("best score label: " + menu.bestScore.text);
		Console.WriteLine("languages: " + string.Join(", ", menu.languages.items) + "; chosen: " + Localization.language);
		// Array.IndexOf gives -1 when a storage field is null or holds no fighter of this config.
		Console.WriteLine("player 1: fighter " + Array.IndexOf(config.characters, config.p1CharStorage) + ", player 2: fighter " + Array.IndexOf(config.characters, config.p2CharStorage) + ", stage " + Array.IndexOf(config.stages, config.selectedStage));
		Console.WriteLine("clicks heard: " + menu.audio.played.Count);
		Frames(1);
		Console.WriteLine("level asked for: " + (Application.loadedLevelName == "menu" ? "none" : Level()));

		Console.WriteLine("== fight");
		Application.LoadLevel("FNgame");
		Frames(1);
		Scenes.Fight fight = Scenes.BuildFight(config.p1CharStorage, config.p2CharStorage);
		Frames(1);
		UFE.OnGameBegin(config.player1Character, config.player2Character, config.selectedStage);
		// InputEvents is a class, so this is the same object that sits in player 2's inputs
		// dictionary.
		InputEvents p2Move = fight.p2Input.inputs[fight.p2Input.horizontalAxis];
		List<string> moves = new List<string>();
		List<string> attacks = new List<string>();
		for (int second = 1; second <= 3; second++) {
			// With the 60-second round this raises 59.5, 58.5 and 57.5, one for each ten-frame
			// second.
			UFE.OnTimer(config.roundOptions.timer - second + 0.5f);
			for (int i = 0; i < 10; i++) {
				Frames(1);
				// As the fight engine: the fighter walks along its axis, and each input is read once.
				if (p2Move.axisRaw != 0f) {
					moves.Add(p2Move.axisRaw.ToString());
					// Half a unit per unit of axis: -1 moves a fighter at x 1.5 to 1.0.
					fight.p2Controls.transform.position = fight.p2Controls.transform.position + new Vector3(p2Move.axisRaw * 0.5f, 0f, 0f);
					p2Move.axisRaw = p2Move.axis = 0f;
				}
				foreach (InputReferences button in fight.p2Input.buttons) {
					if (!fight.p2Input.inputs[button].button) continue;
					attacks.Add(button.inputButtonName);
					fight.p2Input.inputs[button].button = false;
				}
				// The fight's action button.
				fight.ai.GenerateRandomAttack();
			}
		}
		Console.WriteLine("timer label: " + fight.gui.tmr.text);
		Console.WriteLine("AI moves: " + string.Join(", ", moves) + "; AI attacks: " + string.Join(", ", attacks));
		Input.PressKey(KeyCode.UpArrow);
		Frames(1);
		Input.keys.Clear();
		Frames(1);
		Console.WriteLine("up arrow reached P1Button1: " + fight.p1Input.inputs[fight.p1Input.buttons[0]].button);
		// From full life 1000 to 750; the event carries the 250 lost.
		config.player2Character.currentLifePoints -= 250f;
		UFE.OnLifePointsChange(250f, config.player2Character);
		Console.WriteLine("HP bars: " + fight.gui.p1HPBar.value + " / " + fight.gui.p2HPBar.value);
		UFE.OnRoundEnds(config.player1Character, config.player2Character);
		Console.WriteLine("player 1 win marker shown: " + fight.gui.p1win1Txtr.enabled);
		UFE.OnGameEnds(config.player1Character, config.player2Character);
		Frames(1);
		Console.WriteLine("best score " + PlayerPrefs.GetInt("Best Score") + ", win streak " + PlayerPrefs.GetInt("Govno") + ", level asked for: " + Level() + ", win screen shown: " + fight.gui.WinLabel.activeSelf);
		if (fight.gui.WinLabel.activeSelf) {
			// The win screen's menu button.
			Application.LoadLevel("menu");
			Frames(1);
		}

		Console.WriteLine("== menu again");
		menu = Scenes.BuildMenu();
		Frames(1);
		Console.WriteLine("best score label: " + menu.bestScore.text + ", level asked for: " + Level());
		// Writes PlayerPrefs.txt, which the next run loads, so the best score carries over.
		PlayerPrefs.Save();
	}
}
