using UnityEngine;
using System.Collections;

public class LoadKOS : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Started by name, so the string must match the method below.
		StartCoroutine("load");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	IEnumerator load() {
		yield return new WaitForSeconds(1f);
		Application.LoadLevel(2);
	}
}
