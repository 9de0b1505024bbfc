using UnityEngine;

public class MainSceneManager : MonoBehaviour 
{
    // instance for static class typecasting
    public static MainSceneManager instance = null;
    // for making screent to normal size
    private float mfScreenwidth;
    /// <summary>
    /// Unlike LevelManager, this field stores a ratio (Screen / 1024 or 768), so rects multiply by
    /// it directly.
    /// </summary>
    private float mfScreenheight;

    // for play Button
    public GUIStyle _playButtonStyle;
    // for Credit Button
    public GUIStyle _creditButtonStyle;
    // for HighScore Button
    public GUIStyle _highScoreButtonStyle;
    // for Instruction Button
    public GUIStyle _instructionButtonStyle;
    // for Sound Button
    public GUIStyle _soundButtonStyle;
    // for Menu Button
    public GUIStyle _menuButtonStyle;
    // For Unlocking Levels
    public GUIStyle _UnlockLevelsButtonStyle;
    // For Removing Ads
    public GUIStyle _RemoveAdsButtonStyle;

    // for inAppPurchase Button
    public Texture mTextureUnlockLevels;
    // for InAppPurchase Button
    public Texture mTextureRemoveAds;

    // texture play Button
    public Texture mplayButtonTexture;
    // texture Instruction Button
    public Texture minstructionButtonTexture;
    // texture Credit Button
    public Texture mcreditButtonTexture;
    // texture Sound On Button
    public Texture msoundButtonOnTexture;
    // texture Sound Off Button
    public Texture msoundButtonOffTexture;
    // texture for Menu back button
    public Texture mmenuButtonTexture;

    // soundManger or music player
    public GameObject _SoundManager;

    // MainMenu Background 
    private GameObject mMainMenuBg;

    // levelManger
    public GameObject _LevelManager;

    // instruction Background
    private Texture mBgTexture;
    // creditBg
    private Texture mCrediteTexture;
    // mainMenu Background
    private Texture mMainmenuBgImage;

    // condion for full screen means no more gui Elements remains
    private bool mbGuinotCreateCondion;
    // condition for creating back button
    private bool mbMenuBtnCreateCondition;

    // some vectors variable for swinging of play Button and star Button
    private Rect mplayButtonRect;
    private Rect msoundButtonRect;
    private Rect minstructionButtonRect;
    private Rect mcreditButtonRect;
    private float mheight;
    private float mwidth;
    private float mRwidth;
    private float mRheight;
    private float mangle;
    /// <summary>
    /// This is restored after each button so that a matrix change made by one button does not carry
    /// over to the next.
    /// </summary>
    private Matrix4x4 mdefaultValue;

    private bool mstartGUI; // is condition for starting gui eliments for Camera animation
    private Rect isrect;

	// Use this for initialization
	void Start () 
    {
        // Assigned unconditionally: the last MainSceneManager to start owns the instance.
        instance = this;
        mwidth = 0;
        mheight = 0;
        mRwidth = 1.5f;
        mRheight = 1.5f;
        mangle = 0;
        mBgTexture = Resources.Load("all_in_one_Instr") as Texture;
        mCrediteTexture = Resources.Load("Credits_Screen") as Texture;
        mmenuButtonTexture = Resources.Load("Arts/menuDown") as Texture;
        mstartGUI = false;
        mdefaultValue = GUI.matrix;
        // SoundStatus 0 (the key missing) and 1 both mean sound on, and the toggle writes 2 for
        // off. Any other stored value also mutes.
        if (PlayerPrefs.GetInt("SoundStatus") == 1 || PlayerPrefs.GetInt("SoundStatus") == 0)
        {
            AudioListener.volume = 1;
        }
        else 
        {
            AudioListener.volume = 0;
        }
        LoadMainScene();
        // This is sent once, from Start only, not on later returns through LoadMainScene.
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads, string.Empty, null);
	}

	// Update is called once per frame
	void Update () 
    {
        // condition for making gui elements and setting play Animation
        if (mstartGUI)
        {
            // making swingin effect using by increasing the height and width of gui Elements
            if (mwidth < 1.5f) // if width isn't greter give it some values
            {
                // The animation is counted in frames, not time: 0.01 per frame reaches 1.5 after
                // about 150 frames.
                mwidth = mwidth + 0.01f;
            }
            else // else 
            {
                // Once the growth ends, this shrinks from 1.5 and is clamped to 1 below, which
                // takes about 50 frames.
                mRwidth = mRwidth - 0.01f;  // rotate it in to him self
            }
            if (mheight < 1.5f)
            {
                mheight = mheight + 0.01f;
            }
            else
            {
                mRheight = mRheight - 0.01f;
            }
            // stopping rotating effect
            if (mRwidth < 1)
            {
                mRwidth = 1;
            }
            if (mRheight < 1)
            {
                mRheight = 1;
            }
            if (mangle < 360) // if angle is 0 to 360 then rotate
            {
                // The value rises 2 per frame and stops at 360, which takes 180 frames.
                mangle += 2;
            }
        }
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // On the main menu Escape sends the quit request. On the instruction or credit screen
            // it returns to the menu instead.
            if (!mbGuinotCreateCondion) // if  gui elements remains then quit the application
            {
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ApplicationQuit, string.Empty, null);
            }
            else
            {
                // Clicking Sound
                AudioClip aClickSound = Resources.Load("Sounds/click2") as AudioClip;
                Camera.main.transform.audio.clip = aClickSound;
                Camera.main.transform.audio.Play();

                // else destroy the instruction or credit page and set the variables to mainmenu values
                mMainMenuBg.renderer.material.mainTexture = mMainmenuBgImage;
                // This reset matches the back-button handler in OnGUI, so a change to one needs
                // the same change in the other.
                mbGuinotCreateCondion = false;
                mbMenuBtnCreateCondition = false;
                mwidth = 0;
                mheight = 0;
                mRwidth = 1.5f;
                mRheight = 1.5f;
                mangle = 0;
                mdefaultValue = GUI.matrix;
            }
        }
	}

    // for creating the buttons and showing them on Screen
    void OnGUI()
    {
        if (mstartGUI)
        {
            // making the button visible on the screen so it is in asking condition
            if (!mbGuinotCreateCondion)
            {
                // Exact compares work because only 0 and 1 are ever assigned here. Any other
                // volume keeps the previous background.
                if (AudioListener.volume == 1)
                {
                    _soundButtonStyle.normal.background = msoundButtonOnTexture as Texture2D;
                }
                else if (AudioListener.volume == 0) // if click on it make volume 0 of 1 means off or on
                {
                    _soundButtonStyle.normal.background = msoundButtonOffTexture as Texture2D;
                }
                // play Button and its animation
                if (GUI.Button(new Rect(100.0f * mfScreenwidth, 450.0f * mfScreenheight, mplayButtonTexture.width * mfScreenwidth, mplayButtonTexture.height * mfScreenheight), string.Empty, _playButtonStyle))
                {
                    // Clicking Sound
                    AudioClip aClickSound = Resources.Load("Sounds/click2") as AudioClip;
                    Camera.main.transform.audio.clip = aClickSound;
                    Camera.main.transform.audio.Play();

                    LoadLevelScene();
                }
                // The rect above repeats the numbers of mplayButtonRect, so layout changes must be
                // made in both places.
                GUI.matrix = mdefaultValue;

                // sound button and its effectss
                if (GUI.Button(new Rect(780.0f * mfScreenwidth, 425.0f * mfScreenheight, msoundButtonOnTexture.width * mfScreenwidth, msoundButtonOnTexture.height * mfScreenheight), string.Empty, _soundButtonStyle))
                {
                    if (AudioListener.volume == 1)// on-off
                    {
                        // Off is stored as 2, not 0, because 0 is what a missing key returns and
                        // Start treats it as on.
                        AudioListener.volume = 0;
                        // set the volume or sound status 0 or 1
                        PlayerPrefs.SetInt("SoundStatus", 2);
                    }
                    else if (AudioListener.volume == 0)
                    {
                        // On is stored as 1, which Start treats the same as a missing key.
                        PlayerPrefs.SetInt("SoundStatus", 1);
                        AudioListener.volume = 1;
                    }
                }
                GUI.matrix = mdefaultValue;

                // instruction buttons
                if (GUI.Button(new Rect(150.0f * mfScreenwidth, 585.0f * mfScreenheight, minstructionButtonTexture.width * mfScreenwidth, minstructionButtonTexture.height * mfScreenheight), string.Empty, _instructionButtonStyle))
                {
                    LoadInstruction();
                    // Clicking Sound
                    AudioClip aClickSound = Resources.Load("Sounds/click2") as AudioClip;
                    Camera.main.transform.audio.clip = aClickSound;
                    Camera.main.transform.audio.Play();
                }
                GUI.matrix = mdefaultValue;

                // credit Button
                if (GUI.Button(new Rect(580.0f * mfScreenwidth, 585.0f * mfScreenheight, mcreditButtonTexture.width * mfScreenwidth, mcreditButtonTexture.height * mfScreenheight), string.Empty, _creditButtonStyle))
                {
                    LoadCredit();
                    // Clicking Sound
                    AudioClip aClickSound = Resources.Load("Sounds/click2") as AudioClip;
                    Camera.main.transform.audio.clip = aClickSound;
                    Camera.main.transform.audio.Play();
                }
                GUI.matrix = mdefaultValue;
            }
            if (mbMenuBtnCreateCondition)
            {
                // making the menu button which is not visible on the screen
                if (GUI.Button(new Rect(830.0f * mfScreenwidth, 40.0f * mfScreenheight, (mmenuButtonTexture.width * mfScreenwidth), (mmenuButtonTexture.height * mfScreenheight)), string.Empty, _menuButtonStyle))
                {
                    // Clicking Sound
                    AudioClip aClickSound = Resources.Load("Sounds/click2") as AudioClip;
                    Camera.main.transform.audio.clip = aClickSound;
                    Camera.main.transform.audio.Play();

                    // onClick destroy the instruction or credit page and set the variables to mainmenu values
                    mMainMenuBg.renderer.material.mainTexture = mMainmenuBgImage;
                    // This hides the back button and shows the main buttons again, and restarts
                    // the growth values.
                    mbGuinotCreateCondion = false;
                    mbMenuBtnCreateCondition = false;
                    mwidth = 0;
                    mheight = 0;
                    mRwidth = 1.5f;
                    mRheight = 1.5f;
                    mangle = 0;
                    mdefaultValue = GUI.matrix;
                }
            }
        }
    }
 
    // load level Scene
    private void LoadLevelScene()
    {
        // The menu background is destroyed here, and LoadMainScene creates a new one on return.
        if (mMainMenuBg) // if already present then destroy
        {
            Destroy(mMainMenuBg);
        }
        _LevelManager.SetActive(true); // enabling the LevelScene Handler script
        // OnLoadlevel reads the screen size and builds the level background each time the level
        // screen opens.
        _LevelManager.GetComponent<LevelManager>().OnLoadlevel();
        gameObject.SetActive(false); // deactivate the mainMenuHandler script
    }

    // for Loading mainScene
    public void LoadMainScene()
    {
        // setting the values
        mfScreenwidth = Screen.width / 1024f;
        // Ratio of the screen to the 1024x768 layout: 1536 px gives 2.0.
        mfScreenheight = Screen.height / 768f;
        // Same 100 px per world unit rule as the level screen.
        Camera.main.orthographicSize = Screen.height / 200f;

        mplayButtonTexture = Resources.Load("Arts/MainMenuImages/play_off") as Texture;
        minstructionButtonTexture = Resources.Load("Arts/MainMenuImages/instructionsUp") as Texture;
        mcreditButtonTexture = Resources.Load("Arts/MainMenuImages/creditsUp") as Texture;
        msoundButtonOnTexture = Resources.Load("Arts/MainMenuImages/MainMenuSoundOn") as Texture;
        msoundButtonOffTexture = Resources.Load("Arts/MainMenuImages/MainMenuSoundOff") as Texture;

        // These rects are built once per load from the same numbers that OnGUI uses inline.
        mplayButtonRect = new Rect((100.0f * mfScreenwidth), (450.0f * mfScreenheight), (mplayButtonTexture.width * mfScreenwidth), (mplayButtonTexture.height * mfScreenheight));
        msoundButtonRect = new Rect((780.0f * mfScreenwidth), (425.0f * mfScreenheight), (msoundButtonOnTexture.width * mfScreenwidth), (msoundButtonOnTexture.height * mfScreenheight));
        minstructionButtonRect = new Rect((150.0f * mfScreenwidth), (585.0f * mfScreenheight), (minstructionButtonTexture.width * mfScreenwidth), (minstructionButtonTexture.height * mfScreenheight));
        mcreditButtonRect = new Rect((580.0f * mfScreenwidth), (585.0f * mfScreenheight), (mcreditButtonTexture.width * mfScreenwidth), (mcreditButtonTexture.height * mfScreenheight));
        mwidth = 0;
        mheight = 0;
        mRwidth = 1.5f;
        mRheight = 1.5f;
        mangle = 0;
        mdefaultValue = GUI.matrix;
        GameObject aMainMenuBg = Resources.Load("Prefab/MainSceneBg") as GameObject;
        mMainmenuBgImage = Resources.Load("Arts/MainMenuImages/menuBg") as Texture;
        mMainMenuBg = Instantiate(aMainMenuBg, new Vector3(0, 0, 0.1f), aMainMenuBg.transform.rotation) as GameObject;
        // Texture pixels times the screen ratio, divided by 100 px per unit, give the world scale.
        mMainMenuBg.transform.localScale = new Vector3(mMainmenuBgImage.width * mfScreenwidth / 100, mMainmenuBgImage.height * mfScreenheight / 100, 1);
        // This is set last, after the textures are loaded, because OnGUI reads their sizes only
        // while it is true.
        mstartGUI = true;
    }

    // for Making Instruction Screen
    private void LoadInstruction()
    {
        mMainMenuBg.renderer.material.mainTexture = mBgTexture; // setting background texture to new one
        // Both flags are set together: the main buttons hide and the back button shows.
        mbGuinotCreateCondion = true; // avoiding the appearing of gui elements on 
        mbMenuBtnCreateCondition = true;
    }

    // for Credit Screen
    private void LoadCredit()
    {
        mMainMenuBg.renderer.material.mainTexture = mCrediteTexture;
        mbGuinotCreateCondion = true; // avoiding the apperaing of gui elements
        mbMenuBtnCreateCondition = true;
    }

    // recieve response for Paypal 
    public void OnReciever(int strData, string status)
    {
        // The status is matched as the exact strings "true" and "false". Any other string is
        // ignored.
        if (status == "true")
        {
            switch (strData)
            {
                // Only code 0 with "true" writes a value: GameOfDeathAds becomes 2.
                case 0: // remove ads
                    PlayerPrefs.SetInt("GameOfDeathAds", 2);
                    break;
                case 1: // for all level
                    break;
                default:
                    break;
            }
        }
        else if (status == "false")
        {
            Debug.Log("fail In App");
        }
    }
 }
