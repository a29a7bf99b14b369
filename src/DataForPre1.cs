/*
 * Shows the first autoplay slide for the current category, then hands over to Pre2. OnEnable posts
 * the device, user and category ids, and GetPre1Data parses the reply and waits for
 * DatasForPrecursor. That method fills the image and audio from HomeData.slide[category, 0], or
 * downloads them into that cache through GetFile. The audio length sets cliplength, and
 * HidePrecursor waits that long before enabling Pre2 and disabling this object.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using UnityEngine.UI;


public class DataForPre1 : MonoBehaviour
{

    public string Pre1Url;
    JsonData Pre1Json;
    public static string[] Pre1MoreVideoUrls = new string[10];
    public static Sprite ThumbImagePre1;
    public static Sprite DefaultThumbImg;
    public static string VideoUrlPre1;
    public static string VideoDefualtUrl;
    public Sprite DefaultSprite;
    public GameObject Loading;
    public GameObject Pre1;
    public GameObject Pre2;
    /// <summary>
    /// Holds the request from the latest GetFile call; each caller reads it right after yielding,
    /// before the next download replaces it.
    /// </summary>
    public WWW DownloadedData;
    /// <summary>
    /// Seconds to stay on this slide before HidePrecursor switches to Pre2: 10, unless an audio
    /// clip sets it to its length plus one.
    /// </summary>
    public float cliplength;
    public int category;


    void OnEnable()
    {
        Pre1Url = "http://slides.example/api/getSlides";
        Pre1.GetComponent<AudioSource>().clip = null;
        // Reset on each enable, so a slide without audio, or with a failed audio download, still
        // advances after 10 seconds.
        cliplength = 10;
        StartCoroutine(GetPre1Data());

    }
    IEnumerator HidePrecursor()
    {
        yield return new WaitForSeconds(cliplength);
        // Pre2 is enabled first, and its OnEnable starts the second slide's request; then this
        // object is disabled.
        Pre2.gameObject.SetActive(true);
        this.gameObject.SetActive(false);
    }
    void ClearPre1()
    {
        // Shows DefaultSprite while the request is pending, so the previous category's image is
        // not left on screen.
        Pre1.transform.FindChild("AutoPlayImage").GetComponent<Image>().sprite =DefaultSprite;
    }
    IEnumerator GetPre1Data()
    {
        WWWForm form = new WWWForm();
        form.AddField("device_id", HomeData.device_id);
        form.AddField("user_id", HomeData.user_id);
        form.AddField("category_id", HomeData.category_id);
        Debug.Log("Successddd"+HomeData.category_id);
        category = HomeData.Current_Index;
        Debug.Log("current"+HomeData.Current_Index);
        Loading.SetActive(true);
        ClearPre1();
        WWW data = new WWW(Pre1Url, form);
        yield return data;
        if (data.error == null)
        {
            Debug.Log("Success");
            Pre1Json = JsonMapper.ToObject(data.text);
            Loading.SetActive(true);
            // The timer starts only after the image and audio are settled, so cliplength already
            // holds the clip length. On a failed request no timer starts, and Pre2 is never
            // enabled from here.
            yield return StartCoroutine(DatasForPrecursor(Pre1Json, "autoplay"));
            Debug.Log("clip lenggh"+cliplength);
            StartCoroutine(HidePrecursor());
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
        // Only the first autoplay entry belongs to this slide. With an empty list or another type,
        // nothing is loaded and cliplength stays 10.
        if (JsonAutoPlay[Fname].Count > 0)
        {
            string type = JsonAutoPlay[Fname][0]["type"].ToString();
            if(type == "autoplay")
            {
                string FileUrl = JsonAutoPlay[Fname][0]["file_url"].ToString();
               
                    if (HomeData.slide[category, 0].images[0] == null)
                    {
                        JsonData ImageArray = JsonAutoPlay[Fname][0]["images"];
                        if(ImageArray.Count>0)
                        {
                            string FileName = ImageArray[0]["name"].ToString();
                            yield return StartCoroutine(GetFile(FileUrl, FileName));
                            if (DownloadedData.error == null && DownloadedData.text != null)
                            {
                                Texture2D tx = new Texture2D(1, 1);
                                DownloadedData.LoadImageIntoTexture(tx);
                                // The sprite covers the whole texture with a centred pivot and is
                                // stored in the cache, so later enables skip the download.
                                HomeData.slide[category, 0].images[0] = Sprite.Create(tx, new Rect(0, 0, tx.width, tx.height), new Vector2(0.5f, 0.5f));
                                Pre1.transform.FindChild("AutoPlayImage").GetComponent<Image>().sprite = HomeData.slide[category, 0].images[0];
                                // Keeps the current rect width and sets the height by the
                                // texture's aspect ratio. For example, an 800x600 texture in a
                                // 400-wide rect gives round(600/800*400) = 300.
                                Pre1.transform.FindChild("AutoPlayImage").GetComponent<RectTransform>().sizeDelta = new Vector2(Pre1.transform.FindChild("AutoPlayImage").GetComponent<RectTransform>().rect.width, Mathf.Round((tx.height * 1.0f) / tx.width * (Pre1.transform.FindChild("AutoPlayImage").GetComponent<RectTransform>().rect.width)));
                            
                            
                            }
                        }
                     

                    }
                    else
                {
                    Pre1.transform.FindChild("AutoPlayImage").GetComponent<Image>().sprite = HomeData.slide[category, 0].images[0];

                }
                if (HomeData.slide[category, 0].audio==null)
                    {
                        JsonData AudioArray = JsonAutoPlay[Fname][0]["audios"];
                        if (AudioArray.Count > 0)
                        {
                            string FileName = AudioArray[0]["name"].ToString();
                        
                            Debug.Log("audio" + FileName);
                            yield return StartCoroutine(GetFile(FileUrl, FileName));
                            if (DownloadedData.error == null && DownloadedData.text != null)
                            {
                            Debug.Log("clip length"+DownloadedData.audioClip.length);
                                HomeData.slide[category, 0].audio = DownloadedData.audioClip;
                                // One second past the clip's end, so a 12.4 s clip keeps the slide
                                // up for 13.4 s.
                                cliplength = HomeData.slide[category, 0].audio.length + 1;
                                Pre1.GetComponent<AudioSource>().clip = HomeData.slide[category, 0].audio;
                                Pre1.GetComponent<AudioSource>().Play();
                               
                            }
                        }
                        else
                        {
                        cliplength = 10;
                        }

                    }
                    else
                    {
                        Pre1.GetComponent<AudioSource>().clip = HomeData.slide[category, 0].audio;
                        Pre1.GetComponent<AudioSource>().Play();
                    cliplength = HomeData.slide[category, 0].audio.length + 1;


                }
            }  
           
        }
    }

    IEnumerator GetFile(string FileUrl, string FileName)
    {
        // The name is appended directly, so file_url must already end with a separator.
        string Url = FileUrl + FileName;

        WWW file = new WWW(Url);
        yield return file;
        DownloadedData = file;

    }

}
