// Stand-in for the ads SDK: an ad service is not rebuilt. Sessions start, ads cache, and an ad
// "shown" is at once reported hidden, as a user closing it; no ad is ever fetched or drawn.
using System;
using UnityEngine;

namespace Unity
{
    [AttributeUsage(AttributeTargets.Class)]
    public class AppIdentificationAttribute : Attribute
    {
        public string appId { get; set; }
        public string appSignature { get; set; }
    }

    public static class CloudConstants
    {
        public const string kVersion = "stand-in";
    }
}

namespace Unity.Ads
{
    public static class Interstitial
    {
        public static Action onStartSessionSuccess;
        public static Action<Exception> onStartSessionError;
        public static Action<string> onCacheInterstitialSuccess;
        public static Action<Exception> onCacheInterstitialError;
        public static Action<string> onShowInterstitialSuccess;
        public static Action<Exception> onShowInterstitialError;
        public static Action<string> onHideInterstitialSuccess;
        public static Action<Exception> onHideInterstitialError;

        public static void StartSession()
        {
            if (onStartSessionSuccess != null) onStartSessionSuccess();
        }

        public static void Cache(string location)
        {
            if (onCacheInterstitialSuccess != null) onCacheInterstitialSuccess(location);
        }

        public static void Show()
        {
            Show("default");
        }

        public static void Show(string location)
        {
            if (onShowInterstitialSuccess != null) onShowInterstitialSuccess(location);
            if (onHideInterstitialSuccess != null) onHideInterstitialSuccess(location);
        }
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static int availableCount { get; private set; }

        /// <summary>After this one placeholder ad is available.</summary>
        public static void Initialize(string appId, string appSignature)
        {
            availableCount = 1;
        }

        public static void Show()
        {
            Debug.Log("Advertisement shown");
            availableCount--;
        }
    }
}
