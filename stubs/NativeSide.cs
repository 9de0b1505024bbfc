// Stand-in of the phone's native side (ads, in-app purchases, app controls), which no registry serves.
// It shows no ad and sells nothing: it prints each request, never reports a purchase, and quits the
// application when asked to.
using UnityEngine;

public static class NativeSide
{
    static readonly string[] sRequests =
    {
        "Initialize", "GetInAppData", "InAppConsumable", "InAppNonConsumable", "Show_Banner_Top_Ads",
        "Show_Banner_Bottom_Ads", "Show_FullScreen_Ads", "Hide_Banner_Ads", "Show_Video_Ads", "Send_Score",
        "Send_Achievement", "Send_Flurry", "Show_Score", "Show_Achievement", "RateApplication", "ShowPopup",
        "Facebook", "Twitter", "MoreGames", "ApplicationQuit", "ShareScreen", "StartLoadingScreen",
        "StopLoadingScreen", "GoogleAnalyticsScreen", "GoogleAnalyticsEvent", "ShareScoreOnFaceBook",
        "sendLiveTileNotify",
    };

    public static void SendRequest(int code, string strData, string[] strArray)
    {
        string aName = code >= 0 && code < sRequests.Length ? sRequests[code] : "unknown";
        Debug.Log("native request " + code + " " + aName + (string.IsNullOrEmpty(strData) ? string.Empty : " \"" + strData + "\""));
        if (code == 2 || code == 3)
        {
            Debug.Log("native: no store here, product \"" + strData + "\" not paid");
        }
        if (code == 19)
        {
            Application.Quit();
        }
    }
}
