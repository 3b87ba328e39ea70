/*
 * Energy source that puts six output pipes around the tile it is placed on and keeps them full of
 * one colour.
 */
using System.Collections.Generic;
using UnityEngine;

public class Source : MonoBehaviour
{
    public List<Pipe> outputs;
    public string energyColor;
    
    void Awake()
    {
        // Subscribed in Awake because Cursor.Place raises the event right after Instantiate,
        // before Start would run.
        transform.Find("Unit").GetComponent<Unit>().IsPlaced += IsPlaced;
    }

    public void IsPlaced(Tile t, Cursor c)
    {
        // outputs needs at least six pipes; they go Left, DownLeft, DownRight, Right, UpRight,
        // UpLeft, and each of those neighbour tiles must exist.
        c.PlacePipeManual(t.Neightbour(Tile.NeighDirec.Left), outputs[0]);
        c.PlacePipeManual(t.Neightbour(Tile.NeighDirec.DownLeft), outputs[1]);
        c.PlacePipeManual(t.Neightbour(Tile.NeighDirec.DownRight), outputs[2]);
        c.PlacePipeManual(t.Neightbour(Tile.NeighDirec.Right), outputs[3]);
        c.PlacePipeManual(t.Neightbour(Tile.NeighDirec.UpRight), outputs[4]);
        c.PlacePipeManual(t.Neightbour(Tile.NeighDirec.UpLeft), outputs[5]);
    }

    void FixedUpdate()
    {
        // Injecting 1 each step clamps every output to full, and it resets any output that holds
        // another colour.
        foreach (Pipe p in outputs)
            p.Inject(energyColor, 1);
    }
}
