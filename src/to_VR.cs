using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Watches for a sideways phone and loads the VR scene; the headset button flips
/// cam_hit_truck.vr_mode, which starts true.
/// </summary>
public class to_VR : MonoBehaviour {

	public Text headset;

	public GameObject can;

	// Use this for initialization
	void Start () {
		cam_hit_truck.vr_mode = true; // vr mode initialized
	}
	
	// Update is called once per frame
	void Update () {

		// Only LandscapeLeft triggers the switch; LandscapeRight is ignored, so the orientation is
		// locked to the one side that was detected.
		if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft) {                // if the phone is turned the device orientation is forced to left and the VR scene is loaded

			Screen.autorotateToLandscapeRight = false;
			Screen.autorotateToLandscapeLeft = true;

			Screen.autorotateToPortrait = false;
			Screen.autorotateToPortraitUpsideDown = false;

			// The menu canvas is hidden before the scene load so it does not linger on screen
			// during the switch.
			can.SetActive(false);

			Screen.orientation = ScreenOrientation.LandscapeLeft;

			Application.LoadLevel ("highway_test");  // scene change
		}

	}

	public void VR_change(){

		// The label text doubles as the state, so the strings here must match the button's initial
		// text exactly or the toggle never enters this branch.
		if(headset.text == "Headset") {  // change the text of buttons dynamically

			headset.text = "No Headset";
			cam_hit_truck.vr_mode = false;


		} else {
			headset.text = "Headset";
			cam_hit_truck.vr_mode = true;


		}

	}

}
