// Stand-in for the web ad service's client: prints what it would show; opens no connection.
using System;

namespace Ads
{
    public class WebBasedAdsServer
    {
        readonly string app;

        public WebBasedAdsServer(string app, string serverUrl, int refreshMilliseconds)
        {
            this.app = app;
            Console.WriteLine("web ads: " + app + " client made, refresh every " + refreshMilliseconds + " ms");
        }

        public void ShowBanner() { Console.WriteLine("web ads: " + app + " banner shown"); }
        public void DestroyAd() { Console.WriteLine("web ads: " + app + " banner removed"); }
    }
}
