// Stand-in for the native share plug-in ShareBunch (the phone's share sheet): prints what it would
// share.
using System;

public class ShareBunch
{
	static ShareBunch instance;

	public static ShareBunch GetInstance()
	{
		if (instance == null) instance = new ShareBunch();
		return instance;
	}

	public void ShareText(string text) { Console.WriteLine("[share] " + text); }
}
