using UnityEngine;

using System.Xml.Serialization;

public class AdsManager : MonoBehaviour
{

		public static Ads.WebBasedAdsServer _webBasedAdsServer;


		void Awake ()
		{
				DontDestroyOnLoad (this.gameObject);
		}

		void Start ()
		{
				// The server is created only when no-ads has not been purchased. Otherwise
				// _webBasedAdsServer stays null, and showBanner depends on it.
				if (AdsStatusChecker.isNoAdsPurchased == false) {
						//initialize custom ad server
						_webBasedAdsServer = new Ads.WebBasedAdsServer ("marbles", "http://203.0.113.10:8080/ad-server/android", 30000);


						//initialize and show ads
						showBanner ();
				}
		}
		public static void showBanner ()
		{
				_webBasedAdsServer.ShowBanner ();
		}
		
}
