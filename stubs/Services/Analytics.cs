// Stand-in for Unity Analytics: records nothing and answers Ok.
using System.Collections.Generic;

namespace UnityEngine.Analytics {

	/// <summary>
	/// Unity's AnalyticsResult also has failure values, such as NotInitialized.
	/// </summary>
	public enum AnalyticsResult { Ok }

	public static class Analytics {
		public static AnalyticsResult CustomEvent(string name, IDictionary<string, object> data) { return AnalyticsResult.Ok; }
		public static AnalyticsResult Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature) { return AnalyticsResult.Ok; }
	}
}
