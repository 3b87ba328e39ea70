/*
 * Health and placement for a placed building; it is expected to be a child of the object it kills.
 * Damage destroys the parent at zero health, Heal caps at MaxHealth, and Place raises IsPlaced for
 * handlers such as Source. Each frame a UI slider follows it on screen and shows its health.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Unit : MonoBehaviour
{
    public float MaxHealth;
    public float Health;

    public Slider slider;

    public List<Pipe> connectionPoints;

    public event UnityAction<Tile, Cursor> IsPlaced;

    public void Damage(float d)
    {
        Health -= d;
        // Destroys the parent, so the whole placed object goes, not just this child.
        if (Health <= 0)
            Destroy(transform.parent.gameObject);
    }

    public void Heal(float h)
    {
        Health += h;
        if (Health > MaxHealth)
            Health = MaxHealth;
    }

    public void Place(Tile t, Cursor c)
    {
        if (IsPlaced != null) IsPlaced(t, c);
    }

    // Start is called before the first frame update
    void Start()
    {
        slider.maxValue = MaxHealth;
        // Any Health set in the inspector is replaced with MaxHealth at Start.
        Health = MaxHealth;
    }

    // Update is called once per frame
    void Update()
    {
        // The camera is looked up by the name "Main Camera" every frame; the bar sits 10 pixels
        // below the unit's screen point.
        slider.transform.position = GameObject.Find("Main Camera").GetComponent<Camera>().WorldToScreenPoint(transform.position) 
                                        + new Vector3(0, -10, 0);
        slider.value = Health;
    }
}
