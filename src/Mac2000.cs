/*
 * Start activates every abilitys object, enables the joystick and destroys itself; Update, on the
 * first key press, restores time scale 1, shows NGAME and destroys MacTutor.
 */
using UnityEngine;

public class Mac2000 : MonoBehaviour {

	public GameObject[] abilitys;
	public Joystick js;
	public GameObject NGAME;
	public GameObject MacTutor;
	private bool tutor;

	void Start () {
		for (int i=0; i<abilitys.Length; i++)
		{
			abilitys[i].SetActive(true);
			
		}
		js.enabled = true;
		Destroy (gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.anyKey && tutor == false) {
			Time.timeScale=1.0f;
			NGAME.SetActive(true);
			tutor = true;
			Destroy (MacTutor);
				}
	}
}
