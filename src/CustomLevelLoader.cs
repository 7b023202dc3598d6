/*
 * Loads a level by its build index through Application.LoadLevel.
 */
using UnityEngine;

public class CustomLevelLoader {

	public static void LoadLevel (int level) {
		Application.LoadLevel(level);
	}
}
