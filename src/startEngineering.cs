/*
 * On each enable, shows AutoPlay and hides enggImage, then 3 seconds later hideauto swaps them
 * back.
 */
using UnityEngine;
using System.Collections;

public class startEngineering : MonoBehaviour {

	public GameObject enggImage;
	public GameObject AutoPlay;
	public static startEngineering Instance;
	IEnumerator wait()
	{
		yield return new WaitForSeconds (3f);
		hideauto ();
	}
	void OnEnable(){
		Instance = this;
		Debug.Log ("Entered start");
		AutoPlay.SetActive (true);
		enggImage.SetActive (false);

		StartCoroutine (wait ());
	}
	/// <summary>
	/// Acts on the most recently enabled instance.
	/// </summary>
	public static void hideauto()
	{
		Instance.AutoPlay.SetActive (false);
		Instance.enggImage.SetActive (true);
	}
}
