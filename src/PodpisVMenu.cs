/*
 * Calls Plus on the shared Glob instance once when started.
 */
using UnityEngine;

public class PodpisVMenu : MonoBehaviour {

    void Start () {
        Glob.instanse.Plus();
	}

}
