/*
 * Lets the player aim and draw a bow with the mouse, then fires a physics arrow on release. Start
 * sets screen scale factors and resizes the arrow prefab. While the ObjectCount component reports
 * the game started and not paused, Update grabs a bow when a press begins over "BowBase". Each
 * frame it turns the bow away from the cursor and recomputes launch speed through ArrowVelocity.
 * On release, ArrowRelease spawns the arrow, a sound plays, BowInitialTexture resets the bow and
 * the arrow count drops; mbrun and _arrowcreation carry the drawn state between frames.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {
	
	Camera mainCamera;
	GameObject mbow;
	bool mbrun;
	Ray mray;
	RaycastHit mhit;
	GameObject mArrowPrefab;
	float mfScreenwidth;
	float mfScreenheight;
	public bool _arrowcreation;
	public GameObject _collidingObject;
	
	float marrowVelocity;
	public bool _mouseClickPermission;
	bool mmousebtmUp;
	
	
	void Start () {
		// Ratios against a 1024x768 reference, e.g. a 2048-wide screen gives 2; ArrowCreation
		// reads them, so they must be set before it runs.
		mfScreenwidth = Screen.width/1024f;
		mfScreenheight = Screen.height/768f;
		
		mainCamera = Camera.main;
		
		ArrowCreation();
		_mouseClickPermission = true;
		
	}
	
	void Update () {
		
		if(GetComponent<ObjectCount>()._gameStartCondition && !GetComponent<ObjectCount>()._gamePauseCondition){
			
			GetComponent<ObjectCount>()._scoreTimer++;
			if(Input.GetMouseButton(0) && _mouseClickPermission){
				
				mmousebtmUp = false;
				
				if(GetComponent<ObjectCount>()._arrowCount > 0){
					
					mray = mainCamera.ScreenPointToRay(Input.mousePosition);
					
					// GetMouseButtonDown holds only on the press frame, so a drag that starts
					// elsewhere never grabs the bow, and !mbrun stops a second grab while one is
					// drawn.
					if(Physics.Raycast(mray,out mhit,Mathf.Infinity) && Input.GetMouseButtonDown(0) && mhit.collider.gameObject.name=="BowBase" && !mbrun){
						
						_collidingObject = mhit.collider.gameObject;
						// The base collider stays off while drawn; BowInitialTexture turns it back
						// on only after a release has set mmousebtmUp.
						_collidingObject.collider.enabled = false;
						mbow = mhit.collider.transform.parent.gameObject;
						
						Texture loadAnim2 = Resources.Load("Arts/PlayArea/ArrowAnim_2") as Texture;
						mbow.renderer.material.mainTexture = loadAnim2;
						mbow.transform.FindChild("ScalableArrow").renderer.enabled = true;
						mbrun = true;		
						_arrowcreation = true;
					}
				}
				
				if(mbrun){
					
					// Aim and speed update only while the cursor is on screen; outside it, the
					// last direction and speed are kept.
					if(Input.mousePosition.x >= 0){
				
						if(Input.mousePosition.x <= Screen.width){
							
							if(Input.mousePosition.y >= 0){
					
								if(Input.mousePosition.y <= Screen.height){
									
									// z of 10 is the depth in front of the camera; the bow's z is
									// dropped so the vector lies in the XY plane.
									Vector3 bowToCursor = mainCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,10)) - new Vector3(mbow.transform.position.x,mbow.transform.position.y,0);
									mbow.transform.right = -bowToCursor;
									ArrowVelocity();
									
								}
							}
						}
					}
				}
				
			}
			
			// _arrowcreation makes a release fire only after a successful grab.
			if(Input.GetMouseButtonUp(0) && _arrowcreation){
				
				mmousebtmUp = true;
				mbrun = false;				
				_arrowcreation = false;
				
				ArrowRelease();
				AudioClip aArrowShootSound = Resources.Load("Sounds/arrowshoot") as AudioClip;
				Camera.main.transform.audio.clip = aArrowShootSound;
				Camera.main.transform.audio.Play();
				
				BowInitialTexture();
				GetComponent<ObjectCount>()._arrowCount--;
			}
		}
		
	}
	
	void ArrowCreation(){
		
		mArrowPrefab = Resources.Load("Prefab/Arrow") as GameObject;
		
		Texture arrowTexture = Resources.Load("Arts/PlayArea/arrow") as Texture;
		// Texture pixels times the screen ratio over 100, e.g. a 100-pixel-wide texture on a
		// 1024-wide screen gives 1 unit; later Instantiate calls copy this scale.
		mArrowPrefab.transform.localScale = new Vector3(arrowTexture.width * mfScreenwidth/100,arrowTexture.height * mfScreenheight/100 ,0.05f);
		
		BoxCollider box = (BoxCollider)mArrowPrefab.collider;
		box.size = new Vector3(0.6f,0.5f,2f);
		box.center = Vector3.zero;

	}
	
	void ArrowRelease(){
	
		GameObject loadArrow = 	Instantiate(mArrowPrefab,new Vector3(mbow.transform.position.x,mbow.transform.position.y,1e-06f),mArrowPrefab.transform.rotation) as GameObject;
		loadArrow.transform.right = -mbow.transform.right;
		
		// The two negations cancel, so the arrow flies along the bow's right axis, away from the
		// cursor.
		loadArrow.rigidbody.velocity = - loadArrow.transform.right * marrowVelocity;
		loadArrow.AddComponent("ProjectileMotion");
		loadArrow.rigidbody.useGravity = true;
		loadArrow.tag = "arrow";
		loadArrow.AddComponent("ArowCollision");
	}
	
	public void BowInitialTexture(){
		
		if(mmousebtmUp){
			_collidingObject.collider.enabled = true;
		}
		
		Texture loadAnim4 = Resources.Load("Arts/PlayArea/ArrowAnim_4") as Texture;
		mbow.renderer.material.mainTexture = loadAnim4;
		mbow.transform.FindChild("ScalableArrow").renderer.enabled = false;
		mbrun = false;
		
	}
	
	void ArrowVelocity(){
		
		float arrowDistance = Vector3.Distance(mbow.transform.position,mainCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,10)));

		// Distance is clamped to 0.25..1, e.g. 0.1 becomes 0.25 and 3 becomes 1; exactly 0 stays
		// 0.
		if(arrowDistance > 0 && arrowDistance <= 0.25f){
			arrowDistance = 0.25f;
		}
		
		if(arrowDistance > 1){
			arrowDistance = 1.0f;
		}
		
		
		// Scaled by longer side over shorter side, e.g. distance 1 on 1024x768 gives 1*12*1.333 ≈
		// 16.
		if(Screen.width > Screen.height){
			marrowVelocity = arrowDistance * 1.2f *10f * ((float)Screen.width/Screen.height);
		}
		else{
			marrowVelocity = arrowDistance * 1.2f *10f * ((float)Screen.height/Screen.width);
		}

		// The visible drawn arrow grows with pull, 2.5 times the clamped distance.
		mbow.transform.FindChild("ScalableArrow").localScale = new Vector3(arrowDistance*2.5f,0.3f,0.0001f);
		
	}
}
