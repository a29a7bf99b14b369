/*
 * Fills the default page each time the component is enabled. It blanks the heading, text,
 * thumbnail and More button, posts the device, user and category ids to the slides endpoint and
 * passes the JSON's default object to DatasForDefualt. That routine sets the title and description
 * and loads the video into the shared player. It also caches the video's URL and thumbnail and up
 * to two disclaimer images in HomeData.slide row Current_Index, column 2. Afterwards
 * CheckForMoreButtons shows the More button when the response lists more entries, and copies the
 * heading to the More page.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using UnityEngine.UI;

public class DataForDefaultPage : MonoBehaviour {

    public string DefaultPageUrl;
    private JsonData DefaultPageJson;
    public GameObject MoreButton;
    public GameObject MorePage;
    public GameObject VideoPlayer;
    public MediaPlayerCtrl scrMedia;
    public GameObject Loading;
    public GameObject DefaultPage;
    public WWW DownloadedData;
    public static Sprite DefaultPageThumbImage;
    public static Sprite DefaultPageTempThumbImg;
    public static string[] DefaultPageMoreVideoUrls = new string[10];
    public static string DefaultPageVideoUrl;
    public static string DefaultPageTempVideoUrl;
    /// <summary>
    /// Snapshot of Current_Index taken when the request starts, so every cache write for the
    /// response lands in one row.
    /// </summary>
    public int category;
    private void OnEnable()
    {
        DefaultPageUrl = "http://api.showcase.example/showcase/api/getSlides";
        StartCoroutine(GetDefaultPageData());
    }

    void ClearDefaultPage()
    {
        VideoPlayer.transform.FindChild("Thumbline").GetComponent<Image>().sprite = null;
        DefaultPage.transform.FindChild("Heading").transform.FindChild("Text").GetComponent<Text>().text = null;
        DefaultPage.transform.FindChild("Text").GetComponent<Text>().text = null;
        MoreButton.SetActive(false);
    }
    IEnumerator GetDefaultPageData()
    {
        WWWForm form = new WWWForm();
        form.AddField("device_id", HomeData.device_id);
        form.AddField("user_id", HomeData.user_id);
        form.AddField("category_id", HomeData.category_id);
        category = HomeData.Current_Index;
        Loading.SetActive(true);
        // Clearing before the request keeps the previous category's content from showing while
        // Loading is visible.
        ClearDefaultPage();
        WWW data = new WWW(DefaultPageUrl, form);
        yield return data;
        if (data.error == null)
        {
            Debug.Log("Success");
            DefaultPageJson = JsonMapper.ToObject(data.text);
            yield return StartCoroutine(DatasForDefualt(DefaultPageJson, "default"));
            // Runs only after the whole default section, downloads included, has finished, so the
            // heading it copies is already set.
            CheckForMoreButtons( DefaultPageJson, "more");
            Loading.SetActive(false);
        }
        else
        {
            Debug.Log("Error getting data" + data.error);
            Loading.SetActive(false);
        }
    }

    IEnumerator GetFile(string FileUrl, string FileName)
    {
        string Url = FileUrl + FileName;
        WWW file = new WWW(Url);
        yield return file;
        DownloadedData = file;
    }

    IEnumerator DatasForDefualt(JsonData JsonDefault, string Fname)
    {
        string type = JsonDefault[Fname]["type"].ToString();
        // Count here is the number of keys in the default object, so an empty object is skipped,
        // as is any type other than default.
        if (type == "default" && JsonDefault[Fname].Count > 0 )
        {
            //set the heading and description
            Debug.Log("Count->" + JsonDefault[Fname].Count);
            DefaultPage.transform.FindChild("Heading").transform.FindChild("Text").GetComponent<Text>().text = JsonDefault[Fname]["title"].ToString();
            DefaultPage.transform.FindChild("Text").GetComponent<Text>().text = JsonDefault[Fname]["description"].ToString();
            string FileUrl, ThumbName;
            FileUrl = JsonDefault[Fname]["file_url"].ToString();

            
            //if not the store the image and video details in HomeData
            if (HomeData.slide[category,2].video_url == null || HomeData.slide[category,2].video_thumb == null)
            {
                Debug.Log("Videofor"+category);
                JsonData VideosArray = JsonDefault[Fname]["videos"];
                Debug.Log("Video count" + VideosArray.Count);
                if (VideosArray.Count > 0)
                {
                    ThumbName = VideosArray[0]["video_thumb"].ToString();
                    yield return StartCoroutine(GetFile(FileUrl, ThumbName));
                    if(DownloadedData.error == null && DownloadedData.text != null)
                    {
                        Texture2D tx = new Texture2D(1, 1);
                        DownloadedData.LoadImageIntoTexture(tx);
                        HomeData.slide[category,2].video_thumb = Sprite.Create(tx, new Rect(0, 0, tx.width, tx.height), new Vector2(0.5f, 0.5f));
                        VideoPlayer.transform.FindChild("Thumbline").GetComponent<Image>().sprite = HomeData.slide[category,2].video_thumb;
                    }
                    // The URL is cached even when the thumbnail download failed; a missing thumbnail
                    // is fetched again on the next visit.
                    HomeData.slide[category,2].video_url = FileUrl + VideosArray[0]["name"].ToString();
                    // The player receives the URL whether or not the thumbnail arrived.
                    scrMedia.m_strFileName = HomeData.slide[category,2].video_url;
                    scrMedia.Load(scrMedia.m_strFileName);
                }
            }
            else
            {
                VideoPlayer.transform.FindChild("Thumbline").GetComponent<Image>().sprite = HomeData.slide[category,2].video_thumb;
                scrMedia.m_strFileName = HomeData.slide[category,2].video_url;
                scrMedia.Load(scrMedia.m_strFileName);
            }
            // The first two images are the disclaimer's; ChangeSlides sizes them from Tx1.
            JsonData ImagesArray = JsonDefault[Fname]["images"];
            // At most two images are kept: images[0] and images[1] are the disclaimer's first and
            // second pictures in ChangeSlides.
            for (int i = 0; i < ImagesArray.Count && i < 2; i++)
            {
                if (HomeData.slide[category,2].images[i] == null)
                {
                    yield return StartCoroutine(GetFile(FileUrl, ImagesArray[i]["name"].ToString()));
                    if (DownloadedData.error == null && DownloadedData.text != null)
                    {
                        Texture2D tx = new Texture2D(1, 1);
                        DownloadedData.LoadImageIntoTexture(tx);
                        HomeData.slide[category,2].images[i] = Sprite.Create(tx, new Rect(0, 0, tx.width, tx.height), new Vector2(0.5f, 0.5f));
                        // Tx1 ends up holding the texture of the last image handled, which is the
                        // second one when two are handled; a failed download leaves its earlier
                        // value.
                        ChangeSlides.Tx1 = tx;
                    }
                }
                else
                {
                    ChangeSlides.Tx1 = HomeData.slide[category,2].images[i].texture;
                }
            }
        }
    }

    void CheckForMoreButtons(JsonData JsonDefault,string Fname)
    {
        // A more array with no entries leaves the button hidden, as ClearDefaultPage left it.
        if (JsonDefault[Fname].Count > 0)
        {
            MoreButton.SetActive(true);
            // Copies the default page heading set in DatasForDefualt, so both pages show the same
            // title.
            MorePage.transform.FindChild("Heading").transform.GetChild(0).GetComponent<Text>().text = DefaultPage.transform.FindChild("Heading").transform.FindChild("Text").GetComponent<Text>().text;
        }
    }
}
