/*
 * Enemy that crawls along a fixed heading toward the city. At Start, about half the worms are set
 * to ignore units. The rest steer toward a Unit within 5, and on coming within 0.6 they deal
 * damage to it and destroy themselves. Speed is reset to normal after each move, so a SlowDown
 * from a wall affects only the next step.
 */
using UnityEngine;

public class Worm : MonoBehaviour
{
    public Transform spinning;
    public Transform currentTarget;

    private int damage = 1;
    private float speed;
    private bool goForIt;

    public void SlowDown()
    {
        speed = 0.005f;
    }

    void Start()
    {
        // Worms with goForIt set skip every unit check and only march on the fixed heading.
        goForIt = Random.value < 0.5f;
    }

    void FixedUpdate()
    {
        currentTarget = null;
        

        if (!goForIt)
        {
            GameObject[] targets = GameObject.FindGameObjectsWithTag("Unit");
            foreach (GameObject target in targets)
            {
                if ((target.transform.position - transform.position).magnitude < 0.6)
                {
                    target.GetComponent<Unit>().Damage(damage);
                    Destroy(gameObject);
                    break;
                }

                // If several units are within 5, the last one found becomes the target.
                if ((target.transform.position - transform.position).magnitude < 5)
                {
                    currentTarget = target.transform;
                }
            }
        }

        if (currentTarget == null)
        {
            // With no target, the worm faces a fixed yaw of 120 degrees and moves forward in its
            // own space.
            transform.eulerAngles = new Vector3(0, 120, 0);
            transform.Translate(new Vector3(0, 0, speed));
        }
        else
        {
            Vector3 toProgress = (currentTarget.position - transform.position).normalized * speed;
            transform.Translate(new Vector3(toProgress.x, 0, toProgress.z), Space.World);
            transform.rotation = Quaternion.LookRotation(currentTarget.position - transform.position + new Vector3(0, 0.5f, 0));
        }

        // Set after moving, so the first step uses speed 0 and a SlowDown value is used only once.
        speed = 0.03f;

        spinning.Rotate(new Vector3(0, 10, 0));
    }
}
