using UnityEngine;
using UnityEngine.UI;

public class City : MonoBehaviour
{
    public int invaders;
    public Text text;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Text is rebuilt every frame; the 300 check must come before 150 or it would never show.
        text.text = "Worms entered city: " + invaders +
            (invaders >= 300 ? "\nAaaarrgh Fucking Lord!" : 
            invaders >= 150 ? "\nOh God they're everywhere!" : "");
    }

    /// <summary>
    /// Anything entering the trigger is destroyed and counted as an invader.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        Destroy(other.gameObject);
        invaders++;
    }
}
