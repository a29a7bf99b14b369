/*
 * Moves a stack of sixteen photos forward or back in depth while a single finger drags vertically.
 * Update follows one touch: its Began phase records the starting y, and its Ended phase or any
 * change in finger count ends the drag. On each frame in between, the sign of the offset from that
 * start picks the direction. Every photo then shifts by its own PhotoY rate in y and the shared
 * Zindex rate in z, scaled by Time.deltaTime, so speed does not depend on how far the finger has
 * moved. The first photo's z and the last photo's z act as the two stops.
 */
using UnityEngine;
using System.Collections.Generic;

public class GestureDetection : MonoBehaviour {
	public GameObject Instruction;
	/// <summary>
	/// True from a touch's Began phase until it ends or the finger count stops being one; photos
	/// move only while it is set.
	/// </summary>
	private bool isDown;
	private bool isFirst;
	static public bool isUp;
	private float currentPosition;
	private float lastPosition;
	/// <summary>
	/// Screen y, in pixels, where the current drag began; the offset is always measured from here,
	/// not from the previous frame.
	/// </summary>
	private float FirstPosition;
	private float changeinPosition;
	private bool isUpperLimit;
	private bool isLowerLimit;
	/// <summary>
	/// Update addresses indices 0 through 15 directly, so the list needs at least sixteen photos.
	/// </summary>
	public List<GameObject> Photos;
	/// <summary>
	/// Units per second added to or taken from each photo's local y; entry i pairs with Photos[i],
	/// so it also needs sixteen entries.
	/// </summary>
	public List<float> PhotoY;
	/// <summary>
	/// Shared z speed in units per second; at 50 frames per second one frame moves each photo 200 *
	/// 0.02 = 4 units in z.
	/// </summary>
	private float Zindex = 200;
	// Use this for initialization
	void Start () {
		isDown = false;
		isFirst = false;
		isUpperLimit = false;
		isLowerLimit = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.touchCount == 1) {
			// The start is taken only when no drag is active, so a second Began while isDown is
			// still set keeps the earlier start.
			if (Input.GetTouch (0).phase == TouchPhase.Began) {
				if (!isDown) {
					FirstPosition = Input.GetTouch(0).position.y;
				}
				isDown = true;
			}
			// Clearing isDown before the check below means the frame on which the finger lifts
			// moves nothing.
			if (Input.GetTouch (0).phase == TouchPhase.Ended) {
				isDown = false;
				isFirst = false;
			}
			if (isDown) {
				currentPosition = Input.GetTouch (0).position.y;
				// Positive when the finger is above its start, since touch y grows upward from the
				// bottom of the screen; start 300, now 320 gives 20.
				changeinPosition = currentPosition - FirstPosition;
				// A 5 pixel dead zone keeps a tap from moving the photos; holding the finger still
				// beyond it keeps them moving every frame.
				if (Mathf.Abs (changeinPosition) > 5) {
					if (changeinPosition > 0) {
						// The forward step runs only while the first photo's z is at or below
						// -900. The test comes before the move, so z can pass the stop by one
						// step, e.g. -901 + 4 = -897, after which upward drags do nothing.
						if (Photos [0].transform.localPosition.z <= -900) {
							// Each photo keeps its x and receives a whole new Vector3, because
							// localPosition hands back a struct whose parts cannot be set one by
							// one.
							Photos [0].transform.localPosition = new Vector3 (Photos[0].transform.localPosition.x, Photos[0].transform.localPosition.y + PhotoY[0] * Time.deltaTime, Photos[0].transform.localPosition.z + Zindex * Time.deltaTime);
							Photos [1].transform.localPosition = new Vector3 (Photos[1].transform.localPosition.x, Photos[1].transform.localPosition.y + PhotoY[1] * Time.deltaTime, Photos[1].transform.localPosition.z + Zindex * Time.deltaTime);
							Photos [2].transform.localPosition = new Vector3 (Photos[2].transform.localPosition.x, Photos[2].transform.localPosition.y + PhotoY[2] * Time.deltaTime, Photos[2].transform.localPosition.z + Zindex * Time.deltaTime);
							Photos [3].transform.localPosition = new Vector3 (Photos[3].transform.localPosition.x, Photos[3].transform.localPosition.y + PhotoY[3] * Time.deltaTime, Photos[3].transform.localPosition.z + Zindex * Time.deltaTime);
							Photos [4].transform.localPosition = new Vector3 (Photos[4].transform.localPosition.x, Photos[4].transform.localPosition.y + PhotoY[4] * Time.deltaTime, Photos[4].transform.localPosition.z + Zindex * Time.deltaTime);
							Photos [5].transform.localPosition = new Vector3 (Photos[5].transform.localPosition.x, Photos[5].transform.localPosition.y + PhotoY[5] * Time.deltaTime, Photos[5].transform.localPosition.z + Zindex * Time.deltaTime);
							Photos [6].transform.localPosition = new Vector3 (Photos[6].transform.localPosition.x, Photos[6].transform.localPosition.y + PhotoY[6] * Time.deltaTime, Photos[6].transform.localPosition.z + Zindex * Time.deltaTime);
							Photos [7].transform.localPosition = new Vector3 (Photos[7].transform.localPosition.x, Photos[7].transform.localPosition.y + PhotoY[7] * Time.deltaTime, Photos[7].transform.localPosition.z + Zindex * Time.deltaTime);
							Photos [8].transform.localPosition = new Vector3 (Photos[8].transform.localPosition.x, Photos[8].transform.localPosition.y + PhotoY[8] * Time.deltaTime, Photos[8].transform.localPosition.z + Zindex * Time.deltaTime);
							Photos [9].transform.localPosition = new Vector3 (Photos[9].transform.localPosition.x, Photos[9].transform.localPosition.y + PhotoY[9] * Time.deltaTime, Photos[9].transform.localPosition.z + Zindex * Time.deltaTime);
							Photos [10].transform.localPosition = new Vector3 (Photos[10].transform.localPosition.x, Photos[10].transform.localPosition.y + PhotoY[10] * Time.deltaTime, Photos[10].transform.localPosition.z + Zindex * Time.deltaTime);
							Photos [11].transform.localPosition = new Vector3 (Photos[11].transform.localPosition.x, Photos[11].transform.localPosition.y + PhotoY[11] * Time.deltaTime, Photos[11].transform.localPosition.z + Zindex * Time.deltaTime);
							Photos [12].transform.localPosition = new Vector3 (Photos[12].transform.localPosition.x, Photos[12].transform.localPosition.y + PhotoY[12] * Time.deltaTime, Photos[12].transform.localPosition.z + Zindex * Time.deltaTime);
							Photos [13].transform.localPosition = new Vector3 (Photos[13].transform.localPosition.x, Photos[13].transform.localPosition.y + PhotoY[13] * Time.deltaTime, Photos[13].transform.localPosition.z + Zindex * Time.deltaTime);
							Photos [14].transform.localPosition = new Vector3 (Photos[14].transform.localPosition.x, Photos[14].transform.localPosition.y + PhotoY[14] * Time.deltaTime, Photos[14].transform.localPosition.z + Zindex * Time.deltaTime);
							Photos [15].transform.localPosition = new Vector3 (Photos[15].transform.localPosition.x, Photos[15].transform.localPosition.y + PhotoY[15] * Time.deltaTime, Photos[15].transform.localPosition.z + Zindex * Time.deltaTime);
						} 
					} else {
						// Mirrored backward step: it runs only while the last photo's z is at or
						// above -962, and can likewise pass that stop by one frame's step.
						if (Photos [15].transform.localPosition.z >= -962) {
							// Hidden on every backward step; nothing here shows it again.
							Instruction.SetActive (false);
							Photos [0].transform.localPosition = new Vector3 (Photos[0].transform.localPosition.x, Photos[0].transform.localPosition.y - PhotoY[0] * Time.deltaTime, Photos[0].transform.localPosition.z - Zindex * Time.deltaTime);
							Photos [1].transform.localPosition = new Vector3 (Photos[1].transform.localPosition.x, Photos[1].transform.localPosition.y - PhotoY[1] * Time.deltaTime, Photos[1].transform.localPosition.z - Zindex * Time.deltaTime);
							Photos [2].transform.localPosition = new Vector3 (Photos[2].transform.localPosition.x, Photos[2].transform.localPosition.y - PhotoY[2] * Time.deltaTime, Photos[2].transform.localPosition.z - Zindex * Time.deltaTime);
							Photos [3].transform.localPosition = new Vector3 (Photos[3].transform.localPosition.x, Photos[3].transform.localPosition.y - PhotoY[3] * Time.deltaTime, Photos[3].transform.localPosition.z - Zindex * Time.deltaTime);
							Photos [4].transform.localPosition = new Vector3 (Photos[4].transform.localPosition.x, Photos[4].transform.localPosition.y - PhotoY[4] * Time.deltaTime, Photos[4].transform.localPosition.z - Zindex * Time.deltaTime);
							Photos [5].transform.localPosition = new Vector3 (Photos[5].transform.localPosition.x, Photos[5].transform.localPosition.y - PhotoY[5] * Time.deltaTime, Photos[5].transform.localPosition.z - Zindex * Time.deltaTime);
							Photos [6].transform.localPosition = new Vector3 (Photos[6].transform.localPosition.x, Photos[6].transform.localPosition.y - PhotoY[6] * Time.deltaTime, Photos[6].transform.localPosition.z - Zindex * Time.deltaTime);
							Photos [7].transform.localPosition = new Vector3 (Photos[7].transform.localPosition.x, Photos[7].transform.localPosition.y - PhotoY[7] * Time.deltaTime, Photos[7].transform.localPosition.z - Zindex * Time.deltaTime);
							Photos [8].transform.localPosition = new Vector3 (Photos[8].transform.localPosition.x, Photos[8].transform.localPosition.y - PhotoY[8] * Time.deltaTime, Photos[8].transform.localPosition.z - Zindex * Time.deltaTime);
							Photos [9].transform.localPosition = new Vector3 (Photos[9].transform.localPosition.x, Photos[9].transform.localPosition.y - PhotoY[9] * Time.deltaTime, Photos[9].transform.localPosition.z - Zindex * Time.deltaTime);
							Photos [10].transform.localPosition = new Vector3 (Photos[10].transform.localPosition.x, Photos[10].transform.localPosition.y - PhotoY[10] * Time.deltaTime, Photos[10].transform.localPosition.z - Zindex * Time.deltaTime);
							Photos [11].transform.localPosition = new Vector3 (Photos[11].transform.localPosition.x, Photos[11].transform.localPosition.y - PhotoY[11] * Time.deltaTime, Photos[11].transform.localPosition.z - Zindex * Time.deltaTime);
							Photos [12].transform.localPosition = new Vector3 (Photos[12].transform.localPosition.x, Photos[12].transform.localPosition.y - PhotoY[12] * Time.deltaTime, Photos[12].transform.localPosition.z - Zindex * Time.deltaTime);
							Photos [13].transform.localPosition = new Vector3 (Photos[13].transform.localPosition.x, Photos[13].transform.localPosition.y - PhotoY[13] * Time.deltaTime, Photos[13].transform.localPosition.z - Zindex * Time.deltaTime);
							Photos [14].transform.localPosition = new Vector3 (Photos[14].transform.localPosition.x, Photos[14].transform.localPosition.y - PhotoY[14] * Time.deltaTime, Photos[14].transform.localPosition.z - Zindex * Time.deltaTime);
							Photos [15].transform.localPosition = new Vector3 (Photos[15].transform.localPosition.x, Photos[15].transform.localPosition.y - PhotoY[15] * Time.deltaTime, Photos[15].transform.localPosition.z - Zindex * Time.deltaTime);
						}
					}
				}
			}
		} else {
			// A finger lifted while another touches is never seen ended, so more or fewer
			// fingers end the drag.
			isDown = false;
		}
	}
}
