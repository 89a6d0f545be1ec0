// Stand-in for the StartApp ad SDK: there is no ad network, so each call writes one line to standard output.
using System;

namespace StartApp {
	public class StartAppWrapper {
		public enum BannerType { AUTOMATIC }
		public enum BannerPosition { TOP }
		static bool ready;

		public static void loadAd ()
		{
			ready = true;
			Console.WriteLine ("StartApp: full-screen ad ready");
		}
		public static void showAd ()
		{
			Console.WriteLine (ready ? "StartApp: full-screen ad shown" : "StartApp: no full-screen ad ready");
			ready = false;
		}
		public static void addBanner (BannerType type, BannerPosition position)
		{
			Console.WriteLine ("StartApp: " + type + " banner at " + position);
		}
	}
}
