/*
 * Draws a wire from this object to each object with targetTag that is closer than distance. It
 * drops each wire again when its target moves out of range or is destroyed. Two parallel lists
 * hold the links: entry i of the target list is wired by entry i of the line list. Every add and
 * remove keeps both lists in step, and Wall relies on that shared order.
 */
using System.Collections.Generic;
using UnityEngine;

public class DistCon : MonoBehaviour
{
    public string targetTag;
    public float distance;
    public Vector3 offset;
    public GameObject linePrefab;

    /// <summary>
    /// Parallel to currentLines, in the same order; the lists are created in Start, so they are
    /// used only after that.
    /// </summary>
    private List<GameObject> currentConnections;
    private List<Transform> currentLines;

    /// <summary>
    /// Returns copies, so callers can read the links but cannot change them; index i matches index
    /// i of lines().
    /// </summary>
    public List<GameObject> connected()
    {
        return new List<GameObject>(currentConnections);
    }

    public List<Transform> lines()
    {
        return new List<Transform>(currentLines);
    }

    void Start()
    {
        currentConnections = new List<GameObject>();
        currentLines       = new List<Transform>();
    }

    void Update()
    {
        // Destroyed targets are no longer returned by the tag search, so their wires go here.
        for (int i = currentConnections.Count - 1; i >= 0; i--)
        {
            if (currentConnections[i] == null)
            {
                Destroy(currentLines[i].gameObject);
                currentConnections.RemoveAt(i);
                currentLines.RemoveAt(i);
            }
        }

        var otherObjs = GameObject.FindGameObjectsWithTag(targetTag);   
        foreach (GameObject g in otherObjs)
        {
            if (g == gameObject) { continue; }
            
            // With no linePrefab, no link is made, and existing links fall into the removal
            // branch.
            if ((g.transform.position - transform.position).magnitude < distance
                    && linePrefab != null)
            {
                if (!currentConnections.Contains(g))
                {
                    currentConnections.Add(g);
                    
                    // The wire is a child placed at this object plus offset; only the end point is
                    // moved below.
                    var wire = Instantiate(linePrefab, transform.position + offset, Quaternion.identity);

                    wire.transform.SetParent(transform);
                    currentLines.Add(wire.transform);
                }

                int i = currentConnections.IndexOf(g);
                var line = currentLines[i].GetComponent<LineRenderer>();
                if (line != null)
                {
                    // End point 1 is set to the target's position relative to this object, and it
                    // is refreshed every frame while the target stays in range.
                    line.SetPosition(1, g.transform.position - transform.position);
                }
            }
            else
            {
                if (currentConnections.Contains(g))
                {
                    int i = currentConnections.IndexOf(g);
                    Destroy(currentLines[i].gameObject);

                    currentConnections.RemoveAt(i);
                    currentLines.RemoveAt(i);
                } 
            }
        }
    }
}
