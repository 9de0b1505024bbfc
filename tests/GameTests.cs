/*
 * Drives the whole game through the host's typed commands, then checks what Player reports: drawn
 * GUI buttons and labels, objects on screen, printed lines, PlayerPrefs and the ObjectCount
 * counters. Each test gets a fresh start from GameSession, and most reach a level through the
 * click constants below. Where a command cannot express the input, such as a button held across
 * frames or a purchase result, a test calls Player.Frame or a game method directly.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One test for each part of the game, driven by the host's typed commands through the scenes
// that host/ builds.
public class GameTests : GameSession
{
    /// <summary>
    /// Each click names a screen point where a button is drawn, so moving a button in the game
    /// breaks every test that uses its constant.
    /// </summary>
    const string Play = "click 200 500", Sound = "click 830 475", Instructions = "click 250 625", Credits = "click 680 625";
    const string Menu = "click 900 70", Level1 = "click 255 275", Level2 = "click 369 275", Cross = "click 730 540";
    /// <summary>
    /// Shot is a drag that releases an arrow, as the shooting tests check by the arrow count and
    /// the Arrow clone.
    /// </summary>
    const string Down = "click 840 625", Back = "click 875 80", Shot = "drag 102 384 40 420";

    public GameTests() : base(string.Empty)
    {
    }

    /// <summary>
    /// True when the last frame's OnGUI drew a button with this background texture; the play button
    /// serves as proof that the main menu is up.
    /// </summary>
    static bool Button(string background)
    {
        return Player.Drawn.Any(d => d.kind == "button" && d.texture.name == background);
    }

    /// <summary>
    /// Waits out the loading screen, opens the level selection, picks level 1 and closes the
    /// instruction panel with Cross, which leaves the game started.
    /// </summary>
    static void StartLevel1()
    {
        Run("wait 4", Play, Level1, Cross);
    }

    [Fact]
    public void LoadingScreenAsksAnAdThenShowsTheMenu()
    {
        // 3.9 seconds is just short of the 4 that other tests wait to reach the menu, so the ad
        // must not have been asked for yet.
        Run("wait 3.9");
        Assert.DoesNotContain("Show_FullScreen_Ads", mOutput.ToString());
        Run("wait 0.1");
        // The pattern requires the ad request to be printed before the scene line, so the ad is
        // asked for before GameScene loads.
        Assert.Matches("native request 6 Show_FullScreen_Ads\\s+scene: GameScene", mOutput.ToString());
        Assert.True(Button("play"));
    }

    [Fact]
    public void MainMenuShowsItsButtonsAndAsksABanner()
    {
        Run("wait 4");
        // The drawn textures are compared in order, so reordering the buttons in the menu's OnGUI
        // breaks this check.
        Assert.Equal(new[] { "play", "MainMenuSoundOn", "instructions", "credits" }, Player.Drawn.Select(d => d.texture.name));
        Assert.Equal("menuBg", Shown("MainSceneBg").renderer.material.mainTexture.name);
        Assert.Contains("native request 5 Show_Banner_Bottom_Ads", mOutput.ToString());
    }

    [Fact]
    public void SoundButtonMutesAndTheNextStartHonoursIt()
    {
        Run("wait 4", Sound);
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(2, PlayerPrefs.GetInt("SoundStatus"));
        // Starting again with the same prefs file acts as a restart; the saved SoundStatus of 2
        // must bring back the muted volume and the Off button.
        Scenes.Start(mPrefs);
        Run("wait 4");
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Button("MainMenuSoundOff"));
        Run(Sound);
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetInt("SoundStatus"));
    }

    [Fact]
    public void InstructionsAndCreditsShowTheirArtAndGoBack()
    {
        Run("wait 4", Instructions);
        Assert.Equal("all_in_one_Instr", Shown("MainSceneBg").renderer.material.mainTexture.name);
        Assert.Equal(new[] { "menu" }, Player.Drawn.Select(d => d.texture.name));
        Run(Menu);
        Assert.True(Button("play"));
        Run(Credits);
        Assert.Equal("Credits_Screen", Shown("MainSceneBg").renderer.material.mainTexture.name);
        Run("key Escape");
        Assert.Equal("menuBg", Shown("MainSceneBg").renderer.material.mainTexture.name);
        Assert.True(Button("play"));
        Assert.False(Player.QuitRequested);
    }

    [Fact]
    public void EscapeOnTheMenuQuitsTheProgram()
    {
        // The screen command comes after the quit, and the last assertion requires that no GUI
        // lines were printed.
        Console.SetIn(new StringReader("wait 4\nkey Escape\nscreen\n"));
        Program.Main();
        Assert.Contains("native request 19 ApplicationQuit", mOutput.ToString());
        Assert.True(Player.QuitRequested);
        Assert.DoesNotContain("GUI (", mOutput.ToString());
    }

    [Fact]
    public void BoughtRemoveAdsStopsTheAdsAndAFailureIsLogged()
    {
        Run("wait 4");
        // The purchase result is passed straight to OnReciever: "false" must only log and leave
        // GameOfDeathAds at 0, "true" must set it to 2.
        MainSceneManager.instance.OnReciever(0, "false");
        Assert.Contains("fail In App", mOutput.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("GameOfDeathAds"));
        MainSceneManager.instance.OnReciever(0, "true");
        Assert.Equal(2, PlayerPrefs.GetInt("GameOfDeathAds"));
        // Cleared before the restart so the final check sees only what the new start printed.
        mOutput.GetStringBuilder().Clear();
        Scenes.Start(mPrefs);
        Run("wait 4");
        Assert.True(Button("play"));
        Assert.DoesNotContain("Ads", mOutput.ToString());
    }

    [Fact]
    public void LevelSelectionShowsLevelsStarsAndGoesBack()
    {
        // Written before Scenes.Start so the new start reads them; 3 + 1 stars give the four star
        // textures counted below.
        File.WriteAllText(mPrefs, "UnLockLevel=1\nLevel1Star=3\nLevel2Star=1\n");
        Scenes.Start(mPrefs);
        Run("wait 4", Play);
        // Only the level buttons carry a label; the first page shows 1 to 20, and after Down the
        // first label is 21.
        Assert.Equal(Enumerable.Range(1, 20).Select(n => n.ToString()), Player.Drawn.Where(d => d.label != null && d.label != "").Select(d => d.label));
        Assert.Equal(new[] { "Unlock", "Unlock", "lock" }, Player.Drawn.Where(d => d.label != null && d.label != "").Take(3).Select(d => d.texture.name));
        Assert.Equal(4, Player.Drawn.Count(d => d.texture.name == "star"));
        Run(Down, "wait 1");
        Assert.Equal("21", Player.Drawn.First(d => d.label != null && d.label != "").label);
        Run(Back);
        Assert.True(Button("play"));
        Assert.Contains("sound: MainMenuSound", mOutput.ToString());
        Run(Play, "key Escape");
        Assert.True(Button("play"));
    }

    [Fact]
    public void OpenLevelStartsWithFreshCountersAndLockedLevelDoesNothing()
    {
        // Level 2 is locked on a fresh start, so this click must leave the selection screen up.
        Run("wait 4", Play, Level2);
        Assert.True(Button("Unlock"));
        // One shot lowers the count to 9 before leaving, so the 10 after reopening shows that the
        // counters reset when a level opens.
        Run(Level1, Cross, Shot, "key Escape");
        Assert.Equal(9, Count._arrowCount);
        mOutput.GetStringBuilder().Clear();
        Run(Level1);
        Assert.Equal(10, Count._arrowCount);
        Assert.Equal(1, Count._levelCount);
        Assert.NotNull(Shown("firingArrow"));
        Assert.Contains("sound: background", mOutput.ToString());
    }

    [Fact]
    public void LevelDataBecomesObjectsAndTheInstructionPanelWaits()
    {
        Run("wait 4", Play, Level1);
        GameObject aTrigger = Shown("firingArrow");
        Assert.Equal(new Vector3(-1.024f, 0.768f, 0), aTrigger.transform.position);
        Assert.Equal(new Vector3(0.6f, 0.6f, 0.1f), aTrigger.transform.localScale);
        Assert.True(aTrigger.collider.isTrigger);
        Assert.Equal("stop", Shown("bSideSpikes1").tag);
        Assert.Equal("destroy", Shown("biggerRockBlock").tag);
        Assert.Equal(0.000002f, Shown("wBlock3").transform.position.z);
        Assert.Equal(25, Shown("wBlock3").GetComponent<UpDwnMovementScript>().mcallingFunction);
        Assert.Equal(Shown("refJointImage").transform.position, Shown("ManAndRope").transform.position);
        Assert.Equal(400, Count._totalLevelScore);
        Assert.Equal("backgroundBG1", Shown("GamePlayBckground").renderer.material.mainTexture.name);
        Assert.Contains(Player.Drawn, d => d.texture.name == "1");
        Assert.False(Count._gameStartCondition);
        Assert.True(Count._gamePauseCondition);
        Run(Cross);
        Assert.True(Count._gameStartCondition);
        Assert.Empty(Player.Drawn);

        // the level file's dotted decimals on a phone whose locale writes a comma
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        // The level data is reloaded under the comma locale; the culture is reset before the
        // assertion so that a failure cannot leave it set for later tests.
        Run("key Escape", Level1);
        System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
        Assert.Equal(new Vector3(-1.024f, 0.768f, 0), Shown("firingArrow").transform.position);
    }

    [Fact]
    public void DragFromTheBowAimsAndShoots()
    {
        StartLevel1();
        GameObject aBow = Shown("Bow");
        // Frames are run directly to hold the button across them; the pull of 62 pixels left and
        // 36 down lies at about 30 degrees (36/62 ≈ tan 30°), the bow angle checked below.
        Player.Frame(new Vector3(102, 384, 0), true, false);
        Player.Frame(new Vector3(40, 348, 0), true, false);
        Assert.Equal(30, aBow.transform.rotation.eulerAngles.z, 0);
        Assert.True(aBow.transform.FindChild("ScalableArrow").renderer.enabled);
        Assert.Equal(0.72f * 2.5f, aBow.transform.FindChild("ScalableArrow").localScale.x, 2);
        Player.Frame(new Vector3(40, 348, 0), false, false);
        Assert.Equal(0.72f * 16, Shown("Arrow").rigidbody.velocity.magnitude, 1);
        Assert.Equal(9, Count._arrowCount);
        Assert.Contains("sound: arrowshoot", mOutput.ToString());
        Assert.False(aBow.transform.FindChild("ScalableArrow").renderer.enabled);
        // With no arrows left, a further shot must not add a second Arrow clone next to the first.
        Count._arrowCount = 0;
        Run(Shot);
        Assert.Single(Player.Shown, o => o.name == "Arrow(Clone)");
    }

    [Fact]
    public void PlatformsMoveByTheirScripts()
    {
        StartLevel1();
        float aStripY = Shown("HorStrip").transform.position.y, aStickZ = Shown("HorSmallStick").transform.rotation.eulerAngles.z;
        float aBlockY = Shown("wBlock3").transform.position.y;
        // Half a second is 25 frames of 0.02, enough for each moving script to change its object.
        Run("wait 0.5");
        Assert.True(Shown("HorStrip").transform.position.y > aStripY);
        Assert.NotEqual(aStickZ, Shown("HorSmallStick").transform.rotation.eulerAngles.z);
        Assert.NotEqual(aBlockY, Shown("wBlock3").transform.position.y);
    }

    [Fact]
    public void ArrowTurnsAlongItsFlightAndEachHitDoesItsPart()
    {
        StartLevel1();
        Run(Shot);
        GameObject aArrow = Shown("Arrow");
        Run("wait 0.7");
        Vector3 aVelocity = aArrow.rigidbody.velocity;
        Assert.True(aVelocity.y < 0);
        // right must equal the velocity reversed and divided by its length, a unit vector pointing
        // against the flight.
        Assert.Equal(-aVelocity * (1 / aVelocity.magnitude), aArrow.transform.right);

        GameObject aMan = Shown("ManAndRope");
        // The same arrow is moved onto each target in turn, and each target's effect is checked
        // before the next hit.
        HitWith(aArrow, aMan);
        Assert.True(aMan.rigidbody.useGravity);
        HitWith(aArrow, Shown("firingArrow"));
        Assert.Equal(1, Count._levelScore);
        Assert.Null(Shown("firingArrow"));
        HitWith(aArrow, Shown("bSideSpikes1"));
        Assert.Contains("Level lost", mOutput.ToString());
        Assert.True(Count._gamePauseCondition);
        // After the loss the game is paused, so this shot must not spend an arrow and the count
        // stays at the first shot's 9.
        Run(Shot);
        Assert.Equal(9, Count._arrowCount);
        HitWith(aArrow, Shown("biggerRockBlock"));
        Assert.Null(Shown("Arrow"));
    }

    /// <summary>
    /// The stopped arrow drifts only 9.81 × 0.02 × 0.02 ≈ 0.004 in the one 0.02-second frame, so it
    /// still overlaps the target when Physics.Step checks, and the hit arrives as a new enter.
    /// </summary>
    static void HitWith(GameObject arrow, GameObject target)
    {
        arrow.rigidbody.velocity = Vector3.zero;
        arrow.transform.position = target.transform.position;
        Run("wait 0.02");
    }

    [Fact]
    public void EscapeInPlayShowsTheLevelSelection()
    {
        StartLevel1();
        Run(Shot, "key Escape");
        // Only the selection background is rendered, and every object left is one of these four,
        // so nothing from the level remains.
        Assert.Equal(new[] { "levelSceneBG(Clone)" }, Player.Shown.Select(o => o.name));
        Assert.Equal(new[] { "Main Camera", "SoundManger", "LevelManager", "levelSceneBG(Clone)" }, ((GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject))).Select(o => o.name));
        Assert.True(Button("Unlock"));
        Assert.Contains("sound: click2", mOutput.ToString());
    }
}
