// Stand-in of the Unity ad service (UnityEngine.Advertisements): an ad is always ready and a shown
// ad finishes at once; it is logged, and no ad network is reached.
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
		public static bool IsReady(string placementId) { return true; }
		public static void Show(string placementId) { Show(placementId, null); }
		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("Advertisement.Show " + placementId);
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}
