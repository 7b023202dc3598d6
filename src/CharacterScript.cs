using UnityEngine;

public class CharacterScript : MonoBehaviour {
	public float Power = 5;
	public float Health = 5;
	public float Speed = 5;
	
	public float defaultPointStep = 0.2f;
	public float speedPointStep = 0.1f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Stats are points times a step: the default 5 gives health and power 1.0, speed 0.5.
	/// </summary>
	public float GetHealth(){
		return Health * defaultPointStep;
	}
	public float GetSpeed(){
		return Speed * speedPointStep;
	}
	public float GetPower(){
		return Power * defaultPointStep;
	}
	
}
