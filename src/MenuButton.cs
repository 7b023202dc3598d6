using UnityEngine;

public class MenuButton : MonoBehaviour {
	public GameObject MButton;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// MButton must be assigned; it is read every frame.
		if(MButton.activeSelf ) {
		}
		
	}
}
