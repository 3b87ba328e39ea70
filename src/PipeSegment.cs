/*
 * Joins two pipes and shows the energy between them. otherOwner gives the far end for either
 * owner. Each frame the inner mesh is tinted with the energy colour, and the last pushed Level is
 * used as alpha.
 */
using UnityEngine;

public class PipeSegment : MonoBehaviour
{
    public Pipe firstOwner;
    public Pipe secondOwner;
    public float Level;
    public string color;
    public MeshRenderer InnerRend;

    public Pipe otherOwner(Pipe p)
    {
        // Returns null when p is neither owner.
        if (firstOwner == p) return secondOwner;
        else if (secondOwner == p) return firstOwner;
        else return null;
    }

    Color colFromString()
    {
        if (color == "green") return new Color(0, 1, 0, 1);
        if (color == "blue") return new Color(0, 0.5f, 1, 1);
        if (color == "red") return new Color(1, 0, 0, 1);
        // Unknown or empty colour names give fully transparent black, so the inner mesh
        // disappears.
        return new Color(0, 0, 0, 0);
    }

    void Start()
    {
        
    }

    void Update()
    {
        Color innerCol = colFromString();
        // Alpha is the level, so a half-full red flow shows as (1, 0, 0, 0.5).
        InnerRend.material.SetColor("_Color", new Color(innerCol.r, innerCol.g, innerCol.b, Level));        
    }
}
