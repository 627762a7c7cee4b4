/*
 * Draw feed ad load callbacks: OnError gets a code and message, and OnDrawFeedAdLoad gets an IList
 * of DrawFeedAd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ByteDance.Union
{
    public interface IDrawFeedAdListener
    {
        void OnError(int code, string message);

        void OnDrawFeedAdLoad(IList<DrawFeedAd> ads);
    }
}
