/*
 * Fills the second autoplay slide for the current category and sets up the view it needs. OnEnable
 * clears the old thumbnail and clip. GetPre2Data then picks the visible view through
 * Pre2SpecificMenu, posts the ids and waits for DatasForPrecursor. That method reads entry 1 of
 * the autoplay list and caches the audio, video thumbnail, video URL and, for category 1, an asset
 * bundle in HomeData.slide[category, 1], downloading through GetFile. For category 1 the bundle's
 * five parts go under holder, and the onclick_ methods show one part at a time and play its
 * animation.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using UnityEngine.UI;

public class DataForPre2 : MonoBehaviour
{

    public string Pre2Url;
    JsonData Pre2Json;
    public static string[] Pre2MoreVideoUrls = new string[10];
    public static Sprite Pre2ThumbImage;
    public static Sprite Pre2TempThumbImg;
    public static string Pre2VideoUrl;
    public static string Pre2TempVideoUrl;
    public Shader shader1;
    public GameObject TimeMachine;
    public GameObject VideoPlayer;
    public MediaPlayerCtrl scrMedia;
    public GameObject PreFabModel;
    public GameObject Loading;
    public GameObject Pre2;
    /// <summary>
    /// Result of the latest GetFile call, shared by every download in DatasForPrecursor; each use
    /// reads it right after the yield.
    /// </summary>
    public WWW DownloadedData;
    public Transform balljoint;
    /// <summary>
    /// Parent of the five instantiated parts; reset_holder zeroes its rotation.
    /// </summary>
    public Transform holder;
    public GameObject housing;
    public GameObject threadedhole;
    public GameObject sleeve;
    public GameObject gusher;
    public GameObject dustboot;
    public GameObject balljoint_text;
    /// <summary>
    /// Row of HomeData.slide for this slide. It also selects the view in Pre2SpecificMenu and
    /// decides whether the bundle branch runs.
    /// </summary>
    public int category;


    void OnEnable()
    {
        Pre2Url = "http://slides.example/api/getSlides";
        ClearPre2();
        StartCoroutine(GetPre2Data());

    }
    void ClearPre2()
    {
        // VideoPlayer starts hidden; Pre2SpecificMenu turns it back on only for categories other
        // than 0 and 1.
        VideoPlayer.SetActive(false);
        VideoPlayer.transform.FindChild("Thumbline").GetComponent<Image>().sprite=null;
        Pre2.GetComponent<AudioSource>().clip = null;
    }
    IEnumerator GetPre2Data()
    {
        WWWForm form = new WWWForm();
        form.AddField("device_id", HomeData.device_id);
        form.AddField("user_id", HomeData.user_id);
        form.AddField("category_id", HomeData.category_id);
        // Set before Pre2SpecificMenu, which switches on its value.
        category = HomeData.Current_Index;
        Pre2SpecificMenu();
        Loading.SetActive(true);
        WWW data = new WWW(Pre2Url, form);
        yield return data;
        if (data.error == null)
        {
            Debug.Log("Success");
            Pre2Json = JsonMapper.ToObject(data.text);
            yield return StartCoroutine(DatasForPrecursor(Pre2Json, "autoplay"));
            Loading.SetActive(false);
        }
        else
        {

            Debug.Log("Error getting data" + data.error);
            Loading.SetActive(false);
        }

    }
    IEnumerator DatasForPrecursor(JsonData JsonAutoPlay, string Fname)
    {
        // Entry 1 is this slide's, since DataForPre1 reads entry 0, so the list needs at least two
        // entries.
        if (JsonAutoPlay[Fname].Count > 1)
        {
            string type = JsonAutoPlay[Fname][1]["type"].ToString();
            if (type == "autoplay")
            {
                string FileUrl = JsonAutoPlay[Fname][1]["file_url"].ToString();

                if (HomeData.slide[category,1].images[0]==null)
                {
                    JsonData ImageArray = JsonAutoPlay[Fname][1]["images"];

                    if (ImageArray.Count > 0)
                    {
                        string FileName = ImageArray[0]["name"].ToString();
                        yield return StartCoroutine(GetFile(FileUrl, FileName));
                        if (DownloadedData.error == null && DownloadedData.text != null)
                        {
                            Texture2D tx = new Texture2D(1, 1);
                            DownloadedData.LoadImageIntoTexture(tx);
                            
                        }
                    }
                }
                else
                {
                    Debug.Log("Not for now.............");
                }

               
                

                // Audio comes from the cache when present. Otherwise the first listed clip is
                // downloaded, stored and played; no timer depends on its length here.
                if (HomeData.slide[category, 1].audio==null)
                {
                    JsonData AudioArray = JsonAutoPlay[Fname][1]["audios"];
                    if (AudioArray.Count > 0)
                    {
                        string FileName = AudioArray[0]["name"].ToString();
                        Debug.Log("audio" + FileName);
                        yield return StartCoroutine(GetFile(FileUrl, FileName));
                        if (DownloadedData.error == null && DownloadedData.text != null)
                        {
                            HomeData.slide[category, 1].audio = DownloadedData.audioClip;
                            Pre2.GetComponent<AudioSource>().clip = HomeData.slide[category, 1].audio;
                            Pre2.GetComponent<AudioSource>().Play();
                        }
                    }
                }
                else
                {
                
                    Pre2.GetComponent<AudioSource>().clip = HomeData.slide[category, 1].audio;
                    Pre2.GetComponent<AudioSource>().Play();
                }

                // Re-entered when either the URL or the thumbnail is missing, so a failed
                // thumbnail download is retried on the next enable.
                if (HomeData.slide[category, 1].video_url == null || HomeData.slide[category, 1].video_thumb == null)
                {

                    JsonData VideoArray = JsonAutoPlay[Fname][1]["videos"];
                    if (VideoArray.Count > 0)
                    {
                        string FileName = VideoArray[0]["video_thumb"].ToString();
                        Debug.Log("video"+FileName);
                        yield return StartCoroutine(GetFile(FileUrl, FileName));
                        if (DownloadedData.error == null && DownloadedData.text != null)
                        {
                            Texture2D tx = new Texture2D(1, 1);
                            DownloadedData.LoadImageIntoTexture(tx);
                            HomeData.slide[category, 1].video_thumb = Sprite.Create(tx, new Rect(0, 0, tx.width, tx.height), new Vector2(0.5f, 0.5f));
                            VideoPlayer.transform.FindChild("Thumbline").GetComponent<Image>().sprite = HomeData.slide[category, 1].video_thumb;

                        }
                        // Built and loaded even when the thumbnail download failed: file_url
                        // followed by the video's name.
                        HomeData.slide[category, 1].video_url = FileUrl + VideoArray[0]["name"].ToString();
                        scrMedia.m_strFileName = HomeData.slide[category, 1].video_url;
                        // Loading happens for every category, even when Pre2SpecificMenu has
                        // hidden VideoPlayer.
                        scrMedia.Load(scrMedia.m_strFileName);
                    }
                }
                else
                {
                    // The chained assignment also stores the cached thumbnail in the static
                    // Pre2ThumbImage.
                    VideoPlayer.transform.FindChild("Thumbline").GetComponent<Image>().sprite = Pre2ThumbImage= HomeData.slide[category, 1].video_thumb;

                    scrMedia.m_strFileName = HomeData.slide[category, 1].video_url;
                    scrMedia.Load(scrMedia.m_strFileName);

                }

                // Only category 1 has the 3D model view, and Pre2SpecificMenu has already made
                // PreFabModel active for it.
                if (category == 1)
                {
                   
                   
                 // A cached bundle skips this branch, so nothing is instantiated and the part
                 // fields keep what they already reference.
                 if (HomeData.slide[category, 1].bundle == null)
                   
                   
                    {
                        JsonData assetsArray = JsonAutoPlay[Fname][1]["assets"];
                        // The bundle is the second asset, so at least two assets are required; the
                        // first is not used here.
                        if (assetsArray.Count > 1)
                        {
                            // Bundles come from assets_file_url, not file_url, so FileUrl is
                            // overwritten for this download.
                            FileUrl = JsonAutoPlay[Fname][1]["assets_file_url"].ToString();
                            string FileName = assetsArray[1]["name"].ToString();
                            Debug.Log("File name"+FileName);
                            yield return StartCoroutine(GetFile(FileUrl, FileName));
                            Debug.Log("bundle name");
                            if (DownloadedData.error == null && DownloadedData.text != null)
                            {
                            
                                Debug.Log("Assets are " + FileName);

                                AssetBundle bundle = DownloadedData.assetBundle;
                                // Stored before the parts are created, so later enables for
                                // category 1 skip the download.
                                HomeData.slide[category, 1].bundle = bundle;
                                Debug.Log("this is a " + bundle);
                                housing = (GameObject)Instantiate(bundle.LoadAsset("housing"));
                                sleeve = (GameObject)Instantiate(bundle.LoadAsset("sleeve"));
                                gusher = (GameObject)Instantiate(bundle.LoadAsset("gusher"));
                                threadedhole = (GameObject)Instantiate(bundle.LoadAsset("threadedhole"));
                                dustboot = (GameObject)Instantiate(bundle.LoadAsset("dustboot"));
                                // Every part goes under holder, then gets a zero local pose and
                                // unit scale, so all five sit on holder's origin and turn with it.
                                sleeve.transform.parent = holder;
                                dustboot.transform.parent = holder;
                                housing.transform.parent = holder;
                                threadedhole.transform.parent = holder;
                                gusher.transform.parent = holder;

                                gusher.transform.localEulerAngles = Vector3.zero;
                                gusher.transform.localPosition = Vector3.zero;
                                gusher.transform.localScale = Vector3.one;

                                threadedhole.transform.localEulerAngles = Vector3.zero;
                                threadedhole.transform.localPosition = Vector3.zero;
                                threadedhole.transform.localScale = Vector3.one;

                                dustboot.transform.localEulerAngles = Vector3.zero;
                                dustboot.transform.localPosition = Vector3.zero;
                                dustboot.transform.localScale = Vector3.one;

                                sleeve.transform.localEulerAngles = Vector3.zero;
                                sleeve.transform.localPosition = Vector3.zero;
                                sleeve.transform.localScale = Vector3.one;

                                housing.transform.localEulerAngles = Vector3.zero;
                                housing.transform.localPosition = Vector3.zero;
                                housing.transform.localScale = Vector3.one;

                                // The ball joint model is moved under PreFabModel with a fixed
                                // local pose, rotation and scale, applied as given.
                                balljoint.parent = PreFabModel.gameObject.transform;

                                balljoint.transform.localPosition = new Vector3(206.56f, 55.52f, -423.86f);
                                balljoint.transform.localEulerAngles = new Vector3(0f, 0f, 90f);
                                balljoint.transform.localScale = new Vector3(5290.500f, 5369.550f, 7075.520f);
                                balljoint.gameObject.SetActive(true);
                                
                                
                            shader1 = Shader.Find("Standard");

                            // Each renderer is reached by fixed child indices, so the bundle's
                            // prefabs must keep that hierarchy, and GetChild throws on an index
                            // out of range. Using material rather than sharedMaterial gives each
                            // renderer its own copy, so only these instances change shader.
                            housing.transform.GetChild (2).transform.GetChild (0).GetComponent<Renderer>().material.shader = shader1;
                             sleeve.transform.GetChild(1).transform.GetChild(4).GetComponent<Renderer>().material.shader = shader1;
                            threadedhole.transform.GetChild(1).transform.GetChild(3).GetComponent<Renderer>().material.shader = shader1;
                            gusher.transform.GetChild (1).transform.GetChild (4).GetComponent<Renderer>().material.shader = shader1;
                            dustboot.transform.GetChild (1).transform.GetChild (3).GetComponent<Renderer>().material.shader = shader1;


                                 		// The label is shown only after a successful bundle load;
                                 		// on a failed download only the error is logged.
                                 		balljoint_text.SetActive (true);
                          } else {

                            Debug.Log (DownloadedData.error);

                        }
                        }
                    }

                }
            }

        }
    }

    IEnumerator GetFile(string FileUrl, string FileName)
    {
        // Appends the name directly, so the base URL must carry its own trailing separator.
        string Url = FileUrl + FileName;

        WWW file = new WWW(Url);
        yield return file;
        DownloadedData = file;

    }
    /// <summary>
    /// Exactly one of the three views is active afterwards: 0 shows TimeMachine, 1 shows
    /// PreFabModel, and any other value shows VideoPlayer with its Thumbline child.
    /// </summary>
    void Pre2SpecificMenu()
    {
        if (category == 0)
        {
            
            VideoPlayer.SetActive(false);
            TimeMachine.SetActive(true);
            PreFabModel.SetActive(false);
        }
        else if (category == 1)
        {
            VideoPlayer.SetActive(false);
            TimeMachine.SetActive(false);
            PreFabModel.SetActive(true);
        }
        else
        {
            VideoPlayer.SetActive(true);
            VideoPlayer.transform.FindChild("Thumbline").gameObject.SetActive(true);
            TimeMachine.SetActive(false);
            PreFabModel.SetActive(false);
        }
    }

    
    
 	/// <summary>
 	/// Needs all five part fields set, as the category 1 bundle load does, because hideall touches
 	/// every one. It hides the others first so only the gusher is visible, straightens holder and
 	/// plays the part's Animation. The four handlers below follow the same order.
 	/// </summary>
 	public void onclick_gusher(){
  		hideall ();
            gusher.SetActive(true);
            reset_holder ();
            gusher.GetComponent<Animation>().Play();
    }
    public void reset_holder(){
        // Zeroes only rotation, so each part plays from the holder's unrotated pose; position and
        // scale stay as they are.
        holder.localEulerAngles = Vector3.zero;
    }
    public void onclick_sleeve(){
            hideall ();
            sleeve.SetActive(true);
            reset_holder ();
            sleeve.GetComponent<Animation>().Play();
    }
	 public void onclick_threadedhole(){
            hideall ();
            threadedhole.SetActive(true);
            reset_holder ();
            threadedhole.GetComponent<Animation>().Play();
    }
	 public void onclick_housing(){
            hideall ();
            housing.SetActive(true);
            reset_holder ();
            housing.GetComponent<Animation>().Play();
    }
	 public void onclick_dustboot(){
            hideall ();
            dustboot.SetActive(true);
            reset_holder ();
            dustboot.GetComponent<Animation>().Play();
    }

    /// <summary>
    /// Deactivates all five parts; each onclick_ method calls it before showing its own part.
    /// </summary>
    private void hideall(){
            housing.SetActive(false);
            threadedhole.SetActive(false);
            gusher.SetActive(false);
            dustboot.SetActive(false);
            sleeve.SetActive(false);
    }
}
