// Stand-in for Firebase Analytics (Firebase.Analytics), an analytics service: logs each event's name.
using System;

namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public static void LogEvent(string name) { Console.WriteLine("[analytics] " + name); }
	}
}
