/*
 * Turns the Hamburg object off or on through HideHamburger and ShowHamburger.
 */
using UnityEngine;

public class Hamburger : MonoBehaviour {

	public GameObject Hamburg;
	// Use this for initialization
	void Start () {
	}
	public void HideHamburger(){
		Hamburg.SetActive (false);
	}
	public void ShowHamburger(){
		Hamburg.SetActive (true);
	}
}
