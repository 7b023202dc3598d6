/*
 * Close shows an interstitial ad, then hides this component's own GameObject.
 */
using UnityEngine;

public class Disconnect : MonoBehaviour {

	public void Close(){
		AMEvents.Ad.Interstitial.ShowInterstitial();
		this.gameObject.SetActive(false);
	}
}
