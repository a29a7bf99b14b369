/*
 * Fills the More page with up to four tiles each time the component is enabled. OnEnable hides the
 * tiles, then GetMorePageData posts the device, user and category ids to the slides endpoint and,
 * on success, passes the JSON's more array to DatasForMore. That routine downloads thumbnails and
 * full images one at a time through GetFile. It caches them, along with video URLs, in
 * HomeData.slide row Current_Index, column 3, so later visits to the same category reuse them.
 * Video entries fill panels and image entries fill panelsImages at the same position, and
 * ChangeSlides reads each tile's sprite and Url child when it is clicked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine.UI;

public class DataFoMoretPage : MonoBehaviour {

    public string MorePageUrl;
    private JsonData MorePageJson;
    public List<GameObject> panels;
    public List<GameObject> panelsImages;
    public GameObject Loading;
    public GameObject MorePage;
    /// <summary>
    /// Result slot that GetFile writes into; callers read it right after yielding on GetFile, so
    /// each download finishes before the next one starts.
    /// </summary>
    public WWW DownloadedData;
    public static Sprite MorePageThumbImage;
    public static Sprite MorePageTempThumbImg;
    public static string[] MorePageMoreVideoUrls = new string[10];
    public static string MorePageVideoUrl;
    public static string MorePageTempVideoUrl;
    /// <summary>
    /// Snapshot of Current_Index taken when a request starts, so every cache write for that
    /// response goes to the same row even if another category is picked during the download.
    /// </summary>
    public int category;
    // Use this for initialization
    void OnEnable () {
        MorePageUrl = "http://api.showcase.example/showcase/api/getSlides";
        // Tiles are hidden before the request, so any position the response does not fill stays
        // hidden.
        ClearMorePage();
        StartCoroutine(GetMorePageData());
    }

    void ClearMorePage()
    {
        // Expects both lists to hold at least four entries, the same limit DatasForMore applies.
        for (int i = 0; i < 4; i++)
        {
            panels[i].gameObject.SetActive(false);
            panelsImages[i].gameObject.SetActive(false);
        }
    }
    IEnumerator GetMorePageData()
    {
        WWWForm form = new WWWForm();
        form.AddField("device_id", HomeData.device_id);
        form.AddField("user_id", HomeData.user_id);
        form.AddField("category_id", HomeData.category_id);
        category = HomeData.Current_Index;
        Loading.SetActive(true);
        WWW data = new WWW(MorePageUrl, form);
        yield return data;
        if (data.error == null)
        {
            Debug.Log("Success");
            MorePageJson = JsonMapper.ToObject(data.text);
            // Loading is hidden only after the request and every file download for it have
            // finished.
            yield return StartCoroutine(DatasForMore(MorePageJson, "more"));
            Loading.SetActive(false);
        }
        else
        {
            Debug.Log("Error getting data" + data.error);
            Loading.SetActive(false);
        }
    }

    IEnumerator GetFile(string FileUrl,string FileName)
    {
        // The JSON gives a shared base file_url and bare file names, which are joined by plain
        // concatenation.
        string Url = FileUrl + FileName;
        WWW file = new WWW(Url);
        yield return file;
        DownloadedData = file;
    }

    IEnumerator DatasForMore(JsonData JsonMore, string Fname)
    {
        //if the result length is greater than 0 then do the below steps
        if (JsonMore[Fname].Count > 0)
        {
            for (int i = 0; i < JsonMore[Fname].Count; i++)
            {
                // Entries past the fourth are skipped; a response of six entries shows positions 0
                // to 3 only.
                if (i < 4)
                {
                    //sets the gameobjects with respective values
                    string FileUrl, ThumbName, ImageName,ImageThumb;
                    FileUrl = JsonMore[Fname][i]["file_url"].ToString();
                    JsonData VideosArray = JsonMore[Fname][i]["videos"];
                    JsonData ImageArray = JsonMore[Fname][i]["images"];
                    // A video takes precedence when an entry has both; an entry with neither
                    // leaves both of its tiles hidden.
                    if (VideosArray.Count > 0)
                    {
                        // The cache key is the video URL with its thumbnail; a thumbnail whose
                        // download had failed is fetched again.
                        if (HomeData.slide[category,3].MoreUrls[i] == null || HomeData.slide[category,3].MoreThumbs[i] == null)
                        {
                            ThumbName = VideosArray[0]["video_thumb"].ToString();
                            yield return StartCoroutine(GetFile(FileUrl, ThumbName));
                            // A failed download keeps the tile's previous sprite and leaves the
                            // cache slot empty, so the next visit tries again.
                            if (DownloadedData.error == null && DownloadedData.text != null)
                            {
                                // The 1×1 texture is a placeholder: LoadImageIntoTexture replaces
                                // it with the downloaded image at that image's size, and the
                                // sprite spans the whole texture with a centred pivot.
                                Texture2D tx = new Texture2D(1, 1);
                                DownloadedData.LoadImageIntoTexture(tx);
                                HomeData.slide[category,3].MoreThumbs[i] = Sprite.Create(tx, new Rect(0, 0, tx.width, tx.height), new Vector2(0.5f, 0.5f));
                                panels[i].transform.FindChild("Button").GetComponent<Image>().sprite = HomeData.slide[category,3].MoreThumbs[i];
                            }
                            // The URL is stored even when the thumbnail fails.
                            HomeData.slide[category, 3].MoreUrls[i] = FileUrl + VideosArray[0]["name"].ToString();
                            // ClickMoreVideos reads this Url text to know what to play.
                            panels[i].transform.FindChild("Button").transform.FindChild("Url").GetComponent<Text>().text = HomeData.slide[category,3].MoreUrls[i];
                        }
                        else
                        {
                            panels[i].transform.FindChild("Button").GetComponent<Image>().sprite = HomeData.slide[category,3].MoreThumbs[i];
                            panels[i].transform.FindChild("Button").transform.FindChild("Url").GetComponent<Text>().text = HomeData.slide[category,3].MoreUrls[i];
                        }
                        // Title and description come from the current response even on a cache
                        // hit; only the media is cached.
                        panels[i].gameObject.SetActive(true);
                        panels[i].transform.FindChild("Text").GetComponent<Text>().text = JsonMore[Fname][i]["title"].ToString();
                        panels[i].transform.FindChild("comments").GetComponent<Text>().text = JsonMore[Fname][i]["description"].ToString();

                    }
                    else if (ImageArray.Count > 0)
                    {
                        ImageName = ImageArray[0]["name"].ToString();
                        // The image thumbnail is read from the video_thumb key, as for videos.
                        ImageThumb = ImageArray[0]["video_thumb"].ToString();
                        Debug.Log("image is going to take" + ImageThumb);
                        // Thumbnail and full image are cached separately, so either one can be
                        // fetched again without the other.
                        if (HomeData.slide[category, 3].MoreThumbs[i] == null)
                        {
                            yield return StartCoroutine(GetFile(FileUrl, ImageThumb));
                            if (DownloadedData.error == null && DownloadedData.text != null)
                            {
                                Texture2D tx = new Texture2D(1, 1);
                                DownloadedData.LoadImageIntoTexture(tx);
                                Debug.Log("image is got" + DownloadedData);
                                HomeData.slide[category, 3].MoreThumbs[i] = Sprite.Create(tx, new Rect(0, 0, tx.width, tx.height), new Vector2(0.5f, 0.5f));
                                panelsImages[i].transform.FindChild("Button").GetComponent<Image>().sprite = HomeData.slide[category, 3].MoreThumbs[i];
                            }
                        }
                        else
                        {
                            panelsImages[i].transform.FindChild("Button").GetComponent<Image>().sprite = HomeData.slide[category, 3].MoreThumbs[i];
                        }
                        if (HomeData.slide[category, 3].MoreImages[i] == null)
                        {
                            Debug.Log("image is reached here");
                            yield return StartCoroutine(GetFile(FileUrl, ImageName));
                            if (DownloadedData.error == null && DownloadedData.text != null)
                            {
                                Texture2D tx = new Texture2D(1, 1);
                                DownloadedData.LoadImageIntoTexture(tx);
                                Debug.Log("image is for autoplay "+ImageName);
                                HomeData.slide[category, 3].MoreImages[i] = Sprite.Create(tx, new Rect(0, 0, tx.width, tx.height), new Vector2(0.5f, 0.5f));
                                // ClickMoreImages reads this nested Image sprite to show the full
                                // picture.
                                panelsImages[i].transform.FindChild("Button").transform.FindChild("Image").GetComponent<Image>().sprite = HomeData.slide[category, 3].MoreImages[i];
                            }
                        }
                        else
                        {
                            panelsImages[i].transform.FindChild("Button").transform.FindChild("Image").GetComponent<Image>().sprite = HomeData.slide[category, 3].MoreImages[i];
                        }
                        panelsImages[i].gameObject.SetActive(true);
                        panelsImages[i].transform.FindChild("Text").GetComponent<Text>().text = JsonMore[Fname][i]["title"].ToString();
                        panelsImages[i].transform.FindChild("comments").GetComponent<Text>().text = JsonMore[Fname][i]["description"].ToString();
                    }
                }
                
            }
        }
    }
}
