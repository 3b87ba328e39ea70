/*
 * Heals nearby units while powered by green energy. Each physics step it tries to spend 0.02 green
 * from its own Pipe. When that works, it shows and spins its emitter and adds 0.01 health to each
 * Unit-tagged object within 8 units; otherwise it hides the emitter.
 */
using UnityEngine;

public class Healer : MonoBehaviour
{
    public Transform spinner;
    public Transform emitter;
    
    // Start is called before the first frame update
    void Start()
    {
    }

    void FixedUpdate()
    {
        if (GetComponent<Pipe>().Spend("green", 0.02f))
        {
            emitter.gameObject.SetActive(true);
            spinner.Rotate(new Vector3(0, 0, 2));
            
            GameObject[] targets = GameObject.FindGameObjectsWithTag("Unit");
            foreach (GameObject target in targets)
            {
                if ((target.transform.position - transform.position).magnitude < 8)
                    target.GetComponent<Unit>().Heal(0.01f);
            }
        }
        else
        {
            emitter.gameObject.SetActive(false);
        }
    }
}
