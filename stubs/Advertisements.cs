// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service that is not rebuilt: it is
// ready once initialized, and Show reports the ad as watched to the caller's resultCallback, or
// the result a host sets in Result (a skipped ad, say).
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public bool pause { get; set; }
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement {
		private static bool initialized;

		/// <summary>Set by the host: what the next ads report.</summary>
		public static ShowResult Result = ShowResult.Finished;

		public static bool isSupported { get { return true; } }

		public static void Initialize (string gameId, bool testMode) { initialized = true; }

		public static bool IsReady () { return initialized; }

		public static void Show (string placementId, ShowOptions options) {
			if (options.resultCallback != null) options.resultCallback(Result);
		}
	}
}
