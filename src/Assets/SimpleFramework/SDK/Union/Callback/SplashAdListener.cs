/*
 * Splash ad load callbacks: one gets an error code and message, the other the loaded SplashAd.
 */
using UnityEngine;

namespace ByteDance.Union
{
    public interface ISplashAdListener
    {
        void OnError(int code, string message);

        void OnSplashAdLoad(SplashAd ad);
    }
}
