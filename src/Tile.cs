/*
 * One cell of the hex grid. It stores its six neighbours and what stands on it, and passes mouse
 * input to the shared Cursor. Entering a tile moves the cursor and, while a button is held, places
 * or removes by dragging; a fresh click places or removes only when the pointer is not over UI.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Tile : MonoBehaviour
{
    public GameObject Inhabitant;
    public Cursor cursor;

    public enum NeighDirec {
        Right,
        UpRight,
        UpLeft,
        Left,
        DownLeft,
        DownRight
    }

    /// <summary>
    /// Indexed by the NeighDirec value; missing neighbours stay null.
    /// </summary>
    private Tile[] neighbours = new Tile[6];

    public void SetNeightbour(NeighDirec neigh, Tile t)
    {
        neighbours[(int)neigh] = t;
    }

    public Tile Neightbour(NeighDirec neigh)
    {
        return neighbours[(int)neigh];
    }

    /// <summary>
    /// Returns up to six objects, skipping missing tiles and empty ones.
    /// </summary>
    public List<GameObject> NeighbourInhabs()
    {
        List<GameObject> inhabs = new List<GameObject>();
        foreach (Tile t in neighbours)
            if (t != null && t.Inhabitant != null) inhabs.Add(t.Inhabitant);
        return inhabs;
    }
    
    void OnMouseEnter()
    {
        cursor.MoveTo(this);
        // Drag handling runs as the pointer crosses into a tile while a button is held; this path
        // does not check for UI under the pointer.
        if (Input.GetMouseButton(0)) cursor.PlaceDrag(this);
        if (Input.GetMouseButton(1)) cursor.RemoveDrag(this);
    }

    void OnMouseOver()
    {
        // Stops a click on a menu button from also placing or removing on the tile behind it.
        if (!EventSystem.current.IsPointerOverGameObject())
        {
            if (Input.GetMouseButtonDown(0)) cursor.Place(this);
            if (Input.GetMouseButtonDown(1)) cursor.Remove(this);
        }
    }

    
    void Start()
    {
        Inhabitant = null;
    }


    void Update()
    {
        
    }
}
