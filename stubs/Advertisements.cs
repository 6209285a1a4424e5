// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service: showing an ad prints its
// placement, and the ad reports that it was watched to the end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static void Show(string placementId, ShowOptions showOptions = null)
		{
			Debug.Log("[ads] " + placementId + " shown");
			if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback(ShowResult.Finished);
		}
	}
}
