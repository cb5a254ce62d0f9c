// Stand-in for the AdMob plugin's banner manager: no ad network, it prints what the banner does.
using System;

public class AdMobManager
{
	public static AdMobManager instance = new AdMobManager ();
	public bool shown;

	public void show ()
	{
		shown = true;
		Console.WriteLine ("Ad: banner shown");
	}

	public void hide ()
	{
		shown = false;
		Console.WriteLine ("Ad: banner hidden");
	}

	public void refresh ()
	{
		Console.WriteLine ("Ad: banner refreshed");
	}
}
