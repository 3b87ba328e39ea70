/*
 * Plays whole player tasks on a freshly loaded scene, one task per test: panning and quitting, the
 * hex board and its diagonal of cities, laying and removing pipes, placing units from the menu,
 * energy spreading from sources, and healers, zappers and walls acting on worms. Each test drives
 * input through the SceneTest helpers, runs a set number of frames, then checks tiles, tagged
 * objects and component fields. Tests with worms seed Random first, so that the frame counts give
 * the same result on every run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One short test for each job the game offers.
/// </summary>
public class JobTests : SceneTest
{
    [Fact]
    public void CameraStartsAtItsCornerPansWithinItsBoundsAndEscapeQuits()
    {
        Transform camera = scene.camera.transform;
        Assert.Equal(new Vector3(50, 20, -80), camera.position);
        // Ten frames of s and ten of d move the camera 5 units down x and 5 up z, from (50, 20,
        // -80) to (45, 20, -75).
        scene.Key("s", 10);
        scene.Key("d", 10);
        Assert.Equal(new Vector3(45, 20, -75), camera.position);
        // Past a bound that it has reached, it takes no further step.
        scene.Key("w", 50);
        // Fifty frames of w and twenty of a would overshoot the start by far, yet the camera stops
        // exactly at its starting corner, which is therefore one of its bounds.
        scene.Key("a", 20);
        Assert.Equal(new Vector3(50, 20, -80), camera.position);
        scene.Key("escape", 1);
        Assert.True(Engine.quit);
    }

    [Fact]
    public void BoardLinksEachTileToItsNeighboursAndPutsACityOnTheDiagonal()
    {
        var directions = new[] { Tile.NeighDirec.Right, Tile.NeighDirec.UpRight, Tile.NeighDirec.UpLeft, Tile.NeighDirec.Left, Tile.NeighDirec.DownLeft, Tile.NeighDirec.DownRight };
        Tile inner = scene.Tile(50, 50);
        // Each of the six directions reaches a tile exactly 1 unit away, to three decimals.
        Assert.All(directions, d => Assert.Equal(1, (inner.Neightbour(d).transform.position - inner.transform.position).magnitude, 3));
        Assert.Equal(6, directions.Select(d => inner.Neightbour(d)).Distinct().Count());
        // A corner tile has 3 neighbours and a tile on the x = 99 edge has 4, so 99 is the last
        // column.
        Assert.Equal(3, directions.Count(d => scene.Tile(0, 0).Neightbour(d) != null));
        Assert.Equal(4, directions.Count(d => scene.Tile(99, 50).Neightbour(d) != null));

        City[] cities = Cities();
        Assert.Equal(100, cities.Length);
        // This needs the City tag search to return the cities in diagonal order, with city i on
        // tile (i, i).
        Assert.All(Enumerable.Range(0, 100), i => Near(scene.Tile(i, i).transform.position, cities[i].transform.position));
    }

    [Fact]
    public void ClickingAndDraggingLaysJoinedPipesAndKeepsOccupiedTiles()
    {
        scene.Over(10, 20);
        scene.Down(0);
        scene.Over(11, 20);
        scene.Over(12, 20);
        // One press and release with a drag over three tiles lays three pipes, joined by one
        // segment for each adjacent pair, which makes 2.
        scene.Up(0);
        Near(scene.Tile(12, 20).transform.position, scene.cursor.transform.position);
        Assert.All(new[] { 10, 11, 12 }, x => Assert.True(At<Pipe>(x, 20).Primitive));
        Assert.Equal(2, Segments().Length);

        GameObject first = scene.Tile(10, 20).Inhabitant;
        // Clicking a tile that already holds a pipe keeps the same object and adds no segment.
        Click(10, 20);
        Assert.Same(first, scene.Tile(10, 20).Inhabitant);
        Assert.Equal(2, Segments().Length);
    }

    [Fact]
    public void RightClickRemovesAPlainPipeWithItsSegments()
    {
        Click(10, 20);
        Click(11, 20);
        Click(12, 20);
        // Button 1 on the middle pipe removes it and both segments that joined it, while the end
        // pipe stays.
        Click(11, 20, 1);
        Assert.True(scene.Tile(11, 20).Inhabitant == null);
        Assert.Empty(Segments());
        Assert.True(At<Pipe>(12, 20) != null);
    }

    [Fact]
    public void AMenuButtonHoldsItsUnitUntilAClickPlacesItJoinedToItsNeighbours()
    {
        Click(13, 20);
        scene.Over(12, 20);
        // The menu click only picks up the unit; nothing is placed on the hovered tile until a
        // later click.
        scene.Menu(3);
        Assert.True(scene.Tile(12, 20).Inhabitant == null);
        scene.Over(14, 20);
        Near(scene.Tile(14, 20).transform.position, scene.cursor.currentGhost.position);

        scene.Down(0);
        scene.Up(0);
        Assert.Equal("Zapper(Clone)", scene.Tile(14, 20).Inhabitant.name);
        Assert.True(scene.cursor.currentGhost == null);
        PipeSegment segment = Assert.Single(Segments());
        // The placed zapper carries a Pipe, so it is joined only to the pipe at 13, 20; tile 12,
        // 20 is empty.
        Assert.Same(At<Pipe>(13, 20), segment.otherOwner(At<Pipe>(14, 20)));
    }

    [Fact]
    public void EnergyFlowsDownALineOfPipesAndShowsInItsSegments()
    {
        // Menu button 0 places a source, whose six outputs include the tile at 11, 22 next to this
        // line of pipes.
        Place(0, 10, 22);
        Click(12, 22);
        Click(13, 22);
        scene.Frames(50);
        Pipe near = At<Pipe>(12, 22), far = At<Pipe>(13, 22);
        Assert.Equal("red", far.Color);
        // Levels fall with distance from the source, so the nearer pipe is fuller, yet both stay
        // above zero.
        Assert.True(1 >= near.Level && near.Level > far.Level && far.Level > 0);

        PipeSegment segment = Segments().Single(s => s.otherOwner(far) == near);
        Assert.Equal(near.Level, segment.Level, 2);
        // The inner colour is the pipe colour, with its alpha set to the segment level.
        Assert.Equal(new Color(1, 0, 0, segment.Level), segment.InnerRend.material.color);
    }

    [Fact]
    public void APlacedSourceClaimsAndFillsTheSixTilesRoundIt()
    {
        Place(0, 10, 22);
        scene.Frames(5);
        Source source = At<Source>(10, 22);
        // Listed in the order of source.outputs, so entry k must match output k.
        var around = new[] { (9, 22), (9, 21), (10, 21), (11, 22), (11, 23), (10, 23) };
        for (int k = 0; k < 6; k++)
        {
            Pipe output = At<Pipe>(around[k].Item1, around[k].Item2);
            Assert.Same(source.outputs[k], output);
            Near(scene.Tile(around[k].Item1, around[k].Item2).transform.position, output.transform.position);
            Assert.Equal("red", output.Color);
            Assert.Equal(1, output.Level);
        }
    }

    [Fact]
    public void AGreenPoweredHealerHealsTheUnitsNearItUpToTheirMaximum()
    {
        Place(4, 12, 22);
        Healer healer = At<Healer>(12, 22);
        scene.Frames(1);
        // With no power yet, the emitter stays off.
        Assert.False(healer.emitter.gameObject.activeSelf);

        Place(1, 10, 22);
        Unit damaged = UnitAt(10, 22);
        damaged.Health = 1;
        scene.Frames(30);
        Assert.True(healer.emitter.gameObject.activeSelf);
        // From 1, thirty frames add between 0.25 and 0.35 health.
        Assert.InRange(damaged.Health, 1.25f, 1.35f);
        // The healer's own unit stays at 3, its maximum, and goes no higher.
        Assert.Equal(3, UnitAt(12, 22).Health);
    }

    [Fact]
    public void ARedPoweredZapperShootsAWormNearItDead()
    {
        Place(0, 10, 22);
        Place(3, 12, 22);
        Random.InitState(1);
        GameObject worm = scene.Worm(15, 22);
        scene.Frames(100);
        Assert.True(worm == null);
        Assert.True(At<Zapper>(12, 22).glow.gameObject.activeSelf);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Laser"));
    }

    [Fact]
    public void BlueWallsJoinedByABeamSlowTheWormsOnIt()
    {
        Place(2, 10, 22);
        Place(5, 12, 22);
        Place(5, 12, 24);
        scene.Frames(5);
        Wall wall = At<Wall>(12, 22);
        Assert.True(wall.running);
        // The two walls share exactly one beam line, and it is shown.
        Assert.True(wall.GetComponent<DistCon>().lines().Single().gameObject.activeSelf);

        // Tile 12,23 lies halfway between the two walls, under the beam.
        GameObject worm = scene.Worm(12, 23);
        Vector3 start = worm.transform.position;
        scene.Frames(10);
        // Ten frames at the slowed step of 0.005 move the worm about 0.05.
        Assert.InRange((worm.transform.position - start).magnitude, 0.04f, 0.06f);

        // The wire to a wall that is destroyed goes with it.
        UnitAt(12, 24).Damage(3);
        scene.Frames(1);
        Assert.Empty(wall.GetComponent<DistCon>().lines());
    }

    [Fact]
    public void AWormThatReachesAUnitDamagesItAndDiesAndAUnitAtNoHealthGoesWithItsPipes()
    {
        Place(4, 12, 22);
        Click(11, 22);
        Unit unit = UnitAt(12, 22);
        Random.InitState(0);
        GameObject worm = scene.Worm(14, 22);
        scene.Frames(70);
        Assert.True(worm == null);
        // The worm hit takes one point from 3, and the slider shows the same value.
        Assert.Equal(2, unit.Health);
        Assert.Equal(2, unit.slider.value);
        Vector3 bar = unit.slider.transform.position;
        scene.Key("d", 4);
        // Panning the camera moves the health bar, so it follows the unit on screen.
        Assert.NotEqual(bar.x, unit.slider.transform.position.x);

        unit.Health = 1;
        scene.Worm(14, 22);
        scene.Frames(70);
        Assert.True(scene.Tile(12, 22).Inhabitant == null);
        // Unity-style == null is true once the unit has been destroyed.
        Assert.True(unit == null);
        Assert.Empty(Segments());
        // The segment to the pipe goes with the unit, but the plain pipe stays.
        Assert.True(At<Pipe>(11, 22) != null);
    }

    [Fact]
    public void WormsEnteringACityAreDestroyedAndCounted()
    {
        GameObject[] worms = { scene.Worm(22, 20), scene.Worm(22, 20) };
        scene.Frames(40);
        Assert.All(worms, w => Assert.True(w == null));
        // Index 21 is the city on tile (21, 21), and both worms are counted in its text.
        Assert.Equal("Worms entered city: 2", Cities()[21].text.text);
    }
}
