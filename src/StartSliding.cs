/*
 * On every enable, shows AutoPlay and hides Slider.
 */
using UnityEngine;

public class StartSliding : MonoBehaviour {
	public GameObject AutoPlay;
	public GameObject Slider;

	void OnEnable () {
		Debug.Log ("Entered start");
		AutoPlay.SetActive (true);
		Slider.SetActive (false);
	}

}
