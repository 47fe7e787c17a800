/*
 * Receives the Java ImpressionListener callback for one native ad and forwards it to the C#
 * NativeAd. AndroidJavaProxy dispatches onLoggingImpression by name, and the call may arrive on a
 * thread other than Unity's. For that reason the event is posted through executeOnMainThread
 * before NativeAdWillLogImpression is raised.
 */
using UnityEngine;

namespace AudienceNetwork
{
    internal class NativeAdBridgeImpressionListenerProxy : AndroidJavaProxy
    {
        private NativeAd nativeAd;
        private AndroidJavaObject bridgedNativeAd;

        public NativeAdBridgeImpressionListenerProxy(NativeAd nativeAd, AndroidJavaObject bridgedNativeAd) : base(javaInterface: "com.facebook.ads.ImpressionListener")
        {
            this.nativeAd = nativeAd;
            this.bridgedNativeAd = bridgedNativeAd;
        }

        void onLoggingImpression(AndroidJavaObject ad)
        {
            nativeAd.executeOnMainThread(() =>
            {
                // The null check runs when the posted action executes, so a handler removed before
                // then is not called.
                if (nativeAd.NativeAdWillLogImpression != null)
                {
                    nativeAd.NativeAdWillLogImpression();
                }
            });
        }
    }
}
