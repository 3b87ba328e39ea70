/*
 * Builds the playable scene in code and returns it ready for input. Engine is reset first.
 * Templates are made under the prefabs parent, then the live camera, cursor, grid, menu and event
 * system are created and the templates are wired into their fields. One frame runs before
 * returning, so Start has run for the live objects before the first command.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host's part: the scene that Unity's editor would hold, built in code, and the player's
/// input. Prefabs sit under one inactive parent, so they never run and are never found. Art is
/// left blank.
/// </summary>
public partial class Scene
{
    public Camera camera;
    public Cursor cursor;
    public TileGrid grid;
    public UnitMenu menu;
    /// <summary>
    /// The template that Worm in Player clones.
    /// </summary>
    GameObject wormPrefab;

    /// <summary>
    /// SetParent with worldPositionStays false leaves the new object at local zero under its
    /// parent.
    /// </summary>
    static GameObject Make(string name, Transform parent)
    {
        var o = new GameObject(name);
        o.transform.SetParent(parent, false);
        return o;
    }

    /// <summary>
    /// Each component gets its own GameObject named as given; a null parent makes it a root.
    /// </summary>
    static T Add<T>(string name, Transform parent) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
    }

    public static Scene Load()
    {
        // The GameObject constructor registers every object with Engine, so without this reset a
        // second Load would keep the previous scene's objects running.
        Engine.Reset();
        var scene = new Scene();
        Transform prefabs = Make("Prefabs", null).transform;
        // Instantiate places a clone at the root and copies the template's own active flag, which
        // is true, so clones run even though the templates do not.
        prefabs.gameObject.SetActive(false);

        var city = Add<City>("City", prefabs);
        city.gameObject.tag = "City";
        // Engine sends OnTriggerEnter when a trigger sphere and a plain sphere overlap, that is,
        // when the distance between centres is below the sum of the radii. With the worm's 0.2
        // radius, a worm counts once it is closer than 0.9 to a city.
        var cityCollider = city.gameObject.AddComponent<SphereCollider>();
        cityCollider.isTrigger = true;
        cityCollider.radius = 0.7f;
        city.text = Add<Text>("Text", city.transform);

        var seg = Add<PipeSegment>("PipeSeg", prefabs);
        seg.gameObject.tag = "PipeSeg";
        seg.InnerRend = Add<MeshRenderer>("Inner", seg.transform);
        var pipe = Add<Pipe>("Pipe", prefabs);
        pipe.Primitive = true;
        pipe.PipeSegPrefab = seg.gameObject;

        var laser = Add<Laser>("Laser", prefabs);
        laser.gameObject.tag = "Laser";

        var worm = Add<Worm>("Worm", prefabs);
        worm.gameObject.tag = "Worm";
        worm.spinning = Make("Spinning", worm.transform).transform;
        worm.gameObject.AddComponent<SphereCollider>().radius = 0.2f;
        scene.wormPrefab = worm.gameObject;

        // Each unit is a root with a child "Unit" that holds its health and health bar.
        var names = new List<string> { "Red Source", "Green Source", "Blue Source", "Zapper", "Healer", "Wall" };
        var units = new List<GameObject>();
        var ghosts = new List<GameObject>();
        foreach (string name in names)
        {
            // The root takes the unit's name from the list, and its child "Unit" holds the health.
            var unit = Add<Unit>("Unit", Make(name, prefabs).transform);
            unit.gameObject.tag = "Unit";
            // Every unit type gets a maximum health of 3.
            unit.MaxHealth = 3;
            unit.slider = Add<Slider>("Health Bar", unit.transform);
            // The root, not the Unit child, is kept, because the components added below and the
            // menu's Spawns both work on the root.
            units.Add(unit.transform.parent.gameObject);
            // Each ghost is a bare object, matched by index to its name and unit.
            ghosts.Add(Make(name + " Ghost", prefabs));
        }
        // The first three names are the sources, and index i picks the colour, so "Red Source"
        // gets "red".
        for (int i = 0; i < 3; i++)
        {
            var source = units[i].AddComponent<Source>();
            source.energyColor = new[] { "red", "green", "blue" }[i];
            source.outputs = new List<Pipe>();
            // In Source's order: Left, DownLeft, DownRight, Right, UpRight, UpLeft.
            for (int k = 0; k < 6; k++)
            {
                var output = Add<Pipe>("Output", units[i].transform);
                output.PipeSegPrefab = seg.gameObject;
                // Outputs sit on a circle of radius 1 at steps of 60 degrees. k=0 gives (1, 0, 0),
                // k=1 gives (0.50, 0, 0.87) and k=3 gives (-1, 0, 0).
                output.transform.localPosition = new Vector3(Mathf.Cos(k * Mathf.PI / 3), 0, Mathf.Sin(k * Mathf.PI / 3));
                source.outputs.Add(output);
            }
        }
        // Zapper, Healer and Wall each carry a Pipe too, built from the same segment template.
        for (int i = 3; i < 6; i++)
            units[i].AddComponent<Pipe>().PipeSegPrefab = seg.gameObject;

        var zapper = units[3].AddComponent<Zapper>();
        zapper.LaserPrefab = laser.gameObject;
        // The glow, spinner and emitter are bare child objects; Describe reports whether the glow
        // and the emitter are active.
        zapper.glow = Make("Glow", zapper.transform).transform;

        var healer = units[4].AddComponent<Healer>();
        healer.spinner = Make("Spinner", healer.transform).transform;
        healer.emitter = Make("Emitter", healer.transform).transform;

        // The wall's tag matches DistCon.targetTag below, so walls look for one another.
        units[5].tag = "Wall";
        var wall = units[5].AddComponent<Wall>();
        wall.mats = new List<Material> { new Material { color = new Color(0, 0.5f, 1, 1) }, new Material { color = new Color(1, 1, 1, 1) } };
        var distCon = units[5].AddComponent<DistCon>();
        distCon.targetTag = "Wall";
        distCon.distance = 5;
        distCon.offset = new Vector3(0, 0.5f, 0);
        // The line template sits under the inactive prefabs parent like the other templates.
        distCon.linePrefab = Make("Line", prefabs);
        distCon.linePrefab.AddComponent<LineRenderer>();

        // The scene's own objects.
        scene.camera = Add<Camera>("Main Camera", null);
        scene.camera.transform.position = new Vector3(0, 20, 0);
        // Placed 20 up, pitched 60 degrees about x and turned 180 degrees about the vertical,
        // applied in Euler's z, x, y order.
        scene.camera.transform.rotation = Quaternion.Euler(60, 180, 0);
        var movement = scene.camera.gameObject.AddComponent<CameraMovement>();
        // The chained assignment sets both speeds to 0.5; limits not set here keep
        // CameraMovement's defaults.
        movement.xSpeed = movement.ySpeed = 0.5f;
        movement.minX = -50;
        movement.minY = -80;
        movement.maxY = 0;

        scene.cursor = Add<Cursor>("Cursor", null);
        scene.cursor.PipePrefab = pipe.gameObject;

        scene.grid = Add<TileGrid>("Grid", null);
        scene.grid.TilePrefab = Add<Tile>("Tile", prefabs).gameObject;
        scene.grid.CityPrefab = city.gameObject;
        // The grid and the menu share the one cursor.
        scene.grid.cursor = scene.cursor;

        scene.menu = Add<UnitMenu>("Menu", null);
        scene.menu.cursor = scene.cursor;
        scene.menu.ButtonPrefab = Add<Button>("Button", prefabs).gameObject;
        // The button template gets a Text child.
        Add<Text>("Text", scene.menu.ButtonPrefab.transform);
        // Names, Ghosts and Spawns are parallel lists of six, so index i of each refers to the
        // same unit.
        scene.menu.Names = names;
        scene.menu.Ghosts = ghosts;
        scene.menu.Spawns = units;

        // Set before the frame below, so behaviours that read EventSystem.current during it find
        // it.
        EventSystem.current = Add<EventSystem>("EventSystem", null);
        scene.Frames(1);
        return scene;
    }
}
