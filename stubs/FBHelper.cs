// Stand-in for the Facebook plug-in: no sign-in service here, so never liked.
public class FBHelper {
	public static bool isFacebookLiked() { return false; }
}
