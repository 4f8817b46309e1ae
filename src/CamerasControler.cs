/*
 * Drives the main screen. Each panel opens or closes through changePanel, which fades the fader
 * image up to opaque, switches the panel while it is covered, then fades back out over later
 * Update ticks. Pro status comes from buying good 0 or from a rewarded video watched within the
 * last 24 hours, stored as six PlayerPrefs ints. checkButtons refreshes the pro-dependent buttons
 * after start, resume, purchases, videos and panel changes. The back key closes the first open
 * panel; with none open it warns once and quits on a second press within a second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Soomla.Store;
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.Advertisements;
using Soomla;

public class CamerasControler : MonoBehaviour {

	/// <summary>
	/// Prefix of the six PlayerPrefs keys holding the local time of the last rewarded video;
	/// videoSucces writes them and isPro reads them back.
	/// </summary>
	private string videoKey = "video_key";
	public static CamerasControler Instance;
	public GameObject chooseBut;
	public GameObject calibrationBut;
	public GameObject foreverBut;
	public GameObject pack;
	public GameObject savePack;
	public GameObject clipboard;
	public GameObject restoreBut;
	public GameObject settings;
	public GameObject adCanvas;
	public GameObject exitButton;
	public MyAdExitButton button;
	public Animation Alert;
	public Image fader;
	[HideInInspector]public bool lastPro;
	private float fadeStart = 0.01f;
	private float fadeStop = 0.01f;
	private float fadeSpeed = 8f;
	/// <summary>
	/// Seconds left during which another back press counts as the second one; Update resets
	/// exitCount when it runs out.
	/// </summary>
	private float exitBuf;
	private int exitCount;
	private float fadeBuf;
	private bool isFading;
	private bool upFading;
	private bool toShow;
	/// <summary>
	/// Target of the fade in progress. A changePanel call made before the fade reaches opaque
	/// replaces it, so the earlier panel is never switched.
	/// </summary>
	private GameObject panelObj;
	public bool isAndroid;

	private static string appStoreLink = "https://apps.example/app/level";
	private static string googlePlayLink = "https://play.example/store/apps/details?id=com.example.level";
	private static string youtubeLink = "https://video.example/level";

	void Awake(){
		Instance = this;
	}
	// Use this for initialization
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		InAppManager.Instance.OnBuy += purchaseSucces;
		checkButtons();
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			restoreBut.SetActive(false);
		}
	}
	void OnApplicationPause(bool pauseStatus) {
		// Runs on both pause and resume, and rechecks pro status 0.1 s later.
		StartCoroutine(delayCheck());
	}
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.JoystickButton1)){
			checkBacks();
		}
		exitBuf -= Time.deltaTime;
		if(exitBuf < 0){
			clearExit();
		}
		panelChangingTick();
	}
	private IEnumerator delayCheck(){
		yield return new WaitForSeconds(0.1f);
		checkButtons();
	}
	public void forever(){
		InAppManager.Instance.tryBuy(0);
	}
	public void purchaseSucces(){
		checkButtons();
	}
	public void today(){
		AddsControler.Instance.watchVideo();
	}
	public void videoSucces(){
		DateTime theDate = DateTime.Now;
		PlayerPrefs.SetInt(videoKey+"y",theDate.Year);
		PlayerPrefs.SetInt(videoKey+"m",theDate.Month);
		PlayerPrefs.SetInt(videoKey+"d",theDate.Day);
		PlayerPrefs.SetInt(videoKey+"h",theDate.Hour);
		PlayerPrefs.SetInt(videoKey+"min",theDate.Minute);
		PlayerPrefs.SetInt(videoKey+"s",theDate.Second);
		checkButtons();
		GoogleMobileAd.LoadInterstitialAd();
	}
	private void clearExit(){
		exitBuf = 0;
		exitCount = 0;
	}
	/// <summary>
	/// Panels are checked in this fixed order and only the first open one is closed; closing resets
	/// the count, so it never leads to quitting. With none open, a press at 0 s plays the alert, a
	/// press at 0.5 s quits, and a press at 1.2 s counts as the first again.
	/// </summary>
	private void checkBacks(){
		exitCount++;
		exitBuf = 1f;
		if(pack.activeSelf){
			back();
			clearExit();
		}
		else if(clipboard.activeSelf){
			closeClipboard();
			clearExit();
		}
		else if(savePack.activeSelf){
			cancelSaving();
			clearExit();
		}
		else if(settings.activeSelf){
			closeSettings();
			clearExit();
		}
		if(exitCount > 1){
			Debug.Log("EXIT APP");
			Application.Quit();
		}
		if(exitCount == 1){
			Alert.Play("AddAlertExit");
		}
	}
	public void calibration(){
		changePanel(pack,true);
	}
	public void back(){
		changePanel(pack,false);
	}
	public void openSavePanel(){
		changePanel(savePack,true);
	}
	public void openClipBoard(){
		changePanel(clipboard,true);
	}
	public void closeClipboard(){
		changePanel(clipboard,false);
	}
	public void cancelSaving(){
		changePanel(savePack,false);
	}
	public void acceptSave(){
		SaveManager.Instance.save();
		changePanel(savePack,false);
	}
	public void openSettings(){
		changePanel(settings,true);
	}
	public void closeSettings(){
		changePanel(settings,false);
	}
	public void showAd(){
		changePanel(adCanvas,true);
	}
	public void closeAd(){
		changePanel(adCanvas,false);
	}
	public void onExitButton(){
		checkBacks();
	}
	private void showPanel(){
		// For the calibration pack the button is hidden first. After activation the tutorial
		// starts and checkButtons runs, which leaves calibrationBut off while pack is active.
		if(panelObj == pack){
			calibrationBut.SetActive(false);
		}
		panelObj.SetActive(true);
		if(panelObj == pack){
			CalibrationTutorial.Instance.Init();
			checkButtons();
		}
		if(panelObj == savePack){
			SaveManager.Instance.setPaper();
		}
		if(panelObj == settings){
			Settings.Instance.onEnable();
		}
		if(panelObj == adCanvas){
			button.setButton();
		}
	}
	private void hidePanel(){
		panelObj.SetActive(false);
		// Closing pack or settings refreshes the buttons; closing the ad canvas ends the
		// interstitial.
		if(panelObj == pack){
			checkButtons();
		}
		if(panelObj == settings){
			checkButtons();
		}
		if(panelObj == adCanvas){
			AddsControler.Instance.endInterstitial();
		}
	}
	public void restore(){
		InAppManager.Instance.restore();
	}
	public void changePanel(GameObject panel, bool active){
		isFading = true;
		upFading = true;
		toShow = active;
		panelObj = panel;
		fadeBuf = fadeStart;
		fader.gameObject.SetActive(true);
		setFadeColor();
	}
	private void panelChangingTick(){
		if(!isFading)
			return;
		if(upFading){
			fadeBuf += Time.deltaTime*fadeSpeed;
			setFadeColor();
			// The panel switches only once the fader is fully opaque, so the change happens while
			// it is covered. At 60 fps each frame adds about 0.133, so alpha reaches 1 after 8
			// frames.
			if(fadeBuf >= 1f){
				if(toShow)
					showPanel();
				else 
					hidePanel();
				upFading = false;
			}
		}
		else{
			fadeBuf -= Time.deltaTime*fadeSpeed;
			setFadeColor();
			if(fadeBuf < fadeStop){
				isFading = false;
				fader.gameObject.SetActive(false);
			}
		}
	}
	private void setFadeColor(){
		Color c = fader.color;
		c.a = fadeBuf;
		fader.color = c;
	}
	public void Rate ()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer || isAndroid){
			Application.OpenURL("market://details?id=com.example.level");
		}else{
			Application.OpenURL(appStoreLink);
		}
	}

	public void ShareG(){
		if(Application.platform == RuntimePlatform.IPhonePlayer || isAndroid){
			Application.OpenURL("https://plus.google.com/share?url=" + youtubeLink);
		}else{
			Application.OpenURL("https://plus.google.com/share?url=" + youtubeLink);
		}
	}

	public void ShareF(){
		if(Application.platform == RuntimePlatform.IPhonePlayer || isAndroid){
			Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=" + youtubeLink);
		}else{
			Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=" + youtubeLink);
		}
	}
	public void ShareT(){
		if(Application.platform == RuntimePlatform.IPhonePlayer || isAndroid){
			Application.OpenURL("https://twitter.com/intent/tweet?text=Check%20out%20this%20Spirit%20Level%20on%20iOS%20and%20Android%0A" + youtubeLink);
		}else{
			Application.OpenURL("https://twitter.com/intent/tweet?text=Check%20out%20this%20Spirit%20Level%20on%20iOS%20and%20Android%0A" + youtubeLink);
		}
	}
	private void checkButtons(){
		if(isPro()){
			chooseBut.SetActive(false);
			// Buttons under the calibration pack are left alone while it is open; checkButtons
			// runs again when it closes. The forever button is still offered to users who are pro
			// only through a video.
			if(!pack.gameObject.activeSelf){
				calibrationBut.SetActive(true);
				SecondButton.Instance.checkButton();
				foreverBut.SetActive(!InAppManager.Instance.isInAppPurchased(0));
			}
		}else{
			if(!pack.gameObject.activeSelf){
				if(calibrationBut.activeInHierarchy){
					calibrationBut.SetActive(false);
					chooseBut.SetActive(true);
				}else if(!chooseBut.activeSelf){
					chooseBut.SetActive(true);
				}
			}
		}
		// With soft Android buttons, an on-screen exit button that also calls checkBacks is shown
		// only while pack is closed.
		if(AndroidButtonsType.isSoft()){
			exitButton.SetActive(!pack.gameObject.activeSelf);
		}
		Settings.Instance.checkSeceond();
	}
	public bool isPro(){
		if(InAppManager.Instance.isInAppPurchased(0)){
			lastPro = true;
			return true;
		}
		// When no keys are stored, the fallback values build a long-past time, so with no purchase
		// and no video the result is false.
		DateTime last = DateTime.Now;
		DateTime theDate = new DateTime(
			PlayerPrefs.GetInt(videoKey+"y",2016),
			PlayerPrefs.GetInt(videoKey+"m",1),
			PlayerPrefs.GetInt(videoKey+"d",1),
			PlayerPrefs.GetInt(videoKey+"h",1),
			PlayerPrefs.GetInt(videoKey+"min",1),
			PlayerPrefs.GetInt(videoKey+"s",1)
		);
		float dif = (float)(last - theDate).TotalHours;
		// The window is -1 to 24 hours. A video at 10:00 checked at 09:30 the next day gives 23.5
		// and counts; at 10:30 it gives 24.5 and does not. A stored time up to an hour ahead of
		// now still counts.
		if(dif > -1 && dif < 24){
			lastPro = true;
			return true;
		}
		lastPro = false;
		return false;
	}
}
