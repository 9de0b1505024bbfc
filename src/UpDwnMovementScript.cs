/*
 * Bobs the object up and down between two heights taken from screen points, chosen by
 * mcallingFunction (25, 26 or 43, set by XMLHandlerScript before Start runs); x and z never
 * change.
 */
using UnityEngine;

public class UpDwnMovementScript : MonoBehaviour 
{
    Camera mmaincamera;
    
    float mfScreenwidth;
    
    float mfScreenheight;
    
    Vector3 mstartPosition;
    
    Vector3 mendPosition;
    
    float mspeed;
    
    public int mcallingFunction;
    
    bool mbflag;
    
    bool flagup;
    
    bool flagdown;
    
	// Use this for initialization
	void  Start ()
    {
        mmaincamera = Camera.main;

        mfScreenwidth = Screen.width;

        mfScreenheight = Screen.height;

        // Start is the upper height and end the lower; code 25 runs between 1/1.72 and 1/4.1 of
        // the screen height, and any other code leaves both at the origin.
        if(mcallingFunction == 25)
        {
            mstartPosition = mmaincamera.ScreenToWorldPoint(new Vector3(mfScreenwidth/1.72f,mfScreenheight/1.72f,10));

            mendPosition = mmaincamera.ScreenToWorldPoint(new Vector3(mfScreenwidth/4.1f,mfScreenheight/4.1f,10));
        }

        if(mcallingFunction == 26)
        {
            mstartPosition = mmaincamera.ScreenToWorldPoint(new Vector3(mfScreenwidth*0.85f,mfScreenheight*0.85f,10));

            mendPosition = mmaincamera.ScreenToWorldPoint(new Vector3(mfScreenwidth/1.72f,mfScreenheight/1.72f,10));
        }

        if(mcallingFunction == 43)
        {
            mstartPosition = mmaincamera.ScreenToWorldPoint(new Vector3(mfScreenwidth*0.72f,mfScreenheight*0.72f,10));

            mendPosition = mmaincamera.ScreenToWorldPoint(new Vector3(mfScreenwidth/4,mfScreenheight/4,10));
        }

        // Units per second scaled with screen height: 2 on a 768-pixel-high screen, 4 on 1536.
        mspeed = 2*(mfScreenheight/768);
    }
	
	// Update is called once per frame
	void Update () 
    {
        // The climb runs only while the object is below start height plus one unit.
        if(transform.position.y < (mstartPosition.y + 1.0f) && !flagup)
        {
            transform.position = Vector3.MoveTowards(transform.position,new Vector3(transform.position.x,mstartPosition.y,transform.position.z),(mspeed*Time.deltaTime));
        
            // MoveTowards returns the target exactly once it is within one step, so this equality
            // is reached; arriving turns the motion downward.
            if(transform.position.y == mstartPosition.y)
            {
                flagup = true;

                flagdown =true;
            }
        }

        if(flagdown)
        {
            if(transform.position.y > (mendPosition.y - 1.0f))
            {
                transform.position = Vector3.MoveTowards(transform.position,new Vector3(transform.position.x,mendPosition.y,transform.position.z),(mspeed*Time.deltaTime));

                // Reaching the end height clears both flags, so the next frame climbs again.
                if(transform.position.y == mendPosition.y)
                {
                    flagup = false;

                    flagdown = false;
                }
            }
        }
	}
}
