/*
 * Builds a scene with an ad object, a joystick and a horse, then reads standard input until it
 * ends. The line "banner" or "splash" shows that ad. A line starting with two numbers sets the
 * joystick's vertical and then horizontal tilt, plays one second of frames and prints the horse's
 * state.
 */
using System;
using System.Globalization;
using System.Threading;
using UnityEngine;

// The start: does the engine's part.
public class Example {
	public static Ads ads;
	public static CNAbstractController joystick;
	public static PlayerControls horse;

	public static void BuildScene (bool debugControl)
	{
		Engine.NewScene ();
		ads = new GameObject ("Ads").AddComponent<Ads> ();
		ads.DebugControl = debugControl;
		joystick = new GameObject ("CNJoystickMovement").AddComponent<CNAbstractController> ();
		GameObject horseObject = new GameObject ("Horse");
		horseObject.AddComponent<CharacterController> ();
		horseObject.AddComponent<Animation> ().clips["Jump"] = new AnimationClip { length = 1.2f };
		horseObject.AddComponent<AudioSource> ();
		horse = horseObject.AddComponent<PlayerControls> ();
		horse.walk = Clips ("walk");
		horse.run = Clips ("run");
		// Wake sends Awake and then Start only after every component and field above is in place.
		Engine.Wake ();
	}
	static AudioClip[] Clips (string name)
	{
		AudioClip[] clips = new AudioClip[3];
		for (int i = 0; i < 3; i++)
			clips[i] = new AudioClip { name = name + i, length = 0.5f };
		return clips;
	}
	public static void Play (int frames)
	{
		for (int i = 0; i < frames; i++)
			Engine.Frame ();
	}
	static void Main (string[] args)
	{
		// With the invariant culture, "0.5" parses and prints with a dot whatever the system
		// locale.
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		BuildScene (Array.IndexOf (args, "debug") >= 0);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] words = line.Split (new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			float v, h;
			if (line == "banner")
				ads.ShowBannerAd ();
			else if (line == "splash")
				ads.ShowSplashAd ();
			else if (words.Length >= 2 && float.TryParse (words[0], out v) && float.TryParse (words[1], out h)) {
				joystick.Vertical = v;
				joystick.Horizontal = h;
				// Index above 1 means the word must follow both numbers, as in "0.8 0 run"; isRun
				// is reset each line, isJump only ever set.
				horse.isRun = Array.IndexOf (words, "run") > 1;
				if (Array.IndexOf (words, "jump") > 1)
					horse.isJump = true;
				// 60 frames of 1/60 second is one second of game time.
				Play (60);
				Transform t = horse.transform;
				Console.WriteLine ("{0} at speed {1}, position ({2:0.00}, {3:0.00}, {4:0.00}), heading {5:0}", horse.animation.playing, horse.currentSpeed, t.position.x, t.position.y, t.position.z, t.heading);
			}
		}
	}
}
