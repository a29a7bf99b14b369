/*
 * Switches the app between its full-screen pages by turning GameObjects on and off, and drives the
 * video player and side menu that sit over them. Each Enable method closes the side menu and stops
 * and unloads any video. It then activates one page and deactivates the rest, and most of these
 * methods also set HomeData.ishome. Category buttons and the next-category cycle write
 * HomeData.category_id and Current_Index, which the page loaders read when they start a request to
 * choose what to ask for and which cache row to fill. The More page's tile handlers read the
 * clicked button through the EventSystem and show its video or image. The disclaimer uses
 * NextBtn's visibility to track which of its two images is showing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ChangeSlides : MonoBehaviour {

	public GameObject TimeMachine;
	public GameObject Prefab;
	/// <summary>
	/// True while the side menu is shown; ClickHamburger and HideSideMenu keep it in step with the
	/// Animator's IsDisplayed parameter.
	/// </summary>
	public bool isHamberger;
    public GameObject SideMenu;
	/// <summary>
	/// Its visibility doubles as state: visible means the disclaimer shows its first image, hidden
	/// means the second; ChangeImage and EnableHomeForDesclaimer both read and flip it.
	/// </summary>
	public GameObject NextBtn;
    public Sprite DefaultSprite;
	public GameObject Home;
	public GameObject Pre1;
	public GameObject Pre2;
    public GameObject DefaultPage;
    public GameObject MorePage;
    public GameObject VideoPlayer;
    public MediaPlayerCtrl scrMedia;
    public RawImage ri;
	/// <summary>
	/// Texture put back on ri when playback stops, replacing the video output.
	/// </summary>
	public Texture bl;
	public Transform small;
    public GameObject load1;
    public GameObject play1;
    public GameObject ThumbImage;
	public GameObject can;
	public GameObject BlueBackImage;
	public GameObject Panels;
    public GameObject Disclaimer;
	public GameObject MoreImage;
    /// <summary>
    /// Written by DataForDefaultPage with the texture of the last disclaimer image it handled; its
    /// width and height set the aspect ratio used to size AutoPlayImage here.
    /// </summary>
    public static Texture2D Tx1;
	public GameObject Vr_mode_page;


	// Use this for initialization
	void Awake () {

		//init
		Screen.autorotateToLandscapeLeft = false;
		// Both landscape orientations are removed from auto-rotation before AutoRotation is turned
		// on, so the screen can rotate only among the orientations still allowed.
		Screen.autorotateToLandscapeRight = false;
		Screen.orientation = ScreenOrientation.AutoRotation;

		// Home starts as the only visible page; every other page and the blue backdrop begin
		// hidden.
		Home.SetActive(true);
		Pre1.SetActive(false);
		Pre2.SetActive(false);
        DefaultPage.SetActive(false);
        MorePage.SetActive(false);
		BlueBackImage.SetActive (false);
        

    }

    /// <summary>
    /// Sends the Animator update only when the menu is open, so every page switch can call this
    /// unconditionally.
    /// </summary>
    void HideSideMenu() {
        if (isHamberger)
        {
            SideMenu.GetComponent<Animator>().SetBool("IsDisplayed", false);
            isHamberger = false;
        }
    }

	/// <summary>
	/// Flips the flag first and then sends its new value, so the flag and the animation parameter
	/// agree after each click.
	/// </summary>
	public void ClickHamburger()
	{
		isHamberger = !isHamberger;
		if (isHamberger) {
            SideMenu.GetComponent<Animator>().SetBool("IsDisplayed", true);
        }
        else {
            SideMenu.GetComponent<Animator>().SetBool("IsDisplayed", false);
        }
    }

   /// <summary>
   /// Shows the thumbnail and the player together; EnableDefaultPage calls it after switching
   /// pages.
   /// </summary>
   void VideoPage() {
       ThumbImage.SetActive(true);
       VideoPlayer.SetActive(true);
   }

    /// <summary>
    /// Resets all playback state shared with the player controls: stops and unloads the media,
    /// returns the small transform to its fixed local position with no rotation and unit scale,
    /// clears PlayVideo.clicked and hides the loading and play indicators. Each page switch calls
    /// it, so leaving a page does not leave a video running.
    /// </summary>
    void StopVideoPlaying()
    {
        scrMedia.Stop();
        ri.texture = bl;
        small.transform.localPosition = new Vector3(2.29f, 327.0f, 0.0f);
        small.transform.localEulerAngles = Vector3.zero;
        small.transform.localScale = Vector3.one;
        PlayVideo.clicked = false;
        load1.SetActive(false);
        play1.SetActive(false);
        scrMedia.UnLoad();
    }

	public void EnableHomePage()
	{
        HideSideMenu();
        // Only the home switches set this flag to true; the other page switches that touch it set
        // it to false.
        HomeData.ishome = true;
        StopVideoPlaying();
        VideoPlayer.SetActive(false);
		BlueBackImage.SetActive (false);
        Prefab.SetActive(false);
        TimeMachine.SetActive(false);
		Home.SetActive(true);
		Pre1.SetActive(false);
		Pre2.SetActive(false);
        DefaultPage.SetActive(false);
        MorePage.SetActive(false);

        Disclaimer.SetActive(false);
        Vr_mode_page.SetActive(false);
    }

    /// <summary>
    /// When Pre1 is already active, the wait coroutine turns it off and back on instead of leaving
    /// it alone, so its scripts receive OnDisable and OnEnable again; otherwise it is simply
    /// activated.
    /// </summary>
    public void EnablePre1()
    {
        HideSideMenu();
        Prefab.SetActive(false);
        TimeMachine.SetActive(false);
        if (Pre1.activeSelf)
        {
            // The coroutine runs up to its first yield inside StartCoroutine, so Pre1 is already
            // off when the following lines run.
            StartCoroutine(wait());
        }
        else
        {
            Pre1.SetActive(true);
        }
        Home.SetActive(false);
        Disclaimer.SetActive(false);
        Vr_mode_page.SetActive(false);
        Pre2.SetActive(false);
        DefaultPage.SetActive(false);
        MorePage.SetActive(false);
		BlueBackImage.SetActive (true);
        StopVideoPlaying();
        VideoPlayer.SetActive(false);
        HomeData.ishome = false;

    }
    /// <summary>
    /// Deactivates Pre1 at once, then reactivates it about 0.1 seconds later on a later frame.
    /// </summary>
    IEnumerator wait()
	{
		Pre1.SetActive(false);
		yield return new WaitForSeconds(0.1f);
		Pre1.SetActive(true);
	}

	public void EnablePre2()
	{
        HideSideMenu();
        StopVideoPlaying();
		Home.SetActive(false);
		BlueBackImage.SetActive (true);
		Pre1.SetActive(false);
		Pre2.SetActive(true);
        DefaultPage.SetActive(false);
        MorePage.SetActive(false);
        Disclaimer.SetActive(false);
        Vr_mode_page.SetActive(false);
        HomeData.ishome = false;

    }

    public void EnableDefaultPage()
    {
        // Acts as a back step inside the More page: when a tile's video or full image is open,
        // this closes it and shows the tile Panels again without leaving the page. Only when
        // nothing is open does it switch to the default page.
        if (MorePage.activeSelf && (VideoPlayer.activeSelf || MoreImage.activeSelf))
        {
            // Clears the thumbnail that ClickMoreVideos copied from the tile.
            ThumbImage.GetComponent<Image>().sprite = null;
            StopVideoPlaying();
            VideoPlayer.SetActive(false);
            Panels.SetActive(true);
            MoreImage.SetActive(false);
            return;
        }
        HideSideMenu();
        Prefab.SetActive(false);
        TimeMachine.SetActive(false);
        Home.SetActive(false);
        BlueBackImage.SetActive(false);
        Pre1.SetActive(false);
        Pre2.SetActive(false);
        DefaultPage.SetActive(true);
        MorePage.SetActive(false);
        Disclaimer.SetActive(false);
        Vr_mode_page.SetActive(false);
        StopVideoPlaying();
        // Runs after the page switch and after StopVideoPlaying, so the player and thumbnail end
        // up visible on the default page.
        VideoPage();
        HomeData.ishome = false;
    }

    public void EnableMorePage()
    {
        HideSideMenu();
        Prefab.SetActive(false);
        TimeMachine.SetActive(false);
        MorePage.SetActive(true);
		Home.SetActive(false);
        Pre1.SetActive(false);
        Pre2.SetActive(false);
        DefaultPage.SetActive(false);
		BlueBackImage.SetActive (false);
        StopVideoPlaying();
        VideoPlayer.SetActive(false);
        Disclaimer.SetActive(false);
        Vr_mode_page.SetActive(false);
    }

    public void EnableDisclaimer()
    {
        HideSideMenu();
        Prefab.SetActive(false);
        TimeMachine.SetActive(false);
        Home.SetActive(false);
        Pre1.SetActive(false);
        Pre2.SetActive(false);
        DefaultPage.SetActive(false);
        MorePage.SetActive(false);
        Disclaimer.SetActive(true);
        Vr_mode_page.SetActive(false);
        BlueBackImage.SetActive(false);
        StopVideoPlaying();
        VideoPlayer.SetActive(false);
        HomeData.ishome = false;
    }

    /// <summary>
    /// The clicked tile is read from EventSystem.current.currentSelectedGameObject, so this must
    /// run from that tile's button. Its sprite becomes the player thumbnail, and its Url child,
    /// filled by DataFoMoretPage, names the video to load.
    /// </summary>
    public void ClickMoreVideos()
    {
        StopVideoPlaying();
        ThumbImage.GetComponent<Image>().sprite = EventSystem.current.currentSelectedGameObject.GetComponent<Image>().sprite; // get the sprite of the button clicked
        scrMedia.m_strFileName = EventSystem.current.currentSelectedGameObject.transform.FindChild("Url").GetComponent<Text>().text; // url of it
        scrMedia.Load(scrMedia.m_strFileName); // load the video
        VideoPlayer.SetActive(true);
        Panels.SetActive(false);
        MoreImage.SetActive(false);
        ThumbImage.SetActive(true);
    }

    

    public void ClickMoreImages()
    {
        StopVideoPlaying();
        // The full picture sits on the tile's Image child, where DataFoMoretPage stored it.
        Sprite ImgSprite = EventSystem.current.currentSelectedGameObject.transform.FindChild("Image").GetComponent<Image>().sprite;
        MoreImage.GetComponent<Image>().sprite = ImgSprite;
        // Keeps the panel's width and sets its height from the sprite's aspect ratio; a 600-wide
        // panel with a 400×300 sprite gets Round(300/400×600) = 450.
        MoreImage.GetComponent<RectTransform>().sizeDelta = new Vector2(MoreImage.GetComponent<RectTransform>().rect.width, Mathf.Round(ImgSprite.textureRect.height * 1f / ImgSprite.textureRect.width * MoreImage.GetComponent<RectTransform>().rect.width));
        VideoPlayer.SetActive(false);
        Panels.SetActive(false);
        MoreImage.SetActive(true);
    }
    
    /// <summary>
    /// Shows the disclaimer's second image when one is cached for the current category and hides
    /// NextBtn to mark that state; with no second image nothing changes.
    /// </summary>
    public void ChangeImage()
    {
        
        if (HomeData.slide[HomeData.Current_Index, 2].images[1] != null)
        {
            Disclaimer.transform.FindChild("AutoPlayImage").GetComponent<Image>().sprite = DefaultSprite;
            Disclaimer.transform.FindChild("AutoPlayImage").GetComponent<Image>().sprite = HomeData.slide[HomeData.Current_Index,2].images[1];
            // Height is the panel width scaled by Tx1's height over its width; a 600-wide panel
            // with an 800×1200 Tx1 gives Round(1200/800×600) = 900.
            Disclaimer.transform.FindChild("AutoPlayImage").GetComponent<RectTransform>().sizeDelta = new Vector2(Disclaimer.transform.FindChild("AutoPlayImage").GetComponent<RectTransform>().rect.width, Mathf.Round(Tx1.height * 1f / Tx1.width * Disclaimer.transform.FindChild("AutoPlayImage").GetComponent<RectTransform>().rect.width)); // image adjust as per device
            NextBtn.SetActive(false);
        }
    }

	/// <summary>
	/// With NextBtn visible, meaning the first image is showing, this returns to Home as
	/// EnableHomePage does. Otherwise it steps back from the second image to images[0] and shows
	/// NextBtn again.
	/// </summary>
	public void EnableHomeForDesclaimer()
	{
        if (NextBtn.activeSelf)
        {
            HideSideMenu();
            StopVideoPlaying();
            VideoPlayer.SetActive(false);
            BlueBackImage.SetActive(false);
            HomeData.ishome = true;
            Prefab.SetActive(false);
            TimeMachine.SetActive(false);
            Home.SetActive(true);
            Pre1.SetActive(false);
            Pre2.SetActive(false);
            DefaultPage.SetActive(false);
            MorePage.SetActive(false);
            Disclaimer.SetActive(false);
            Vr_mode_page.SetActive(false);
        }
        else {
            Disclaimer.transform.FindChild("AutoPlayImage").GetComponent<Image>().sprite = HomeData.slide[HomeData.Current_Index, 2].images[0];
            // Sized from Tx1 in the same way as in ChangeImage.
            Disclaimer.transform.FindChild("AutoPlayImage").GetComponent<RectTransform>().sizeDelta = new Vector2(Disclaimer.transform.FindChild("AutoPlayImage").GetComponent<RectTransform>().rect.width, Mathf.Round(Tx1.height * 1f / Tx1.width * Disclaimer.transform.FindChild("AutoPlayImage").GetComponent<RectTransform>().rect.width));
            NextBtn.SetActive(true);
        }
    }

	


	public void SetCategories() {
        // The clicked button's Id child holds its position as text.
        string id = EventSystem.current.currentSelectedGameObject.transform.FindChild("Id").GetComponent<Text>().text;
        Debug.Log("this is button number"+id);
        
        // Ids "0" to "5" select both the category id from HomeData.Categories and the cache row
        // Current_Index; any other text leaves both unchanged.
        if (id == "0")
        {
            HomeData.category_id = HomeData.Categories[0];
            Debug.Log("here button is" + HomeData.category_id);
            HomeData.Current_Index = 0;
        }
        else if (id == "1")
		{
            HomeData.category_id = HomeData.Categories[1];
            HomeData.Current_Index = 1;
        }
        else if (id == "2")
		{
            HomeData.category_id = HomeData.Categories[2];
            HomeData.Current_Index = 2;
        }
        else if (id == "3")
		{
            HomeData.category_id = HomeData.Categories[3];
            HomeData.Current_Index = 3;
        }
        else if (id == "4")
		{
            HomeData.category_id = HomeData.Categories[4];
            HomeData.Current_Index = 4;
        }
        else if (id == "5")
        {
            HomeData.category_id = HomeData.Categories[5];
            HomeData.Current_Index = 5;
        }
	}

    /// <summary>
    /// Each of these sets only category_id to a fixed string; Current_Index, which picks the cache
    /// row, keeps its previous value.
    /// </summary>
    public void SetFirstCategories()
    {
        HomeData.category_id = "1";
    }
    public void SetSecondCategories()
    {
        HomeData.category_id = "2";
    }
    public void SetThirdCategories()
    {
        HomeData.category_id = "3";
    }
    public void SetFourthCategories()
    {
        HomeData.category_id = "4";
    }
    public void SetFifthCategories()
    {
        HomeData.category_id = "5";
    }

    /// <summary>
    /// Steps through rows 0 to 4 and wraps from 4 back to 0, so 3 becomes 4 and 4 becomes 0, then
    /// looks up the matching category id; any other index, including 5, is left as it is.
    /// </summary>
    public void NextCategories()
    {
        if (HomeData.Current_Index == 0)
        {
            HomeData.Current_Index = 1;
            HomeData.category_id = HomeData.Categories[HomeData.Current_Index];
        }
        else if (HomeData.Current_Index == 1)
        {
            HomeData.Current_Index = 2;
            HomeData.category_id = HomeData.Categories[HomeData.Current_Index];
        }
        else if (HomeData.Current_Index == 2)
        {
            HomeData.Current_Index = 3;
            HomeData.category_id = HomeData.Categories[HomeData.Current_Index];
        }
        else if (HomeData.Current_Index == 3)
        {
            HomeData.Current_Index = 4;
            HomeData.category_id = HomeData.Categories[HomeData.Current_Index];
        }
        else if (HomeData.Current_Index == 4)
        {
            HomeData.Current_Index = 0;
            HomeData.category_id = HomeData.Categories[HomeData.Current_Index];
        }
    }
	
	public void VR_scene()
	{
		// The VR page is turned on before the rest are hidden; every other switch turns it off.
		Vr_mode_page.SetActive (true);
		// Unlike the other page switches, this one leaves HomeData.ishome unchanged.
		HideSideMenu();
		StopVideoPlaying();
        VideoPlayer.SetActive(false);
		BlueBackImage.SetActive (false);
        Prefab.SetActive(false);
        TimeMachine.SetActive(false);

		Home.SetActive(false);
		Pre1.SetActive(false);
		Pre2.SetActive(false);
        DefaultPage.SetActive(false);
        MorePage.SetActive(false);

        Disclaimer.SetActive(false);

	}

}
