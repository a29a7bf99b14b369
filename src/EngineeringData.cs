/*
 * Loads the engineering category's slides: the autoplay image, a 3D model from an asset bundle,
 * and the default slide's text and video. OnEnable posts the ids with HomeData.Engineering_id.
 * GetEngineeringData then runs DatasForPrecursor and DatasForDefualt one after the other, each
 * downloading through GetFile into the shared DownloadedData. Nothing is read from a cache, so
 * every enable downloads again. The default video's thumbnail and URL go into static fields, and
 * the onclick_ methods switch between the five instantiated parts.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using UnityEngine.UI;

public class EngineeringData : MonoBehaviour
{

    public string EngineeringUrl;
    JsonData EngineeringJson;
    public static string[] EngineeringMoreVideoUrls = new string[10];
    /// <summary>
    /// ThumbImageEngineering and VideoUrlEngineering, with their DefaultThumbImg and
    /// VideoDefualtUrl copies, are static, so they hold the last loaded values across instances and
    /// enables.
    /// </summary>
    public static Sprite ThumbImageEngineering;
    public static Sprite DefaultThumbImg;
    public static string VideoUrlEngineering;
    public static string VideoDefualtUrl;
   
    public GameObject EngineeringDefault;
    public GameObject EngineeringMore;
    public GameObject Pre2Engineering;
    public GameObject Loading;
    public GameObject Pre1Engineering;
    /// <summary>
    /// Result of the latest GetFile call, read by each caller right after its yield.
    /// </summary>
    public WWW DownloadedData;
    public GameObject housing;
    public GameObject threadedhole;
    public GameObject sleeve;
    public GameObject gusher;
    public GameObject dustboot;
    public GameObject balljoint_text;


    void OnEnable()
    {

     EngineeringUrl = "http://slides.example/api/getSlides";
     StartCoroutine(GetEngineeringData());
        
    }
    IEnumerator GetEngineeringData()
    {
        WWWForm form = new WWWForm();
        form.AddField("device_id", HomeData.device_id);
        form.AddField("user_id", HomeData.user_id);
        form.AddField("category_id", HomeData.Engineering_id);
        WWW data = new WWW(EngineeringUrl, form);
        yield return data;
        if (data.error == null)
        {
            Debug.Log("Success");
            EngineeringJson = JsonMapper.ToObject(data.text);
            // Loading is shown only once the reply has arrived; on an error it is not touched.
            Loading.SetActive(true);
            yield return StartCoroutine(DatasForPrecursor(EngineeringJson, "autoplay"));
            // The default slide waits for the autoplay work to finish, so the two never use
            // DownloadedData at the same time.
            yield return StartCoroutine(DatasForDefualt(EngineeringJson, "default"));
            Loading.SetActive(false);

        }
        else
        {

            Debug.Log("Error getting data" + data.error);
        }

    }
    IEnumerator DatasForPrecursor(JsonData JEngineering, string Fname)
    {
        if (JEngineering[Fname].Count > 0)
        {

            // The loop visits every entry but acts only on index 0 (the image) and on index 1 when
            // it lists assets (the bundle); later entries are skipped.
            for (int i = 0; i < JEngineering[Fname].Count; i++)
            {
                if (i == 0)
                {
                    string FUrl = JEngineering[Fname][i]["file_url"].ToString();
                    JsonData ImageArray = JEngineering[Fname][i]["images"];
                   
                    if (ImageArray.Count > 0)
                    {
                        string FileName = ImageArray[0]["name"].ToString();
                        Debug.Log("img" + FileName);
                        yield return StartCoroutine(GetFile(FUrl, FileName));
                        if (DownloadedData.error == null && DownloadedData.text != null)
                        {
                            Texture2D tx = new Texture2D(1, 1);
                            DownloadedData.LoadImageIntoTexture(tx);
                            // The sprite is shown but not cached, so each enable downloads the
                            // image again.
                            Pre1Engineering.transform.FindChild("AutoPlayImage").GetComponent<Image>().sprite = Sprite.Create(tx, new Rect(0, 0, tx.width, tx.height), new Vector2(0.5f, 0.5f));
                        }
                    }
                }
                else if (i == 1 && JEngineering[Fname][i]["assets"].Count > 0)
                {
                    string FUrl = JEngineering[Fname][i]["assets_file_url"].ToString();
                    JsonData assetsArray = JEngineering[Fname][i]["assets"];
                    // Unlike DataForPre2, the bundle is the first asset in the list.
                    string FileName = assetsArray[0]["name"].ToString();
                    yield return StartCoroutine(GetFile(FUrl, FileName));
                    if (DownloadedData.error == null && DownloadedData.text != null)
                    {
                        Debug.Log("Assets are " + FileName);

                        AssetBundle bundle = DownloadedData.assetBundle;
                        Debug.Log("this is a " + bundle);
                        // Parts from an earlier enable are replaced, not added to.
                        foreach (GameObject part in new GameObject[] { housing, sleeve, gusher, threadedhole, dustboot })
                            if (part != null) Destroy(part);
                        housing = (GameObject)Instantiate(bundle.LoadAsset("housing"));
                        sleeve = (GameObject)Instantiate(bundle.LoadAsset("sleeve"));
                        gusher = (GameObject)Instantiate(bundle.LoadAsset("gusher"));
                        threadedhole = (GameObject)Instantiate(bundle.LoadAsset("threadedhole"));
                        dustboot = (GameObject)Instantiate(bundle.LoadAsset("dustboot"));
                        // The parts are copies, so the bundle is unloaded and the next enable can load it again.
                        bundle.Unload(false);
                        // Assigning parent keeps each part's world pose; the local transform is
                        // not reset here.
                        sleeve.transform.parent = Pre2Engineering.gameObject.transform;
                        dustboot.transform.parent = Pre2Engineering.gameObject.transform;
                        threadedhole.transform.parent = Pre2Engineering.gameObject.transform;
                        gusher.transform.parent = Pre2Engineering.gameObject.transform;
                        housing.transform.parent = Pre2Engineering.gameObject.transform;
                        // Only threadedhole is forced hidden and housing shown; the other parts
                        // keep the active state they were instantiated with.
                        threadedhole.SetActive(false);
                        housing.SetActive(true);
                        balljoint_text.SetActive(true);





                    }else{

                        Debug.Log (DownloadedData.error);
                    }
                }
            }
        }
    }

    IEnumerator GetFile(string FileUrl, string FileName)
    {

        string Url = FileUrl + FileName;

        WWW file = new WWW(Url);
        yield return file;
        DownloadedData = file;
    }
    IEnumerator DatasForDefualt(JsonData JEngineering, string Fname)
    {
        // Here the field is a single object, not a list; its Count is the number of keys it holds,
        // so an empty object is skipped.
        string type = JEngineering[Fname]["type"].ToString();
      Debug.Log("ss" + type);
        if (type=="default" && JEngineering[Fname].Count > 0)
        {
          
            string FUrl = JEngineering[Fname]["file_url"].ToString();
            JsonData VideosArray = JEngineering[Fname]["videos"];
            // The title goes into the first child of Heading, and the description into Text.
            EngineeringDefault.transform.FindChild("Heading").transform.GetChild(0).GetComponent<Text>().text =JEngineering[Fname]["title"].ToString();
            EngineeringDefault.transform.FindChild("Text").GetComponent<Text>().text =JEngineering[Fname]["description"].ToString();
            if (VideosArray.Count > 0)
            {
                string ThumbName = VideosArray[0]["video_thumb"].ToString();
                yield return StartCoroutine(GetFile(FUrl, ThumbName));
                if (DownloadedData.error == null && DownloadedData.text != null)
                {
                    Texture2D tx = new Texture2D(1, 1);
                    DownloadedData.LoadImageIntoTexture(tx);
                    ThumbImageEngineering = Sprite.Create(tx, new Rect(0, 0, tx.width, tx.height), new Vector2(0.5f, 0.5f));
                    // The same sprite is kept in both statics; on a failed download both keep
                    // their earlier values.
                    DefaultThumbImg = ThumbImageEngineering;
                }
                // Set even when the thumbnail failed: file_url followed by the first video's name.
                VideoUrlEngineering = FUrl + VideosArray[0]["name"].ToString();
                VideoDefualtUrl = VideoUrlEngineering;





            
            }
        }
    }
    
    
     /// <summary>
     /// Hides all five parts, shows the gusher and plays its Animation. It needs every part field
     /// set, which the bundle load does. Unlike DataForPre2, no rotation is reset. The other four
     /// handlers follow the same order.
     /// </summary>
     public void onclick_gusher(){
            hideall ();
            gusher.SetActive(true);
            gusher.GetComponent<Animation>().Play();
     }
     public void onclick_sleeve(){
            hideall ();
            sleeve.SetActive(true);
            sleeve.GetComponent<Animation>().Play();
     }
     public void onclick_threadedhole(){
            hideall ();
            threadedhole.SetActive(true);
            threadedhole.GetComponent<Animation>().Play();
    }
     public void onclick_housing(){
            hideall ();
            housing.SetActive(true);
            housing.GetComponent<Animation>().Play();
    }
     public void onclick_dustboot(){
            hideall ();
            dustboot.SetActive(true);
            dustboot.GetComponent<Animation>().Play();
    }

    /// <summary>
    /// Called first by each onclick_ handler, so only one part stays visible.
    /// </summary>
    private void hideall(){
            housing.SetActive(false);
            threadedhole.SetActive(false);
            gusher.SetActive(false);
            dustboot.SetActive(false);
            sleeve.SetActive(false);
    }
}
