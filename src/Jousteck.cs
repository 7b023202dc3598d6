/*
 * Spawns the particles prefab at (-5, 0.5, 0) on start, then after 0.6 seconds sets its own
 * animator's "go" trigger every frame; NextButton triggers "gonext" elsewhere.
 */
using UnityEngine;

public class Jousteck : MonoBehaviour {


	public Animator firststrelkaaninamator;

	private Animator joystickAnimator;
	
	private float timer; 

	public GameObject particles;


	void Start () {
		timer = 0.6f;
		joystickAnimator = this.gameObject.GetComponent<Animator> ();
		Instantiate (particles, new Vector3 (-5f, 0.5f, 0f), Quaternion.identity);

	}
	
	// Update is called once per frame
	void Update () {
	if (timer > 0)
			timer -= Time.deltaTime;
		else
		joystickAnimator.SetTrigger("go");
	}

	public void NextButton(){
		firststrelkaaninamator.SetTrigger ("gonext");
	}
}
