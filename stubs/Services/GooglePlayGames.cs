// Stand-in for Google Play Games (sign-in service): not signed in, achievements answer false.
using System;
using UnityEngine;

namespace GooglePlayGames {

	public class PlayGamesPlatform : UnityEngine.SocialPlatforms.Local {
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

		public static PlayGamesPlatform Activate() {
			Social.Active = Instance;
			return Instance;
		}

		public void IncrementAchievement(string achievementID, int steps, Action<bool> callback) { callback(false); }
	}
}
