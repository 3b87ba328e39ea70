/*
 * Builds one button per entry in Names at Start, and the buttons are stacked down the panel. A
 * click on button i makes the cursor hold Ghosts[i] as a preview and Spawns[i] as what to place,
 * so the three lists are read by the same index and Ghosts and Spawns must be at least as long as
 * Names.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UnitMenu : MonoBehaviour
{
    public Cursor cursor;
    public GameObject ButtonPrefab;

    public List<string> Names;
    public List<GameObject> Ghosts;
    public List<GameObject> Spawns;

    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < Names.Count; i++)
        {
            string name = Names[i];

            // Passing false to SetParent keeps these values as local ones, so button i sits at y =
            // -65 - 75i; the third button is at -215.
            GameObject button = Instantiate(ButtonPrefab, new Vector3(65, -65 - 75 * i, 0), Quaternion.identity);
            button.transform.SetParent(transform, false);
            button.transform.Find("Text").GetComponent<Text>().text = name;

            button.GetComponent<Button>().onClick.AddListener(makeHoldGhostEvent(Ghosts[i], Spawns[i]));
        }    
    }
    
    /// <summary>
    /// The prefabs are passed in as parameters, so each listener keeps its own pair instead of
    /// sharing the loop variable i.
    /// </summary>
    private UnityAction makeHoldGhostEvent(GameObject ghostPrefab, GameObject spawnPrefab)
    {
        return () => cursor.HoldGhost(ghostPrefab, spawnPrefab);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
