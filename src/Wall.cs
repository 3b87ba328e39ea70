/*
 * Energy fence between walls that DistCon links by wire. Each physics step a wall spends 0.02 blue
 * from its Pipe and marks itself running. A wire is shown only when both walls it joins are
 * running, and then it flickers between materials. Worms within 0.2 of the wire's line, at half a
 * unit above the two walls, are slowed for that step. Unpowered walls hide all their wires.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Wall : MonoBehaviour
{
    public List<Material> mats;
    public bool running;
    
    /// <summary>
    /// Closest point to point on the segment from lineStart to lineEnd: the projection is clamped
    /// to 0..length. For point (3, 1, 0) on (0, 0, 0) to (10, 0, 0), the result is (3, 0, 0); a
    /// zero-length segment gives lineStart.
    /// </summary>
    static public Vector3 ProjectPointLine(Vector3 point, Vector3 lineStart, Vector3 lineEnd)
    {
        Vector3 relativePoint = point - lineStart;
        Vector3 lineDirection = lineEnd - lineStart;
        float length = lineDirection.magnitude;
        Vector3 normalizedLineDirection = lineDirection;
        if (length > .000001f)
            normalizedLineDirection /= length;
        float dot = Mathf.Clamp(Vector3.Dot(normalizedLineDirection, relativePoint), 0.0f, length);

        return lineStart + normalizedLineDirection * dot;
    }

    void Start()
    {
        running = false;
    }

    void FixedUpdate()
    {        
        if (GetComponent<Pipe>().Spend("blue", 0.02f))
        {
            running = true;
            GameObject[] enemies = GameObject.FindGameObjectsWithTag("Worm");

            // lines() and connected() come from DistCon's parallel lists, so index i names the
            // wire and the wall it reaches.
            for (int i = 0; i < GetComponent<DistCon>().lines().Count; i++)
            {
                Transform line = GetComponent<DistCon>().lines()[i];

                if (GetComponent<DistCon>().connected()[i] != null
                    && GetComponent<DistCon>().connected()[i].GetComponent<Wall>().running)
                {
                    line.gameObject.SetActive(true);

                    System.Random rand = new System.Random();
                    // Half the time the wire takes a random material from mats, which makes it
                    // flicker; mats must not be empty.
                    if (rand.Next(2) == 0)
                    {
                        int n = rand.Next(mats.Count);
                        line.gameObject.GetComponent<LineRenderer>().material = mats[n];
                    }
                    

                    foreach (GameObject enemy in enemies)
                    {
                        if ((Wall.ProjectPointLine(enemy.transform.position,
                                                   transform.position + new Vector3(0, 0.5f, 0),
                                                   GetComponent<DistCon>().connected()[i].transform.position + new Vector3(0, 0.5f, 0)
                                                   ) - enemy.transform.position).magnitude < 0.2f)
                        {
                            // SlowDown lasts one movement step, so a worm stays slow only while a
                            // wire touches it.
                            enemy.GetComponent<Worm>().SlowDown();
                        }
                    }
                
                }
                else
                {
                    line.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            running = false;
            foreach (Transform line in GetComponent<DistCon>().lines())
                line.gameObject.SetActive(false);
        }
    }
}
