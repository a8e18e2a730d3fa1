// Stand-in for the ad kit's request, size and event arguments; the ad service is not rebuilt.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdRequest
    {
        /// <summary>Takes the targeting the game asks for; no ads are served, so nothing is sent.</summary>
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) { return this; }
            public Builder AddKeyword(string keyword) { return this; }
            public Builder SetGender(Gender gender) { return this; }
            public Builder SetBirthday(DateTime birthday) { return this; }
            public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment) { return this; }
            public Builder AddExtra(string key, string value) { return this; }
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }
}
