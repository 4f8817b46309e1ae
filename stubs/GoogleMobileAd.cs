// Stand-in for the Google Mobile Ad plugin, written here from AddsControler's calls (it is not the
// plugin's code). There is no ad network: a load is answered on a later frame, and it fails unless a
// test gives the network a fill; a shown ad is closed on a later frame.
using System;
using UnityEngine;

public static class GoogleMobileAd
{
    /// <summary>
    /// Set by a test: the network has an ad to give.
    /// </summary>
    public static bool fill;
    public static bool IsInited;
    public static bool IsInterstitialReady;
    public static Action OnInterstitialLoaded, OnInterstitialFailedLoading, OnInterstitialClosed;

    public static void Init()
    {
        IsInited = true;
    }

    public static void AddTestDevices(string[] deviceIds) { }

    public static void LoadInterstitialAd()
    {
        Answer(() =>
        {
            IsInterstitialReady = fill;
            Action report = fill ? OnInterstitialLoaded : OnInterstitialFailedLoading;
            if (report != null)
                report();
        });
    }

    public static void ShowInterstitialAd()
    {
        if (!IsInterstitialReady)
            return;
        IsInterstitialReady = false;
        Answer(() =>
        {
            if (OnInterstitialClosed != null)
                OnInterstitialClosed();
        });
    }

    static void Answer(Action answer)
    {
        new GameObject("GoogleMobileAd").AddComponent<Network>().answer = answer;
    }

    /// <summary>
    /// The network's answer, given after a delay as a real network's would be.
    /// </summary>
    class Network : MonoBehaviour
    {
        public Action answer;
        float delay = 2;

        void Update()
        {
            delay -= Time.deltaTime;
            if (delay > 0)
                return;
            DestroyImmediate(gameObject);
            answer();
        }
    }
}
