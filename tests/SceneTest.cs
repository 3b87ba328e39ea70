/*
 * Gives each test a freshly loaded scene and short helpers for input and lookups: Click hovers a
 * tile then presses and releases a button, Place picks a menu unit and clicks it down, and the
 * lookups read tile inhabitants or search tags. Tests run one at a time because tag searches and
 * engine flags are shared globally.
 */
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads example/'s scene afresh and plays the player's input on it.
/// </summary>
public abstract class SceneTest
{
    /// <summary>
    /// xUnit builds a new instance per test, so each test gets its own scene.
    /// </summary>
    protected readonly Scene scene = Scene.Load();

    /// <summary>
    /// Button 0 places; button 1 removes or drops a held unit.
    /// </summary>
    protected void Click(int x, int y, int button = 0)
    {
        scene.Over(x, y);
        scene.Down(button);
        scene.Up(button);
    }

    protected void Place(int menuButton, int x, int y)
    {
        scene.Menu(menuButton);
        Click(x, y);
    }

    protected T At<T>(int x, int y) where T : Component
    {
        // GetComponent gives null when the inhabitant lacks T, which tests compare against.
        return scene.Tile(x, y).Inhabitant.GetComponent<T>();
    }

    protected Unit UnitAt(int x, int y)
    {
        // The Unit lives on a child object named Unit.
        return scene.Tile(x, y).Inhabitant.transform.Find("Unit").GetComponent<Unit>();
    }

    protected static PipeSegment[] Segments()
    {
        return Array.ConvertAll(GameObject.FindGameObjectsWithTag("PipeSeg"), s => s.GetComponent<PipeSegment>());
    }

    protected static City[] Cities()
    {
        return Array.ConvertAll(GameObject.FindGameObjectsWithTag("City"), c => c.GetComponent<City>());
    }

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        // Positions match within 0.001, and the message shows both.
        Assert.True((expected - actual).magnitude < 1e-3f, expected + " expected, " + actual + " found");
    }
}
