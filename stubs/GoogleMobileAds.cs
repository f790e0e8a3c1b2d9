// Stand-in for the Google Mobile Ads plug-in types that src/GoogleMobileAds/Common names; no ads.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest { }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }
}
