/*
 * If "skipmenu" exists, hides plane and, when it is 1, loads "Levels" and resets it to 0;
 * otherwise shows plane.
 */
using UnityEngine;

public class SkipMenu : MonoBehaviour {

	public GameObject plane;
	public GameObject ExitButton;

	void Start () {
		if(PlayerPrefs.HasKey("skipmenu")) {
			plane.SetActive(false);
			if(PlayerPrefs.GetInt("skipmenu")==1) {
				Application.LoadLevel("Levels"); 
				PlayerPrefs.SetInt("skipmenu",0);
			}
		} else 
			{
			plane.SetActive(true);
			}

	}
	
	void Update () {
	}
}
