using UnityEngine;

// Handles all the Level Selection Displaying.
public class LevelManager : MonoBehaviour 
{
    /// <summary>
    /// Holds the raw pixel width, not a ratio. Every rect scales a 1024x768 layout as value *
    /// mfScreenwidth / 1024, so on a 2048-wide screen x = 800 lands at 1600.
    /// </summary>
    private float mfScreenwidth;  // for making the screen width to this 
    /// <summary>
    /// Raw pixel height, paired with the divisor 768 in every rect.
    /// </summary>
    private float mfScreenheight;  // for making the screen  height to this 
    private int miStar;   // for storing how much star earned in a level

    public GUIStyle _levelSelectionbtnStyle;  // recieve value in editor
    public GUIStyle _menuButtonStyle; // recieve value in editor
    public GUIStyle _strip1Style;     // recieve value in editor
    public GUIStyle _strip2Style;     // recieve value in editor
    public GameObject _GameManager;   // recieve value in editor

    private GameObject mlevelSceneBG;

    private Texture mlevelSelectionbtnTexture;
    private Texture mLocklevelSelectionbtnTexture;
    private Texture mmenuButtonTexture;
    private Texture strip1;
    private Texture strip2;

    public Texture _DownTexture;
    public Texture _UpTexture;
    public Texture _tStar;
    public Texture _tStarbase;

    public int _levelScore;     // for storing how much points earned for next screen display

    public GameObject _SoundManager;  // for Playing Sounds
    public GameObject _MainSceneManger; // for  LoadMainScene

    private float mfButtonsSiftValue;
    private bool mbButtonUpMovement;
    private bool mbButtonDownMovement;
    private int micount;
    private int mipageCount;

    public GUIStyle _sDown;
    public GUIStyle _sUp;

    public Texture2D _sDownEnable;
    public Texture2D _sUpEnable;
    public Texture2D _sDownDisable;
    public Texture2D _sUpDisable;

    /// <summary>
    /// Start assigns this only while it is still null, so the first LevelManager to start keeps it.
    /// </summary>
    public static LevelManager instance = null;

    // Use this for initialization
    void Start () 
    {
        // A later LevelManager leaves the existing instance in place and does not replace it.
        if(instance == null)
        {
            instance = this;
        }

        mfButtonsSiftValue = 0.0f;
        mipageCount = 0;
        mbButtonUpMovement = false;
        mbButtonDownMovement = false;
    }

    // Update is called once per frame
    void Update () 
    {
        if(Input.GetKeyUp(KeyCode.Escape))
        {
            // Clicking Sound
            AudioClip aClickSound = Resources.Load("Sounds/click2") as AudioClip;
            Camera.main.transform.audio.clip = aClickSound;
            Camera.main.transform.audio.Play();
            LoadMainMenu ();
        }
    }

    // Lerp fallow method called after update
    void LateUpdate()
    {
        if (mbButtonUpMovement) // move the buttons in levelScene
        {
            // Each page scrolls the grid by 4 row heights, so page 1 targets -4 and page 2 targets
            // -8. At 15 rows per second a one-page move takes about 0.27 s.
            mfButtonsSiftValue = Mathf.MoveTowards(mfButtonsSiftValue, -4.0f * mipageCount, 15 * Time.smoothDeltaTime);
            // The exact float compare ends the move because MoveTowards returns the target itself
            // once it is within the step.
            if (mfButtonsSiftValue == (-4.0f * mipageCount))
            {
                mbButtonUpMovement = false;
            }
        }

        if (mbButtonDownMovement) // move the buttons in levelScene
        {
            // This uses the same target as the up branch, so if both flags are set they still
            // settle on one value.
            mfButtonsSiftValue = Mathf.MoveTowards(mfButtonsSiftValue, -4.0f * mipageCount, 15 * Time.deltaTime);
            if (mfButtonsSiftValue == (-4.0f * mipageCount))
            {
                mbButtonDownMovement = false;
            }
        }
    }
	
	void OnGUI () 
    {
        // making the color of button 
        if (mipageCount == 0)
        {
            // Page 0 is the first page, so the up arrow shows as disabled there. The click is
            // still blocked by the guard below, not by this texture.
            _sUp.normal.background = _sUpDisable;
        }
        else
        {
            _sUp.normal.background = _sUpEnable;
        }
        // Page 2 is the last page. Pages 0 to 2 shifted by 4 rows each reach rows 8 and 9 of the
        // 10-row grid.
        if (mipageCount == 2)
        {
            _sDown.normal.background = _sDownDisable;
        }
        else
        {
            _sDown.normal.background = _sDownEnable;
        }

        // Play max upper side
        if (GUI.Button(new Rect((800.0f * mfScreenwidth / 1024), (250.0f * mfScreenheight / 768), _UpTexture.width * (mfScreenwidth / 1024), _UpTexture.height * (mfScreenheight / 768)), string.Empty, _sUp))
        {
            // The flag is set before the page changes, so LateUpdate moves toward the new target.
            if (mipageCount > 0) // if page is not first then set the values to select page
            {
                mbButtonUpMovement = true;
                mipageCount--;  // decrease the page
            }
        }

        // Down the side buttons
        if (GUI.Button(new Rect((800.0f * mfScreenwidth / 1024), (585.0f * mfScreenheight / 768), _DownTexture.width * (mfScreenwidth / 1024), _DownTexture.height * (mfScreenheight / 768)), string.Empty, _sDown))
        {
            if (mipageCount < 2)  // if page is not final set values
            {
                mbButtonDownMovement = true;
                mipageCount++; // increase the page
            }
        }
        
        // Back button 
        if (GUI.Button(new Rect(800.0f * mfScreenwidth /1024, 50.0f * mfScreenheight / 768, mmenuButtonTexture.width * mfScreenwidth / 1024, mmenuButtonTexture.height * mfScreenheight / 768), string.Empty, _menuButtonStyle))
        {
            // Clicking Sound
            AudioClip aClickSound = Resources.Load("Sounds/click2") as AudioClip;
            Camera.main.transform.audio.clip = aClickSound;
            Camera.main.transform.audio.Play();

            LoadMainMenu();
        }

        // top and bottom strip
        GUI.DrawTexture(new Rect((120.0f * (mfScreenwidth / 1024)), (195.0f * (mfScreenheight / 768)), strip1.width * (mfScreenwidth / 1024), (strip1.height * (mfScreenheight / 768))), strip1);
        GUI.DrawTexture(new Rect((120.0f * (mfScreenwidth / 1024)), (640.0f * (mfScreenheight / 768)), strip2.width * (mfScreenwidth / 1024), (strip2.height * (mfScreenheight / 768))), strip2);

        // grouing to display level selection in container dimension on the screen
        GUI.BeginGroup(new Rect(210.0f * mfScreenwidth / 1024, 230.0f * mfScreenheight /768, mfScreenwidth / 1.2f, mfScreenheight / 1.8f));

        // displaying the buttons
        for (int iRows = 0; iRows < 10; iRows++)
        {
            // There are 10 rows of 5 levels, numbered 1 to 50. A cell sits at column * width/9 and
            // (row + shift) * height/7 inside the group, which is height/1.8 tall, so about 3.9
            // rows show at once.
            for (int iColumns = 0; iColumns < 5; iColumns++)
            {
                // This holds the 1-based level number of the current cell and is reset after the
                // loops.
                micount++;

                // Level n is open when n - 1 <= UnLockLevel. A missing key reads as 0, which opens
                // only level 1; UnLockLevel = 3 opens levels 1 to 4.
                if (micount - 1 <= PlayerPrefs.GetInt("UnLockLevel")) // if level is unlocked display open level button
                {
                    // One GUIStyle is shared by all 50 buttons, so its background is set again
                    // before every button.
                    _levelSelectionbtnStyle.normal.background = mlevelSelectionbtnTexture as Texture2D;
                }
                else  // else display locked level button
                {
                    _levelSelectionbtnStyle.normal.background = mLocklevelSelectionbtnTexture as Texture2D;
                }

                // on click
                if (GUI.Button(new Rect(mfScreenwidth / 9 * iColumns, mfScreenheight / 7 * (iRows + mfButtonsSiftValue), mlevelSelectionbtnTexture.width * mfScreenwidth / 1024, mlevelSelectionbtnTexture.height * mfScreenheight / 768), string.Empty + (micount), _levelSelectionbtnStyle))
                {
                    // Locked buttons still react to clicks, so the unlock rule is checked again
                    // before loading.
                    if ((micount - 1) <= PlayerPrefs.GetInt("UnLockLevel")) // if the level is unlocked then only load gamePlaySceen
                    {
                        // set which level is selected for load in gamePlayScene
                        _GameManager.GetComponent<XMLHandlerScript>()._gameLevel = (micount);

                        // load GamePlayScene
                        LoadGamePlayScene();
                        // Start Playing the Sound.
                        AudioClip aBackGroundSound = Resources.Load("Sounds/background") as AudioClip;
                        _SoundManager.transform.audio.clip = aBackGroundSound;
                        _SoundManager.transform.audio.Play();
                    }
                }
                
                // Display star earned for the level

                // star base
                GUI.DrawTexture(new Rect(mfScreenwidth / 9 * (iColumns + 0.1f), mfScreenheight / 7 * (iRows + 0.6f + mfButtonsSiftValue), (_tStarbase.width / 2.8f) * (mfScreenwidth / 1024), (_tStarbase.height / 2.5f) * (mfScreenheight / 768)), _tStarbase);
                // The key is "Level" + number + "Star". Any value other than 1, 2 or 3 draws only
                // the star base.
                miStar = PlayerPrefs.GetInt("Level" + micount + "Star");
                if (miStar == 3) // for earning 3 stars
                {
                    // three stars
                    GUI.DrawTexture(new Rect(mfScreenwidth / 9 * (iColumns + 0.05f), mfScreenheight / 7 * (iRows + 0.55f + mfButtonsSiftValue), (_tStar.width / 2.8f) * (mfScreenwidth / 1024), (_tStar.height / 2.5f) * (mfScreenheight / 768)), _tStar);
                    GUI.DrawTexture(new Rect(mfScreenwidth / 9 * (iColumns + 0.3f), mfScreenheight / 7 * (iRows + 0.55f + mfButtonsSiftValue), (_tStar.width / 2.8f) * (mfScreenwidth / 1024), (_tStar.height / 2.5f) * (mfScreenheight / 768)), _tStar);
                    GUI.DrawTexture(new Rect(mfScreenwidth / 9 * (iColumns + 0.55f), mfScreenheight / 7 * (iRows + 0.55f + mfButtonsSiftValue), (_tStar.width / 2.8f) * (mfScreenwidth / 1024), (_tStar.height / 2.5f) * (mfScreenheight / 768)), _tStar);
                }
                else if (miStar == 2) // for earning 2 stars
                {
                    // two stars and a base
                    GUI.DrawTexture(new Rect(mfScreenwidth / 9 * (iColumns + 0.05f), mfScreenheight / 7 * (iRows + 0.55f + mfButtonsSiftValue), (_tStar.width / 2.8f) * (mfScreenwidth / 1024), (_tStar.height / 2.5f) * (mfScreenheight / 768)), _tStar);
                    GUI.DrawTexture(new Rect(mfScreenwidth / 9 * (iColumns + 0.3f), mfScreenheight / 7 * (iRows + 0.55f + mfButtonsSiftValue), (_tStar.width / 2.8f) * (mfScreenwidth / 1024), (_tStar.height / 2.5f) * (mfScreenheight / 768)), _tStar);
                }
                else if (miStar == 1) // for earning 1 star
                {
                    // One Star
                    GUI.DrawTexture(new Rect(mfScreenwidth / 9 * (iColumns + 0.05f), mfScreenheight / 7 * (iRows + 0.55f + mfButtonsSiftValue), (_tStar.width / 2.8f) * (mfScreenwidth / 1024), (_tStar.height / 2.5f) * (mfScreenheight / 768)), _tStar);
                }
            }
        }
        // OnGUI can run several times per frame, once for each GUI event. Without this reset the
        // numbers would keep growing past 50 and every lookup would shift.
        micount = 0;
        // for ending GUI Grouping
        GUI.EndGroup();
    }

    // for loading GamePlayScene
    private void LoadGamePlayScene()
    {
        if (mlevelSceneBG) // destroy the levelSelection BG
        {
            Destroy(mlevelSceneBG);
        }

        // The manager is activated before its components are reset and before OnStart runs.
        _GameManager.SetActive(true); // Activating the gameManger for making Handler
        // Setting all the variables and objects to default
        _GameManager.GetComponent<ObjectCount>()._manCount = 0;
        // This is the same starting arrow count that ObjectCount.Start sets.
        _GameManager.GetComponent<ObjectCount>()._arrowCount = 10;
        _GameManager.GetComponent<ObjectCount>()._ScoreCount = 0;
        _GameManager.GetComponent<ObjectCount>()._levelScore = 0;
        _GameManager.GetComponent<ObjectCount>()._initialScore = 0;
        _GameManager.GetComponent<ObjectCount>()._scoreTimer = 0;
        _GameManager.GetComponent<ObjectCount>()._manLifeloss = false;
        // This runs after all the counters are reset, so OnStart begins from zeroed values.
        _GameManager.GetComponent<XMLHandlerScript>().OnStart(); // Call OnStart for the level selection

        // Deactivating this object stops its OnGUI, which removes the level grid.
        gameObject.SetActive(false); // Deactivate the level Manager
        _GameManager.GetComponent<Arrow>()._mouseClickPermission = true;
    }

    // for loading LevelScene
    public void OnLoadlevel()
    {
        // screen sizes
        mfScreenwidth = Screen.width;
        mfScreenheight = Screen.height;
        // An orthographic size of half the view height in units makes 1 world unit equal 100
        // pixels; 768 pixels gives 3.84.
        Camera.main.orthographicSize = Screen.height / 200f;  // to make orthographic Size the size of screen

        mfButtonsSiftValue = 0.0f;
        mipageCount = 0;
        mbButtonUpMovement = false;
        mbButtonDownMovement = false;

        mlevelSelectionbtnTexture = Resources.Load("Unlock") as Texture;
        mLocklevelSelectionbtnTexture = Resources.Load("lock") as Texture;
        // The font is 32 px at a height of 768, so 64 px at 1536.
        _levelSelectionbtnStyle.fontSize = (int)(32 * mfScreenheight / 768);
        GameObject aLevelSceneBG = Resources.Load("Prefab/levelSceneBG") as GameObject;
        Texture aMainMenuBgImage = Resources.Load("levelSceneBG") as Texture;
        strip1 = Resources.Load("strip1") as Texture;
        strip2 = Resources.Load("strip2") as Texture;
        mmenuButtonTexture = Resources.Load("Arts/menuDown") as Texture;

        mlevelSceneBG = Instantiate(aLevelSceneBG, new Vector3(0, 0, 0.1f), aLevelSceneBG.transform.rotation) as GameObject;
        // This converts texture pixels to world units at 100 px per unit, scaled to the screen. A
        // 1024-wide texture on a 1024-wide screen gets 10.24 units, which is 1024 px.
        mlevelSceneBG.transform.localScale = new Vector3(aMainMenuBgImage.width * mfScreenwidth / 1024 / 100, aMainMenuBgImage.height * mfScreenheight / 768 / 100, 1);
    }

    // for Loading MainMenu
    private void LoadMainMenu()
    {
        // get all the gameObjects
        GameObject[] allObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];

        // destroy every gameObject on level scene
        for (int i = 0; i < allObjects.Length; i++)
        {
            // Objects are kept only by exact name. Renaming any of these objects in the scene
            // would get it destroyed here, and this object survives only because it is named
            // "LevelManager".
            if (allObjects[i].name != "Directional light" && allObjects[i].name != "Main Camera" && allObjects[i].name != "GameManager" && allObjects[i].name != "SoundManger" && allObjects[i].name != "LevelManager" && allObjects[i].name != "LifeLost")
            {
                Destroy(allObjects[i]);
            }
        }

        // LoadMainScene rebuilds the menu background and restarts its GUI. Start on that script
        // runs only on its first activation, so this call is what redraws the menu on later
        // visits.
        _MainSceneManger.GetComponent<MainSceneManager>().LoadMainScene(); // Enabling the mainmenu Script
        _MainSceneManger.SetActive(true); // Enabling the mainMenu 
        gameObject.SetActive(false); // deactivate Level Scene Handler

        AudioClip aBackGroundSound = Resources.Load("Sounds/MainMenuSound") as AudioClip;
        _SoundManager.transform.audio.clip = aBackGroundSound;
        _SoundManager.transform.audio.Play();

        // Paging is reset so the next visit opens on page 0. OnLoadlevel resets the same fields.
        mfButtonsSiftValue = 0.0f;
        mipageCount = 0;
        mbButtonUpMovement = false;
        mbButtonDownMovement = false;
    }
}
