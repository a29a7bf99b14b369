/*
 * Plays Teaser.mp4 full screen over black; any touch stops it.
 */
using UnityEngine;

public class VideoController : MonoBehaviour {
 
	public void PlayMovie(){
		Handheld.PlayFullScreenMovie("Teaser.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
}
}
