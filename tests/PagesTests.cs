/*
 * Drives the Reputation and Engineering pages through scripted App commands and checks what each
 * page loads from its category data, when its intro, slider and video appear, and how the
 * Engineering parts respond to clicks. Each test starts from App.Start and then advances time or
 * acts with App.Do, so a later assertion depends on the waits before it. The Reputation page reads
 * files suffixed "_1" and the Engineering page files suffixed "_2".
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PagesTests
{
	const string Files = "http://content.example/files/";

	/// <summary>
	/// Reads the name of the texture behind the sprite of the Image found at path.
	/// </summary>
	static string Sprite(string path) { return App.Get<Image>(path).sprite.texture.name; }

	[Fact]
	public void ReputationPageLoadsTheFirstCategory()
	{
		App.Start("open Reputation", "wait 1");
		Assert.Equal("pre1_1", Sprite("Pre1Image"));
		Assert.Equal("pre2_1", App.Get<AudioSource>("Pre2Reputation").clip.name);
		Assert.Equal("Reputation at a glance", App.Get<Text>("ReputationDefault/Heading/Text").text);
		Assert.Equal("What Reputation means to us.", App.Get<Text>("ReputationDefault/Text").text);
		Assert.Equal("thumbd_1", ReputationData.ThumbImageReputation.texture.name);
		Assert.Equal(Files + "default_1.mp4", ReputationData.VideoUrlReputation);
		// Only the first three URLs are checked, built from the index: index 2 gives Files +
		// "more1_2.mp4", which matches the More2 thumbnail below.
		Assert.Equal(new[] { 0, 1, 2 }.Select(i => Files + "more1_" + i + ".mp4"), ReputationData.ReputationMoreVideoUrls.Take(3));
		Assert.Equal("more1_2", Sprite("More2/Image"));
		Assert.Equal("Reputation story 3", App.Get<Text>("More2/Text").text);
		// Runs a fresh start with the "autoplay" list of slides1.json emptied; the heading must
		// still load without it.
		App.Edited("slides1.json", slides => ((IList)slides["autoplay"]).Clear(), () => App.Start("open Reputation", "wait 1"));
		Assert.Equal("Reputation at a glance", App.Get<Text>("ReputationDefault/Heading/Text").text);
	}

	[Fact]
	public void ReputationShowsTheIntroThenTheSliderThenTheSecondSlide()
	{
		App.Start("open Reputation");
		Assert.True(App.Active("Reputation/AutoPlay"));
		Assert.False(App.Active("Slider"));
		App.Do("wait 3");
		Assert.False(App.Active("Reputation/AutoPlay"));
		Assert.True(App.Active("Slider/Pre1"));
		// Total elapsed time is now 14.9 s, so the first slide is still shown; after 0.2 s more
		// (15.1 s) it has given way to the second slide.
		App.Do("wait 11.9");
		Assert.True(App.Active("Slider/Pre1"));
		App.Do("wait 0.2");
		Assert.False(App.Active("Slider/Pre1"));
		Assert.True(App.Active("Pre2Reputation"));
		Assert.True(App.Get<AudioSource>("Pre2Reputation").isPlaying);
	}

	[Fact]
	public void ReputationVideoStartsAfterItsIntro()
	{
		App.Start("open Reputation", "wait 3", "open ReputationDefault");
		Assert.True(App.Active("ReputationDefault/AutoPlay"));
		App.Do("wait 3");
		Assert.False(App.Active("ReputationDefault/AutoPlay"));
		Assert.False(App.Active("ReputationDefault/Thumbline"));
		// Once the 3 s intro ends, the thumbnail is hidden and the video player is playing.
		Assert.True(App.Active("videoplayer"));
		Assert.Equal("playing", App.Get<MediaPlayerCtrl>("videoplayer").state);
	}

	[Fact]
	public void EngineeringPageLoadsTheSecondCategoryAndShowsItsParts()
	{
		App.Start("open Engineering");
		// The first slide is hidden at open and only appears after the 3 s wait.
		Assert.False(App.Active("Pre1Engineering"));
		App.Do("wait 3");
		Assert.True(App.Active("Pre1Engineering"));
		Assert.False(App.Active("Engineering/AutoPlay"));
		Assert.Equal("pre1_2", Sprite("Pre1Engineering/AutoPlayImage"));
		Assert.Equal("Engineering at a glance", App.Get<Text>("EngineeringDefault/Heading/Text").text);
		Assert.Equal(Files + "default_2.mp4", EngineeringData.VideoUrlEngineering);
		Transform parts = App.Find("Pre2Engineering").transform;
		Assert.Equal(5, parts.childCount);
		Assert.True(App.Active("Pre2Engineering/housing(Clone)"));
		Assert.False(App.Active("Pre2Engineering/threadedhole(Clone)"));
		Assert.True(App.Active("Engineering/balljoint_text"));
		App.Do("click EngineeringData.onclick_dustboot");
		// After the click, exactly one of the five parts stays active, the dust boot, and its
		// animation plays.
		Assert.Equal(new[] { "dustboot(Clone)" }, Enumerable.Range(0, 5).Select(parts.GetChild).Where(t => t.gameObject.activeSelf).Select(t => t.name));
		Assert.True(App.Get<Animation>("Pre2Engineering/dustboot(Clone)").isPlaying);
		App.Do("close Engineering", "open Engineering", "wait 3");
		// Closing and reopening keeps five parts and shows the housing again, so the part set is
		// reset rather than added to.
		Assert.Equal(5, parts.childCount);
		Assert.True(App.Active("Pre2Engineering/housing(Clone)"));
		App.Edited("slides2.json", slides => ((IList)slides["autoplay"]).Clear(), () => App.Start("open Engineering", "wait 3"));
		Assert.Equal("Engineering at a glance", App.Get<Text>("EngineeringDefault/Heading/Text").text);
	}
}
