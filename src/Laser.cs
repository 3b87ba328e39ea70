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
            // The hit radius is half a step, so a laser that reaches its target hits it within
            // one more step instead of swinging back and forth across it.
            if ((target.position - transform.position).magnitude < speed / 2)
            {
                Destroy(target.gameObject);
                Destroy(gameObject);
            }
        } else
            Destroy(gameObject);
    }
}
