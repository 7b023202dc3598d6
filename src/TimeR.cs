/*
 * Waits 2.4 seconds after start, then loads the "FNgame" scene.
 */
using UnityEngine;
using System.Collections;

public class TimeR : MonoBehaviour {

	void Start () {
	StartCoroutine(StartLevel2());
	}
	
	void Update () {
	
	}
	
	IEnumerator StartLevel2()
	{
		yield return new WaitForSeconds(2.4f);
		Application.LoadLevel("FNgame"); 
	}
}
