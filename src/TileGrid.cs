/*
 * Creates the tiles at Start, places them on 60-degree axes, and links each tile to its six
 * neighbours. It then puts one city prefab at each diagonal cell. tile() does the bounds check, so
 * cells on the border get null neighbours where the grid ends.
 */
using UnityEngine;

/// <summary>
/// Builds a 100 by 100 hex grid and a city row along its diagonal.
/// </summary>
public class TileGrid : MonoBehaviour
{
    public GameObject TilePrefab;
    public GameObject CityPrefab;
    public Cursor cursor;


    private int horiCount = 100;
    private int vertCount = 100;
    /// <summary>
    /// Cosine and sine of 60 degrees, 0.5 and about 0.866: the offset of one step along the second
    /// grid axis.
    /// </summary>
    private float diagX = Mathf.Cos(Mathf.PI / 3);
    private float diagY = Mathf.Sin(Mathf.PI / 3);

    public Tile[,] tiles;


    void GenerateTiles()
    {
        tiles = new Tile[horiCount, vertCount];
        for (int x=0; x < horiCount; x++)
            for (int y=0; y < vertCount; y++)
            {
                // Each step in x moves -1 on world X; each step in y moves 0.5 on X and -0.866 on
                // Z. So cell (2, 4) sits at (0, 0, -3.46).
                GameObject newTile = Instantiate(TilePrefab, 
                                                 new Vector3(
                                                    -x + diagX * y, 
                                                     0, 
                                                    -y * diagY), 
                                                 TilePrefab.transform.rotation);
                newTile.transform.parent = transform;
                tiles[x,y] = newTile.GetComponent<Tile>();
            }

        for (int x = 0; x < horiCount; x++)
        {
            for (int y = 0; y < vertCount; y++)
            {
                tile(x,y).cursor = cursor;

                // Right and UpLeft change one index, while UpRight and DownLeft change both, which
                // is what the skewed layout needs for the six neighbours of a hex.
                tile(x,y).SetNeightbour(Tile.NeighDirec.Right, tile(x+1, y));
                tile(x,y).SetNeightbour(Tile.NeighDirec.UpRight, tile(x+1, y+1));
                tile(x,y).SetNeightbour(Tile.NeighDirec.UpLeft, tile(x, y+1));
                tile(x,y).SetNeightbour(Tile.NeighDirec.Left, tile(x-1, y));
                tile(x,y).SetNeightbour(Tile.NeighDirec.DownLeft, tile(x-1, y-1));
                tile(x,y).SetNeightbour(Tile.NeighDirec.DownRight, tile(x, y-1));
            }
        }

        for (int y = 0; y < vertCount; y++)
        {
            // Uses cell (y, y)'s position: -y + 0.5y gives X = -0.5y; the cities are not parented
            // to the grid.
            Instantiate(CityPrefab, 
                        new Vector3(
                                    -y + diagX * y, 
                                     0, 
                                     -y * diagY),
                        CityPrefab.transform.rotation);
        }
    }

    /// <summary>
    /// Returns null outside 0..99 on either axis, so callers can ask for neighbours past the edge.
    /// </summary>
    public Tile tile(int x, int y)
    {
        if (x >= 0 && x < horiCount && y >= 0 && y < vertCount)
            return tiles[x, y];
        return null;
    }

    // Start is called before the first frame update
    void Start()
    {
        GenerateTiles();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
