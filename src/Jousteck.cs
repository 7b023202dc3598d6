using UnityEngine;

public class Jousteck : MonoBehaviour {


	public Animator firststrelkaaninamator;

	private Animator JoysteakAnimator;
	
	private float timer; 

	public GameObject particles;


	/// <summary>
	/// The particle effect is spawned at a fixed world position.
	/// </summary>
	void Start () {
		timer = 0.6f;
		JoysteakAnimator = this.gameObject.GetComponent<Animator> ();
		Instantiate (particles, new Vector3 (-5f, 0.5f, 0f), Quaternion.identity);

	}
	
	// Update is called once per frame
	void Update () {
	// After 0.6 seconds the "go" trigger is set again every frame.
	if (timer > 0)
			timer -= Time.deltaTime;
		else
		JoysteakAnimator.SetTrigger("go");
	}

	public void NextButton(){
		firststrelkaaninamator.SetTrigger ("gonext");
	}
}
