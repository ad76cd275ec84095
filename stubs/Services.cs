// Stand-ins for the services the game calls: the ad banner (Admanager), Google Analytics, the Play
// Games sign-in platform and the Android navigation bar. None is reached from here: each keeps its
// state and prints each call.
using System;

public class Admanager
{
	public static Admanager instance = new Admanager();
	public bool created, shown;

	void Banner(bool show, string what)
	{
		shown = show;
		Console.WriteLine("banner " + what);
	}

	public void CreateBanner()
	{
		created = true;
		Banner(true, "created");
	}

	public void HideBanner() => Banner(false, "hidden");
	public void ShowBanner() => Banner(true, "shown");
}

public class GoogleAnalytics
{
	public static GoogleAnalytics instance = new GoogleAnalytics();
	public string screen;

	public void LogScreen(string title)
	{
		screen = title;
		Console.WriteLine("screen logged: " + title);
	}
}

public class DisableSystemUi
{
	public static void DisableNavUI() => Console.WriteLine("no navigation bar to hide here");
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static bool activated;

		/// Lets Social's sign-in succeed.
		public static void Activate() => activated = true;
	}
}
