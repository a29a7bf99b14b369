/*
 * On each enable, hides Slider, then after 3 seconds shows it again and disables this object.
 */
using UnityEngine;
using System.Collections;

public class HindeAutoPlay : MonoBehaviour {
	
	public GameObject Slider;
	public static HindeAutoPlay Instance;
	IEnumerator HideAutoPlay()
	{
		yield return new WaitForSeconds (3f);
		hideauto ();
	}
	void OnEnable(){
		Instance = this;
		Slider.SetActive (false);
		StartCoroutine (HideAutoPlay ());
	}
	/// <summary>
	/// Works on Instance, the most recently enabled copy, so one must have been enabled first.
	/// </summary>
	public static void hideauto()
	{
		Instance.Slider.SetActive (true);
		Instance.gameObject.SetActive (false);
	}
}
