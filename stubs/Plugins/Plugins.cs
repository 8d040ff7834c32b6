// Stands in for the Android plugins: billing (answers unpaid), ads, analytics and offers, and their manager objects.
using UnityEngine;

public static class IABAndroid
{
	// Only a test's own call switches this; the game never does.
	public static bool answerPaid;

	static void Answer(string method, string value = null)
	{
		GameObject manager = GameObject.Find("IABAndroidManager");
		if (manager) manager.SendMessage(method, value);
	}

	public static void init(string publicKey) { }
	public static void startCheckBillingAvailableRequest() => Answer("init_billing");
	public static void purchaseProduct(string productId)
	{
		Debug.Log("billing: purchase " + productId);
		if (answerPaid) Answer("Purchase_Complete", productId);
		else Answer("Purchase_Failed");
	}
	public static void restoreTransactions() => Debug.Log("billing: nothing to restore");
}

public static class AdMobAndroid
{
	public static void destroyBanner() => Debug.Log("ads: banner removed");
}

public static class FlurryAndroid
{
	/// <summary>
	/// This stub ignores the key and only logs. Unlike the real plugin, it starts no analytics
	/// session.
	/// </summary>
	public static void onStartSession(string apiKey) => Debug.Log("analytics: session started");
	public static void onEndSession() => Debug.Log("analytics: session ended");
}

public static class TapjoyAndroid
{
	public static void showOffers() => Debug.Log("offers: offer wall shown");
	public static void showFeaturedApp() => Debug.Log("offers: featured app shown");
}

// A plugin manager names its object after its own class and keeps it across scene loads.
public class PluginManager : MonoBehaviour
{
	void Awake()
	{
		gameObject.name = GetType().Name;
		DontDestroyOnLoad(gameObject);
	}
}

public class IABAndroidManager : PluginManager { }
public class AdMobAndroidManager : PluginManager { }
public class TapjoyAndroidManager : PluginManager { }
public class TapjoyScript : MonoBehaviour { }
public class Flurry : MonoBehaviour { }
