using UnityEngine;

public class car_move : MonoBehaviour {

	public int speed;
	/// <summary>
	/// Shared by every car and reset to 1 whenever any car starts.
	/// </summary>
	public static float mult;
	void Start () {

		mult = 1f;
	}
	
	// Update is called once per frame
	void Update () {
		// Speed 10 with mult 1 moves 30 units per second along local z.
		transform.Translate (0, 0, Time.deltaTime * speed*3*mult);
		
	}
}
