/*
 * Drives the game from the host's side and reads it back as text. Each input method sets Input or
 * Engine state and then advances the game through Frames, which stops early once Engine.quit is
 * set. Show builds the text report, and Describe adds each object's details to it. A bad key, menu
 * index or tile throws ArgumentException, which Program reports without stopping.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The player's input, each method running frames, and what the screen shows.
/// </summary>
public partial class Scene
{
    /// <summary>
    /// Key accepts only these names, and any other throws before Input is touched.
    /// </summary>
    static readonly string[] Keys = { "w", "a", "s", "d", "escape" };

    public void Frames(int n)
    {
        // Engine.quit is checked before each frame, so if Frames(10) sees a quit during frame 3 it
        // stops after that frame.
        for (int i = 0; i < n && !Engine.quit; i++)
            Engine.Frame();
    }

    public void Key(string key, int n)
    {
        if (System.Array.IndexOf(Keys, key) < 0) throw new System.ArgumentException("no key " + key);
        // The key is held through all n frames and released afterwards with no further frame, so
        // GetKey reads true in the Update of each of those n frames.
        Input.SetKey(key, true);
        Frames(n);
        Input.SetKey(key, false);
    }

    public void Over(int x, int y)
    {
        // In the next frame Engine compares pointerOver with the object it last hovered, so this
        // frame sends OnMouseEnter once to a newly hovered tile. OnMouseOver then goes to it in
        // every frame while it stays hovered.
        Engine.pointerOver = Tile(x, y).gameObject;
        Frames(1);
    }

    public void Down(int button)
    {
        // Input marks a press only when a button goes from up to down, and Engine clears that mark
        // at the end of the frame. So GetMouseButtonDown is true in this one frame only, and a
        // second Down without an Up gives no press.
        Input.SetMouseButton(button, true);
        Frames(1);
    }

    public void Up(int button)
    {
        // A release sets no press mark; the frame lets scripts see GetMouseButton turn false.
        Input.SetMouseButton(button, false);
        Frames(1);
    }

    /// <summary>
    /// A click on the I-th button: pressed over the menu for one frame, then its onClick, then
    /// released.
    /// </summary>
    public void Menu(int i)
    {
        if (i < 0 || i >= menu.transform.childCount) throw new System.ArgumentException("no menu button " + i);
        // pointerOverUI is true only for the frame that Down(0) runs and is cleared before this
        // method returns.
        EventSystem.current.pointerOverUI = true;
        Down(0);
        // onClick runs directly, outside any frame, after the press frame and before the release.
        menu.transform.GetChild(i).GetComponent<Button>().onClick.Invoke();
        // The release goes straight to Input rather than through Up, so no frame runs for it and
        // the next frame starts with the button up.
        Input.SetMouseButton(0, false);
        EventSystem.current.pointerOverUI = false;
    }

    /// <summary>
    /// Worms stand 0.5 above the tiles.
    /// </summary>
    public GameObject Worm(int x, int y)
    {
        // A tile at (2, 0, 3) puts the worm at (2, 0.5, 3); Instantiate also runs Awake on the
        // clone.
        return Object.Instantiate(wormPrefab, Tile(x, y).transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
    }

    public Tile Tile(int x, int y)
    {
        Tile t = grid.tile(x, y);
        // An ArgumentException lets Program report a bad coordinate and go on to the next command.
        if (t == null) throw new System.ArgumentException("no tile " + x + "," + y);
        return t;
    }

    public string Show()
    {
        // Vector3 formats with two decimals, for example "camera at (0.00, 20.00, 0.00)".
        var lines = new List<string> { "camera at " + camera.transform.position };
        // Scans a fixed range of 100 by 100 in rows, so the lines come in y-then-x order.
        for (int y = 0; y < 100; y++)
            for (int x = 0; x < 100; x++)
            {
                Tile t = grid.tile(x, y);
                // The cursor is matched within 0.01 rather than by equality, since the positions
                // are floats.
                if ((t.transform.position - cursor.transform.position).magnitude < 0.01f)
                    lines.Add("cursor on " + x + "," + y + ", holding " + (cursor.currentSpawn != null ? cursor.currentSpawn.name : "nothing"));
                if (t.Inhabitant != null)
                    lines.Add("tile " + x + "," + y + ": " + Describe(t.Inhabitant));
            }
        foreach (GameObject worm in GameObject.FindGameObjectsWithTag("Worm"))
            lines.Add("worm at " + worm.transform.position);
        foreach (GameObject laser in GameObject.FindGameObjectsWithTag("Laser"))
            lines.Add("laser at " + laser.transform.position);
        // Cities with no invaders are left out; newlines in a city's text become " / " so that
        // each city stays on one line.
        foreach (GameObject city in GameObject.FindGameObjectsWithTag("City"))
            if (city.GetComponent<City>().invaders > 0)
                lines.Add("city at " + city.transform.position + ": " + city.GetComponent<City>().text.text.Replace("\n", " / "));
        return string.Join("\n", lines);
    }

    static string Describe(GameObject o)
    {
        // Builds one line by adding a clause for each component found, so an object can get
        // several clauses.
        string s = o.name;
        Pipe pipe = o.GetComponent<Pipe>();
        if (pipe != null) s += ", " + (pipe.Color ?? "no colour") + " " + pipe.Level.ToString("F2");
        // Only a direct child named "Unit" counts, and its slider value is printed with two
        // decimals.
        Transform unit = o.transform.Find("Unit");
        if (unit != null) s += ", health " + unit.GetComponent<Unit>().slider.value.ToString("F2");
        Zapper zapper = o.GetComponent<Zapper>();
        if (zapper != null) s += ", glow " + (zapper.glow.gameObject.activeSelf ? "on" : "off");
        Healer healer = o.GetComponent<Healer>();
        if (healer != null) s += ", emitter " + (healer.emitter.gameObject.activeSelf ? "on" : "off");
        Wall wall = o.GetComponent<Wall>();
        if (wall != null)
            s += (wall.running ? ", running" : ", off") + ", beams " + o.GetComponent<DistCon>().lines().FindAll(l => l.gameObject.activeSelf).Count;
        return s;
    }
}
