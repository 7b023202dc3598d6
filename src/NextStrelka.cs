/*
 * NextButton triggers "gonext" on buttonAnimator, except when curButton is 4, where it destroys
 * Joysticklol instead.
 */
using UnityEngine;

public class NextStrelka : MonoBehaviour {

	public Animator buttonAnimator;
	
	public int curButton;

	public GameObject Joysticklol;

	void Start () {
	
	}
	
	void Update () {

	}

	public void NextButton(){
	if(curButton != 4)
			buttonAnimator.SetTrigger ("gonext");
		else
			Destroy(Joysticklol);

	}
}
