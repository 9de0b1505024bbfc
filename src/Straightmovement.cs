using UnityEngine;

// this script responsible for moving the platform up and down according to these specified situations

public class Straightmovement : MonoBehaviour 
{
    private Camera mmaincamera;  // To adjust position acrros different scenario like camera and platform position acroos Main camera position and screen size
    private float mfScreenwidth; // for calulcating Screen Width
    private float mfScreenheight; // for calulcating Screen Height
    private Vector3 mstartPosition; // for storing Starting position from where it starts
    private Vector3 mendPosition; // for storing Ending position where platform has to end
    private float mspeed; // for setting platform speed
    public int mcallingFunction; // for specifirng who is calling this script here Paralysis

    private bool flagup;
    private bool flagdown;

    // Use this for initialization
    void Start() 
    {
        // initlisting various variable over here
        mmaincamera = Camera.main;
        // The speed below is scaled by this pixel height, not by world size.
        mfScreenwidth = Screen.width;
        mfScreenheight = Screen.height;
        // Adjusting platform to actual Size and position on camera irrespective of ScreenSize on android,windows
        mstartPosition = mmaincamera.ScreenToWorldPoint(new Vector3(0, 0, 10));
        // The start position is the world point of the screen's bottom-left corner and this one is
        // the top-right, both at depth 10 from the camera.
        mendPosition = mmaincamera.ScreenToWorldPoint(new Vector3(mfScreenwidth, mfScreenheight, 10));
        // Codes 41, 21 and 22 move at 3 per second at 768 px and the rest at 5, so on 1536 px that
        // is 6 or 10.
        if(mcallingFunction == 41 || mcallingFunction == 21 || mcallingFunction == 22) // set speed acording to screen size
        {
            mspeed = 3.0f * (mfScreenheight / 768);
        }
        else
        {
            mspeed = 5.0f * (mfScreenheight / 768);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!GameObject.Find("GameManager").GetComponent<ObjectCount>()._gamePauseCondition) // if and only if pause condition is disable by pressing escape or pause button then only move if clause is working
        {
            // Codes 23, 21 and 41 fall and 24 and 22 rise. Any other code gets a speed but never
            // moves.
            if (mcallingFunction == 23 || mcallingFunction == 21 || mcallingFunction == 41) // if just call from falling platform or platform falling on left and right so position always decrease
            {
                    downMovement();
            }
            // Pausing freezes the position and the wrap resumes from there.
            if (mcallingFunction == 24 || mcallingFunction == 22) // if just call from rising platform or platform rising on left and right so position always increase
            {
                   UpMovement();
            }
        }
    }

    // for making platform go upwards
    private void UpMovement()
    {
        // move the position of plaform upwards
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, mendPosition.y + transform.localScale.y, transform.position.z), (mspeed * Time.smoothDeltaTime));
        // if position is equal to end position then set the start position again so it will loop untill pause is pressed
        if (transform.position == new Vector3(transform.position.x, mendPosition.y + transform.localScale.y, transform.position.z))
        {
            // The rise target is the top edge plus localScale.y, so the platform leaves the view
            // before it jumps to one scale below the bottom edge and loops. The exact compare
            // holds because MoveTowards returns the target itself.
            transform.position = new Vector3(transform.position.x, mstartPosition.y - transform.localScale.y, transform.position.z);
        }
    }
    // for making platform go downwards
    private void downMovement()
    {
        // move the position of platform downwards
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, mstartPosition.y - transform.localScale.y, transform.position.z), (mspeed * Time.smoothDeltaTime));

        // if position is equal to end position then set the start position again so it will loop untill pause is pressed
        if (transform.position == new Vector3(transform.position.x, mstartPosition.y - transform.localScale.y, transform.position.z))
        {
            // This mirrors the rise: after passing below the bottom edge the platform reappears
            // one scale above the top edge.
            transform.position = new Vector3(transform.position.x, mendPosition.y + transform.localScale.y, transform.position.z);
        }
    }
}
