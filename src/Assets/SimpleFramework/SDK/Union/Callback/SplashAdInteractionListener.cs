/*
 * Splash ad events: click and show take an int, while skip and time-over take nothing.
 */
using UnityEngine;

namespace ByteDance.Union
{
    public interface ISplashAdInteractionListener
    {
        void OnAdClicked(int var2);

        void OnAdShow(int var2);

        void OnAdSkip();

        void OnAdTimeOver();
    }
}
