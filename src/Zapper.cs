/*
 * Turret that fires laser shots at worms while powered by red energy. Each physics step it tries
 * to spend 0.02 red from its Pipe. When that works, it fires at a worm within 6 that it has not
 * fired at before, then waits 20 steps before firing again. The cooldown counts down whether or
 * not it is powered.
 */
using System.Collections.Generic;
using UnityEngine;

public class Zapper : MonoBehaviour
{
    public GameObject LaserPrefab;
    public Transform glow;
    public int cooldown = 0;

    /// <summary>
    /// Worms already fired at; the list only grows, so each worm is fired at once per zapper.
    /// </summary>
    private List<Transform> prevTargets;
    
    // Start is called before the first frame update
    void Start()
    {
        prevTargets = new List<Transform>();
    }

    void FixedUpdate()
    {
        cooldown--;
        if (GetComponent<Pipe>().Spend("red", 0.02f))
        {
            glow.gameObject.SetActive(true);
            
            GameObject[] targets = GameObject.FindGameObjectsWithTag("Worm");
            foreach (GameObject target in targets)
            {
                // After a shot sets cooldown to 20, the rest of this loop is skipped, so at most
                // one laser is fired per step.
                if (cooldown <= 0 && !prevTargets.Contains(target.transform))
                    if ((target.transform.position - transform.position).magnitude < 6)
                    {
                        // The shot starts 0.87 above the zapper and is handed its target; Laser
                        // flies toward it and destroys it.
                        GameObject missle = Instantiate(LaserPrefab,
                                                        transform.position + new Vector3(0, 0.87f, 0),
                                                        Quaternion.identity);
                        missle.GetComponent<Laser>().target = target.transform;
                        prevTargets.Add(target.transform);
                        cooldown = 20;
                    }
            }
        }
        else
        {
            glow.gameObject.SetActive(false);
        }
    }
}
