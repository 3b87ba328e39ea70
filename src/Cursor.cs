/*
 * Turns tile clicks into placing and removing objects on the grid. With nothing held, a left click
 * puts a plain pipe on an empty tile. After HoldGhost, a preview ghost follows the cursor, and the
 * next placement spawns the held prefab instead and tells that prefab's "Unit" child where it
 * landed. A right click either cancels the held item or removes a primitive pipe, along with its
 * segments.
 */
using UnityEngine;

public class Cursor : MonoBehaviour
{
    public GameObject PipePrefab;
    public Transform currentGhost;
    public GameObject currentSpawn;

    public void MoveTo(Tile t)
    {
        transform.position = t.transform.position;
    }

    /// <summary>
    /// A held ghost is parented to the cursor, so it follows every MoveTo until it is placed or
    /// cancelled.
    /// </summary>
    public void HoldGhost(GameObject ghostPrefab, GameObject spawnPrefab)
    {
        // Any earlier ghost is destroyed first, so at most one ghost is held at a time.
        if (currentSpawn != null)
        {
            Destroy(currentGhost.gameObject);
            currentGhost = null;
            currentSpawn = null;
        }

        GameObject ghost = Instantiate(ghostPrefab, transform.position, Quaternion.identity);
        ghost.transform.parent = transform;
        currentGhost = ghost.transform;
        currentSpawn = spawnPrefab;
    }

    /// <summary>
    /// Also used by Source to register pipes that already exist; linking them to neighbouring pipes
    /// depends on the tile's Inhabitant being set first.
    /// </summary>
    public void PlacePipeManual(Tile t, Pipe p)
    {
        t.Inhabitant = p.gameObject;
        p.ConnectToNeighbours(t.NeighbourInhabs());
    }

    public void Place(Tile t)
    {
        // Occupied tiles are left alone. Unity reports a destroyed inhabitant as null, so a tile
        // emptied by Remove can be built on again.
        if (t.Inhabitant != null) { return; }
        if (currentSpawn == null)
        {
            GameObject pipe = Instantiate(PipePrefab, transform.position, Quaternion.identity);
            PlacePipeManual(t, pipe.GetComponent<Pipe>());
        }
        else
        {
            t.Inhabitant = Instantiate(currentSpawn, transform.position, Quaternion.identity);
            Destroy(currentGhost.gameObject);
            currentGhost = null;
            currentSpawn = null;

            Pipe p = t.Inhabitant.GetComponent<Pipe>();
            if (p != null)
                p.ConnectToNeighbours(t.NeighbourInhabs());

            // The spawned prefab needs a child named "Unit" with a Unit component; its Place call
            // raises the IsPlaced event that Source handles.
            t.Inhabitant.transform.Find("Unit").GetComponent<Unit>().Place(t, this);
        }
    }

    public void PlaceDrag(Tile t)
    {
        Place(t);
    }

    public void Remove(Tile t)
    {
        if (currentSpawn == null) {
            if (t.Inhabitant != null)
            {
                Pipe p = t.Inhabitant.GetComponent<Pipe>();
                // Only primitive pipes can be removed by hand; units and non-primitive pipes stay.
                if (p != null && p.Primitive)
                {
                    p.DisconnectAll();
                    Destroy(t.Inhabitant);
                }
            }
        }
        else
        {
            Destroy(currentGhost.gameObject);
            currentGhost = null;
            currentSpawn = null;
        }
    }

    public void RemoveDrag(Tile t)
    {
        Remove(t);
    }


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
