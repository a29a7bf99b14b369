using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	static string Sprite(string path) { Sprite s = App.Get<Image>(path).sprite; return s == null ? null : s.texture.name; }

	static Vector2 Size(string path) { return App.Get<RectTransform>(path).sizeDelta; }

	static MediaPlayerCtrl Video { get { return App.Get<MediaPlayerCtrl>("VideoPlayer"); } }

	[Fact]
	public void HomeLoadsTheCategoriesWhileLoadingShows()
	{
		// Uses Player.Start(0) rather than App.Start, which passes 1. This lets the test see the
		// Loading overlay still up before 'wait 1' lets the categories arrive.
		Player.Start(0);
		Assert.True(App.Active("Loading"));
		App.Do("wait 1");
		Assert.False(App.Active("Loading"));
		// Buttons2 shows the category whose id is "3" (see ChoosingACategory), and the side
		// button's label keeps its two leading spaces.
		Assert.Equal("Manufacturing", App.Get<Text>("Buttons2/Text").text);
		Assert.Equal("icon3", Sprite("Buttons2"));
		Assert.Equal("  About Us", App.Get<Text>("SideButtons6/Text").text);
		Assert.Equal(new[] { "1", "2", "3", "4", "5", "6", "7" }, HomeData.Categories.Take(7));
		// With categories.json hidden the server answers 404, and the restart must still end with
		// Loading hidden.
		App.Without("categories.json", () => App.Start());
		Assert.False(App.Active("Loading"));
	}

	[Fact]
	public void AFailedIconLeavesItsButtonWithoutOne()
	{
		// Only icon3.png answers 404, so Buttons2 stays without a sprite while the buttons on
		// either side still get theirs: one failed icon does not stop the others.
		App.Without("icon3.png", () => App.Start());
		Assert.Equal("icon2", Sprite("Buttons1"));
		Assert.Null(Sprite("Buttons2"));
		Assert.Equal("icon4", Sprite("Buttons3"));
	}

	[Fact]
	public void BackQuitsOnlyFromHome()
	{
		// Back from Pre2 must not quit; only after EnableHomePage does back set Engine.quit.
		App.Start("click ChangeSlides.EnablePre2", "back");
		Assert.False(Engine.quit);
		App.Do("click ChangeSlides.EnableHomePage", "back");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void HamburgerOpensAndClosesTheSideMenuAndAPageSwitchClosesIt()
	{
		App.Start("click ChangeSlides.ClickHamburger");
		Animator menu = App.Get<Animator>("SideMenu");
		// The Animator's ToString gives its parameter as text, so the side menu's open state is
		// read from that string.
		Assert.Equal("IsDisplayed=True", menu.ToString());
		App.Do("click ChangeSlides.ClickHamburger");
		Assert.Equal("IsDisplayed=False", menu.ToString());
		// Opening the menu and then switching page must leave it closed.
		App.Do("click ChangeSlides.ClickHamburger", "click ChangeSlides.EnableDisclaimer");
		Assert.Equal("IsDisplayed=False", menu.ToString());
		App.Do("click Hamburger.HideHamburger");
		Assert.False(App.Active("Hamburg"));
		App.Do("click Hamburger.ShowHamburger");
		Assert.True(App.Active("Hamburg"));
	}

	[Fact]
	public void ChoosingACategory()
	{
		// Buttons2 maps to category "3" at index 2.
		App.Start("click ChangeSlides.SetCategories Buttons2");
		Assert.Equal("3", HomeData.category_id);
		Assert.Equal(2, HomeData.Current_Index);
		// SideButtons6 is the About Us button in the home test, and choosing it leaves the
		// category unchanged.
		App.Do("click ChangeSlides.SetCategories SideButtons6");
		Assert.Equal("3", HomeData.category_id);
		// SetFifthCategories sets id "5" but leaves Current_Index at 2.
		App.Do("click ChangeSlides.SetFifthCategories");
		Assert.Equal("5", HomeData.category_id);
		Assert.Equal(2, HomeData.Current_Index);
	}

	[Fact]
	public void NextCategoriesStepsToFourThenBackToZero()
	{
		// Trace: Buttons3 then NextCategories gives index 4 and id "5". Another NextCategories
		// wraps to index 0 and id "1". From Buttons5, NextCategories ends at index 5, so the wrap
		// is only checked from 4.
		App.Start("click ChangeSlides.SetCategories Buttons3", "click ChangeSlides.NextCategories");
		Assert.Equal(4, HomeData.Current_Index);
		Assert.Equal("5", HomeData.category_id);
		App.Do("click ChangeSlides.NextCategories");
		Assert.Equal(0, HomeData.Current_Index);
		Assert.Equal("1", HomeData.category_id);
		App.Do("click ChangeSlides.SetCategories Buttons5", "click ChangeSlides.NextCategories");
		Assert.Equal(5, HomeData.Current_Index);
	}

	[Fact]
	public void Pre1ShowsItsImageAtItsAspectPlaysItsAudioThenPre2Follows()
	{
		// Buttons2 selects category 3, so each file fetched for it carries the suffix _3.
		App.Start("click ChangeSlides.SetCategories Buttons2", "click ChangeSlides.EnablePre1", "wait 1");
		Assert.Equal("pre1_3", Sprite("Pre1/AutoPlayImage"));
		// The size is compared exactly, so any change to how Pre1 fits its image breaks this
		// assertion.
		Assert.Equal(new Vector2(300, 150), Size("Pre1/AutoPlayImage"));
		AudioSource audio = App.Get<AudioSource>("Pre1");
		Assert.True(audio.isPlaying);
		// The clip length comes from the WAV header. With 3.5 s of audio, Pre1 is still up after
		// 'wait 3' and has been replaced by Pre2 one second later.
		Assert.Equal(3.5f, audio.clip.length);
		App.Do("wait 3");
		Assert.True(App.Active("Pre1"));
		App.Do("wait 1");
		Assert.False(App.Active("Pre1"));
		Assert.True(App.Active("Pre2"));
	}

	[Fact]
	public void ChoosingPre1AgainRestartsItFromTheCache()
	{
		App.Start("click ChangeSlides.SetCategories Buttons2", "click ChangeSlides.EnablePre1", "wait 1");
		Sprite first = App.Get<Image>("Pre1/AutoPlayImage").sprite;
		// A second EnablePre1 hides Pre1 at once. With pre1_3.png hidden on the server, Pre1 is
		// back within 0.2 s showing the very same Sprite object, so the image cannot have been
		// downloaded again.
		App.Do("click ChangeSlides.EnablePre1");
		Assert.False(App.Active("Pre1"));
		App.Without("pre1_3.png", () => App.Do("wait 0.2"));
		Assert.True(App.Active("Pre1"));
		Assert.Same(first, App.Get<Image>("Pre1/AutoPlayImage").sprite);
	}

	[Fact]
	public void Pre1WithAFailedImageKeepsTheDefaultAndStillPlays()
	{
		// The whole start runs inside Without, so pre1_4.png fails. Pre1 must keep its default
		// sprite and still play its audio.
		App.Without("pre1_4.png", () => App.Start("click ChangeSlides.SetCategories Buttons3", "click ChangeSlides.EnablePre1", "wait 1"));
		Assert.Equal("default", Sprite("Pre1/AutoPlayImage"));
		Assert.True(App.Get<AudioSource>("Pre1").isPlaying);
	}

	[Fact]
	public void Pre2ShowsTheVideoThumbnailAndLoadsTheVideo()
	{
		App.Start("click ChangeSlides.SetCategories Buttons2", "click ChangeSlides.EnablePre2", "wait 1");
		Assert.Equal("pre2_3", App.Get<AudioSource>("Pre2").clip.name);
		Assert.True(App.Active("VideoPlayer/Thumbline"));
		Assert.Equal("thumb2_3", Sprite("VideoPlayer/Thumbline"));
		Assert.Equal("http://content.example/files/pre2_3.mp4", Video.m_strFileName);
		Assert.False(App.Active("TimeMachine"));
	}

	[Fact]
	public void Pre2OfTheFirstCategoryIsTheTimeMachine()
	{
		// Only the first category's Pre2 is the TimeMachine; the video player and the Prefab must
		// stay off.
		App.Start("click ChangeSlides.SetCategories Buttons0", "click ChangeSlides.EnablePre2", "wait 1");
		Assert.True(App.Active("TimeMachine"));
		Assert.False(App.Active("VideoPlayer"));
		Assert.False(App.Active("Prefab"));
	}

	[Fact]
	public void Pre2OfTheSecondCategoryIsTheBallJointFromTheAssetBundle()
	{
		App.Start("click ChangeSlides.SetCategories Buttons1", "click ChangeSlides.EnablePre2", "wait 1");
		Assert.True(App.Active("Prefab/balljoint"));
		Assert.True(App.Active("Prefab/balljoint_text"));
		Transform holder = App.Find("holder").transform;
		Assert.Equal(5, holder.childCount);
		Assert.Equal("Standard", App.Find("housing(Clone)").transform.GetChild(2).GetChild(0).GetComponent<Renderer>().material.shader.name);
	}

	[Fact]
	public void ABallJointPartShowsAloneAndPlaysItsAnimation()
	{
		App.Start("click ChangeSlides.SetCategories Buttons1", "click ChangeSlides.EnablePre2", "wait 1");
		// The holder is turned first so the test can see onclick_sleeve set its rotation back to
		// zero.
		App.Find("holder").transform.localEulerAngles = new Vector3(0, 45, 0);
		App.Do("click DataForPre2.onclick_sleeve");
		Transform holder = App.Find("holder").transform;
		// Of the five parts only the sleeve clone stays active, and its animation plays.
		Assert.Equal(new[] { "sleeve(Clone)" }, Enumerable.Range(0, 5).Select(holder.GetChild).Where(t => t.gameObject.activeSelf).Select(t => t.name));
		Assert.True(App.Get<Animation>("sleeve(Clone)").isPlaying);
		Assert.Equal(Vector3.zero, holder.localEulerAngles);
	}

	static float Z(int photo) { return App.Find("Photos" + photo).transform.localPosition.z; }

	[Fact]
	public void TimeMachineMovesThePhotosWithAOneFingerDrag()
	{
		// 'open TimeMachine' shows that page directly. A one-finger drag from 100 to 200 moves the
		// first photo's z above its resting value of -960 and leaves the Instruction visible.
		App.Start("open TimeMachine", "touch began 100", "touch moved 200");
		Assert.True(Z(0) > -960);
		Assert.True(App.Active("Instruction"));
		// Dragging the other way, past the start, takes z below -960, hides the Instruction and
		// fades the photo to an alpha under 1.
		App.Do("touch ended 200", "touch began 200", "touch moved 100", "wait 0.5", "touch ended 100");
		Assert.True(Z(0) < -960);
		Assert.False(App.Active("Instruction"));
		Assert.True(App.Get<SpriteRenderer>("Photos0").color.a < 1);
	}

	[Fact]
	public void TimeMachineIgnoresSmallMovesAndTwoFingers()
	{
		// A 4-unit move counts as no drag, so z stays at -960.
		App.Start("open TimeMachine", "touch began 100", "touch moved 104", "wait 0.2");
		Assert.Equal(-960, Z(0));
		App.Do("touch ended 104");
		// Two touches are set directly on Input.touches rather than through the touch command.
		// Input.touches is static, so it is emptied again to leave no touches for later frames or
		// tests.
		Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(0, 100) }, new Touch { phase = TouchPhase.Moved, position = new Vector2(0, 300) } };
		App.Do("wait 0.2");
		Input.touches = new Touch[0];
		Assert.Equal(-960, Z(0));
	}

	[Fact]
	public void DefaultPageShowsTheVideoAndTheMoreButton()
	{
		// Category 4's slides fill the heading, the text, the video thumbnail and the video
		// address.
		App.Start("click ChangeSlides.SetCategories Buttons3", "click ChangeSlides.EnableDefaultPage", "wait 1");
		Assert.Equal("Testing at a glance", App.Get<Text>("DefaultPage/Heading/Text").text);
		Assert.Equal("What Testing means to us.", App.Get<Text>("DefaultPage/Text").text);
		Assert.Equal("thumbd_4", Sprite("VideoPlayer/Thumbline"));
		Assert.Equal("http://content.example/files/default_4.mp4", Video.m_strFileName);
		// MoreButton is shown, and MorePage already carries the same heading.
		Assert.True(App.Active("MoreButton"));
		Assert.Equal("Testing at a glance", App.Get<Text>("MorePage/Heading/Text").text);
		Assert.False(App.Active("Loading"));
	}

	[Fact]
	public void DefaultPageWithNoMoreHidesTheMoreButton()
	{
		// The category behind Buttons5 has no "more" content by this test's name, so MoreButton
		// stays hidden.
		App.Start("click ChangeSlides.SetCategories Buttons5", "click ChangeSlides.EnableDefaultPage", "wait 1");
		Assert.Equal("Heritage at a glance", App.Get<Text>("DefaultPage/Heading/Text").text);
		Assert.False(App.Active("MoreButton"));
	}

	[Fact]
	public void AnUnknownCategoryLoadsNothing()
	{
		App.Start("click ChangeSlides.SetCategories Buttons3");
		// Sets category_id to 99 directly, bypassing the buttons. The test expects no content for
		// it, so each page must come up empty without leaving Loading on.
		HomeData.category_id = "99";
		App.Do("click ChangeSlides.EnableDefaultPage", "wait 1");
		// The ?? "" lets both a null text and an empty one pass.
		Assert.Equal("", App.Get<Text>("DefaultPage/Heading/Text").text ?? "");
		Assert.Null(Video.m_strFileName);
		Assert.False(App.Active("Loading"));
		foreach (string page in new[] { "EnablePre1", "EnablePre2", "EnableMorePage" })
		{
			App.Do("click ChangeSlides." + page, "wait 1");
			Assert.False(App.Active("Loading"));
		}
	}

	[Fact]
	public void PlayingTheVideo()
	{
		// PlayMovie must start the player, hide the thumbnail and show load1.
		App.Start("click ChangeSlides.SetCategories Buttons3", "click ChangeSlides.EnableDefaultPage", "wait 1", "click PlayVideo.PlayMovie");
		Assert.Equal("playing", Video.state);
		Assert.False(App.Active("VideoPlayer/Thumbline"));
		Assert.True(App.Active("load1"));
		// play1 toggles both its own sprite (pause or play) and the player's state.
		App.Do("open play1", "click PlayVideo.PlayMovie1");
		Assert.Equal("pause", App.Get<Image>("play1").sprite.name);
		Assert.Equal("playing", Video.state);
		App.Do("click PlayVideo.PlayMovie1");
		Assert.Equal("play", App.Get<Image>("play1").sprite.name);
		Assert.Equal("paused", Video.state);
		// VideoController.PlayMovie hands Teaser.mp4 to Handheld.movie.
		App.Do("click VideoController.PlayMovie");
		Assert.Equal("Teaser.mp4", Handheld.movie);
		// Going home takes two steps: the first EnableHomePage clears Handheld.movie and leaves
		// the player paused, and the second unloads it and clears its file name.
		App.Do("click ChangeSlides.EnableHomePage");
		Assert.Null(Handheld.movie);
		Assert.Equal("paused", Video.state);
		App.Do("click ChangeSlides.EnableHomePage");
		Assert.Equal("unloaded", Video.state);
		Assert.Null(Video.m_strFileName);
	}

	[Fact]
	public void MorePageFillsVideoAndImagePanelsCachedPerCategory()
	{
		App.Start("click ChangeSlides.SetCategories Buttons2", "click ChangeSlides.EnableMorePage", "wait 1");
		// For category 3, only the third video panel and the first two image panels are filled;
		// the rest stay hidden.
		Assert.Equal(new[] { false, false, true, false }, Enumerable.Range(0, 4).Select(i => App.Active("panels" + i)));
		Assert.Equal(new[] { true, true, false, false }, Enumerable.Range(0, 4).Select(i => App.Active("panelsImages" + i)));
		Assert.Equal("http://content.example/files/more3_2.mp4", App.Get<Text>("panels2/Button/Url").text);
		Assert.Equal("Manufacturing story 3", App.Get<Text>("panels2/Text").text);
		Assert.Equal("moreimage3_1", Sprite("panelsImages1/Button/Image"));
		Assert.Equal("Story 2 of Manufacturing.", App.Get<Text>("panelsImages1/comments").text);
		Sprite thumb = App.Get<Image>("panels2/Button").sprite;
		// more3_2.png is hidden while the page is opened again. Getting the same Sprite instance
		// proves the thumbnail came from the per-category cache.
		App.Without("more3_2.png", () => App.Do("click ChangeSlides.EnableHomePage", "click ChangeSlides.EnableMorePage", "wait 1"));
		Assert.Same(thumb, App.Get<Image>("panels2/Button").sprite);
	}

	[Fact]
	public void MorePageShowsAtMostFourPanels()
	{
		// Category 1 fills all four video panels while panelsImages3 stays hidden.
		App.Start("click ChangeSlides.SetCategories Buttons0", "click ChangeSlides.EnableMorePage", "wait 1");
		Assert.All(Enumerable.Range(0, 4), i => Assert.True(App.Active("panels" + i)));
		Assert.False(App.Active("panelsImages3"));
	}

	[Fact]
	public void GalleryItemsPlayTheirVideoOrShowTheirImageThenGoBackToThePanels()
	{
		// ClickMoreVideos takes the clicked button's path and plays that panel's URL with the
		// panel image as thumbnail.
		App.Start("click ChangeSlides.SetCategories Buttons2", "click ChangeSlides.EnableMorePage", "wait 1", "click ChangeSlides.ClickMoreVideos panels2/Button");
		Assert.Equal("http://content.example/files/more3_2.mp4", Video.m_strFileName);
		Assert.True(App.Active("VideoPlayer"));
		Assert.False(App.Active("Panels"));
		Assert.Equal("more3_2", Sprite("VideoPlayer/Thumbline"));
		// Inside the gallery, EnableDefaultPage works as a back button: it returns to Panels and
		// does not show DefaultPage.
		App.Do("click ChangeSlides.EnableDefaultPage");
		Assert.True(App.Active("Panels"));
		Assert.False(App.Active("VideoPlayer"));
		Assert.False(App.Active("DefaultPage"));
		// ClickMoreImages shows the panel's image full size in MoreImage, and the next
		// EnableDefaultPage again returns to Panels.
		App.Do("click ChangeSlides.ClickMoreImages panelsImages1/Button");
		Assert.Equal("moreimage3_1", Sprite("MoreImage"));
		Assert.Equal(new Vector2(300, 300), Size("MoreImage"));
		App.Do("click ChangeSlides.EnableDefaultPage");
		Assert.False(App.Active("MoreImage"));
		Assert.True(App.Active("Panels"));
	}

	[Fact]
	public void DisclaimerStepsToTheSecondImageBackToTheFirstThenHome()
	{
		// ChangeImage moves the disclaimer to its second image and hides NextBtn.
		App.Start("click ChangeSlides.SetCategories Buttons3", "click ChangeSlides.EnableDefaultPage", "wait 1", "click ChangeSlides.EnableDisclaimer", "click ChangeSlides.ChangeImage");
		Assert.Equal("disclaimer2_4", Sprite("Disclaimer/AutoPlayImage"));
		Assert.Equal(new Vector2(300, 700), Size("Disclaimer/AutoPlayImage"));
		Assert.False(App.Active("NextBtn"));
		// The first EnableHomeForDesclaimer steps back to the first image; only the second one
		// goes home and sets HomeData.ishome.
		App.Do("click ChangeSlides.EnableHomeForDesclaimer");
		Assert.Equal("disclaimer1_4", Sprite("Disclaimer/AutoPlayImage"));
		Assert.True(App.Active("NextBtn"));
		App.Do("click ChangeSlides.EnableHomeForDesclaimer");
		Assert.True(App.Active("Home"));
		Assert.False(App.Active("Disclaimer"));
		Assert.True(HomeData.ishome);
	}

	/// <summary>
	/// Each row gives the ChangeSlides method, the one page that must then be the only active one,
	/// and the expected HomeData.ishome.
	/// </summary>
	public static IEnumerable<object[]> Switches()
	{
		yield return new object[] { "EnableHomePage", "Home", true };
		yield return new object[] { "EnablePre2", "Pre2", false };
		yield return new object[] { "EnableDefaultPage", "DefaultPage", false };
		yield return new object[] { "EnableMorePage", "MorePage", false };
		yield return new object[] { "EnableDisclaimer", "Disclaimer", false };
		yield return new object[] { "VR_scene", "Vr_mode_page", false };
	}

	[Theory]
	[MemberData(nameof(Switches))]
	public void APageSwitchShowsOnePageAndStopsTheVideo(string method, string page, bool ishome)
	{
		// The video is playing before the switch, so every switch must stop it. The second round
		// switches from the VR page, checking that each switch also works from there.
		App.Start("click ChangeSlides.SetCategories Buttons3", "click ChangeSlides.EnableDefaultPage", "wait 1", "click PlayVideo.PlayMovie", "click ChangeSlides." + method);
		string[] pages = { "Home", "Pre1", "Pre2", "DefaultPage", "MorePage", "Disclaimer", "Vr_mode_page" };
		Assert.Equal(new[] { page }, pages.Where(App.Active));
		Assert.NotEqual("playing", Video.state);
		Assert.Equal(ishome, HomeData.ishome);
		App.Do("click ChangeSlides.VR_scene", "click ChangeSlides." + method);
		Assert.Equal(new[] { page }, pages.Where(App.Active));
	}

	[Fact]
	public void PushRegistersAndKeepsWhatItReceives()
	{
		// The push command delivers a notification with the text Hello. Afterwards the device
		// token must have replaced "not" and been copied to ChangeMenu.hex_token.
		App.Start("push Hello");
		Assert.NotEqual("not", PushNotification.hextoken);
		Assert.Equal(PushNotification.hextoken, ChangeMenu.hex_token);
		PushNotification push = App.Get<PushNotification>("PushNotification");
		// Reads the private m_receivedNotifications list through reflection, since
		// PushNotification keeps what it receives only there.
		var received = (List<UTNotifications.ReceivedNotification>)typeof(PushNotification).GetField("m_receivedNotifications", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(push);
		Assert.Equal("Hello", Assert.Single(received).text);
	}

	[Fact]
	public void ARStartTurnsTheARCameraOn()
	{
		// start_trigger must turn on the AR camera and image target, turn off the main camera,
		// point the canvas "can" at the AR camera and hide the approval page.
		App.Start("click approval.start_trigger");
		Assert.True(App.Active("ARcamera"));
		Assert.True(App.Active("imagetarget"));
		Assert.False(App.Active("maincam"));
		Assert.Same(App.Get<Camera>("ARcamera"), App.Get<Canvas>("can").worldCamera);
		Assert.False(App.Active("approval"));
	}

	[Fact]
	public void ARSkipOpensTheARPageAndSavesIt()
	{
		App.Start("click approval.skip");
		Assert.True(App.Active("ar_page"));
		// The PlayerPrefs file is the temporary one set by App's static constructor, and it holds
		// each key and value separated by a tab.
		Assert.Contains("AR_Trigger\ttrue", System.IO.File.ReadAllText(PlayerPrefs.path));
	}

	[Fact]
	public void VREntryTogglesTheHeadsetAndLoadsTheVRSceneOnLandscapeLeft()
	{
		// One VR_change shows "No Headset" and clears cam_hit_truck.vr_mode.
		App.Start("click ChangeSlides.VR_scene", "click to_VR.VR_change");
		Assert.Equal("No Headset", App.Get<Text>("headset").text);
		Assert.False(cam_hit_truck.vr_mode);
		// Engine.scene reads test after a right tilt; only a left tilt loads highway_test, fixes
		// the orientation to LandscapeLeft and leaves GvrViewer's VR mode off.
		App.Do("tilt landscaperight");
		Assert.Equal("test", Engine.scene);
		App.Do("tilt landscapeleft");
		Assert.Equal("highway_test", Engine.scene);
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
		Assert.False(App.Get<GvrViewer>("GvrViewer").VRModeEnabled);
	}

	[Fact]
	public void VRChangeTwiceGoesBackToHeadset()
	{
		// A second VR_change turns the headset mode back on.
		App.Start("click ChangeSlides.VR_scene", "click to_VR.VR_change", "click to_VR.VR_change");
		Assert.Equal("Headset", App.Get<Text>("headset").text);
		Assert.True(cam_hit_truck.vr_mode);
	}
}
