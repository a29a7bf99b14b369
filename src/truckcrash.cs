using UnityEngine;

public class truckcrash : MonoBehaviour {

	/// <summary>
	/// The camera flies with the truck until cam_hit_truck clears this at the crash.
	/// </summary>
	public static bool camerafly = true;
}
