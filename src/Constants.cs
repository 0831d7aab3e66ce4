/// <summary>
/// Build switches and store settings.
/// </summary>
public class Constants
{
	public static bool DEBUG_SELECT = false;
	public static int GL_VERSION = 2;
	public static string ANDROID_API_KEY = "YOUR_ANDROID_BILLING_KEY";
	public static string[] SKUS = { "remove_ads", "coins_small", "coins_big" };
	// Cleared by a successful purchase.
	public static bool ADS_ENABLED = true;
}
