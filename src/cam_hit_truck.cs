/*
 * Plays a crash sequence when this object's trigger meets a collider named "Empty". It clears
 * truckcrash.camerafly, halves game speed, then runs the wait coroutine. That coroutine mounts the
 * camera on the empty transform with head tracking off, slows the "Take 001" animation, and moves
 * the camera to a set viewpoint. It then returns the camera, audio, car speed and time scale to
 * normal. Awake first applies the static vr_mode flag to the viewer.
 */
using UnityEngine;
using System.Collections;

public class cam_hit_truck : MonoBehaviour {

	public Transform cam;
	public Transform empty;
	public Animation anim ;
	public GameObject car1;
	public GameObject car2;
	public GameObject car3;
	public GameObject car4;
	public GameObject car5;
	public GameObject car6;
	public GameObject car7;
	public AudioClip crrash;
	public AudioSource ambience;
	public static bool vr_mode;
	public GvrViewer g;
	void Awake()
	{
		if(vr_mode)
			g.VRModeEnabled=true;
		else
			g.VRModeEnabled = false;
		Debug.Log("vr_mode"+vr_mode);
	}
	void OnTriggerEnter(Collider other)
	{

		if (other.name == "Empty") {
			Debug.Log ("entered");
			truckcrash.camerafly = false;
			Time.timeScale = 0.5f;
			StartCoroutine (wait ());
		}

	}

	IEnumerator wait()
	{
		Debug.Log ("entered wait");
		GetComponent<AudioSource> ().Stop ();
		truckcrash.camerafly = false;
		gameObject.GetComponent<AudioSource> ().PlayOneShot (crrash);
		cam.parent = empty;
		cam.localEulerAngles = Vector3.zero;
		cam.localPosition = Vector3.zero;
		cam.GetComponent<GvrHead> ().trackRotation = false;
		anim["Take 001"].speed = 0.3f;
		// WaitForSeconds counts scaled time, so at timeScale 0.5 this lasts about 12 real seconds.
		yield return new WaitForSeconds (6f);
		cam.parent = empty.parent.parent;
		cam.localPosition = new Vector3 (-6, 1, 4);
		cam.localEulerAngles = new Vector3 (0, 180, 0);
		Time.timeScale = 1f;
		anim["Take 001"].speed = 1f;
		yield return new WaitForSeconds (1.5f);
		gameObject.GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (4.5f);
		anim ["Take 001"].speed = 1f;
		// Detaching first makes the zero position below a world position, the scene origin.
		cam.parent = null;

		cam.position = Vector3.zero;
		ambience.Play ();
		cam.GetComponent<GvrHead> ().trackRotation = true;
		// mult is static, so this sets the speed factor of every car_move at once.
		car_move.mult = 1f;
		car1.GetComponent<AudioSource> ().mute = false;
		car2.GetComponent<AudioSource> ().mute = false;
		car3.GetComponent<AudioSource> ().mute = false;
		car4.GetComponent<AudioSource> ().mute = false;
		car5.GetComponent<AudioSource> ().mute = false;
		car6.GetComponent<AudioSource> ().mute = false;
		car7.GetComponent<AudioSource> ().mute = false;
		transform.position = Vector3.zero;
		transform.eulerAngles = Vector3.zero;
		Time.timeScale = 1f;
	}
}
