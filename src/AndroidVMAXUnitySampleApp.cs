/*
 * Test screen for an ad plugin. OnGUI draws two toggles that choose banner or billboard, a text
 * field that edits that type's zone id, and two buttons. One button loads an ad directly; the
 * other caches one with refresh turned off. Start creates the plugin with the billboard zone and
 * names this GameObject as the callback handler; the public methods taking a string are the
 * callbacks, and adViewDidCacheAd shows the ad once caching completes. The object survives scene
 * loads, and refresh pauses and resumes with the application.
 */
using UnityEngine;

public class AndroidVMAXUnitySampleApp : MonoBehaviour {

    /// <summary>
    /// Static zone ids, edited at runtime through the text field.
    /// </summary>
    public static string BILLBOARD_ZONE = "YOUR_BILLBOARD_ZONE_ID";
    public static string BANNER_ZONE = "YOUR_BANNER_ZONE_ID";

    private VservPlugin vservPlugin;
    public GUIStyle myLabelStyle;
    public GUIStyle myButtonStyle;
    public GUIStyle myToggleStyle;
    public GUIStyle myTextfieldStyle;
    public GUIStyle compileLabelStyle;
    public int bannerAdType;
    private bool toggleBool1;

    public string zoneId = BILLBOARD_ZONE;
    /// <summary>
    /// Starts at 0 and is set on every OnGUI pass by whichever toggle is on; the first pass picks
    /// billboard because toggleBool2 starts true.
    /// </summary>
    private int adType;  
    public int billboardAdType = 1;
    private bool toggleBool2 = true;

    private int fontSize = 20;

    private int position = 8;


    /// <summary>
    /// Applied before every load or cache, so the current toggle and zone choice is used.
    /// </summary>
    void InitializeVservAd(string zoneId,int type) {
        vservPlugin.setZoneId (zoneId);
        vservPlugin.setUxType (type);
    }

    void Start () {

        vservPlugin = new VservPlugin(BILLBOARD_ZONE, billboardAdType);
        vservPlugin.setCallbackHandlerName (gameObject.name);

    }

    void Update () {

        if (Input.GetKeyUp (KeyCode.Escape)) {
            Application.Quit();
        }
    }

    /// <summary>
    /// Keeps this object and its plugin across scene loads.
    /// </summary>
    void Awake() {
	DontDestroyOnLoad (this);
    }

    void OnGUI() {
        // Styles are rebuilt on every OnGUI call, so any inspector values for them are
        // overwritten.
        compileLabelStyle = new GUIStyle (GUI.skin.label);
        compileLabelStyle.fontSize = fontSize;

        myLabelStyle = new GUIStyle(GUI.skin.label);
        myLabelStyle.fontSize = 30;

        myButtonStyle = new GUIStyle(GUI.skin.button);
        myButtonStyle.fontSize = 30;

        myToggleStyle = new GUIStyle(GUI.skin.toggle);
        myToggleStyle.fontSize = 30;

        myTextfieldStyle = new GUIStyle(GUI.skin.textField);
        myTextfieldStyle.fontSize = 30;


        // The banner toggle is read first and clears toggleBool2 before the billboard toggle is
        // drawn. Clicking billboard then returns true and clears toggleBool1, so a frame later
        // only one toggle stays on. With both off, adType keeps its last value.
        toggleBool1= GUI.Toggle(new Rect(25,25,150,50), toggleBool1, "Banner", myButtonStyle);
        if (toggleBool1){
            toggleBool2 = false;
            adType = bannerAdType;
            vservPlugin.setUxType (bannerAdType);
            // zoneId is copied from the static here, so a text field edit reaches zoneId on the
            // next OnGUI pass.
            zoneId = BANNER_ZONE;
        }
        toggleBool2= GUI.Toggle(new Rect(250,25,150,50), toggleBool2, "Billboard", myButtonStyle);
        if (toggleBool2){
            toggleBool1 = false;
            adType = billboardAdType;
            vservPlugin.setUxType (billboardAdType);
            zoneId = BILLBOARD_ZONE;
        }

        // Only the selected type's zone id is editable.
        if(adType == billboardAdType){
            BILLBOARD_ZONE = GUI.TextField (new Rect (250,125,200,50), BILLBOARD_ZONE,myTextfieldStyle);
        }else if(adType == bannerAdType){
            BANNER_ZONE = GUI.TextField (new Rect (250,125,200,50), BANNER_ZONE,myTextfieldStyle);
        }
        
        GUI.Label(new Rect(25,125,250,100) ,"ZoneId :", myLabelStyle);


        if (GUI.Button (new Rect (10,210,Screen.width - 20,50), "Load Ad", myButtonStyle)) {

            InitializeVservAd(zoneId, adType);

            // Only banner ads get a screen position before loading.
            if (adType == bannerAdType) {
                    vservPlugin.setPosition (position);
                }
            vservPlugin.loadAd ();
            vservPlugin.setAdListener();
        }

        GUI.Label(new Rect(10,270,Screen.width, 120) ,"Either use load ad or use a combination of cache and show ads with refresh disabled.", myLabelStyle);

        if (GUI.Button (new Rect (10,375,Screen.width - 20,50), "Cache Ad + Show Ad", myButtonStyle)) {

            InitializeVservAd(zoneId, adType);

            // The cache path turns refresh off, as the on-screen label describes; showing happens
            // later in adViewDidCacheAd.
            vservPlugin.setRefresh(false);
		    vservPlugin.setTimeOut (50);
            vservPlugin.cacheAd ();
            vservPlugin.setAdListener();
        }

        GUI.Label(new Rect(10,575,Screen.width, 70), "*VMAX SDK Vsersion : 3.0.3", compileLabelStyle);

    }

    /// <summary>
    /// The null checks cover a pause that arrives before Start has created the plugin.
    /// </summary>
    void OnApplicationPause(bool pauseStatus) {
	    if (pauseStatus){
            if (vservPlugin != null) {
                vservPlugin.pauseRefresh ();
            }
	    }else {
            if (vservPlugin != null) {
                vservPlugin.resumeRefresh();
			}
        }
    }

    /// <summary>
    /// The callbacks from here on only log their own name and ignore the message argument, except
    /// the cache callbacks.
    /// </summary>
    public void didFailedToLoadAd(string unusedMessae) {
        Debug.Log ("didFailedToLoadAd Loaded Successfully");
    }

    public void AdStateChanged(string unusedMessae) { 
        Debug.Log ("AdStateChanged Loaded Successfully");
    }

    /// <summary>
    /// Cache completion: banners get their position set again before showAd; full-screen ads are
    /// shown directly.
    /// </summary>
    public void adViewDidCacheAd(string unusedMessae) {

        if(adType == bannerAdType){
            Debug.Log ("banner ad cached called");
            vservPlugin.setPosition (position);
            vservPlugin.showAd ();
        }else{
            Debug.Log ("Full screen ad cached called");
            vservPlugin.showAd ();
        }
        Debug.Log ("adViewDidCacheAd Loaded Successfully"+unusedMessae);
    }

    public void adViewDidLoadAd(string unusedMessae) {
        Debug.Log ("adViewDidLoadAd Loaded Successfully");
    }

    public void didFailedToCacheAd(string unusedMessae) { 
        if(adType == bannerAdType){
            Debug.Log ("banner ad cache failed");
        }else{
            Debug.Log ("Full screen ad cached failed");
        }
    }

    public void didInteractWithAd(string unusedMessae) { 
        Debug.Log ("didInteractWithAd Loaded Successfully");
    }

    public void willDismissOverlay(string unusedMessae) { 
        Debug.Log ("willDismissOverlay Loaded Successfully");
    }

    public void willLeaveApp(string unusedMessae) { 
        Debug.Log ("willLeaveApp Loaded Successfully");
    }

    public void willPresentOverlay(string unusedMessae) { 
        Debug.Log ("willPresentOverlay Loaded Successfully");
    }

    public void onConnectionFailure(string unusedMessae) { 
        Debug.Log ("onConnectionFailure Loaded Successfully");
    }
}
