/*
 * Moves the camera across the ground plane from the keyboard and keeps it inside a rectangle
 * bounded by minX/maxX on world X and minY/maxY on world Z. Each physics step reads W/S/A/D and
 * shifts the camera one speed unit along the matching axis, and Escape quits. The rectangle is
 * drawn as a wire box in the editor when the object is selected.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    public float xSpeed;
    public float ySpeed;

    /// <summary>
    /// The "Y" limits bound world Z, not height; the camera starts at the (maxX, minY) corner.
    /// </summary>
    public float minX = 0;
    public float maxX = 50;
    public float minY = 0;
    public float maxY = 50;


    // Start is called before the first frame update
    void Start()
    {
        transform.position = new Vector3(maxX, transform.position.y, minY);
    }

    void FixedUpdate()
    {
        // The bound is checked before each step, so the camera can pass a limit by up to one step;
        // W moves toward -Z and A toward +X, so the key axes are mirrored against the world axes.
        if (Input.GetKey("w") && transform.position.z > minY)      transform.Translate(new Vector3(0,  0, -ySpeed), Space.World);
        if (Input.GetKey("s") && transform.position.z < maxY)      transform.Translate(new Vector3(0,  0,  ySpeed), Space.World);
        if (Input.GetKey("a") && transform.position.x < maxX)      transform.Translate(new Vector3(xSpeed,   0,  0), Space.World);
        if (Input.GetKey("d") && transform.position.x > minX)      transform.Translate(new Vector3(-xSpeed,  0,  0), Space.World);
        if (Input.GetKey("escape"))                                Application.Quit();
    }

    void OnDrawGizmosSelected()
    {
        // Box centre and size come from the limits; with the defaults 0 and 50 the centre is (25,
        // 0, 25) and the size is (50, 50, 50).
        Gizmos.DrawWireCube(
                new Vector3(minX + (maxX - minX) / 2, 0, minY + (maxY - minY)/2),
                new Vector3(maxX - minX, 50, maxY - minY));
    }
}
