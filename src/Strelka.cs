/*
 * In scene index 1 the object stays visible for 3 seconds; elsewhere it hides at once, which also
 * stops Update. OnLight and OffLight toggle its child light, found even while inactive.
 */
using UnityEngine;

public class Strelka : MonoBehaviour {

	public GameObject Arrow;
	
	private float Timer;

	private Light PLight;

	void Start () {
		Arrow = this.gameObject;

		if (Application.loadedLevel == 1) {
			Timer = 3f;
			Arrow.SetActive(true);

				}
		else {
			Timer = 0f;
			Arrow.SetActive(false);
				}

		PLight = this.GetComponentInChildren<Light> (true);
	}
	
	// Update is called once per frame
	void Update () {
	
		if (Timer > 0) 
				Timer -= Time.deltaTime;
		else 
				OffArrow();


	}

	public void OffArrow(){
			Arrow.SetActive(false);
		}


	public void OnLight(){
		PLight.enabled = true;
	}

	public void OffLight(){
		PLight.enabled = false;
	}
}
