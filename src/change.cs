/*
 * Runs a VR question sequence whose path Start picks from the static reset_value.reset string.
 * "success" shows three textures with narration, sets portrait orientation and loads the "test"
 * scene. The crash, "start" and "normal" values play narration, show the yes/no billboard and
 * start wait, which plays the next question indexed by the static count. Car triggers then advance
 * the questions, while a "Hero" trigger tilts the camera in Update and reloads "highway_test".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class change : MonoBehaviour {

	public Transform cars;
	public Transform cube;
	public Sprite yes;
	public Sprite no;
	public Texture black;
	public Transform board;
	public List<Texture> TList;
	public Transform plane;
	public Transform cam;
	public Transform sphere;
	/// <summary>
	/// Degrees of tilt applied so far; passing 90 ends the tilt.
	/// </summary>
	float t;
	float intial_angle;
	bool flag = false;
	public static int count;
	public List<AudioClip> VR_Q;
	public AudioClip intro1;
	public GameObject billboard;
	public GameObject yes1;
	public GameObject no1;
	public int temp;
	public GameObject odometer;
	public GameObject ball_joint;
	public GameObject sl1;
	public GameObject sr1;
	public AudioClip getstarted;
	public MediaPlayerCtrl_VR scrmedia_l1;
	public MediaPlayerCtrl_VR scrmedia_r1;
	public List<AudioClip> reset_audio;
	public GameObject truck;


	public Texture moog_thallu1;
	public Texture moog_thallu2;
	public Texture moog_thallu3;

	/// <summary>
	/// Delay before wait plays its question: 1 second after a crash reload, 10 seconds otherwise.
	/// </summary>
	public static float wait_time;
	public GameObject car1;
	public GameObject car2;
	public GameObject car3;
	public GameObject camholder;
	public AudioClip thallu;

	IEnumerator Start () {

		if(reset_value.reset!="success")
		{
			yield return new WaitForSeconds (2f);
			count = -1;
			flag = false;
			t = 0;

			cars.gameObject.SetActive (true);
			sphere.gameObject.SetActive (false);
			if (reset_value.reset == "crash1") {
				// The integer Range excludes its upper bound, so t1 is 0 to 3 and reset_audio
				// needs at least four clips.
				int t1 = Random.Range (0, 4);
				gameObject.GetComponent<AudioSource> ().Stop ();
				gameObject.GetComponent<AudioSource> ().PlayOneShot (reset_audio [t1]);
				yield return new WaitForSeconds (reset_audio [t1].length + 0.4f);
				billboard.SetActive (true);
				no1.SetActive (true);
				yes1.SetActive (true);
				wait_time = 1f;
				count = 0;
				// wait adds one to count, so crash1 plays question 1; crash2 and crash3 play 2 and
				// 3.
				StartCoroutine (wait ());
		
			} else if (reset_value.reset == "crash2") {
				int t1 = Random.Range (0, 4);
				gameObject.GetComponent<AudioSource> ().Stop ();
				gameObject.GetComponent<AudioSource> ().PlayOneShot (reset_audio [t1]);
				yield return new WaitForSeconds (reset_audio [t1].length + 0.4f);
				billboard.SetActive (true);
				no1.SetActive (true);
				yes1.SetActive (true);
				wait_time = 1f;
				count = 1;
				StartCoroutine (wait ());

			} else if (reset_value.reset == "crash3") {
				int t1 = Random.Range (0, 4);
				gameObject.GetComponent<AudioSource> ().Stop ();
				gameObject.GetComponent<AudioSource> ().PlayOneShot (reset_audio [t1]);
				yield return new WaitForSeconds (reset_audio [t1].length + 0.4f);
				billboard.SetActive (true);
				no1.SetActive (true);
				yes1.SetActive (true);
				wait_time = 1f;
				count = 2;
				StartCoroutine (wait ());
			} else if (reset_value.reset == "start") {
				gameObject.GetComponent<AudioSource> ().Stop ();
				gameObject.GetComponent<AudioSource> ().PlayOneShot (intro1);
	
				// Timeline: billboard at 16 s, yes at 24 s, no at 29 s; wait then starts,
				// getstarted plays at 37 s and question 0 at 39 s.
				yield return new WaitForSeconds (16f);
				billboard.SetActive (true);
				yield return new WaitForSeconds (8f);
				yes1.SetActive (true);
				yield return new WaitForSeconds (5f);
				no1.SetActive (true);
				wait_time = 10f;
				StartCoroutine (wait ());

				yield return new WaitForSeconds (8f);
				gameObject.GetComponent<AudioSource> ().PlayOneShot (getstarted);

			} else if (reset_value.reset == "normal") {
				wait_time = 10f;
				StartCoroutine (wait ());
				billboard.SetActive (true);
				no1.SetActive (true);
				yes1.SetActive (true);
				yield return new WaitForSeconds (8f);
				gameObject.GetComponent<AudioSource> ().PlayOneShot (getstarted);

			}


		}
		else
		{
			Debug.Log("success start");
			// Set before the scene change so the next Start of this component takes the start
			// branch instead of replaying this one.
			reset_value.reset="start";
			yield return new WaitForSeconds (1f);
			billboard.SetActive (true);
			board.gameObject.SetActive (true);
			gameObject.GetComponent<AudioSource> ().PlayOneShot (thallu);


			plane.gameObject.GetComponent<Renderer> ().material.mainTexture = moog_thallu1;
			yield return new WaitForSeconds (12.5f);
			plane.gameObject.GetComponent<Renderer> ().material.mainTexture = moog_thallu2;
			yield return new WaitForSeconds (7f);
			plane.gameObject.GetComponent<Renderer> ().material.mainTexture = moog_thallu3;
			yield return new WaitForSeconds (7f);
			cube.gameObject.SetActive (true);
			cars.gameObject.SetActive (false);
			Screen.autorotateToLandscapeLeft = false;
			Screen.autorotateToPortrait = true;
			Screen.autorotateToPortraitUpsideDown = true;
			Screen.orientation = ScreenOrientation.Portrait;
			Application.LoadLevel ("test");

		}
	}


	IEnumerator wait()
	{
		// count is parked in temp and held at -1 during the delay so car triggers cannot start a
		// second wait; from start or normal it is -1, so the increment gives question 0.
		temp = count;
		count = -1;
		yield return new WaitForSeconds (wait_time);
		// A later reload with no other value set takes the normal branch.
		reset_value.reset = "normal";
		count = temp;
		count++;
		board.gameObject.SetActive (true);
		odometer.SetActive (false);
		ball_joint.SetActive (false);
		car1.SetActive (false);
		car2.SetActive (false);
		car3.SetActive (false);
		sl1.SetActive (false);
		board.GetChild (0).gameObject.GetComponent<SpriteRenderer> ().sprite = yes;
		board.GetChild (1).gameObject.GetComponent<SpriteRenderer> ().sprite = no;

		// TList and VR_Q share the index count, 0 to 3.
		plane.gameObject.GetComponent<Renderer> ().material.mainTexture = TList [count];
		gameObject.GetComponent<AudioSource> ().Stop ();
		gameObject.GetComponent<AudioSource> ().PlayOneShot (VR_Q [count]);
		temp = count;
		count = -1;
		// Questions 1 to 3 each reveal one object half a second after the clip ends; question 0
		// ends its wait 1.25 seconds before its clip does.
		if (temp == 0) {
			yield return new WaitForSeconds (VR_Q [temp].length - 1.25f);
		} else if (temp == 1) {
			yield return new WaitForSeconds (VR_Q [temp].length + 0.5f);
			sl1.SetActive (true);
		} else if (temp == 2) {
			yield return new WaitForSeconds (VR_Q [temp].length + 0.5f);
			odometer.SetActive (true);
		} else if (temp == 3) {
			yield return new WaitForSeconds (VR_Q [temp].length + 0.5f);
			sr1.SetActive (true);
		}
		// Restoring count lets the next car trigger advance the sequence.
		count = temp;
	}

	void OnTriggerEnter(Collider other)
	{

		if (other.name.StartsWith ("Hero")) {
			cam.GetComponent<GvrHead> ().trackRotation = false;
			// The tilt in Update starts from this pitch and subtracts t from it.
			intial_angle = cam.transform.eulerAngles.x;
			flag = true;
		} else if (other.name == "car") {
			car1.GetComponent<AudioSource> ().Stop ();
			car2.GetComponent<AudioSource> ().Stop ();
			car3.GetComponent<AudioSource> ().Stop ();
			// True for 0 through 2: no question is pending or playing (-1), and question 3 never
			// starts another.
			if (count >= 0 && count < 3) {
				StartCoroutine (wait ());
			}
		}
	}

	void Update () {
		if (t <= 90 && flag) {
			cam.GetComponent<GvrHead> ().trackRotation = false;
			cam.transform.eulerAngles = new Vector3 (intial_angle - t, cam.transform.eulerAngles.y,cam.transform.eulerAngles.z);
			Debug.Log (cam.transform.eulerAngles);
			// At 400 degrees per second the 90-degree tilt takes about 0.23 seconds, about 6.7
			// degrees per frame at 60 fps.
			t = t + (400 * Time.deltaTime);
		}
		else if(t>=90 && flag)
		{
			Debug.Log ("enter blank");
			flag = false;
			camholder.GetComponent<AudioSource> ().Stop ();
			sphere.gameObject.SetActive (true);
			cars.gameObject.SetActive (false);
			// flag is cleared first so this branch runs once; reset_wait reloads highway_test
			// after 1.5 seconds.
			StartCoroutine (reset_wait ());

		} 
	}

	IEnumerator reset_wait()
	{
		yield return new WaitForSeconds (1.5f);
		Application.LoadLevel ("highway_test");
	}
}
