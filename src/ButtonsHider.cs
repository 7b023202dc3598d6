/*
 * Holds inspector references to button objects and a disconnect image, with no behaviour.
 */
using UnityEngine;

public class ButtonsHider : MonoBehaviour {
	public GameObject[] buttons;
	public GameObject disconnectImg;
}
