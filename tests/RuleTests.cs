/*
 * Tests that drive a scripted game session through the inherited Run, Shown, Player and Count
 * members, then assert on the objects and state that result. The constructor runs a shared opening
 * script before every test. One test writes a temporary level file, loads it, and checks how each
 * item type is set up. The other tests cover arrow speed from a drag, strip wrapping and pausing,
 * and level-list paging.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the game rests on, related cases grouped.
public class RuleTests : GameSession
{
    /// <summary>
    /// Every test starts from this setting. With it, the paging test expects levels 1 to 3 to show
    /// as unlocked.
    /// </summary>
    public RuleTests() : base("UnLockLevel=2\n")
    {
        Run("wait 4", "click 200 500");
    }

    /// <summary>
    /// Keeps only drawn items with a non-empty label and formats each as "label texture", for
    /// example "1 Unlock". Drawn items without labels are left out, so the paging assertions see
    /// only level buttons.
    /// </summary>
    static string[] Levels()
    {
        return Player.Drawn.Where(d => d.label != null && d.label != "").Select(d => d.label + " " + d.texture.name).ToArray();
    }

    [Fact]
    public void LevelItemsGetTagsCollidersMotionAndMen()
    {
        string aLevel = Path.Combine(AppContext.BaseDirectory, "Resources", "LevelData", "LevelData2.xml");
        // The c and p attributes vary per item so each expected tag, collider, motion script and
        // mcallingFunction value can be matched to a single item.
        File.WriteAllText(aLevel, string.Join("\n",
            "<Level>",
            "<Item name=\"refJointImage.png\" x=\"0.2\" y=\"0.9\" r=\"0\" u=\"0\" p=\"0\" c=\"0\" />",
            "<Item name=\"refJointImage.png\" x=\"0.6\" y=\"0.9\" r=\"0\" u=\"0\" p=\"0\" c=\"0\" />",
            "<Item name=\"bSideSpikes1.png\" x=\"0.5\" y=\"0.1\" r=\"0\" u=\"0\" p=\"0\" c=\"10\" />",
            "<Item name=\"biggerRockBlock.png\" x=\"0.9\" y=\"0.5\" r=\"30\" u=\"0\" p=\"2\" c=\"11\" />",
            "<Item name=\"firingArrow.png\" x=\"0.4\" y=\"0.5\" r=\"0\" u=\"0\" p=\"1\" c=\"5\" />",
            "<Item name=\"HorStrip.png\" x=\"0.3\" y=\"0.3\" r=\"0\" u=\"0\" p=\"2\" c=\"21\" />",
            "<Item name=\"HorSmallStick.png\" x=\"0.7\" y=\"0.3\" r=\"0\" u=\"0\" p=\"1\" c=\"37\" />",
            "<Item name=\"wBlock3.png\" x=\"0.8\" y=\"0.3\" r=\"0\" u=\"0\" p=\"1\" c=\"43\" />",
            "</Level>"));
        // The finally deletes the file even if Run throws, so no later test loads this level.
        try
        {
            Run("click 369 275");
        }
        finally
        {
            File.Delete(aLevel);
        }
        Assert.Equal("stop", Shown("bSideSpikes1").tag);
        Assert.Null(Shown("bSideSpikes1").collider);
        Assert.Equal("destroy", Shown("biggerRockBlock").tag);
        Assert.False(Shown("biggerRockBlock").collider.isTrigger);
        // The item's r="30" is expected as the z angle, with y flipped to 180.
        Assert.Equal(new Vector3(0, 180, 30), Shown("biggerRockBlock").transform.localEulerAngles);
        Assert.True(Shown("firingArrow").collider.isTrigger);
        Assert.Null(Shown("firingArrow").GetComponent<Straightmovement>());
        Assert.NotNull(Shown("HorStrip").collider);
        Assert.Null(Shown("HorStrip").GetComponent<Straightmovement>());
        Assert.Equal(37, Shown("HorSmallStick").GetComponent<RotationScript>().mcallingFunction);
        Assert.Equal(43, Shown("wBlock3").GetComponent<UpDwnMovementScript>().mcallingFunction);
        // The written level has two refJointImage items, and the test expects exactly two
        // ManAndRope clones.
        Assert.Equal(2, Player.Shown.Count(o => o.name == "ManAndRope(Clone)"));
        Assert.Equal(600, Count._totalLevelScore);
        Assert.True(Count._gameStartCondition);
    }

    [Fact]
    public void PullIsClampedAndGivesTheSpeed()
    {
        Run("click 255 275", "click 730 540", "drag 102 384 95 384");
        // A 7-pixel drag is expected to give a quarter of the maximum speed of 16.
        Assert.Equal(0.25f * 16, Shown("Arrow").rigidbody.velocity.magnitude, 2);
        // This drag is far longer, yet the speed must stay at 16, so the pull is clamped.
        Run("wait 0.5", "drag 102 384 2 700");
        Assert.Equal(16, Shown("Arrow").rigidbody.velocity.magnitude, 0);
    }

    [Fact]
    public void StripWrapsRoundTheScreenAndPausedPlatformsHalt()
    {
        Run("click 255 275", "click 730 540");
        Transform aStrip = Shown("HorStrip").transform;
        // After the strip is placed above the top edge, one short wait must carry it below -4.04.
        aStrip.position = new Vector3(aStrip.position.x, 4.1f, 0);
        Run("wait 0.02");
        Assert.True(aStrip.position.y < -3.84f - 0.2f);
        Count._gamePauseCondition = true;
        float aStripY = aStrip.position.y, aStickZ = Shown("HorSmallStick").transform.rotation.eulerAngles.z;
        float aBlockY = Shown("wBlock3").transform.position.y;
        Run("wait 0.2");
        Assert.Equal(aStripY, aStrip.position.y);
        Assert.Equal(aStickZ, Shown("HorSmallStick").transform.rotation.eulerAngles.z);
        // While paused, the strip and the stick must not move, but the block is expected to keep
        // moving.
        Assert.NotEqual(aBlockY, Shown("wBlock3").transform.position.y);
    }

    [Fact]
    public void LevelOpensAtTheUnlockEdgeAndPagingStaysInThreePages()
    {
        Assert.Equal(new[] { "1 Unlock", "2 Unlock", "3 Unlock", "4 lock" }, Levels().Take(4));
        // Three clicks reach the last page, levels 41 to 50, and the down button then shows as
        // disabled.
        Run("click 840 625", "click 840 625", "click 840 625", "wait 1");
        Assert.Equal("41 lock", Levels().First());
        Assert.Equal("50 lock", Levels().Last());
        Assert.Contains(Player.Drawn, d => d.texture.name == "downDisabled");
        // Three clicks back return to level 1, and the up button then shows as disabled.
        Run("click 840 290", "click 840 290", "click 840 290", "wait 1");
        Assert.Equal("1 Unlock", Levels().First());
        Assert.Contains(Player.Drawn, d => d.texture.name == "upDisabled");
    }
}
