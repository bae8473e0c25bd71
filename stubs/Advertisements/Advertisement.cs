// Plain stand-in for Unity's ad service: it says on the output that an ad is shown. It is ready and
// reports Finished unless a test sets ready or result otherwise.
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
		public static bool ready = true;
		public static ShowResult result = ShowResult.Finished;

		public static bool IsReady()
		{
			return ready;
		}

		public static void Show(string placementId, ShowOptions showOptions)
		{
			Debug.Log("ad shown");
			showOptions.resultCallback(result);
		}
	}
}
