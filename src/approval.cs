/*
 * Two choices for a prompt panel: start_trigger switches to the AR camera and image target, while
 * skip opens ar_page instead.
 */
using UnityEngine;

public class approval : MonoBehaviour {
	public GameObject ARcamera,imagetarget,canvas,maincam,ar_page;
	public Camera cam;
	public void start_trigger()
	{
		ARcamera.SetActive (true);
		imagetarget.SetActive (true);
		canvas.GetComponent<Canvas> ().worldCamera = cam;
		maincam.SetActive (false);
		this.gameObject.SetActive (false);

	}
	public void skip()
	{
		ar_page.gameObject.SetActive (true);
		PlayerPrefs.SetString ("AR_Trigger", "true");
		// Written to storage at once, so the flag outlasts an app restart.
		PlayerPrefs.Save ();
		this.gameObject.SetActive (false);
	}

}
