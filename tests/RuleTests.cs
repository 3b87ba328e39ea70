/*
 * Checks single rules that the jobs build on, each with exact numbers: a pipe's capped injection,
 * colour change and strict spending; flow between pipes within one frame; what a right click does
 * while a unit is held; a worm's one-step slowdown; a zapper's cooldown and its list of worms
 * already fired at; the city text thresholds; and Wall.ProjectPointLine clamping a point onto a
 * segment.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches that the jobs rest on.
/// </summary>
public class RuleTests : SceneTest
{
    [Fact]
    public void PipeInjectCapsAtOneAndFlushesAnotherColourAndSpendNeedsMoreThanItTakes()
    {
        Click(10, 20);
        Pipe pipe = At<Pipe>(10, 20);
        pipe.Inject("red", 0.7f);
        // 0.7 plus 0.7 is 1.4, which is capped at 1.
        pipe.Inject("red", 0.7f);
        Assert.Equal(1, pipe.Level);
        pipe.Inject("blue", 0.5f);
        Assert.Equal("blue", pipe.Color);
        // Another colour replaces the contents instead of adding to them, so the level is 0.5 and
        // not 1.5.
        Assert.Equal(0.5f, pipe.Level);

        Assert.False(pipe.Spend("red", 0.1f));
        // Spending fails on a colour mismatch, and also when the amount equals the level, since
        // the level must exceed it.
        Assert.False(pipe.Spend("blue", 0.5f));
        Assert.True(pipe.Spend("blue", 0.2f));
        // 0.5 minus 0.2 leaves 0.3.
        Assert.Equal(0.3f, pipe.Level, 5);
    }

    [Fact]
    public void PipeFlowMovesAFifthOfTheDifferenceToLowerNeighboursOnly()
    {
        Click(10, 20);
        Click(11, 20);
        Pipe high = At<Pipe>(10, 20), low = At<Pipe>(11, 20);
        high.Inject("red", 1);
        low.Inject("red", 0.5f);
        scene.Frames(1);
        Assert.Equal(0.9f, high.Level, 5);
        // The difference is 0.5 and a fifth of it is 0.1, so 1 falls to 0.9 and 0.5 rises to 0.6;
        // nothing flows back up from the lower pipe.
        Assert.Equal(0.6f, low.Level, 5);
    }

    [Fact]
    public void RightClickWithAUnitHeldOnlyDropsItAndRemovesOnlyPlainPipes()
    {
        Place(3, 10, 20);
        Click(11, 20);
        scene.Menu(4);
        // Held healer: the right click drops it and keeps the pipe under the cursor.
        Click(11, 20, 1);
        Assert.True(scene.cursor.currentSpawn == null);
        Assert.True(scene.cursor.currentGhost == null);
        Assert.True(At<Pipe>(11, 20) != null);

        Click(10, 20, 1);
        Assert.True(At<Zapper>(10, 20) != null);
        // The zapper is no plain pipe, so it stays with its one segment.
        Assert.Single(Segments());
    }

    [Fact]
    public void WormSlowDownHoldsForOneStepOnly()
    {
        Worm worm = scene.Worm(50, 20).GetComponent<Worm>();
        scene.Frames(1);
        Vector3 before = worm.transform.position;
        worm.SlowDown();
        scene.Frames(1);
        Vector3 slowed = worm.transform.position;
        scene.Frames(1);
        Assert.Equal(0.005f, (slowed - before).magnitude, 4);
        // Slowed, one frame moves 0.005; the next frame is back to the usual 0.03.
        Assert.Equal(0.03f, (worm.transform.position - slowed).magnitude, 4);
    }

    [Fact]
    public void ZapperWaitsOutItsCooldownAndNeverFiresTwiceAtOneWorm()
    {
        Place(0, 10, 22);
        Place(3, 12, 22);
        Random.InitState(1);
        GameObject first = scene.Worm(15, 22), second = scene.Worm(12, 25);
        scene.Frames(1);
        GameObject laser = Assert.Single(GameObject.FindGameObjectsWithTag("Laser"));
        Assert.Same(first.transform, laser.GetComponent<Laser>().target);

        // A shot that misses: the worm stays listed as fired at.
        Object.Destroy(laser);
        // Removing the laser by hand counts as a miss; no new shot comes before 20 frames from the
        // first.
        scene.Frames(19);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Laser"));
        scene.Frames(1);
        // The next shot goes to the second worm, because the first is already listed as fired at.
        Assert.Same(second.transform, Assert.Single(GameObject.FindGameObjectsWithTag("Laser")).GetComponent<Laser>().target);
        scene.Frames(30);
        Assert.True(second == null);
        Assert.True(first != null);
    }

    [Fact]
    public void CityTextWarnsFrom150AndMoreFrom300()
    {
        City city = Cities()[0];
        city.invaders = 149;
        scene.Frames(1);
        Assert.Equal("Worms entered city: 149", city.text.text);
        city.invaders = 150;
        scene.Frames(1);
        // At 150 a warning line is added to the count.
        Assert.EndsWith("\nOh God they're everywhere!", city.text.text);
        city.invaders = 300;
        scene.Frames(1);
        Assert.StartsWith("Worms entered city: 300\nAaaarrgh", city.text.text);
        // At 300 a different line replaces the warning.
        Assert.DoesNotContain("everywhere", city.text.text);
    }

    [Fact]
    public void ProjectPointLineClampsToTheSegmentAndAZeroLengthOneGivesItsStart()
    {
        Vector3 start = new Vector3(0, 0, 0), end = new Vector3(2, 0, 0);
        Near(new Vector3(1, 0, 0), Wall.ProjectPointLine(new Vector3(1, 5, 0), start, end));
        Near(end, Wall.ProjectPointLine(new Vector3(9, 1, 0), start, end));
        Near(start, Wall.ProjectPointLine(new Vector3(-3, 1, 0), start, end));
        // A zero-length segment gives its start for any point.
        Near(start, Wall.ProjectPointLine(new Vector3(4, 4, 4), start, start));
    }
}
