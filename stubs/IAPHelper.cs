// Stand-in for the app store's in-app purchase plug-in (billing not rebuilt): every purchase answers unpaid.
using UnityEngine;

public class IAPHelper {
	public const float WAIT_TM = 1;
	static string s_product;
	static float s_start;
	static bool s_paid;

	public static void Buy(string _product) { s_product = _product; s_start = Time.time; s_paid = false; }
	// 0 while waiting, -1 once WAIT_TM has passed unpaid, 1 when a test paid in time
	public static int GetResult() {
		if (s_product == null) return 0;
		if (s_paid) return 1;
		return Time.time - s_start >= WAIT_TM ? -1 : 0;
	}
	// for tests alone: the pending purchase succeeds
	public static void Pay() { if (s_product != null && GetResult() == 0) s_paid = true; }
	public static bool IsTimeOut() { return s_product != null && GetResult() == 0 && Time.time - s_start > 10; }
}
