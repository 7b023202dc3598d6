/*
 * Empty component whose Start and Update hooks do nothing.
 */
using UnityEngine;

public class Constil1 : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
