/*
 * xUnit tests rebuild the shared static scene through Example.BuildScene, set the joystick and run
 * flag, run frames, and check the horse's state and the console text. Output points Console.Out at
 * a fresh StringWriter and returns what the action wrote. Because the console and the scene are
 * process-wide, the assembly attribute runs the tests one at a time. Ride returns only the sound
 * lines of its frames, joined with "; ".
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests {
	static string Output (Action action)
	{
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		action ();
		return output.ToString ();
	}
	static PlayerControls Scene ()
	{
		// NewScene clears objects, pending calls and time, so each test starts from time 0.
		Example.BuildScene (false);
		return Example.horse;
	}
	static string Ride (float vertical, float horizontal, bool run, int frames)
	{
		Example.joystick.Vertical = vertical;
		Example.joystick.Horizontal = horizontal;
		Example.horse.isRun = run;
		string output = Output (() => Example.Play (frames));
		// Keeps lines starting with "Sound: " and cuts that seven-character prefix. Trim removes
		// any carriage return, so "Sound: walk0 at volume 0" becomes "walk0 at volume 0".
		return string.Join ("; ", output.Split ('\n').Where (l => l.StartsWith ("Sound: ")).Select (l => l.Substring (7).Trim ()));
	}

	[Fact]
	public void WakingReadiesAFullScreenAd ()
	{
		Assert.Contains ("full-screen ad ready", Output (() => Example.BuildScene (false)));
	}

	[Fact]
	public void BannerIsAutomaticAtTheTop ()
	{
		Scene ();
		Assert.Contains ("AUTOMATIC banner at TOP", Output (Example.ads.ShowBannerAd));
	}

	[Fact]
	public void SplashAdShowsAndReadiesTheNext ()
	{
		Scene ();
		string output = Output (() => { Example.ads.ShowSplashAd (); Example.ads.ShowSplashAd (); });
		// Splitting on the phrase counts its occurrences: two shown ads give three pieces, and
		// three minus one is 2.
		Assert.Equal (2, output.Split ("full-screen ad shown").Length - 1);
	}

	[Fact]
	public void JoystickMovesBacksAndTurnsTheHorse ()
	{
		PlayerControls horse = Scene ();
		Ride (0.3f, 0, false, 60);
		Assert.Equal ("Tarsus", horse.animation.playing);
		// The expected 1.05 equals 3.5 × 0.3 × 60 frames × 1/60 second.
		Assert.Equal (1.05f, horse.transform.position.z, 3);
		Assert.Equal (0, horse.transform.position.y);
		Ride (-0.5f, 0, false, 60);
		Assert.Equal (1.5f, horse.currentSpeed);
		// Backing at -0.5 with speed 1.5 over one second gives 1.5 × 0.5 = 0.75, and 1.05 − 0.75 =
		// 0.3.
		Assert.Equal (0.3f, horse.transform.position.z, 3);
		Ride (0, 1, false, 60);
		// Heading is in degrees, the sum of the y angles passed to Transform.Rotate.
		Assert.Equal (90, horse.transform.heading, 2);
	}

	[Fact]
	public void JumpLiftsAndLandsTheHorse ()
	{
		PlayerControls horse = Scene ();
		horse.isJump = true;
		Example.Play (38);
		Assert.Equal ("Jump", horse.animation.playing);
		Assert.True (horse.isJump && horse.transform.position.y > 2);
		Example.Play (3);
		Assert.False (horse.isJump);
		Example.Play (80);
		Assert.Equal (0, horse.transform.position.y);
		horse.jumpSpeed = 4;
		horse.isJump = true;
		Example.Play (60);
		horse.isJump = true;
		Example.Play (5);
		Assert.True (horse.isJump);
	}

	[Fact]
	public void FootstepsFollowTheGait ()
	{
		PlayerControls horse = Scene ();
		// Each entry is one AudioSource.Play call, in order, with the clip name and the volume set
		// at that moment.
		Assert.Equal ("walk0 at volume 0; walk1 at volume 1; walk1 at volume 0; walk2 at volume 1", Ride (0.3f, 0, false, 120));
		Assert.Equal ("run0 at volume 1; run1 at volume 1; run2 at volume 1", Ride (0.8f, 0, true, 80));
		// Two still frames give no footstep, and the source reports not playing.
		Assert.Empty (Ride (0, 0, false, 2));
		Assert.False (horse.audio.isPlaying);
	}

	[Theory]
	[InlineData (0.3f, false, "Tarsus", 3.5f)]
	[InlineData (0.3f, true, "Trot", 5f)]
	[InlineData (0.8f, false, "Trot", 5f)]
	[InlineData (0.8f, true, "Gallop", 7.5f)]
	public void GaitTable (float vertical, bool run, string gait, float speed)
	{
		PlayerControls horse = Scene ();
		foreach (string turn in new[] { "", "TurnL", "TurnR" }) {
			// "" gives 0, "TurnL" gives -0.5 and "TurnR" gives 0.5. The expected animation is the
			// gait name plus that suffix, for example "TrotTurnL". No scene reset happens between
			// rides.
			Ride (vertical, turn == "" ? 0 : turn == "TurnL" ? -0.5f : 0.5f, run, 1);
			Assert.Equal (gait + turn, horse.animation.playing);
			Assert.Equal (speed, horse.currentSpeed);
		}
		Ride (0, 0, run, 1);
		Assert.Equal ("Idlle", horse.animation.playing);
	}

	[Theory]
	[InlineData (true, 3)]
	[InlineData (false, 0)]
	public void AdsLogOnlyWhileDebugControlIsSet (bool debugControl, int lines)
	{
		string output = Output (() => { Example.BuildScene (debugControl); Example.ads.ShowBannerAd (); Example.ads.ShowSplashAd (); });
		// Counts "[Ads] " prefixes across the build, the banner and the splash: three with
		// debugControl set, none without.
		Assert.Equal (lines, output.Split ("[Ads] ").Length - 1);
	}
}
