/*
 * Play and pause handlers for a MediaPlayerCtrl video; PlayMovie starts playback, hides the
 * thumbnail and raises the static clicked flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayVideo : MonoBehaviour {
	public MediaPlayerCtrl scrMedia;
	public GameObject load1;
	public GameObject thumb,play1;
	public Sprite pl,pa;
	public static bool clicked;
	// Use this for initialization
	void Start () {
		clicked = false;
	}
	void update(){

	}
	public void PlayMovie(){
		Debug.Log ("clickedd");
		scrMedia.Play ();
		thumb.gameObject.SetActive (false);
		clicked = true;
		load1.SetActive (true);

	}
	public void PlayMovie1(){
		// The current sprite's name picks the action, so pl must be the sprite named play for the
		// toggle to cycle.
		if (play1.GetComponent<Image>().sprite.name == "play") {
			Debug.Log ("clickedd");
			play1.GetComponent<Image>().sprite = pa;
			scrMedia.Play ();
		} else {
			play1.GetComponent<Image>().sprite = pl;
			scrMedia.Pause();
		}


	}
}
