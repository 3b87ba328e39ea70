using UnityEngine;

/// <summary>
/// Homing projectile: it moves speed units per physics step and destroys its target on contact.
/// </summary>
public class Laser : MonoBehaviour
{
    public Transform target = null;

    public float speed = 2f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        if (target != null)
        {
            transform.Translate((target.position - transform.position).normalized * speed, Space.World);
            transform.LookAt(target);
            // The 0.1 hit radius is smaller than the step of 2, so it hits only when a step
            // happens to land within 0.1.
            if ((target.position - transform.position).magnitude < 0.1)
            {
                Destroy(target.gameObject);
                Destroy(gameObject);
            }
        } else
            Destroy(gameObject);
    }
}
