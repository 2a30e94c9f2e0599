// Stand-in for the Chartboost SDK's Chartboost class (ads): caching an ad makes it ready, and
// showing a ready ad raises its display and close events at once; no ad stays on screen.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public static class Chartboost
    {
#pragma warning disable 0067 // raised by the real SDK for clicks and start-up, which never happen here
        public static event Action<bool> didInitialize;
        public static event Action<CBLocation> didClickInterstitial;
        public static event Action<CBLocation, CBClickError> didFailToRecordClick;
        public static event Action<CBLocation> didClickRewardedVideo;
        public static event Action didPauseClickForConfirmation;
#pragma warning restore 0067

        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
        public static event Action<CBLocation> didCacheInterstitial;
        public static event Func<CBLocation, bool> shouldDisplayInterstitial;
        public static event Action<CBLocation> didDisplayInterstitial;
        public static event Action<CBLocation> didCloseInterstitial;
        public static event Action<CBLocation> didDismissInterstitial;

        public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
        public static event Action<CBLocation> didCacheRewardedVideo;
        public static event Func<CBLocation, bool> shouldDisplayRewardedVideo;
        public static event Action<CBLocation> willDisplayVideo;
        public static event Action<CBLocation> didDisplayRewardedVideo;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;
        public static event Action<CBLocation> didCloseRewardedVideo;
        public static event Action<CBLocation> didDismissRewardedVideo;

        static readonly HashSet<CBLocation> readyInterstitials = new HashSet<CBLocation>();
        static bool autoCache;

        /// <summary>
        /// When on, an ad shown is cached again at once.
        /// </summary>
        public static void setAutoCacheAds(bool autoCacheAds)
        {
            autoCache = autoCacheAds;
        }

        /// <summary>
        /// Always false: a shown ad closes at once.
        /// </summary>
        public static bool isAnyViewVisible()
        {
            return false;
        }

        public static void cacheInterstitial(CBLocation location)
        {
            Debug.Log("Chartboost: interstitial cached at " + location);
            readyInterstitials.Add(location);
            if (didCacheInterstitial != null)
            {
                didCacheInterstitial(location);
            }
        }

        public static bool hasInterstitial(CBLocation location)
        {
            return readyInterstitials.Contains(location);
        }

        /// <summary>
        /// A ready ad is shown, unless shouldDisplayInterstitial says no, and closed at once: it is
        /// used up, and cached again when auto-cache is on. An ad that is not ready fails with
        /// NoAdFound.
        /// </summary>
        public static void showInterstitial(CBLocation location)
        {
            if (!readyInterstitials.Contains(location))
            {
                Debug.Log("Chartboost: no interstitial ready at " + location);
                if (didFailToLoadInterstitial != null)
                {
                    didFailToLoadInterstitial(location, CBImpressionError.NoAdFound);
                }
                return;
            }
            if (shouldDisplayInterstitial != null && !shouldDisplayInterstitial(location))
            {
                return;
            }

            readyInterstitials.Remove(location);
            Debug.Log("Chartboost: interstitial shown and closed at " + location);
            if (didDisplayInterstitial != null)
            {
                didDisplayInterstitial(location);
            }
            if (didCloseInterstitial != null)
            {
                didCloseInterstitial(location);
            }
            if (didDismissInterstitial != null)
            {
                didDismissInterstitial(location);
            }
            if (autoCache)
            {
                cacheInterstitial(location);
            }
        }

        public static void cacheRewardedVideo(CBLocation location)
        {
            Debug.Log("Chartboost: rewarded video cached at " + location);
            if (didCacheRewardedVideo != null)
            {
                didCacheRewardedVideo(location);
            }
        }

        /// <summary>
        /// For tests, which share one process: forgets every cached ad, the auto-cache setting and
        /// every subscriber.
        /// </summary>
        public static void Reset()
        {
            readyInterstitials.Clear();
            autoCache = false;
            didInitialize = null;
            didClickInterstitial = null;
            didFailToRecordClick = null;
            didClickRewardedVideo = null;
            didPauseClickForConfirmation = null;
            didFailToLoadInterstitial = null;
            didCacheInterstitial = null;
            shouldDisplayInterstitial = null;
            didDisplayInterstitial = null;
            didCloseInterstitial = null;
            didDismissInterstitial = null;
            didFailToLoadRewardedVideo = null;
            didCacheRewardedVideo = null;
            shouldDisplayRewardedVideo = null;
            willDisplayVideo = null;
            didDisplayRewardedVideo = null;
            didCompleteRewardedVideo = null;
            didCloseRewardedVideo = null;
            didDismissRewardedVideo = null;
        }
    }
}
