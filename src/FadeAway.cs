/*
 * Fades the sprite as local z passes -960 toward -990, using alpha (z+990)/30. For example, z =
 * -975 gives 0.5; values below 0.2 become zero.
 */
using UnityEngine;

public class FadeAway : MonoBehaviour {
	private float ChangingFraction;

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (this.gameObject.transform.localPosition.z < -960f) {
			ChangingFraction = (-990 - this.gameObject.transform.localPosition.z) / (-30f);
			if(ChangingFraction < 0.2){
				ChangingFraction = 0;
			}
            Debug.Log(ChangingFraction);
			this.gameObject.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, ChangingFraction);
		}
	}
}
