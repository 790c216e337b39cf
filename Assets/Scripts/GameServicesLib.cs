/*
 * Gathers the game's online services in one singleton component: Play Games leaderboards, OpenIAB
 * purchases, AdMob interstitials, Supersonic rewarded video, posting to FB, a server-driven promo
 * config and page-view hits sent to Google Analytics. Init starts checkInternetConnection, which
 * probes a server for two seconds, sets HasNetworkConnection and, on success with initOnStart set,
 * calls InitAll to run each Init method whose enable flag is on. Most public entry points return
 * early when offline or before their service reports ready. Pending flags (showRankConnectionMode,
 * postScoreToRankMode, initToPostFB, loginToPostFB, postToFacebookNow, postToNativeShare) let an
 * asynchronous callback resume the request that started it. Screenshots go through TakeScreenshot,
 * which renders a camera into a texture and hands the PNG bytes to FB.API or an Android share
 * intent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using storeEvents = OpenIABEventManager;
using store = OnePF.OpenIAB;
using storeAndroid = OnePF.OpenIAB_Android;
using storeIos = OnePF.OpenIAB_iOS;
using google = GoogleMobileAds.Api;

public class GameServicesLib : MonoSingleton<GameServicesLib> {

	/// <summary>
	/// These are the internal SKU names mapped in InitInAppPurchase and matched against
	/// purchase.Sku in GetProductPurchase; for the Android packs the same string is also the Google
	/// store product id.
	/// </summary>
	private const string SKU_NO_ADS = "no_ads";
	private const string SKU_PORSHE = "porshe";
	private const string SKU_PACK_A = "packa";
	private const string SKU_PACK_B = "packb";
	private const string SKU_PACK_C = "packc";

	/// <summary>
	/// Each flag gates its Init call in InitAll; enableAdMob and enableGoogleAnalytics are also
	/// checked inside the AdMob and LogPage methods, so clearing them disables those calls at
	/// runtime too.
	/// </summary>
	public bool enableGameServices;
	public bool enableInApp;
	public bool enableAdMob;
	public bool enablePersonalAds;
	public bool enableGoogleAnalytics;
	public bool enableFacebook;
	public bool enableSupersonicads;

	/// <summary>
	/// When false, nothing in this class calls InitAll, so no service starts on its own.
	/// </summary>
	public bool initOnStart = true;

	public string AndroidInterstitialUnityId;
	public string IOSInterstitialUnityId;

	LogoAnim _anim;

	/// <summary>
	/// When true, showLeaderBoard opens the list of all leaderboards and showLeaderBoardMulti opens
	/// the given id; when false, showLeaderBoard uses LEADERBOARD_ID and showLeaderBoardMulti does
	/// nothing for a signed-in user.
	/// </summary>
	public bool HasSeveralLeaderboad = false;
	public string LEADERBOARD_ID = "LEADERBOARD_ID_PLACEHOLDER";
	public List<string> LeaderBoardIds = new List<string>();

	// Use this for initialization
	public override void Init () {
		StartCoroutine("checkInternetConnection");

		// The Supersonic user id is a GUID made on first launch and saved, so every later launch
		// loads and reuses the same id for initRewardedVideo.
		if(!ES2.Exists("SupersonicUniqueUserId")){
			SupersonicUniqueUserId = System.Guid.NewGuid().ToString();
			ES2.Save(SupersonicUniqueUserId,"SupersonicUniqueUserId");
		}else{
			SupersonicUniqueUserId = ES2.Load<string>("SupersonicUniqueUserId");
		}
	}

	public void InitAll(){
		if(enableGameServices)InitGameServices();
		if(enableInApp)InitInAppPurchase();
		if(enableAdMob)InitAdMob();
		if(enableFacebook)InitFacebook ();
		if(enablePersonalAds)InitPersonalAds();
		if(enableGoogleAnalytics)InitGoogleAnalytics();
		if(enableSupersonicads)InitSupersonicads();
	}

	void Start () {
	}

	/// <summary>
	/// Coroutine that delays _anim.DelayedStart by two seconds.
	/// </summary>
	IEnumerator LoadData(){
		yield return new WaitForSeconds(2.0f);
		_anim.DelayedStart();
	}

	/// <summary>
	/// mWaitingForAuth stops a second Authenticate while one is pending; the two mode flags record
	/// what AuthComplete should resume; lastRankScore holds a score as "leaderboardId/score".
	/// </summary>
	bool mWaitingForAuth = false;
	bool showRankConnectionMode = false;
	bool postScoreToRankMode = false;
    string lastRankScore;

	/// <summary>
	/// Does nothing when a sign-in is already pending or the user is already authenticated;
	/// otherwise the result arrives later in AuthComplete.
	/// </summary>
	public void ConnectToGameService(){

		if(mWaitingForAuth){
			return;
		}
		if(!Social.localUser.authenticated){
			mWaitingForAuth = true;
			Social.localUser.Authenticate(AuthComplete);
		}
	}

	public void InitGameServices(){
		// Makes PlayGamesPlatform the Social.Active platform before signing in; the casts to
		// PlayGamesPlatform in the leaderboard methods depend on this having run.
		PlayGamesPlatform.Activate();
		ConnectToGameService();
	}

	/// <summary>
	/// The pending flag is cleared first so a new sign-in can start. The leaderboard opens only on
	/// success, but a pending score is resubmitted either way; submitScore then returns without
	/// posting if the user is still not authenticated, so that score is dropped.
	/// </summary>
	void AuthComplete(bool success){
		mWaitingForAuth = false;
		if(showRankConnectionMode){
			showRankConnectionMode = false;
			if(success)showLeaderBoard();
		}
		if(postScoreToRankMode){
			postScoreToRankMode = false;
			submitScore(lastRankScore);
		}
	}

	public void showLeaderBoardMulti(string leaderboardId){
		if(Social.localUser.authenticated){
			Debug.Log("authentified");
			if(HasSeveralLeaderboad){
				((PlayGamesPlatform) Social.Active).ShowLeaderboardUI(leaderboardId);
			}
		}else{
			Debug.Log("non ident");
			if(HasNetworkConnection){
				Debug.Log("Connection internet");
				showRankConnectionMode = true;
				ConnectToGameService();
			}
		}
	}

	/// <summary>
	/// When signed out and offline nothing happens and nothing is queued; when signed out and
	/// online the UI opens from AuthComplete after a successful sign-in.
	/// </summary>
	public void showLeaderBoard(){
		if(Social.localUser.authenticated){
			Debug.Log("authentified");
			if(HasSeveralLeaderboad){
				((PlayGamesPlatform) Social.Active).ShowLeaderboardUI();
			}else{
				((PlayGamesPlatform) Social.Active).ShowLeaderboardUI(LEADERBOARD_ID);
			}
		}else{
			Debug.Log("non ident");
			if(HasNetworkConnection){
				Debug.Log("Connection internet");
				showRankConnectionMode = true;
				ConnectToGameService();
			}
		}
	}


	/// <summary>
	/// Expects "leaderboardId/score": "board/1500" gives id "board" and score "1500". A string with
	/// no '/' makes parts[1] throw IndexOutOfRangeException.
	/// </summary>
	public void submitScore(string score){
		Debug.Log("submitScore");
		string[] parts = score.Split('/');
		submitScore(parts[0],parts[1]);
	}

	public void submitScore(string leaderboardId, string score){
		// Offline, the score is queued as "id/score" and a fresh probe is started; when that probe
		// succeeds, checkInternetConnection resubmits lastRankScore.
		if(!HasNetworkConnection){
            lastRankScore = leaderboardId + "/" + score;
            postScoreToRankMode = true;
			ReCheckConnection();
			return;
		}
		if(!Social.localUser.authenticated){
			return;
		}
		// long.Parse throws FormatException for non-numeric text such as "12.5".
		long intScore = long.Parse(score);
		Social.ReportScore(intScore, leaderboardId, (bool success) => {
			Debug.Log("Score Posted");
		});
	}

	/// <summary>
	/// Consumes every purchase the store reports, treating all products as consumables; no reward
	/// is granted here, only purchaseSucceededEvent calls GetProductPurchase.
	/// </summary>
	public void queryInventorySucceededEvent(OnePF.Inventory inventory) {
		Debug.Log("queryInventorySucceededEvent: " + inventory);
		
		if(inventory != null) {
			Debug.Log(inventory.ToString());
			
			List<OnePF.Purchase> purchases = inventory.GetAllPurchases();
			
			foreach (OnePF.Purchase p in purchases) {
				store.consumeProduct(p);
			}
		}
	}
	
	public void queryInventoryFailedEvent(string error) {
		Debug.Log("inventory fail : "+error);
	}

	/// <summary>
	/// Set only by billingSupportedEvent and cleared by billingNotSupportedEvent; Purchase refuses
	/// to run until it is true.
	/// </summary>
	bool _isInAppInitialized = false;

	public string appKeyBase64 = "GOOGLE_PLAY_PUBLIC_KEY_PLACEHOLDER";

	/// In-App Purchase ///
	private void InitInAppPurchase(){
		// Once billing has been confirmed, repeat calls such as those from PurchaseProcess stop
		// here.
		if(_isInAppInitialized)return;
		// iOS maps only no_ads and porshe, other platforms only the three packs, so each platform
		// can buy only its own mapped SKUs.
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			store.mapSku(SKU_NO_ADS, storeIos.STORE, "nameOfProductOnIOSStore");
			store.mapSku(SKU_PORSHE, storeIos.STORE, "nameOfProductOnIOSStore");
		}else{
			store.mapSku(SKU_PACK_A, storeAndroid.STORE_GOOGLE, SKU_PACK_A);
			store.mapSku(SKU_PACK_B, storeAndroid.STORE_GOOGLE, SKU_PACK_B);
			store.mapSku(SKU_PACK_C, storeAndroid.STORE_GOOGLE, SKU_PACK_C);
		}
		
		// Handlers are attached before store.init so the billing result can set
		// _isInAppInitialized.
		storeEvents.billingSupportedEvent += billingSupportedEvent;
		storeEvents.billingNotSupportedEvent +=  billingNotSupportedEvent;
		storeEvents.purchaseSucceededEvent += purchaseSucceededEvent;
		storeEvents.purchaseFailedEvent += purchaseFailedEvent;
		storeEvents.queryInventorySucceededEvent += queryInventorySucceededEvent;
		storeEvents.queryInventoryFailedEvent += queryInventoryFailedEvent;
		
		string googlePlayKey = appKeyBase64;
		
		// Timeouts are in milliseconds: 20 s for inventory checks, 10 s for store discovery.
		// Inventory is not checked at init, and stores are tried in the order Google, Amazon,
		// Yandex.
		var options = new OnePF.Options();
		options.checkInventoryTimeoutMs = 20000;
		options.discoveryTimeoutMs = 10000;
		options.checkInventory = false;
		options.verifyMode = OnePF.OptionsVerifyMode.VERIFY_ONLY_KNOWN;
		options.prefferedStoreNames = new [] { storeAndroid.STORE_GOOGLE, storeAndroid.STORE_AMAZON, storeAndroid.STORE_YANDEX };
		options.storeKeys = new Dictionary<string, string> {
			{storeAndroid.STORE_GOOGLE, googlePlayKey},
		};
		
		store.init(options);
	}

	public void Purchase(string productId){

		// Both checks return silently, so the caller gets no sign that nothing was bought.
		if(!HasNetworkConnection)return;
		if(!_isInAppInitialized)return;

		// The inventory query's success handler consumes any purchases still owned.
		store.queryInventory();
		Debug.Log("["+productId+"]");
		store.purchaseProduct(productId);
	}

	/// <summary>
	/// Turns a bought SKU into its reward: packa adds 10000, packb 25000, packc 75000 through
	/// GameManager.addMoney. no_ads and porshe only log, and unknown SKUs are ignored.
	/// </summary>
	public void GetProductPurchase(string productId)
	{
		switch(productId)
		{
		case SKU_PACK_A:
			Debug.Log("bought packa");
			GameManager.addMoney(10000);
			break;
		case SKU_PACK_B:
			Debug.Log("bought packb");
			GameManager.addMoney(25000);
			break;
		case SKU_PACK_C:
			Debug.Log("bought packc");
			GameManager.addMoney(75000);
			break;
		case SKU_NO_ADS:
			Debug.Log("Calling GlobalManager.instance.RemoveAds()");
			break;
		case SKU_PORSHE:
		{
			Debug.Log("Calling CarStockManager.instance.addCar(\"Car22\")");
			break;
		}
		default:
			break;
		}
	}

	/// <summary>
	/// On the first call billing is not yet confirmed, because billingSupportedEvent arrives
	/// asynchronously, so Purchase returns early; a later call, after confirmation, goes through.
	/// </summary>
	public void PurchaseProcess(string productId){
		InitInAppPurchase();
		Purchase(productId);
	}

	private void billingSupportedEvent(){
		_isInAppInitialized = true;
		Debug.Log("billingSupportedEvent");
	}

	private void billingNotSupportedEvent(string error){
		_isInAppInitialized = false;
		Debug.Log("billingNotSupportedEvent: " + error);
	}

	/// <summary>
	/// Logs the purchase, plays the cash sound and grants the reward, then consumes it so the same
	/// SKU can be bought again.
	/// </summary>
	private void purchaseSucceededEvent(OnePF.Purchase purchase){
		Debug.Log("purchaseSucceededEvent: " + purchase);
		LogPage("PurchaseSuccess: "+purchase.Sku);
		new WWW("http://games-portal.example/statsgames/log.php");
		GameManager.cashSound.Play();
		GetProductPurchase(purchase.Sku);
		store.consumeProduct(purchase);
	}
	
	/// <summary>
	/// Failures are only logged; nothing is retried.
	/// </summary>
	private void purchaseFailedEvent(int errorCode, string errorMessage){
		Debug.Log("purchaseFailedEvent: " + errorMessage);
	}


	/// AdMob ////
	GoogleMobileAds.Api.InterstitialAd _interstitialAd;
	
	public void InitAdMob(){

		if(!enableAdMob)return;
		// The probe started here cannot finish before the next line, so the check uses the result
		// of an earlier probe.
		StartCoroutine("checkInternetConnection");
		if(!HasNetworkConnection)return;

		// Any earlier interstitial is destroyed before a new one is built with the unit id for the
		// current platform.
		if(_interstitialAd!=null)_interstitialAd.Destroy();
		if(Application.platform == RuntimePlatform.Android){
			_interstitialAd= new google.InterstitialAd(AndroidInterstitialUnityId);
		}else if(Application.platform == RuntimePlatform.IPhonePlayer){
			_interstitialAd= new google.InterstitialAd(IOSInterstitialUnityId);
		}
		if(_interstitialAd!=null)Debug.Log("init : "+_interstitialAd.ToString());
	}

	/// <summary>
	/// Needs InitAdMob to have created _interstitialAd first; otherwise LoadAd throws
	/// NullReferenceException.
	/// </summary>
	public void PreloadBanner(){
		if(!enableAdMob)return;
		if(!HasNetworkConnection)return;
		GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
		_interstitialAd.LoadAd(request);

	}
	
	public void ShowBanner(){
		if(!enableAdMob)return;
		if(!HasNetworkConnection)return;
		// A no-op until the ad has finished loading.
		if(_interstitialAd.IsLoaded()){
			_interstitialAd.Show();
		}
	}
	
	public void DestroyBanner(){
		if(!enableAdMob)return;
		if(!HasNetworkConnection)return;
		// When offline the destroy is skipped, and after Destroy the field still holds the object.
		if(_interstitialAd!=null)_interstitialAd.Destroy();
	}
	
	IEnumerator PreloadBannerCoRoutine(){
		Debug.Log("okokokok");
		GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
		// The handler is attached before LoadAd so the loaded event cannot fire before anyone is
		// listening.
		_interstitialAd.AdLoaded+= HandleAdLoaded;
		_interstitialAd.LoadAd(request);
		yield return null;
	}

	private void HandleAdLoaded(object sender, System.EventArgs e){
		Debug.Log("Ad Loaded");
		// Detaches itself so later loads through PreloadBanner do not show the ad automatically.
		_interstitialAd.AdLoaded-= HandleAdLoaded;
		ShowBanner();
		Debug.Log("showing first banner");
	}
	
	/// <summary>
	/// Loads an interstitial and shows it as soon as it finishes loading, through HandleAdLoaded.
	/// </summary>
	public void LoadAndShowBanner(){
		if(!enableAdMob)return;
		Debug.Log("enable admob");
		if(!HasNetworkConnection)return;
		Debug.Log("has network connection");
		StartCoroutine("PreloadBannerCoRoutine");
	}

	/// Supersonic Video Ads //
	[HideInInspector]
	public bool supersonicVideoInit = false;
	/// <summary>
	/// Set by RVNoMoreOffers and never reset in this class, so afterwards every PlaySupersonicVideo
	/// call shows the notice instead of a video.
	/// </summary>
	public bool _noMoreOffers = false;

	public string SupersonicAppId = string.Empty;
	public string SupersonicUniqueUserId = string.Empty;
	GameObject NoMoreOffersRenderer;

	public void InitSupersonicads(){
		Debug.Log("Supersonic Init");
		// Stays false until RVInitSuccess fires, and PlaySupersonicVideo does nothing in the
		// meantime.
		supersonicVideoInit = false;		
		Supersonic.init();
		Supersonic.initRewardedVideo(SupersonicAppId,SupersonicUniqueUserId);
	}

	public void PlaySupersonicVideo(){
		if(supersonicVideoInit){
			if(!_noMoreOffers){
				LogPage("SupersonicAds Video");
				Supersonic.showRewardedVideo();

			}else{
				Debug.Log("no more offers");
				// Needs an object named NoMoreOffersText with a MeshRenderer in the scene; the
				// notice is hidden again after 2.5 s by DisableNoMoreOffers.
				NoMoreOffersRenderer = GameObject.Find("NoMoreOffersText");
				NoMoreOffersRenderer.GetComponent<MeshRenderer>().enabled = true;
				Invoke("DisableNoMoreOffers",2.5f);
			}
		}
	}

	void OnEnable() {
		// Subscriptions follow the component's enabled state, so the static events keep no
		// handlers after it is disabled or destroyed, and events raised while it is disabled are
		// missed.
		SupersonicEvents.onRVInitSuccessEvent += RVInitSuccess;
		SupersonicEvents.onRVInitFailEvent += RVInitFail;
		SupersonicEvents.onRVNoMoreOffersEvent += RVNoMoreOffers;
		SupersonicEvents.onRVAdCreditedEvent += RVAdCredited;
		SupersonicEvents.onRVDidCloseEvent += RVDidClose;
		SupersonicEvents.onRVShowFailEvent += RVShowFail;
		SupersonicEvents.onRVWillOpenEvent += RVWillOpen;
	}

	void OnDisable() {
		SupersonicEvents.onRVInitSuccessEvent -= RVInitSuccess;
		SupersonicEvents.onRVInitFailEvent -= RVInitFail;
		SupersonicEvents.onRVNoMoreOffersEvent -= RVNoMoreOffers;
		SupersonicEvents.onRVAdCreditedEvent -= RVAdCredited;
		SupersonicEvents.onRVDidCloseEvent -= RVDidClose;
		SupersonicEvents.onRVShowFailEvent -= RVShowFail;
		SupersonicEvents.onRVWillOpenEvent -= RVWillOpen;
	}
	

	
	void RVInitSuccess(Dictionary<string, object> dict)
	{	
		Debug.Log("RVInitSuccess");
		supersonicVideoInit = true;
	}
	
	void RVInitFail(string description)
	{
		Debug.Log("RVInitFail " + description);
	}

	public void DisableNoMoreOffers(){
			// Uses the renderer found by PlaySupersonicVideo, so it must run after that method has
			// set NoMoreOffersRenderer.
			NoMoreOffersRenderer.GetComponent<MeshRenderer>().enabled = false;
	}
	
	void RVNoMoreOffers()
	{
		LogPage("Plus de pub dispo pour ce user");
		Debug.Log("RVNoMoreOffers");
		_noMoreOffers = true;
	}
	
	void RVAdCredited(int credits)
	{	LogPage("SupersonicAds video complet");
		// The reward is a fixed 10000 whatever credits the network reports; credits is only
		// logged.
		GameManager.addMoney(10000);
		GameManager.cashSound.Play();
		Debug.Log("Rewarded the user with " + credits + " Credits");
	}

	void RVShowFail(string description)
	{
		Debug.Log("RVShowFail " + description);
	}
	
	void RVWillOpen()
	{
	}
	
	void RVDidClose()
	{
	}
	

	/* FACEBOOK */
	private bool initToPostFB = false;
	/// <summary>
	/// The two flags chain a post through FB init, then login, then the post itself, each step
	/// resumed from its callback.
	/// </summary>
	private bool loginToPostFB = false;

	private void InitFacebook(){
		if (!FB.IsInitialized)
		{
			// Initialize the Facebook SDK
			FB.Init(OnInitComplete, OnHideUnity);
		}
	}

	public void ReCheckConnection(){
		// Clearing once lets checkInternetConnection run a full probe; otherwise it exits at once.
		once = false;
		StartCoroutine("checkInternetConnection");
	}

	private string lastMessageToPost = string.Empty;
	public void PostToFacebook(string message){

		// Offline, the message is dropped. While init or login is in progress only the last
		// message is kept in lastMessageToPost.
		if(!HasNetworkConnection)return;

		if(!FB.IsInitialized){
			lastMessageToPost = message;
			initToPostFB = true;
			InitFacebook();
			return;
		}
		else if(!FB.IsLoggedIn){
			lastMessageToPost = message;
			loginToPostFB = true;
			FBLogin();
			return;
		}

		StartCoroutine("PostToFacebookCoRoutine", message);
	}

	/// <summary>
	/// No network check happens here, and the share step in TakeScreenshot runs only on Android.
	/// </summary>
	public void PostWithNativeShare(string message){
		StartCoroutine("NativeShareCoRoutine", message);
	}

	IEnumerator PostToFacebookCoRoutine(string message){
		yield return new WaitForEndOfFrame();
		Camera screenCam = GameObject.Find("ScreenshotCam").GetComponent<Camera>();
		// Arguments go in one object[] because starting a coroutine by name passes a single
		// parameter; TakeScreenshot casts them in this exact order: width, height, camera,
		// message.
		object[] args = new object[]{(int)screenCam.pixelWidth,(int)screenCam.pixelHeight,screenCam,message};
		postToFacebookNow = true;
		StartCoroutine("TakeScreenshot", args);
		yield return 0;
	}

	IEnumerator NativeShareCoRoutine(string message){
		yield return new WaitForEndOfFrame();
		Camera screenCam = GameObject.Find("ScreenshotCam").GetComponent<Camera>();
		object[] args = new object[]{(int)screenCam.pixelWidth,(int)screenCam.pixelHeight,screenCam,message};
		postToNativeShare = true;
		StartCoroutine("TakeScreenshot", args);
		yield return 0;
	}

	void OnInitComplete()
	{
		Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
		// Only when init was started by PostToFacebook does it go on to login, with loginToPostFB
		// set so LoginCallback can finish the post.
		if(initToPostFB){
			initToPostFB = false;
			loginToPostFB = true;
			FBLogin();
		}
	}

	void OnHideUnity(bool isGameShown)
	{
		Debug.Log("Is game showing? " + isGameShown);
	}

	void FBLogin()
	{
		FB.Login("email,publish_actions", LoginCallback);
	}

	void LoginCallback(FBResult result)
	{
		// On error or cancel, loginToPostFB stays set, so the next successful login still posts
		// lastMessageToPost.
		if (result.Error != null)
			Debug.Log("Error Response:\n" + result.Error);
		else if (!FB.IsLoggedIn)
		{
			Debug.Log("Login cancelled by Player");
		}
		else
		{
			Debug.Log("Login was successful!");
			if(loginToPostFB){
				loginToPostFB = false;
				StartCoroutine("PostToFacebookCoRoutine",lastMessageToPost);
			}
		}
	}

	void PostToFBCallback(FBResult result)
	{
		// Reports the first of Error, Text and Texture that has content.
		if (!String.IsNullOrEmpty(result.Error))
		{
			Debug.Log("Error Response:\n" + result.Error);
		}else if (!String.IsNullOrEmpty(result.Text))
		{
			Debug.Log("Success Response:\n" + result.Text);
		}else if (result.Texture != null)
		{
			Debug.Log("Success Response: texture\n");
		}else{
			Debug.Log("Empty Response\n");
		}
	}

	/* Personal Ads */
	private bool isPersonalAdsInit = false;
	public void InitPersonalAds(){
		// isPersonalAdsInit is set only when the server answers, so a failed request leaves room
		// for a retry.
		if(isPersonalAdsInit) return;
		if(BtPromoObj == null){
			BtPromoObj = GameObject.Find("BtPromo");
		}
		StartCoroutine("GetDistantConfig");
	}

	public Component [] BtUis;
	public int GameID;
	public string AutoPromoMarketUrl = string.Empty;
	public string AutoPromoPicture = string.Empty;
	public string CurrentAdNetwork = string.Empty;
	public string ModeAgressif = string.Empty;
	public float Delayvar = 0;
	public bool HomeAd = false;
	public GameObject BtPromoObj;
	public string defaultAdNetwork = string.Empty;
	public string defaultMarketUrl = string.Empty;
	public Texture defaultTexture;
	public WWW loadedtexture;
	private MeshRenderer BtMoreMeshRender;
	[HideInInspector]
	public bool hasNetwork = true;
	[HideInInspector]
	public bool serverDataCompleted = false;

	private IEnumerator GetDistantConfig()
	{
		WWW www = new WWW(ServerPath + GameID);
		yield return www;
		if (www.error == null){
			hasNetwork = true;
			Debug.Log("J'air récupérer les data serveur");
			// The reply is split on "###" and needs at least 8 fields, with field 0 unused. For
			// example "x###market###pic###net###1###2.5###4###1" gives Delayvar 2.5, Frequence 4
			// and HomeAd true.
			string[] arr = www.text.Split(new string[] { "###" }, StringSplitOptions.None);
			isPersonalAdsInit = true;
			int index = 0;
			foreach(string field in arr){
				Debug.Log(index + " : " + field);
				index++;
			}
			if(arr.Length >= 8){
				serverDataCompleted=true;
				AutoPromoMarketUrl = arr[1];
				AutoPromoPicture = arr[2];
				CurrentAdNetwork = arr[3];
				ModeAgressif = arr[4];
				// Invariant culture makes "2.5" parse the same on devices whose locale uses a
				// decimal comma.
				Delayvar = float.Parse(arr[5], System.Globalization.CultureInfo.InvariantCulture);
				Frequence = int.Parse(arr[6]);
				// Any value other than "0" turns HomeAd on.
				HomeAd = arr[7] == "0"?false:true;
				GameManager.frequencePub = Frequence;
				Debug.Log("Frequence " + Frequence);
				StartCoroutine("loadDistantPromoPic");
			}else{
				serverDataCompleted = false;
				Debug.Log("Les datas récupérées sont incomplete : ");
				for(int i=0;i<arr.Length;i++){
					Debug.Log("data "+(i+1)+" : "+arr[i]);
				}
				// Incomplete data falls back to the inspector defaults and an ad frequency of 3.
				AutoPromoMarketUrl = defaultMarketUrl;
				HomeAd = false;
				CurrentAdNetwork = defaultAdNetwork;
				ModeAgressif = "0";
				GameManager.frequencePub = 3;
			}

			Debug.Log("Je suis en mode agressif ?"+ModeAgressif);

		}else{
			Debug.Log("Pas de réseau");
			Debug.Log("WWW Error: " + www.error);
			// On a request error GameManager.frequencePub, HomeAd and serverDataCompleted keep
			// their previous values.
			hasNetwork = false;
			AutoPromoMarketUrl = defaultMarketUrl;
			CurrentAdNetwork = defaultAdNetwork;
			ModeAgressif = "0";
			isPersonalAdsInit = false;
		}
	}
	
	private IEnumerator loadDistantPromoPic(){
		
		loadedtexture = new WWW( "http://"+AutoPromoPicture);
		
		Debug.Log("Loading assigné");
		yield return loadedtexture;
		if(loadedtexture.error != null ){
			Debug.Log("Erreur Chargement TEXTURE");
		}else{
			Debug.Log("texture Chargée");
			// On success the promo button is told to refresh via SendMessage, then a "Home" page
			// view is logged.
			if(BtPromoObj != null)BtPromoObj.SendMessage("UpdateBtPromo");
			LogPage("Home");
		}
	}

	public void LogPage(string title){
		if(!enableGoogleAnalytics)return;
		// Screen size and client id are filled lazily, so LogPage works even if
		// InitGoogleAnalytics was never called.
		if(screenRes == string.Empty || clientID == string.Empty){
			InitGoogleAnalytics();
		}
		// Only the title, product name and client id are URL-escaped; the other values are
		// inserted as they are.
		title = WWW.EscapeURL(title);
		string myUrl = "http://www.google-analytics.com/collect?v=1&ul=en-us&t=appview&sr=" + screenRes +
			"&an=" + WWW.EscapeURL(productName) +
			"&a=448166238&tid=" + androidTrackingCode +
			"&aid=" + bundleIdentifier +
			"&cid=" + WWW.EscapeURL(clientID) +
			"&_u=.sB&av=" + bundleVersion +
			"&_v=ma1b3&cd=" + title +
			"&qt=2500&z=185";
		Debug.Log(myUrl);
		WWW request = new WWW(myUrl);
		Debug.Log("LogPage " + title);
		if(GooAnDebugLogMode){
			Debug.Log("Log Analytics");
			if(request.error == null){
				if(request.responseHeaders.ContainsKey("STATUS")){
					if(request.responseHeaders["STATUS"] == "HTTP/1.1 200 OK"){
						Debug.Log("GA Success");
					}else{
						Debug.LogWarning(request.responseHeaders["STATUS"]);
					}
				}else{
					Debug.LogWarning("Event failed to send to Google");
				}
			}else{
				Debug.LogWarning(request.error.ToString());
			}
		}
	}

	public string productName;
	public string androidTrackingCode;
	public string bundleIdentifier;
	public string bundleVersion;
	string screenRes = string.Empty;
	string clientID = string.Empty;
	public bool GooAnDebugLogMode;

	public void InitGoogleAnalytics(){
		// Builds a resolution string such as "1080x1920" from the current screen size.
		screenRes = Screen.width + "x" + Screen.height;
		clientID = SystemInfo.deviceUniqueIdentifier;
	}

	public void GALogScreen (string title)
	{
	}

	public GameObject planeImage;
	public AudioSource pictureSound;
	public bool pictureSoundPlayed;

	IEnumerator CaptureScreenShotCoRoutine(){
		yield return new WaitForEndOfFrame();

		// The old file is deleted first, so the existence check after the wait succeeds only for a
		// fresh capture.
		string filename = "image.png";
		string path = System.IO.Path.Combine(Application.persistentDataPath,filename);
		if(System.IO.File.Exists(path)){
			System.IO.File.Delete(path);
		}

		Application.CaptureScreenshot(filename);

		// pictureSoundPlayed keeps the shutter sound from overlapping while a capture is in
		// progress.
		if(!pictureSoundPlayed){
			pictureSoundPlayed = true;
			pictureSound.PlayOneShot(pictureSound.clip);
		}
		// The capture is not read back at once; after 3 s, an existing file sets gotToLoadImage
		// and picturePathToPost for LoadImageOnWallCoRoutine.
		yield return new WaitForSeconds(3.0f);
		if(System.IO.File.Exists(path)){
			gotToLoadImage = true;
			picturePathToPost = path;
		}
		Debug.Log("path "+path);
		pictureSoundPlayed = false;
	}

	public void LoadImageOnWall(){
		StartCoroutine("LoadImageOnWallCoRoutine");
	}

	public byte[] imageToPost;
	public bool postToFacebookNow = false;
	public bool postToNativeShare = false;
	public GameObject BtNext;
	bool hasTakenScreenShot = false;
	public string picturePathToPost=string.Empty;
	public Texture2D textureToPost;

	IEnumerator LoadImageOnWallCoRoutine(){
			
			WWW loadedImage = null;
			if(gotToLoadImage && System.IO.File.Exists(picturePathToPost)){
				Debug.Log("koi");
				loadedImage = new WWW("file://"+picturePathToPost);
				yield return loadedImage;
				textureToPost = loadedImage.texture;
				Debug.Log("ko");
				planeImage.renderer.material.mainTexture= textureToPost;
				yield return new WaitForSeconds(3.0f);
				Debug.Log("ok");
			}
			gotToLoadImage=false;
		
	}

	IEnumerator TakeScreenshot(object[] args){
		yield return new WaitForEndOfFrame();
		// Casts follow the order built in PostToFacebookCoRoutine and NativeShareCoRoutine; a null
		// camera falls back to Camera.main.
		Camera screenshotCamera = (Camera)args[2];
		int width= (int)args[0];
		int height = (int)args[1];
		string message = (string)args[3];
		if (screenshotCamera == null)
			screenshotCamera = Camera.main;

		Texture2D screenshot = new Texture2D(width, height, TextureFormat.RGB24, false);
		RenderTexture renderTex = new RenderTexture(width, height, 24);
		// The camera's target and the active RenderTexture are saved so they can be restored after
		// rendering into the temporary texture.
		RenderTexture saveRT = screenshotCamera.targetTexture;
		RenderTexture saveRTActive = RenderTexture.active;
		screenshotCamera.targetTexture = renderTex;
		screenshotCamera.Render();

		RenderTexture.active = renderTex;
		// ReadPixels reads from RenderTexture.active, so renderTex must be made active first.
		screenshot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		screenshot.Apply(false);

		screenshotCamera.targetTexture = saveRT;
		// Rendering again into the restored target redraws the camera's normal output.
		screenshotCamera.Render();
		RenderTexture.active = saveRTActive;
		yield return 0;
		Debug.Log("wtf");
		imageToPost = screenshot.EncodeToPNG();
		// The temporary texture and render target are destroyed once the PNG bytes are kept in
		// imageToPost.
		DestroyObject(renderTex);
		DestroyObject(screenshot);

		// The FB flag is checked first; if both flags are set, only the FB post happens and
		// postToNativeShare stays set.
		if(postToFacebookNow){
			postToFacebookNow = false;

			WWWForm wwwForm = new WWWForm();
			wwwForm.AddBinaryData("image", imageToPost, "screenshot.png");
			wwwForm.AddField("message", message);
			FB.API("me/photos", Facebook.HttpMethod.POST, PostToFBCallback, wwwForm);
		}else if(postToNativeShare){
			postToNativeShare = false;
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
				AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
				intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
				AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
				// The PNG is written under persistentDataPath and shared as a file URI through an
				// ACTION_SEND intent, with the message as extra text, started from the current
				// activity. On other platforms the flag is just cleared.
				string sharePath = System.IO.Path.Combine(Application.persistentDataPath, "screenshot.png");
				System.IO.File.WriteAllBytes(sharePath, imageToPost);
				string uriImage = "file:///"+sharePath;
				AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", uriImage);
				intentObject.Call<AndroidJavaObject>("setType", "image/jpeg");
				intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
				intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), message);
				AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				var currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
				currentActivity.Call("startActivity", intentObject);
			}
		}
	}

	public void OnLevelWasLoaded(){
		// Per-scene flags are reset so a new scene can capture and share again, and the scene name
		// is logged as a page view.
		hasTakenScreenShot=false;
		gotToLoadImage = false;
		postToFacebookNow = false;
		postToNativeShare = false;
		LogPage(Application.loadedLevelName);
	}

	void Update(){
		if(Input.GetKeyDown(KeyCode.U)){
			CaptureScreenShot();
		}
	}

	public void CaptureScreenShot(){
		// hasTakenScreenShot allows one capture per scene until OnLevelWasLoaded resets it.
		if(!hasTakenScreenShot){
			hasTakenScreenShot=true;
			planeImage = GameObject.Find("planeImage");
			StartCoroutine("CaptureScreenShotCoRoutine");
		}
	}


	/// <summary>
	/// Written only by checkInternetConnection. once makes later probes exit early until
	/// ReCheckConnection clears it.
	/// </summary>
	public bool HasNetworkConnection;
	public bool once = false;
	/// <summary>
	/// Sets HasNetworkConnection 
	/// </summary>
	/// <returns>The internet connection.</returns>
	private IEnumerator checkInternetConnection() {

		// The request is created before the once check, so even a skipped probe sends it.
		WWW www = new WWW("http://games-portal.example");
		
		if(once){
			Debug.Log("ok");
			yield break;
		}
		
		// A fixed 2 s wait: a connection that works but has not finished by then counts as
		// offline.
		yield return new WaitForSeconds(2f);//Wait 2 seconds to get the WWW ok or not
		
		if (www.error != null || !www.isDone) {
			HasNetworkConnection = false;
		} else {
			HasNetworkConnection = true;
			// A successful probe resubmits any queued score and, with initOnStart, runs InitAll.
			if(postScoreToRankMode){
				submitScore(lastRankScore);
			}
			if(initOnStart) {
			    InitAll();
			}
		}

		once = true;
		
		Debug.Log("finished");
	}

	public bool gotToLoadImage = false;

	/// <summary>
	/// Default ad frequency, replaced by field 6 of the server config.
	/// </summary>
	public int Frequence = 3;
	private string ServerPath = "http://games-portal.example/adz/_call.php?game=";
	public string RateGameUrl = string.Empty;

	public void RateGame(){
		Debug.Log("open rate game");
		// Opens whatever RateGameUrl holds, which is empty unless set in the inspector.
		Application.OpenURL(RateGameUrl);
	}
}
