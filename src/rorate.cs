/*
 * Shows the first 11 children one at a time, advancing every 0.2 seconds and looping.
 */
using UnityEngine;
using System.Collections;

public class rorate : MonoBehaviour {

	int i;
	void Start () {
		i = 0; 
	 StartCoroutine (delay ());
	}
	/// <summary>
	/// Each call starts the next after its wait; at i == 11 it hides child 10 and restarts at child
	/// 0.
	/// </summary>
	IEnumerator delay()
	{
		if (i == 11) {
			i=0;
			transform.GetChild (10).gameObject.SetActive (false);
		}
		if (i != 0) {
			transform.GetChild (i-1).gameObject.SetActive(false);
		}
		transform.GetChild (i).gameObject.SetActive(true);
		i++;
		yield return new WaitForSeconds (0.2f);
		StartCoroutine (delay ());

	}
}
