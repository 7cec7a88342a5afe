// Stand-in for the game's ad services, which are not to be had here: each call only prints
// "ads <method name>".
using System;
using System.Runtime.CompilerServices;

public static class AdsScript {

	public static void ShowAdmob () => Print ();
	public static void ShowStartApp () => Print ();
	public static void ShowCenterBanner () => Print ();
	public static void RemoveCenterBanner () => Print ();
	public static void ShowTopLeftBanner () => Print ();
	public static void RemoveTopLeftBanner () => Print ();
	public static void ShowBottomLeftBanner () => Print ();
	public static void RemoveBottomLeftBanner () => Print ();
	public static void ShowAdOnLevelFail () => Print ();
	public static void ShowAdOnLevelCompleteOrPause () => Print ();

	static void Print ([CallerMemberName] string method = null) => Console.WriteLine ("ads " + method);
}
