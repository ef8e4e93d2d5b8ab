// Stand-in for the StartApp advert SDK: no advert network is reached. loadAd loads one advert,
// which the back button can show once; no banner is ever shown.
using System;

namespace StartApp
{
	public static class StartAppWrapper
	{
		public enum BannerPosition
		{
			TOP
		}

		static bool adLoaded;

		public static void loadAd()
		{
			adLoaded = true;
		}

		/// <summary>
		/// Shows a loaded advert and uses it up; false when none is loaded.
		/// </summary>
		public static bool onBackPressed(string gameObjectName)
		{
			if (!adLoaded)
			{
				return false;
			}
			adLoaded = false;
			Console.WriteLine("Advert shown");
			return true;
		}

		public static void removeBanner(BannerPosition position)
		{
		}
	}
}
