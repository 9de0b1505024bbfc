using UnityEngine;
using System.Collections;

public class loadingHandler : MonoBehaviour 
{
    public GameObject 
    	_gameController;
    
    public int 
    	_DelayTime = 4;
    
    // Use this for initialization
	void Awake() 
    {	
        StartCoroutine(StartDelay());
	}
    
    // Waiting for some Delay at loading screen.
    IEnumerator StartDelay()
    {
        // Waits _DelayTime seconds, 4 by default, before asking for a full-screen ad and loading
        // GameScene.
        yield return new WaitForSeconds(_DelayTime);
        
        // The ad request is sent before the scene loads, so the game scene opens whether or not an
        // ad is shown.
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, string.Empty, null);
        
        Application.LoadLevel("GameScene");
    }
}
