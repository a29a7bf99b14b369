/*
 * On each enable, shows AutoPlay for 3 seconds, after which hideauto hides it and starts the
 * video.
 */
using UnityEngine;
using System.Collections;

public class startindependant : MonoBehaviour {

	public GameObject thumb;
	public MediaPlayerCtrl scrMedia;
	public GameObject videoplayer;
	public GameObject AutoPlay;
	public static startindependant Instance;
	IEnumerator wait()
	{
		yield return new WaitForSeconds (3f);
		hideauto ();
	}
	void OnEnable(){
		Instance = this;
		Debug.Log ("Entered start");
		AutoPlay.SetActive (true);

		StartCoroutine (wait ());
	}
	/// <summary>
	/// Plays scrMedia, hides thumb and sets PlayVideo.clicked as PlayVideo.PlayMovie does, and also
	/// shows videoplayer.
	/// </summary>
	public static void hideauto()
	{
		Instance.AutoPlay.SetActive (false);
		Instance.scrMedia.Play ();
		Instance.thumb.gameObject.SetActive (false);
		PlayVideo.clicked = true;
		Instance.videoplayer.SetActive (true);
			
	}
}
