// Stand-in for the platform SDK's ad control (Privonex.Ads): the ad service is not rebuilt, so
// the control loads no ad and never reports itself complete.
using System;
using System.Windows.Controls;

namespace Privonex.Ads
{
    public enum EAdCategory
    {
        AdvancedAd
    }

    public enum EAdType
    {
        Pop
    }

    public class RollAdsControl : UserControl
    {
        public EAdCategory AdCategory { get; set; }

        public EAdType AdType { get; set; }

        /// <summary> Called when the shown ad is clicked. </summary>
        public Action AdClickCallback { get; set; }

        /// <summary> True once an ad has loaded. </summary>
        public bool IsComplete { get; private set; }
    }
}
