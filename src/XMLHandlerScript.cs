/*
 * Builds one level of the game scene from a text level file and shows an instruction overlay on
 * some levels. OnStart must run first: it caches the camera and the screen-to-1024x768 ratios,
 * makes the object arrays, places the background and bow, then calls GamePlayObjectLoad. That
 * method sets start and pause flags on the ObjectCount component beside this one, destroys the
 * previous level's objects and passes the level file to ParsingAttributes, which calls
 * ObjectInstatiation once per item. The man count ObjectCount gathers during parsing then picks
 * the level's total score.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Linq;

public class XMLHandlerScript : MonoBehaviour 
{
    /// <summary>
    /// _gameLevel picks the level file and the instruction overlay, and is copied to ObjectCount
    /// when a level loads.
    /// </summary>
    public int 
       
        _gameLevel,
        
        _manCount;

    TextAsset mLevelData;

    /// <summary>
    /// Screen width and height divided by 1024 and 768; sizes and positions below are 1024x768
    /// design values multiplied by these.
    /// </summary>
    float 
       
        mfScreenwidth,
  
        mfScreenheight;
       
    Camera 
       
        mainCamera;
    
    /// <summary>
    /// Holds the current level's objects in item order; OnStart makes 50 slots, so a level with
    /// more than 50 items throws IndexOutOfRangeException.
    /// </summary>
    GameObject[] 

        mObjectArray;
   
    GameObject 

        mBackGround,
        
        mBow;
    
    Texture 

        mBackGroundImage,

        mgameInstTexture,

        mcrossButtonTexture;

    public GUIStyle _crossButtonStyle;

    /// <summary>
    /// While true, OnGUI draws the instruction overlay; the cross button clears it.
    /// </summary>
    bool mbinstTextureCreation;

    GameObject 

        mmanAndropePrefab;

    /// <summary>
    /// Gets one ManAndRope instance per refJointImage item, indexed by ObjectCount._manCount;
    /// OnStart makes 10 slots.
    /// </summary>
    public GameObject[] _manArray;

    // Use this for initialization
	void  Start () 
    {
        
	}
	
	 /// <summary>
    ///  Parsing various attributes(tags and their values) and loading particular game object at 
    /// position according to x,ycoorinate and also attaching physical properties according to itstype
    /// </summary>
    /// <param name="XmlData">text contains both tags and their values</param>
    public void ParsingAttributes(TextAsset XmlData)
    {
        string 

            str = XmlData.text;

        ArrayList 
  
            alTags = new ArrayList(),

            alAttributeValue = new ArrayList(),
        
            alAttributeValuesForItem = new ArrayList();
      
        string 
      
            tagName =null,
            
            Attributevalue = null,
           
            attr = null;
      
        int
        
            i=0;
   
        str.Trim();
  
        // Repeated until no double space is left, so every run of spaces shrinks to one and the
        // split yields no empty tokens from spacing.
        while(str.Contains("  "))
        {
            str = str.Replace("  "," ");
        }

        str = str.Replace("< ","<");

        // A space before the slash of a self-closing end such as "0"/> makes the slash its own
        // token, which marks the end of one item.
        str = str.Replace("\"/","\" /");

        str = str.Replace("< ","<");


        // Removing spaces around '=' keeps each attribute as name=value, which the split breaks
        // into a name token and a quoted value token.
        str = str.Replace(" = ","=");

        str = str.Replace("= ","=");

        str = str.Replace(" =","=");

        // Example: <Item name="rock.png" x="0.5"/> becomes the tokens <Item, name, "rock.png", x,
        // "0.5", / and an empty string, which the loop skips.
        string[] stringsArray = str.Split(new Char[] { ' ', '=','>','\n'});

        foreach (string strTag in stringsArray)
        {
            if (strTag != string.Empty&&strTag != null)
           {
              // A token opening a tag starts a new item: its name goes to alTags and the value
              // list is emptied.
              if(strTag.IndexOf("<")!=-1&&strTag.IndexOf("/")==-1)
              {
                  tagName = strTag.Replace("<",string.Empty);

                  alTags.Add(tagName);
              
                  alAttributeValuesForItem.Clear();
              }

              // A closing tag such as </Level is recorded and nothing more is done with it.
              if(strTag.IndexOf("<")!=-1&&strTag.IndexOf("/")!=-1)
              {
                  tagName = strTag.Replace("</",string.Empty);

                  alTags.Add(tagName);
              
                  continue;
              }
         
              else if(strTag.IndexOf("<")==-1&&strTag.IndexOf("\"")==-1&&strTag.IndexOf("/")==-1)
              {
                // A token with no quote or slash is an attribute name; names are only collected,
                // so values are read by position, not by name.
                attr = strTag;

                alAttributeValue.Add(attr);
              }
              else if(strTag.IndexOf("/")!=-1)
              {
                  // Remove with an int takes out a boxed value equal to that number, which the
                  // string entries never match, so this leaves alTags as it is.
                  alTags.Remove(alTags.Count-1);

                  // The slash ending an item: its remainder, empty in the example, is appended and
                  // the collected values are read by position.
                  Attributevalue = strTag.Replace("/", string.Empty);

                  Attributevalue = Attributevalue.Replace("\"", string.Empty);

                  alAttributeValuesForItem.Add(Attributevalue);
              
                  // Positions read: 0 file name, 1 x, 2 y, 3 rotation, 5 physics type, 6 collision
                  // type; 4 is never read. A quoted value containing '/' is taken as the item's
                  // end, so values must not contain one.
                  string objName  = alAttributeValuesForItem[0].ToString();
              
                  // The invariant culture makes '.' the decimal point under any system locale.
                  float x = float.Parse(alAttributeValuesForItem[1].ToString(), System.Globalization.CultureInfo.InvariantCulture);
             
                  float y = float.Parse(alAttributeValuesForItem[2].ToString(), System.Globalization.CultureInfo.InvariantCulture);
             
                  float rot = float.Parse(alAttributeValuesForItem[3].ToString(), System.Globalization.CultureInfo.InvariantCulture);
             
                  int 
                    
                  phyType = int.Parse(alAttributeValuesForItem[5].ToString()),
                 
                  colType = int.Parse(alAttributeValuesForItem[6].ToString());
             
                  // x and y are screen fractions: x times (Screen.width/1024) times 1024 is x
                  // times Screen.width, so 0.5 on a 1280-pixel-wide screen gives 640.
                  x = x * mfScreenwidth * 1024;

                  y = y * mfScreenheight * 768;

                  Vector3 pos = mainCamera.ScreenToWorldPoint(new Vector3(x,y,10));

                  // i is the item's slot in mObjectArray and restarts at 0 on each call,
                  // overwriting the previous level's slots.
                  ObjectInstatiation(objName,pos,rot,phyType,colType,i);
             
                  i++;

                  alAttributeValuesForItem.Clear();

                  alAttributeValue.Clear();

                  // Drops the opening tag name this item added.
                  alTags.RemoveAt(alTags.Count-1);
              }
              else if(strTag.IndexOf("\"")!=-1)
              {
                  Attributevalue = strTag.Replace("\"", string.Empty);
              
                  alAttributeValuesForItem.Add(Attributevalue);
              }
           }
        }
    }
     
    /// <summary>
    /// object instatiation through xml tags attributes values 
    /// 
    /// assigning some physical properties to objects according to itstype comparison
    /// </summary>
     /// <param name="str">item name</param>
     /// <param name="pos">item position in vector3</param>
     /// <param name="rot">item rotation through infinity axis</param>
     /// <param name="phyType">physics type of gameobject (static at particular place,or have to follow some motion)</param>
     /// <param name="colType">collision type(passive,solid,etc)</param>
     /// <param name="i">object number specific for objectarray</param>
    public void ObjectInstatiation(string str,Vector3 pos,float rot,int phyType,int colType,int i)
    {
        // The item name minus ".png" names both a texture under Arts and a prefab under Prefab;
        // the texture is used only for its pixel size.
        Texture pngAsset = Resources.Load("Arts/"+str.Replace(".png", string.Empty)) as Texture;
     
        GameObject prefab = Resources.Load("Prefab/"+str.Replace(".png", string.Empty)) as GameObject;
     
        //setting z order of meshes according to their drawing order

        if(prefab.GetComponent<MeshFilter>().sharedMesh.name == "Plane")
        {
            // Plane meshes, the rock blocks, and the bases and spikes each get their own tiny z
            // offset, the rest 0, replacing the depth from ParsingAttributes so overlapping
            // sprites keep a fixed layering.
            pos.z = -0.000003f;
        }
        else if(prefab.name =="biggerRockBlock" || prefab.name =="mediumRockBlock" || prefab.name =="smallRockBlock"||prefab.name =="stickBase2")
        {
            pos.z = -0.000002f;
        }
        else if(prefab.name =="semiCircleBase" || prefab.name == "bSideSpikes1"|| prefab.name== "bSideSpikes2"|| prefab.name =="bSideSpikes3"|| prefab.name =="wBlock3"|| prefab.name =="wBlock6")
        {
            pos.z = 0.000002f;
        }
        else
        {
            pos.z = 0.0f;
        }

     
        // Created with the prefab's rotation; the file's rotation is applied below.
        mObjectArray[i] = Instantiate(prefab,pos,prefab.transform.rotation) as GameObject;

        if(prefab.name == "refJointImage")
        {
            // A refJointImage item also gets a ManAndRope instance at the same spot;
            // ObjectCount._manCount is both the slot and the running count that later picks the
            // level score.
            _manArray[GetComponent<ObjectCount>()._manCount] = Instantiate(mmanAndropePrefab,pos,Quaternion.identity) as GameObject;

            GetComponent<ObjectCount>()._manCount++;
        }
     
        // OnStart sets the orthographic size to Screen.height/200, giving 100 pixels per unit, so
        // texture pixels times the screen ratio over 100 gives units; a 200-pixel-wide texture
        // gets x scale 2 on a 1024-wide screen, 4 on 2048.
        mObjectArray [i].transform.localScale = new Vector3((pngAsset.width * mfScreenwidth) / 100, (pngAsset.height * mfScreenheight) / 100,0.1f);

        // Keeps the prefab's x tilt, turns it 180 degrees about y and applies the file's rotation,
        // in degrees, about z.
        mObjectArray [i].transform.localEulerAngles = new Vector3(prefab.transform.localEulerAngles.x,180.0f,rot);

        //tag assignment of game objects,,, collision bw arrow and these game objects will case the lose condition
        if(colType == 6 || colType == 10)
        {
            mObjectArray[i].tag = "stop";
        }

        // collision bw arrow and these game objects will destroy the arrow,,, & arrow gets reloaded
        if(colType == 11)
        {
            mObjectArray[i].tag = "destroy";
        }

        //adding boxcollider to particular game objects for collision 
        if(phyType == 1 || phyType == 2)
        {
            if(prefab.name != "semiCircleBase")
            {
                // Items with phyType 1 or 2 get a box collider, except semiCircleBase.
                mObjectArray[i].AddComponent("BoxCollider");

                if(colType == 5)
                {
                    //trigger to count the collected levelscore,, 
                    mObjectArray [i].collider.isTrigger = true;
                }
            }
        }

        //following two line of conditions are of fix size to some gameobjects
        if(prefab.name == "HorStrip"|| prefab.name== "HorSmallStick" || prefab.name=="HorBiggerStrip"|| prefab.name== "HorBiggerStick"||prefab.name== "firingArrow")
        {
            // The cast needs a BoxCollider, from the step above or the prefab; with none,
            // boxCollider is null and setting its size throws.
            BoxCollider boxCollider = (BoxCollider)mObjectArray [i].collider;
            if(prefab.name == "firingArrow")
            {
                boxCollider.size = new Vector3(0.8f,0.8f,2.0f);
                //centre posint from where the collider grows in size
                boxCollider.center = Vector3.zero;
            }
            else  
            {
                // Size 0.5 high centred at 0.25 spans local y 0 to 0.5.
                boxCollider.size = new Vector3(0.92f,0.5f,2.0f);
                boxCollider.center = new Vector3(0,0.25f,0);
            }
        }

        //adding physics to gameobjects like movement in particular direction at particular speed,,, rotation, ,,, at start of game
        if(phyType == 1)
        {
            // Only phyType 1 items get a motion component; colType picks it and is passed on as
            // mcallingFunction right after AddComponent, before Unity runs the component's Start,
            // so Start sees the code; other colTypes add nothing.
            switch(colType)
            {
                case 21:
                    mObjectArray[i].AddComponent("Straightmovement");
                    mObjectArray[i].GetComponent<Straightmovement>().mcallingFunction = 21;
                    break;
                case 22:
                    mObjectArray[i].AddComponent("Straightmovement");
                    mObjectArray[i].GetComponent<Straightmovement>().mcallingFunction = 22;
                    break;
                case 23:
                    mObjectArray[i].AddComponent("Straightmovement");
                    mObjectArray[i].GetComponent<Straightmovement>().mcallingFunction = 23;
                    break;
                case 24:
                    mObjectArray[i].AddComponent("Straightmovement");
                    mObjectArray[i].GetComponent<Straightmovement>().mcallingFunction = 24;
                    break;
                case 41:
                    mObjectArray[i].AddComponent("Straightmovement");
                    mObjectArray[i].GetComponent<Straightmovement>().mcallingFunction = 41;
                    break;
                case 36:
                    mObjectArray[i].AddComponent("RotationScript");
                    mObjectArray[i].GetComponent<RotationScript>().mcallingFunction = 36;
                    break;
                case 37:
                    mObjectArray[i].AddComponent("RotationScript");
                    mObjectArray[i].GetComponent<RotationScript>().mcallingFunction = 37;
                    break;
                case 25:
                    mObjectArray[i].AddComponent("UpDwnMovementScript");
                    mObjectArray[i].GetComponent<UpDwnMovementScript>().mcallingFunction = 25;
                    break;
                case 26:
                    mObjectArray[i].AddComponent("UpDwnMovementScript");
                    mObjectArray[i].GetComponent<UpDwnMovementScript>().mcallingFunction = 26;
                    break;
                case 43:
                    mObjectArray[i].AddComponent("UpDwnMovementScript");
                    mObjectArray[i].GetComponent<UpDwnMovementScript>().mcallingFunction = 43;
                    break;
            }
        }
    }
    
    /// <summary>
    /// game play or secene load method
    /// </summary>
    public void GamePlayObjectLoad()
    {
        GetComponent<ObjectCount>()._levelCount = _gameLevel;
        // Levels 1, 3 and 8 open paused with an instruction texture named after the level number
        // (level 3 loads "3"), shown by OnGUI until the cross is pressed; other levels start at
        // once.
        if (_gameLevel == 1 || _gameLevel == 3 || _gameLevel == 8)
        {
            mgameInstTexture = (Resources.Load(string.Empty + _gameLevel) as Texture);

            mcrossButtonTexture = (Resources.Load("crossUp") as Texture);

            mbinstTextureCreation = true;

            GetComponent<ObjectCount>()._gameStartCondition = false;

            GetComponent<ObjectCount>()._gamePauseCondition = true;

        }
        else
        {
            GetComponent<ObjectCount>()._gameStartCondition = true;
            
            GetComponent<ObjectCount>()._gamePauseCondition = false;
        }
        //getting the prefab of the level of the game

        if (mObjectArray.Length > 0)
        {
            // Clears the previous level; ParsingAttributes then refills the array from slot 0.
            foreach (GameObject item in mObjectArray)
            {
                Destroy(item);
            }
        }
        GetComponent<GameplayScene>().GamePlayBg(mBackGround, mBow, _gameLevel);
        mBow.transform.rotation = Quaternion.identity;

        // Level n reads "LevelData/LevelData" plus n, for example LevelData3.
        mLevelData = Resources.Load("LevelData/LevelData" + _gameLevel) as TextAsset;

        mmanAndropePrefab = Resources.Load("Prefab/ManAndRope") as GameObject;

        // Scales the loaded ManAndRope prefab itself, so each instance made from it during the
        // parse takes this scale; it must precede ParsingAttributes.
        mmanAndropePrefab.transform.localScale = new Vector3(mfScreenwidth, mfScreenheight,0.8f);

        ParsingAttributes(mLevelData);

        // The man count gathered while parsing picks the total score: 1 to 5 men give 400, 600,
        // 1000, 1200 or 1400; any other count leaves _totalLevelScore unchanged.
        if (GetComponent<ObjectCount>()._manCount == 1)
        {
            GetComponent<ObjectCount>()._totalLevelScore = 400;
        }
        else if (GetComponent<ObjectCount>()._manCount == 2)
        {
            GetComponent<ObjectCount>()._totalLevelScore = 600;
        }
        else if (GetComponent<ObjectCount>()._manCount == 3)
        {
            GetComponent<ObjectCount>()._totalLevelScore = 1000;
        }
        else if (GetComponent<ObjectCount>()._manCount == 4)
        {
            GetComponent<ObjectCount>()._totalLevelScore = 1200;
        }
        else if (GetComponent<ObjectCount>()._manCount == 5)
        {
            GetComponent<ObjectCount>()._totalLevelScore = 1400;
        }
    }


    private void OnGUI()
    {
        if (mbinstTextureCreation)
        {
            if (_gameLevel == 1 || _gameLevel == 3 || _gameLevel == 8)
            {
                // Positions and sizes are 1024x768 design pixels times the ratios, so on a
                // 2048x1536 screen the texture sits at (600, 400) at twice its pixel size.
                GUI.DrawTexture(new Rect(300* mfScreenwidth, 200* mfScreenheight, mgameInstTexture.width * mfScreenwidth, mgameInstTexture.height * mfScreenheight), mgameInstTexture);
                if (GUI.Button(new Rect(700* mfScreenwidth, 510 * mfScreenheight, mcrossButtonTexture.width * mfScreenwidth, mcrossButtonTexture.height * mfScreenheight), string.Empty, _crossButtonStyle))
                {
                    // Pressing the cross hides the overlay and starts the level.
                    mbinstTextureCreation = false;

                    GetComponent<ObjectCount>()._gameStartCondition = true;

                    GetComponent<ObjectCount>()._gamePauseCondition = false;
                }
            }
        }
    }

    /// <summary>
    /// startmethod calls from main game cotroller
    /// </summary>
    public void OnStart()
    {
        // Must run before GamePlayObjectLoad, which relies on the camera, arrays, background and
        // bow set up here.
        mainCamera = Camera.main;

        mObjectArray = new GameObject[50];

        // A 1280x800 screen gives ratios 1.25 and about 1.042.
        mfScreenwidth = Screen.width/(1024.0f);

        mfScreenheight = Screen.height/(768.0f);

        //depending on screen resolution ,orthographic size of camera set
        mainCamera.orthographicSize = Screen.height / (200.0f);

        mbinstTextureCreation = false;

        _manArray = new GameObject[10];
    
        //for setting the background

        GameObject backGroundPrefab = Resources.Load("Prefab/GamePlayBckground") as GameObject;

        mBackGroundImage = (Resources.Load("Arts/PlayArea/backgroundBG1") as Texture);

        // The background sits at z 1, apart from the items near z 0, scaled from its texture like
        // the items.
        mBackGround = Instantiate(backGroundPrefab,new Vector3(0,0,1),backGroundPrefab.transform.rotation) as GameObject;
   

        mBackGround.transform.localScale = new Vector3((mBackGroundImage.width * mfScreenwidth) / 100, (mBackGroundImage.height * mfScreenheight) / 100,1.0f);
    
        //for setting the bow at leftmang position

        GameObject bowPrefab = Resources.Load("Prefab/Bow") as GameObject;

        Texture bowImage = (Resources.Load("Arts/PlayArea/ArrowAnim_1") as Texture);
        Texture scalableArrowImage = (Resources.Load("Arts/PlayArea/ScalableArrow") as Texture);
        mBow = Instantiate(bowPrefab,Vector3.zero,bowPrefab.transform.rotation) as GameObject;
   

        mBow.transform.localScale = new Vector3((bowImage.width * mfScreenwidth) / 100, (bowImage.height * mfScreenheight) / 100,0.001f);
    
        //ScalableArrow setting

        Transform scalableArrow = mBow.transform.FindChild("ScalableArrow");

        // The ScalableArrow child is scaled from its own texture, as the bow is from its first
        // arrow frame.
        scalableArrow.localScale = new Vector3((scalableArrowImage.width * mfScreenwidth) / 100, (scalableArrowImage.height * mfScreenheight) / 100,0.001f);
        //settler game level for game play
        GamePlayObjectLoad();
    }
}
