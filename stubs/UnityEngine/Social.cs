// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms): sign-in is refused and
// achievements and scores answer false.
using System;

namespace UnityEngine.SocialPlatforms {

	public class Local {
		/// <summary>
		/// localUser hands back the platform object itself rather than a separate user object.
		/// </summary>
		public Local localUser { get { return this; } }
		public void Authenticate(Action<bool> callback) { callback(false); }
		public void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback(false); }
		public void ReportScore(long score, string board, Action<bool> callback) { callback(false); }
	}
}

namespace UnityEngine {

	public static class Social {
		public static SocialPlatforms.Local Active { get; set; } = new SocialPlatforms.Local();
		public static SocialPlatforms.Local localUser { get { return Active.localUser; } }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
	}
}
