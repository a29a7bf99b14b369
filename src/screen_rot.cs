using UnityEngine;

public class screen_rot : MonoBehaviour {
	public MediaPlayerCtrl scrMedia;
	// Use this for initialization
	void Start () {
	 
	}
	
	// Update is called once per frame
	void Update () {
	 
	}
}
