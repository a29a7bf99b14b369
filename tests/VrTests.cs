/*
 * Runs the VR road scene through the quiz, crash, success and truck-crash paths and checks the
 * board texture, sounds, camera and timing of each. EnterVR sets reset_value.reset first, because
 * the scene picks its path from that value when it starts. Waits add up within a test, so each
 * assertion describes the state at the total time elapsed so far.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class VrTests
{
	static void EnterVR(string reset)
	{
		reset_value.reset = reset;
		App.Start("click ChangeSlides.VR_scene", "tilt landscapeleft");
		Assert.Equal("highway_test", Engine.scene);
	}

	/// <summary>
	/// Name of the texture on the "plane" renderer, used to tell which question or closing image is
	/// shown.
	/// </summary>
	static string Board { get { return App.Get<Renderer>("plane").material.mainTexture.name; } }

	[Fact]
	public void QuizPlaysTheIntroThenTheQuestionsAndAPassingCarBringsTheNext()
	{
		EnterVR("start");
		// The intro runs for the first 40 s; a car hitting "change" hides the board until the
		// first question appears 5 s later.
		App.Do("wait 40", "hit change car");
		Assert.False(App.Active("board"));
		App.Do("wait 5");
		Assert.Equal("question1", Board);
		Assert.Equal("question1", App.Get<AudioSource>("change").oneShot.name);
		Assert.True(App.Active("billboard"));
		App.Do("wait 6");
		Assert.Equal("question1", Board);
		// After the next car hit the question stays for 9.9 s and has changed to the second by
		// 10.1 s; reset_value.reset becomes "normal".
		App.Do("hit change car", "wait 9.9");
		Assert.Equal("question1", Board);
		App.Do("wait 0.2");
		Assert.Equal("question2", Board);
		Assert.Equal("normal", reset_value.reset);
	}

	[Fact]
	public void ACrashTiltsTheViewShowsTheSphereAndReloadsOnTheNormalPath()
	{
		EnterVR("start");
		App.Do("wait 45", "hit change Hero", "wait 0.3");
		Assert.False(App.Get<GvrHead>("cam").trackRotation);
		Assert.True(App.Find("cam").transform.eulerAngles.x < -80);
		Assert.True(App.Active("sphere"));
		Assert.False(App.Active("cars"));
		GameObject before = App.Find("change");
		App.Do("wait 1.5");
		// A different "change" object 1.5 s after the crash shows that the scene was loaded again.
		Assert.NotSame(before, App.Find("change"));
		Assert.False(App.Active("sphere"));
		App.Do("wait 2.1");
		Assert.True(App.Active("billboard"));
		App.Do("wait 10");
		Assert.Equal("question1", Board);
	}

	[Theory]
	[InlineData("crash1", "question2")]
	[InlineData("crash2", "question3")]
	[InlineData("crash3", "question4")]
	public void ACrashPathGoesBackToItsQuestion(string reset, string question)
	{
		// Each crash value returns to the question after its own: crash1 gives question2, crash3
		// gives question4, after a retry sound and 5.5 s in total.
		EnterVR(reset);
		App.Do("wait 2.1");
		Assert.StartsWith("retry", App.Get<AudioSource>("change").oneShot.name);
		App.Do("wait 3.4");
		Assert.Equal(question, Board);
		Assert.True(App.Active("yes1"));
	}

	[Fact]
	public void SuccessPlaysTheClosingThenLoadsTheMenu()
	{
		EnterVR("success");
		App.Do("wait 1.1");
		// The success path sets the value back to "start"; closing1 shows, closing2 follows at
		// 13.6 s, and the menu scene "test" is loaded by 27.6 s.
		Assert.Equal("start", reset_value.reset);
		Assert.Equal("closing1", Board);
		Assert.Equal("closing", App.Get<AudioSource>("change").oneShot.name);
		App.Do("wait 12.5");
		Assert.Equal("closing2", Board);
		App.Do("wait 14");
		Assert.Equal("test", Engine.scene);
		Assert.True(App.Active("Home"));
	}

	[Fact]
	public void TheTruckCrashPlaysInSlowMotionThenRestoresSpeedTrackingAndSound()
	{
		EnterVR("start");
		Assert.True(App.Get<GvrViewer>("GvrViewer").VRModeEnabled);
		App.Do("hit cam_hit_truck Empty");
		Transform cam = App.Find("cam").transform;
		Animation anim = App.Get<Animation>("truck");
		// During the truck crash time runs at half speed and the truck animation at 0.3, with the
		// camera on Empty.
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Same(App.Find("Empty").transform, cam.parent);
		Assert.False(App.Get<GvrHead>("cam").trackRotation);
		Assert.Equal(0.3f, anim["Take 001"].speed);
		Assert.Equal("crash", App.Get<AudioSource>("cam_hit_truck").oneShot.name);
		Assert.False(truckcrash.camerafly);
		App.Do("wait 6.1");
		// After 6.1 s speed is normal and the camera rides the truck; 6 s later it is unparented,
		// tracking is back and sound is restored.
		Assert.Equal(1f, Time.timeScale);
		Assert.Same(App.Find("truck").transform, cam.parent);
		App.Do("wait 6");
		Assert.Null(cam.parent);
		Assert.True(App.Get<GvrHead>("cam").trackRotation);
		Assert.True(App.Get<AudioSource>("ambience").isPlaying);
		Assert.False(App.Get<AudioSource>("car1").mute);
	}

	[Fact]
	public void CarsDriveAndTheSignShowsItsChildrenInTurn()
	{
		EnterVR("start");
		float z = App.Find("car4").transform.localPosition.z;
		App.Do("wait 1");
		// car4 moves between 29.5 and 30.6 units in one second, about 30 units per second.
		Assert.InRange(App.Find("car4").transform.localPosition.z - z, 29.5f, 30.6f);
		Transform sign = App.Find("rorate").transform;
		// Exactly one of the first eleven sign children is active, and a different one is after
		// 0.2 s.
		string shown = Assert.Single(Enumerable.Range(0, 11).Select(sign.GetChild), t => t.gameObject.activeSelf).name;
		App.Do("wait 0.2");
		Assert.NotEqual(shown, Assert.Single(Enumerable.Range(0, 11).Select(sign.GetChild), t => t.gameObject.activeSelf).name);
	}
}
