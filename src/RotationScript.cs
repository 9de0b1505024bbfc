using UnityEngine;

// this script working for rotating or swinging the platform 
public class RotationScript : MonoBehaviour
{
    private float mfScreenheight; // for adjusting the height
    private float angle; // rotation angle

    public int mcallingFunction; // for setting the angle of platform it is from here ParalysisScript_handler_4 because of constaints

	// Use this for initialization
	void Start () 
    {
        mfScreenheight = Screen.height;
        // Only 36 and 37 set an angle. Any other value leaves it at 0, so the platform does not
        // turn.
        if(mcallingFunction == 36) // rotate platform anti-clockwise
        {
            // The rate scales with screen height: 5 at 768 px, 10 at 1536 px.
            angle = 5.0f * (mfScreenheight / 768);
        }
        if(mcallingFunction == 37) // rotate platform clockwise
        {
            angle = -5.0f * (mfScreenheight / 768);
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        // The manager is looked up by name every frame, and rotation stops while
        // _gamePauseCondition is true.
        if(!GameObject.Find("GameManager").GetComponent<ObjectCount>()._gamePauseCondition)  // if game resume condition is there 
        {
            // The angle acts as a per-second rate because it is multiplied by the frame time.
            transform.RotateAround(transform.forward, (Time.smoothDeltaTime * angle)); // rotate with these degree around forward of platform
        }
	}
}
