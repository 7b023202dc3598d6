/*
 * Puts the best score saved in PlayerPrefs, or 0 if none is stored, into its own UILabel at start.
 */
using UnityEngine;

public class BScore : MonoBehaviour {
	private int bScore;

	// Use this for initialization
	void Start () {
		if(PlayerPrefs.HasKey("Best Score")) {
			bScore = PlayerPrefs.GetInt("Best Score");
		} else {
			bScore = 0;
		}
		this.gameObject.GetComponent<UILabel>().text = bScore.ToString();
	}

}
