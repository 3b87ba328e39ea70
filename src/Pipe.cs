/*
 * Holds one colour of energy at a level that Inject caps at 1, and shares it with connected pipes
 * through PipeSegment links. Each physics step, a pipe pushes a fifth of the level difference to
 * each linked pipe that has less. Injecting a different colour empties the receiver before filling
 * it. Consumers draw energy with Spend, and destroying a pipe removes its segments from both ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pipe : MonoBehaviour
{
    public float Level;
    public string Color;

    public bool Primitive;
    
    public GameObject PipeSegPrefab;

    private List<PipeSegment> segments = new List<PipeSegment>();

    public void ConnectToNeighbours(List<GameObject> ns)
    {
        foreach (GameObject n in ns)
        {
            Pipe p = n.GetComponent<Pipe>();
            if (p != null)
            {
                // One segment per neighbouring pipe; it starts at this pipe, is turned to face the
                // neighbour, and is registered with both ends so either one can find the other.
                GameObject segObj =   
                    Instantiate(
                            PipeSegPrefab, 
                            transform.position, 
                            PipeSegPrefab.transform.rotation);
                segObj.transform.LookAt(n.transform);
                PipeSegment seg = segObj.GetComponent<PipeSegment>();
                seg.firstOwner = this;
                seg.secondOwner = p;
                Connect(seg);
                p.Connect(seg);
            }
        }
    }

    public void Connect(PipeSegment p)
    {
        segments.Add(p);
    }

    public void Disconnect(PipeSegment p)
    {
        segments.Remove(p);
    }

    public void DisconnectAll()
    {
        foreach (PipeSegment seg in segments)
        {
            // The segment is taken off the neighbour's list first, so that pipe no longer flows
            // into this one.
            seg.otherOwner(this).Disconnect(seg);
            if (seg != null) Destroy(seg.gameObject);
        }
        segments.Clear();
    }

    public void Inject (string color, float amount)
    {
        // Pipes hold only one colour; a different colour throws away the current level, so a red
        // push into a blue pipe gives a pipe with only the pushed red amount.
        if (color != Color)
        {
            Color = color;
            Level = 0;
        }
        Level += amount;
        if (Level > 1)
            Level = 1;
    }

    /// <summary>
    /// Succeeds only on a matching colour and when the level is strictly above the amount, so 0.02
    /// cannot be spent from exactly 0.02.
    /// </summary>
    public bool Spend(string color, float amount)
    {
        if (color != Color)
            return false;
        else if (Level > amount)
        {
            Level -= amount;
            return true;
        }
        return false;
    }

    void Start()
    {
        
    }


    void FixedUpdate()
    {
        float spend = 0;

        // Transfers are summed and taken off only after the loop, so each share is worked out from
        // the level at the start of the step. Example: level 1 with neighbours at 0 and 0.5 sends
        // 0.2 and 0.1 and ends at 0.7.
        foreach (PipeSegment seg in segments)
        {
            Pipe other = seg.otherOwner(this);
            if (Level > other.Level)
            {
                float tomove = (Level - other.Level) / 5;
                other.Inject(Color, tomove);
                spend += tomove;

                // Only the segment carrying flow is updated, so its colour and fill show the
                // sending side.
                seg.color = Color;
                seg.Level = Level;
            }
        }

        Level -= spend;
    }

    void OnDestroy()
    {
        DisconnectAll();
    }
}
