/*
 * Loads the Reputation category's slides each time this object is enabled. GetReputationData posts
 * ids from HomeData's static fields, so HomeData must have parsed its categories first. It then
 * runs three parsers in sequence: autoplay supplies an image and an audio clip, default supplies a
 * heading, text, a video thumbnail and URL, and more fills up to three cards. Every download goes
 * through GetFile, which leaves its finished request in DownloadedData.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using LitJson;

public class ReputationData : MonoBehaviour {

	public string ReputationUrl;
	JsonData ReputationJson;
	public GameObject ReputationDefault;
	public GameObject ReputationMore;
	public GameObject Loading;
	public GameObject Pre1Image;
	/// <summary>
	/// Valid only right after yielding on GetFile, since the next download replaces it; the parsers
	/// run one at a time, so none overwrites another's result.
	/// </summary>
	public WWW DownloadedData;
	public static Sprite ThumbImageReputation;
	public static Sprite DefaultThumbImg;
	public static string VideoUrlReputation;
	public static string VideoDefualtUrl;
	/// <summary>
	/// Indexed like the more list, so slot i matches entry i and card i.
	/// </summary>
	public static string[] ReputationMoreVideoUrls = new string[10];

	public GameObject Pre2Reputation;
	void OnEnable()
	{
		ReputationUrl = "http://content.example/api/getSlides";
		StartCoroutine (GetReputationData ());
	}

	IEnumerator GetReputationData()
	{
		WWWForm form = new WWWForm ();
		form.AddField ("device_id",HomeData.device_id);
		form.AddField ("user_id",HomeData.user_id);
		form.AddField ("category_id",HomeData.Reputation_id);
		WWW data = new WWW (ReputationUrl,form);
		yield return data;
		if (data.error == null) 
		{
			Debug.Log ("Success");
			ReputationJson = JsonMapper.ToObject (data.text);
			// Loading appears only once a reply has arrived; on an error it is never shown.
			Loading.SetActive (true);
			yield return StartCoroutine(DatasForPrecursor (ReputationJson,"autoplay"));
			yield return StartCoroutine (DatasForDefualt (ReputationJson, "default"));
			yield return StartCoroutine (DatasForReputationMore (ReputationJson, "more"));
			Loading.SetActive (false);
		} 
		else 
		{
			Debug.Log ("Error getting data" + data.error);
		}
	}
	IEnumerator DatasForPrecursor(JsonData JReputation,string Fname)
	{
		// Only the first entry (image) and the second (audio) are used.
		for (int i = 0; i < JReputation [Fname].Count; i++)
		{
			if (i == 0) 
			{
				string FUrl = JReputation [Fname] [i]["file_url"].ToString ();
				// Only the first image of entry 0 is fetched; an empty images array leaves
				// Pre1Image unchanged.
				JsonData ImageArray = JReputation[Fname] [i]["images"];
				if (ImageArray.Count > 0) 
				{
					string FileName = ImageArray[0]["name"].ToString();
					Debug.Log("img" +FileName);
					yield return StartCoroutine (GetFile (FUrl, FileName));
					if (DownloadedData.error == null && DownloadedData.text != null) {
						Texture2D tx = new Texture2D (1, 1);
						DownloadedData.LoadImageIntoTexture (tx);
						Pre1Image.GetComponent<Image> ().sprite = Sprite.Create (tx, new Rect (0.0f, 0.0f, tx.width, tx.height), new Vector2 (0.5f, 0.5f));
					}
				}
			} 
			else if (i == 1) 
			{
				Debug.Log ("Icount->" + i);
				string FUrl = JReputation [Fname] [i]["file_url"].ToString ();
				JsonData AudioArray = JReputation[Fname] [i]["audios"];
				// Only the first audio of entry 1 is used, and only when it downloads without
				// error.
				if (AudioArray.Count > 0) {
					string FileName = AudioArray[0]["name"].ToString();
					Debug.Log("img" +FileName);
					yield return StartCoroutine (GetFile (FUrl, FileName));
					if (DownloadedData.error == null && DownloadedData.text != null) {
						Pre2Reputation.GetComponent<AudioSource>().clip = DownloadedData.audioClip;
					}
				}
			}
		}
	}
	IEnumerator GetFile(string FileUrl,string FileName)
	{
		string Url = FileUrl + FileName;
		WWW file = new WWW(Url);
		yield return file;
		DownloadedData = file;
	}
	IEnumerator DatasForDefualt(JsonData JReputation,string Fname)
	{
		// Here default is a single object read by key, not an array; its Count is the number of
		// keys.
		string type = JReputation [Fname] ["type"].ToString ();
		Debug.Log ("ss" + type);
		if (type == "default" && JReputation [Fname].Count > 0)
		{
			string FUrl = JReputation [Fname] ["file_url"].ToString ();
			JsonData VideosArray = JReputation [Fname] ["videos"];
			ReputationDefault.transform.FindChild ("Heading").transform.GetChild (0).GetComponent<Text> ().text = JReputation [Fname] ["title"].ToString ();
			ReputationDefault.transform.FindChild ("Text").GetComponent<Text> ().text = JReputation [Fname] ["description"].ToString ();
			if(VideosArray.Count >0)
			{
				string ThumbName = VideosArray [0] ["video_thumb"].ToString ();
				yield return StartCoroutine (GetFile (FUrl,ThumbName ));
				if (DownloadedData.error == null && DownloadedData.text != null) {
					Texture2D tx = new Texture2D (1, 1);
					DownloadedData.LoadImageIntoTexture (tx);
					ThumbImageReputation = Sprite.Create (tx, new Rect (0.0f, 0.0f, tx.width, tx.height), new Vector2 (0.5f, 0.5f));
					DefaultThumbImg = ThumbImageReputation;
				}
				// The video URL is set even when the thumbnail download failed; the Defualt fields
				// get the same thumbnail and URL.
				VideoUrlReputation = FUrl + VideosArray [0] ["name"].ToString();
				VideoDefualtUrl = VideoUrlReputation;
			}
		}
	}
	IEnumerator DatasForReputationMore(JsonData JReputation,string Fname)
	{
		for (int i = 0; i < JReputation [Fname].Count; i++)
		{
			string category_id = JReputation [Fname] [i] ["category_id"].ToString ();
			// Only entries with category id 1 among the first three are shown; ids 1, 2, 1, 1 fill
			// cards 0 and 2, leave card 1 untouched and ignore the fourth.
			if (category_id == "1" && i < 3) 
			{
				string FUrl = JReputation [Fname] [i] ["file_url"].ToString ();
				JsonData VideoArray = JReputation [Fname] [i] ["videos"];
				// Reads videos[0] with no length check, so each shown entry needs at least one
				// video.
				string FileName = VideoArray [0] ["video_thumb"].ToString ();
				Debug.Log ("img" + FileName);
				yield return StartCoroutine (GetFile (FUrl, FileName));
				if (DownloadedData.error == null && DownloadedData.text != null) {
					Texture2D tx = new Texture2D (1, 1);
					DownloadedData.LoadImageIntoTexture (tx);
					// Each card's children are, in order, the thumbnail Image, the title Text and
					// the description Text.
					ReputationMore.transform.GetChild (i).transform.GetChild (0).GetComponent<Image> ().sprite = Sprite.Create (tx, new Rect (0.0f, 0.0f, tx.width, tx.height), new Vector2 (0.5f, 0.5f));
				}
				ReputationMore.transform.GetChild (i).transform.GetChild (1).GetComponent<Text> ().text = JReputation [Fname] [i] ["title"].ToString ();
				ReputationMore.transform.GetChild (i).transform.GetChild (2).GetComponent<Text> ().text = JReputation [Fname] [i] ["description"].ToString ();
				ReputationMoreVideoUrls[i] = FUrl + VideoArray [0] ["name"].ToString();
			}
		}
	}
}
