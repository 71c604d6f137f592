using UnityEngine;

/// <summary>
/// Singleton bridge to the Java ad plugin. Only the first instance survives scene loads and sets
/// Instance.
/// </summary>
internal class ADVT : MonoBehaviour
{
		public static ADVT Instance;
		public enum Pos
		{
			Top,
			Bottom,
		}
	
		public Pos position = Pos.Top;

		public string slot = "1";

		public string slotFullScreen = "full_screen";

		public string adurl = "http://203.0.113.20/ads_android.php";
	
		public bool isBannerEnabled = true;
	
		public class Constants
		{
				public static readonly int TOP = 2;
		
				public static readonly int BOTTOM = 1;

				public static readonly int DIALOG_FRAGMENT = 1;

				public static readonly int FULLSCREEN = 2;
	
				public static readonly int DIALOG = 3;
	
				public static readonly int DIALOG_WITHOUT_XML = 4;
		
				public static readonly int TREAD = 1;

				public static readonly int SERVICE = 2;
		}
	
	
		/// <summary>
		/// Wraps a Java params object built from the ad URL, slot name and current activity. Incr
		/// does nothing off Android.
		/// </summary>
		public class BannerParamsWraper
		{
				private AndroidJavaObject javaObject;
		
				public BannerParamsWraper (string adurl, string app)
				{
						this.javaObject = new AndroidJavaObject ("com.elrenor.ads.BanerParams", adurl, app, ADVT.getCurrentActivity ());
				}
		
				public AndroidJavaObject JavaObject {
						get {
								return this.javaObject;
						}
				}
		
				public override string ToString ()
				{
						return JavaObject.Call<string> ("toString", new object[0]);
				}
		
				public void Incr ()
				{
						if (Application.platform != RuntimePlatform.Android) {
								return;
						}
						this.JavaObject.Call ("Incriment");
				}
	
		}
		
		private AndroidJavaObject advt;
		
		
		void Awake ()
		{
				// A second copy, such as one from reloading the scene that holds this object, is
				// destroyed at once so Instance keeps pointing at the first.
				if (ADVT.Instance != null) {
						DestroyImmediate (this.gameObject);
						return;
				}
				DontDestroyOnLoad (this.gameObject);
				ADVT.Instance = this;
		}
	
		// Use this for initialization
		void Start ()
		{
				// Off Android no Java object is created, so advt stays null and OnDestroy skips
				// the plugin call.
				if (Application.platform != RuntimePlatform.Android) {
						return;
				}
				advt = new AndroidJavaObject ("com.elrenor.ads.ADVT",
			                         ADVT.getCurrentActivity ());
		
		
		
				if (isBannerEnabled) {
						// The position maps to the plugin codes: Top sends 2 and Bottom sends 1.
						advt.CallStatic<AndroidJavaObject> ("showBanner", adurl, slot, getCurrentActivity (), this.position != Pos.Top ? Constants.BOTTOM : Constants.TOP);
				}
		}
	
		void OnDestroy ()
		{
				if (advt != null) {
						advt.CallStatic ("Destroy");
				}
		}
	
		private static AndroidJavaObject getCurrentActivity ()
		{
				// The activity is read on every call, so the one current at call time is passed.
				AndroidJavaClass player = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject activity = player.GetStatic<AndroidJavaObject> ("currentActivity");
				return activity;
		}
		
	
		/**
		 * Full screen ad method. 
		 * This method returns "false" when ad is not available for display.
		 * To display scheduled ad you can use FullScreen class wrapper. This wrapper handles when
		 * interstitial content is not available and when activity is not available for showing ads. (Alert dialog issue).
		 */
		public bool ShowFullScreenStatic (string content)
		{
				if (Application.platform != RuntimePlatform.Android) {
						// Off Android this reports success without showing anything.
						return true;
				}
		
				AndroidJavaClass adClass = new AndroidJavaClass ("com.elrenor.ads.ADVT");
				return adClass.CallStatic<bool> ("UnityShowFullScreen", ADVT.getCurrentActivity (), content);
		}
	
		/**
		 * Method returns interstitial content for the first time.
		 * It tries to get content from server if isn't available from local cache.
		 * 
		 * To display scheduled ad you can use FullScreen class wrapper. This wrapper handles when
		 * interstitial content is not available and when activity is not available for showing ads. (Alert dialog issue)
		 */
		public string GetIntegstitialContent (ADVT.BannerParamsWraper bpw)
		{
				if (Application.platform != RuntimePlatform.Android) {
						// Off Android an empty string is returned, which FullScreen treats as no
						// content.
						return string.Empty;
				}
		
				AndroidJavaClass adClass = new AndroidJavaClass ("com.elrenor.ads.ADVT");
				return adClass.CallStatic<string> ("UnityGetIntegstitialContent", bpw.JavaObject);
		}
		
		/**
		 * Creates full screen params.
		 */
		public BannerParamsWraper CreateFullScreenParams ()
		{
				// Full-screen params use slotFullScreen rather than the banner slot.
				return new BannerParamsWraper (adurl, slotFullScreen);
		}
}
