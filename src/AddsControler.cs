/*
 * Drives interstitial ads through GoogleMobileAd. It initializes the plugin, requests an ad
 * shortly after start and on each resume, and tracks loading and failure through the plugin's
 * callbacks. watchVideo shows a ready ad. Otherwise it plays an alert while a load is pending, or
 * falls back to CamerasControler.showAd after a failed load. Closing the ad reports success to
 * CamerasControler.
 */
using UnityEngine;
using System.Collections;

public class AddsControler : MonoBehaviour
{
    public static AddsControler Instance;

    public Animation[] alerts;
    bool isLoading;
    bool loadFail;

    void Awake()
    {
        Instance = this;
    }


    // Use this for initialization
    void  Start()
    {
        GoogleMobileAd.Init();
        TestDeviceRegisterer.Register();
        // The request runs after a 0.1 s wait, by which time the handlers below are already
        // subscribed.
        StartCoroutine(loadInterstitial(0.1f));		
		GoogleMobileAd.OnInterstitialClosed += endInterstitial;
        GoogleMobileAd.OnInterstitialLoaded += onLoad;
        GoogleMobileAd.OnInterstitialFailedLoading += onFailedLoad;
    }


    void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus)
            StartCoroutine(loadInterstitial(0.1f));
    }
    
	public void watchVideo()
    {
        if (GoogleMobileAd.IsInterstitialReady)
        {
            GoogleMobileAd.ShowInterstitialAd();
        }
        else
        {
            // If no load is pending and none has failed, the call does nothing.
            if (isLoading)
                alerts[0].Play();
            else if (loadFail)
                CamerasControler.Instance.showAd();
            
        }
    }
    public void endInterstitial()
    {
        CamerasControler.Instance.videoSucces();
    }


    IEnumerator loadInterstitial(float delay)
    {
        yield return new WaitForSeconds(delay);
        // The request is skipped when the plugin is not initialized, an ad is already ready, or a
        // load is in progress, so repeated resumes do not stack requests.
        if (GoogleMobileAd.IsInited && !GoogleMobileAd.IsInterstitialReady && !isLoading)
        {
            GoogleMobileAd.LoadInterstitialAd();
            Debug.Log("LOADING ADD");
            isLoading = true;
        }
    }

    public void onLoad()
    {
        // Only the pending flag is cleared here; loadFail keeps whatever value it had.
        isLoading = false;

    }
    public void onFailedLoad()
    {
        isLoading = false;
        loadFail = true;
        Debug.Log("FAILED LOAD ADD");

    }
}
