/*
 * Builds what the game needs at start: Start sets up Player with the Resources folder and the
 * prefs file, registers prefab objects under "Prefab/" paths, registers the two scene builders and
 * loads the loading scene. Each scene builder is a callback that creates that scene's objects and
 * fills the fields the scripts read. Objects with scripts are made inactive first and filled
 * before they are turned on. The engine sends Awake when an object first turns active, so Awake
 * finds the fields already set.
 */
using System;
using System.IO;
using UnityEngine;

// The Unity player's part: the prefabs, the two scenes' objects and the fields the editor would set.
public static class Scenes
{
    // Starts the game anew on the loading screen, with PlayerPrefs kept in prefsFile.
    public static void Start(string prefsFile)
    {
        // The Resources folder beside the built program; Player and the art loop below both read
        // from it.
        string aResources = Path.Combine(AppContext.BaseDirectory, "Resources");
        // Runs before RegisterPrefabs, whose Shape calls load textures with Resources.Load.
        Player.Setup(1024, 768, aResources, prefsFile);
        RegisterPrefabs(aResources);
        // Scenes are registered by name as builder callbacks, so loading "GameScene" runs
        // BuildGameScene; Loading is the one loaded first.
        Player.RegisterScene("Loading", BuildLoading);
        Player.RegisterScene("GameScene", BuildGameScene);
        Player.LoadScene("Loading");
    }

    static void RegisterPrefabs(string resources)
    {
        // Each prefab is a GameObject built once here and registered under its "Prefab/..." path;
        // Instantiate copies it deeply, children included.
        Player.RegisterAsset("Prefab/MainSceneBg", Shape("MainSceneBg", "Arts/MainMenuImages/menuBg"));
        Player.RegisterAsset("Prefab/levelSceneBG", Shape("levelSceneBG", "levelSceneBG"));
        // Its renderer starts with no texture.
        Player.RegisterAsset("Prefab/GamePlayBckground", Shape("GamePlayBckground", null));

        GameObject aBow = Shape("Bow", "Arts/PlayArea/ArrowAnim_1");
        GameObject aBowBase = new GameObject("BowBase");
        aBowBase.AddComponent<BoxCollider>();
        // Setting the parent puts BowBase, and ScalableArrow below, in the bow's child list, so a
        // clone of the bow carries both.
        aBowBase.transform.parent = aBow.transform;
        GameObject aScalableArrow = Shape("ScalableArrow", "Arts/PlayArea/ScalableArrow");
        // Only the renderer is off; the object itself stays active.
        aScalableArrow.renderer.enabled = false;
        aScalableArrow.transform.parent = aBow.transform;
        Player.RegisterAsset("Prefab/Bow", aBow);

        GameObject aArrow = Shape("Arrow", "Arts/PlayArea/arrow");
        aArrow.AddComponent<BoxCollider>();
        aArrow.AddComponent<Rigidbody>();
        Player.RegisterAsset("Prefab/Arrow", aArrow);

        GameObject aMan = Shape("ManAndRope", null);
        aMan.AddComponent<BoxCollider>();
        // Gravity is off so the man hangs; ArowCollision turns it on when an arrow hits an object
        // listed in XMLHandlerScript._manArray.
        aMan.AddComponent<Rigidbody>().useGravity = false;
        Player.RegisterAsset("Prefab/ManAndRope", aMan);

        // a prefab for each level item's art
        foreach (string aArt in Directory.GetFiles(Path.Combine(resources, "Arts"), "*.png"))
        {
            string aName = Path.GetFileNameWithoutExtension(aArt);
            GameObject aItem = Shape(aName, "Arts/" + aName);
            // Level items, unlike the fixed prefabs above, also carry a MeshFilter holding an
            // empty Mesh named "Quad".
            aItem.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = "Quad" };
            Player.RegisterAsset("Prefab/" + aName, aItem);
        }
    }

    /// <summary>
    /// A named object with a Renderer; a null texture name, or a path with no asset (Load then
    /// returns null), leaves mainTexture null.
    /// </summary>
    static GameObject Shape(string name, string texture)
    {
        GameObject aShape = new GameObject(name);
        aShape.AddComponent<Renderer>().material.mainTexture = texture == null ? null : Resources.Load(texture) as Texture;
        return aShape;
    }

    /// <summary>
    /// An empty texture of the given size, named so the screen listing shows which one was drawn.
    /// </summary>
    static Texture2D Blank(string name, int width, int height)
    {
        return new Texture2D(width, height) { name = name };
    }

    /// <summary>
    /// GUI.Button records the style's background, so the 1-by-1 named texture lets the screen
    /// command print "play" for the play button.
    /// </summary>
    static GUIStyle Style(string name)
    {
        GUIStyle aStyle = new GUIStyle();
        aStyle.normal.background = Blank(name, 1, 1);
        return aStyle;
    }

    static GameObject MainCamera()
    {
        GameObject aCamera = new GameObject("Main Camera");
        // MainCamera is the tag Unity's Camera.main looks for; the host's screen listing reads
        // Camera.main's position and orthographicSize.
        aCamera.tag = "MainCamera";
        aCamera.AddComponent<Camera>();
        // The camera sits ten units behind z 0, so GamePlayBg's screen depth of 10 puts the bow
        // back at z 0.
        aCamera.transform.position = new Vector3(0, 0, -10);
        return aCamera;
    }

    static void BuildLoading()
    {
        MainCamera();
        GameObject aLoading = new GameObject("loadingHandler");
        // While the object is inactive, adding the script sends no Awake; turning it on afterwards
        // does, with _DelayTime already 4.
        aLoading.SetActive(false);
        aLoading.AddComponent<loadingHandler>()._DelayTime = 4;
        aLoading.SetActive(true);
    }

    static void BuildGameScene()
    {
        // GameplayScene plays its click sound through Camera.main's AudioSource.
        MainCamera().AddComponent<AudioSource>();
        // GameplayScene keeps objects with this exact name when it clears a level.
        GameObject aSoundManager = new GameObject("SoundManger");
        aSoundManager.AddComponent<AudioSource>();

        GameObject aGameManager = new GameObject("GameManager");
        // Left inactive, so none of its scripts gets Awake and GameObject.Find cannot see it until
        // something turns it on.
        aGameManager.SetActive(false);
        aGameManager.AddComponent<XMLHandlerScript>()._crossButtonStyle = Style("cross");
        aGameManager.AddComponent<ObjectCount>();
        aGameManager.AddComponent<Arrow>();
        aGameManager.AddComponent<GameplayScene>();

        GameObject aMainSceneManager = new GameObject("MainSceneManager");
        aMainSceneManager.SetActive(false);
        GameObject aLevelManager = new GameObject("LevelManager");
        aLevelManager.SetActive(false);

        LevelManager aLevels = aLevelManager.AddComponent<LevelManager>();
        aLevels._levelSelectionbtnStyle = Style("level");
        aLevels._menuButtonStyle = Style("menu");
        aLevels._strip1Style = Style("strip1");
        aLevels._strip2Style = Style("strip2");
        // Direct references, because GameObject.Find skips the inactive objects these point to.
        aLevels._GameManager = aGameManager;
        aLevels._SoundManager = aSoundManager;
        aLevels._MainSceneManger = aMainSceneManager;
        aLevels._DownTexture = Blank("down", 80, 80);
        aLevels._UpTexture = Blank("up", 80, 80);
        aLevels._tStar = Blank("star", 90, 40);
        aLevels._tStarbase = Blank("starBase", 90, 40);
        aLevels._sDown = Style("down");
        aLevels._sUp = Style("up");
        aLevels._sDownEnable = Blank("downEnabled", 80, 80);
        aLevels._sUpEnable = Blank("upEnabled", 80, 80);
        aLevels._sDownDisable = Blank("downDisabled", 80, 80);
        aLevels._sUpDisable = Blank("upDisabled", 80, 80);

        MainSceneManager aMenu = aMainSceneManager.AddComponent<MainSceneManager>();
        aMenu._playButtonStyle = Style("play");
        aMenu._creditButtonStyle = Style("credits");
        aMenu._highScoreButtonStyle = Style("highScore");
        aMenu._instructionButtonStyle = Style("instructions");
        aMenu._soundButtonStyle = Style("sound");
        aMenu._menuButtonStyle = Style("menu");
        aMenu._UnlockLevelsButtonStyle = Style("unlockLevels");
        aMenu._RemoveAdsButtonStyle = Style("removeAds");
        aMenu._SoundManager = aSoundManager;
        aMenu._LevelManager = aLevelManager;
        // Turned on last, after every field above is set, so MainSceneManager's Awake sees them
        // all; GameManager and LevelManager stay off.
        aMainSceneManager.SetActive(true);
    }
}
