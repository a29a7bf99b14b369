/*
 * Fetches the category list at startup and fills the home screen from it. Awake prepares the
 * static slide grid, picks the user and device ids and posts them to the categories endpoint.
 * HomeJsonParse takes a successful reply, downloads each icon in turn through GetImageData, and
 * writes names, icons and ids into the buttons and the static Categories array. ReputationData
 * later sends the Reputation_id set here with its own request.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using LitJson;

[System.Serializable]
public class Slides
{
	public string category_id;
	public string type;
	public string title;
	public string descripttion;
	public List<Sprite> images;
	public AudioClip audio;
	public string video_url;
	public Sprite video_thumb;
	public AssetBundle bundle;

	public List<Sprite> MoreThumbs;
	public List<string> MoreUrls;
	public List<Sprite> MoreImages;
}

public class HomeData : MonoBehaviour {

	public string HomeUrl;
	JsonData HomeJson;
	public List<GameObject> Buttons;
	public List<GameObject> Titles;
	public static string[] Categories = new string[10];
	Sprite IconImage;
	public GameObject Loading;
	public static bool ishome;

	public static int button_index;
	public static int rows = 7;
	public static int cols = 4;
	public static Slides[,] slide = new Slides[rows, cols];
	public static string device_id;
	public static string user_id;

	public static int Current_Index;
	public static string Reputation_id,Engineering_id,Manufacturing_id,Testing_id,NumbersDontLie_id,category_id;

	public List<GameObject> SideButtons;

	void Awake()
	{
		initializeSlides ();
		ishome = true;
		// A stored user id takes precedence over ChangeMenu's; the device id comes from ChangeMenu
		// either way.
		if (PlayerPrefs.GetString("valrolor_user_id") != string.Empty)
		{
			user_id = PlayerPrefs.GetString("valrolor_user_id");
			device_id = ChangeMenu.device_id;
		}else{
			user_id = ChangeMenu.user_id;
			device_id = ChangeMenu.device_id;
		}
		HomeUrl = "http://content.example/api/getCategories";
		StartCoroutine (GetHomeData ());
	}

	/// <summary>
	/// Gives each of the 28 cells 20 empty image slots and 5 empty slots in each More list, so
	/// later code can assign by index without adding first.
	/// </summary>
	void initializeSlides()
	{
		for (int i=0; i<rows; i++) {
			for(int j=0;j<cols;j++){
				slide [i,j] = new Slides ();
				slide [i,j].images = new List<Sprite>(); 
				slide [i, j].MoreThumbs = new List<Sprite> ();

				slide [i, j].MoreImages = new List<Sprite> ();
				slide [i, j].MoreUrls = new List<string> ();
				for (int k = 0; k < 20; k++) {
					slide [i, j].images.Add (null);
					if (k < 5) {
						slide [i, j].MoreThumbs.Add (null);
						slide [i, j].MoreImages.Add (null);
						slide [i, j].MoreUrls.Add (null);
					}
				}

			}
		}
	}

	IEnumerator GetHomeData()
	{
		Loading.SetActive (true);
		WWWForm form = new WWWForm ();
		form.AddField ("device_id",device_id);
		form.AddField ("user_id",user_id);
		WWW data = new WWW (HomeUrl,form);
		yield return data;
		if (data.error == null) 
		{
			Debug.Log ("Success");
			Debug.Log (data.text);
			HomeJson = JsonMapper.ToObject (data.text);
			// Not awaited, so Loading stays visible until the parse coroutine hides it.
			StartCoroutine(HomeJsonParse (HomeJson,"categories"));
		} 
		else 
		{
			Debug.Log ("Error getting data" + data.error);
			Loading.SetActive (false);
		}
	}
	IEnumerator HomeJsonParse(JsonData Home,string TName)
	{
		string ImageUrl = Home ["image_url"].ToString ();
		for (int i = 0; i < Home [TName].Count; i++)
		{
			if (i < 7) {
				string ImageName = Home [TName] [i] ["icon"].ToString ();
				// Icons are fetched one after another. A failed download leaves IconImage null, so
				// that button shows no icon.
				yield return StartCoroutine (GetImageData (ImageUrl, ImageName));
				// Of the first seven entries, 0 to 5 fill a main button and a side button, and 6
				// fills only a side button, so Buttons needs six items and SideButtons seven.
				if (i != 6) {
					Buttons [i].GetComponent<Image> ().sprite = IconImage;
					Buttons [i].transform.FindChild ("Text").GetComponent<Text> ().text = Home [TName] [i] ["category_name"].ToString ();
					SideButtons [i].transform.FindChild ("Text").GetComponent<Text> ().text = "  " + Home [TName] [i] ["category_name"].ToString ();
					Categories [i] = Home [TName] [i] ["id"].ToString ();
					Debug.Log (Categories [i]);
				} else {
					SideButtons [i].transform.FindChild ("Text").GetComponent<Text> ().text = "  " + Home [TName] [i] ["category_name"].ToString ();
					Categories [i] = Home [TName] [i] ["id"].ToString ();
				}
			}
		}
		// With fewer than two categories these take whatever the slot already holds, which is null
		// on a first run.
		Reputation_id = Categories [0];
		Engineering_id = Categories [1];
		Loading.SetActive (false);
	}
	IEnumerator GetImageData(string ImgUrl,string FileName)
	{
		// The base URL is joined without a separator, so image_url must end with one.
		string Url = ImgUrl + FileName;
		WWW img = new WWW (Url);
		yield return img;
		if (img.error == null) {
			Debug.Log(img.texture);
			// LoadImageIntoTexture resizes the 1 by 1 texture to the image. The sprite is handed
			// back through IconImage, which the caller reads after yielding on this coroutine.
			Texture2D tx = new Texture2D (1, 1);
			img.LoadImageIntoTexture (tx);
			IconImage = Sprite.Create (tx, new Rect (0.0f, 0.0f, tx.width, tx.height), new Vector2 (0.5f, 0.5f));
		} else {
			IconImage = null;
			Debug.Log ("Image Not Seen");
		}
	}
	void Update()
	{
		if (ishome) {
			// Android's back button arrives as Escape, so it quits the app while ishome is set.
			if (Input.GetKey (KeyCode.Escape)) {
				Application.Quit ();
			}
		}
	}
}
