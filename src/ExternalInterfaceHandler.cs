using UnityEngine;
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Picks whether ads are spaced by elapsed time or by a count of events.
/// </summary>
public enum eADS_DISPLAY_INTERVAL_TYPE
{
    TimeDelay,
    Counter,
}

/// <summary>
/// Request codes passed to SendRequest; each entry's number is its position, as given in its
/// summary, so inserting or reordering entries shifts every later code.
/// </summary>
public enum eEXTERNAL_REQ_TYPE
{
    /// <summary>
    /// Initialization Request to call native APiS
    /// SendRequest(0,"uniqueGameID",nthg)
    /// </summary>
    Initialize,

    /// <summary>
    /// Get all In App purchase Data 
    /// SendRequest(1)
    /// </summary>
    GetInAppData,

    /// <summary>
    /// In App purchase Request 
    /// SendRequest(2,"ProductId")
    /// </summary>
    InAppConsumable,

    /// <summary>
    /// In App non-consumable product purchase Request 
    /// SendRequest(3,"ProductId")
    /// </summary>
    InAppNonConsumable,

    /// <summary>
    /// Show banner ads on top of the screen
    /// SendRequest(4)
    /// </summary>
    Show_Banner_Top_Ads,

    /// <summary>
    /// Show banner ads on bottom of the screen
    /// SendRequest(5)
    /// </summary>
    Show_Banner_Bottom_Ads,

    /// <summary>
    /// Show full screen ads
    /// SendRequest(6)
    /// </summary>
    Show_FullScreen_Ads,

    /// <summary>
    /// Hide banner ads
    /// SendRequest(7)
    /// </summary>
    Hide_Banner_Ads,

    /// <summary>
    /// Show video
    /// SendRequest(8)
    /// </summary>
    Show_Video_Ads,

    /// <summary>
    /// Sends the score
    /// SendRequest(9,Score)
    /// </summary>
    Send_Score,

    /// <summary>
    /// Sends the Achievements
    /// SendRequest(10,Achievement)
    /// </summary>
    Send_Achievement,

    /// <summary>
    /// Sends the Custom variables to Flurry
    /// SendRequest(11,Message1,stringArray)
    /// </summary>
    Send_Flurry,

    /// <summary>
    /// Show leaderboard
    /// SendRequest(12)
    /// </summary>
    Show_Score,

    /// <summary>
    /// Show achievement
    /// SendRequest(13)
    /// </summary>
    Show_Achievement,

    /// <summary>
    /// Shows Rate screen
    /// SendRequest(14);
    /// </summary>
    RateApplication,

    /// <summary>
    /// Shows PopUp
    /// SendRequest(15, Message1, Message2);
    /// </summary>
    ShowPopup,

    /// <summary>
    /// Shows Facebook
    /// SendRequest(16);
    /// </summary>
    Facebook,

    /// <summary>
    /// Shows Twitter
    /// SendRequest(17);
    /// </summary>
    Twitter,

    /// <summary>
    /// Shows more games given in native code
    /// SendRequest(18);
    /// </summary>
    MoreGames,

    /// <summary>
    /// sends the request of the application quit to native end
    /// SendRequest(19);
    /// </summary>
    ApplicationQuit,

    /// <summary>
    /// To share screenshot of the image..
    /// SendRequest(20, "Screen Name");
    /// </summary>
    ShareScreen,

    /// <summary>
    /// StartLoadingScreen Request to native end to start the loading screen
    /// SendRequest(21);
    /// </summary>
    StartLoadingScreen,

    /// <summary>
    /// StopLoadingScreen Request to native end to stop the loading screen
    /// SendRequest(22);
    /// </summary>
    StopLoadingScreen,

    /// <summary>
    /// View In Google Analytics
    /// SendRequest(23, "AppScreenName");
    /// </summary>
    GoogleAnalyticsScreen,

    /// <summary>
    /// Event In Google Analytics
    /// SendRequest(24, "Category", "Action", "Label", "Value");
    /// </summary>
    GoogleAnalyticsEvent,
    /// <summary>
    /// Score Share on Facebook
    /// send(25, "FaceBookID", "Message", "Score", "ImageNameWithFormatLikeHUGESCORESCREEN.jpg")
    /// </summary>
    ShareScoreOnFaceBook,

    /// <summary>
    /// sendLiveTileNotify Request to native end to start live tile notify service
    /// SendRequest(26);
    /// </summary>
    sendLiveTileNotify,
}

/// <summary>
/// Hands the game's requests to the phone's native side.
/// </summary>
public class ExternalInterfaceHandler : MonoBehaviour
{
    private static ExternalInterfaceHandler mInstance;

    // made on first use, and again after a scene change has destroyed it
    public static ExternalInterfaceHandler Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new GameObject("ExternalInterfaceHandler").AddComponent<ExternalInterfaceHandler>();
            }
            return mInstance;
        }
    }

    /// <summary>
    /// Sends the request code with its data; no ad is asked once "remove ads" is bought.
    /// </summary>
    public void SendRequest(eEXTERNAL_REQ_TYPE eRequestType, string strData, string[] strArray)
    {
        bool aAdRequest = eRequestType == eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads || eRequestType == eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads
            || eRequestType == eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads || eRequestType == eEXTERNAL_REQ_TYPE.Show_Video_Ads;
        if (aAdRequest && PlayerPrefs.GetInt("GameOfDeathAds") == 2)
        {
            return;
        }
        NativeSide.SendRequest((int)eRequestType, strData, strArray);
    }
}
