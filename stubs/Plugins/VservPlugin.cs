// Stand-in for the ad network SDK's Unity class VservPlugin. No ad network is reached: loadAd and
// cacheAd answer the callback object at once for a blank ad, the rest keep values or log.
// Written from the game's calls in its ad test screen.
using UnityEngine;

public class VservPlugin
{
    string zoneId;
    int uxType;
    string handlerName;
    int position;
    bool refresh = true;
    int timeOut;

    public VservPlugin(string zoneId, int uxType)
    {
        this.zoneId = zoneId;
        this.uxType = uxType;
    }

    public void setCallbackHandlerName(string name) => handlerName = name;
    public void setZoneId(string zoneId) => this.zoneId = zoneId;
    public void setUxType(int uxType) => this.uxType = uxType;
    public void setPosition(int position) => this.position = position;
    public void setRefresh(bool refresh) => this.refresh = refresh;
    public void setTimeOut(int timeOut) => this.timeOut = timeOut;

    public void setAdListener() => Log("setAdListener");
    public void loadAd() => Answer("loadAd", "adViewDidLoadAd");
    public void cacheAd() => Answer("cacheAd", "adViewDidCacheAd");
    public void showAd() => Log("showAd");
    public void pauseRefresh() => Log("pauseRefresh");
    public void resumeRefresh() => Log("resumeRefresh");

    void Answer(string what, string callback)
    {
        Log(what);
        GameObject handler = handlerName == null ? null : GameObject.Find(handlerName);
        if (handler != null)
            handler.SendMessage(callback, "blank ad, zone " + zoneId);
    }

    void Log(string what) =>
        Debug.Log("VservPlugin: " + what + " zone " + zoneId + " type " + uxType + " position " + position
            + " refresh " + refresh + " timeout " + timeOut);
}
