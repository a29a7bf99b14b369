/*
 * Each time it is enabled, waits 12 seconds, then turns on Pre2 and disables its own object.
 */
using UnityEngine;
using System.Collections;

public class HideSlide : MonoBehaviour {
	public GameObject Pre2;
	IEnumerator HideAuto()
	{
		yield return new WaitForSeconds (12f);
		Pre2.SetActive (true);
		gameObject.SetActive (false);
	}
	void OnEnable(){
		StartCoroutine (HideAuto ());
	}
}
