// Stand-in for the Game Center / ad banner plug-in: counts banner requests, shows nothing.
public class GCHelper {
	public static int bannerRequests;
	public static void ShowBanner() { bannerRequests++; }
}
