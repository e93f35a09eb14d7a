/*
 * Builds an endless road by recycling tiles. Start instantiates every prefab in Tiles into the
 * TilesPool holder. Whenever the furthest placed tile is less than DistanceValue ahead of the
 * player in z, FixedUpdate moves a random pooled tile end to end beyond it. Awake finds the
 * holders by name and marks the highest-z child of PathGenerator as LastTile, so at least one tile
 * must already be placed. RepositionTile returns a tile to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class PathGenerator : MonoBehaviour
{
    public int TileRandomInteger;
    public int tileCounter;

    
    public GameObject PathGeneratorGo;			// Holder for Path Tiles
    public GameObject TilesPool;				// Holder for Pool Tiles

    public GameObject StartTile;				// Starting Tile for level
    public GameObject Player;					// Player object
    public float DistanceValue;					// Distance in which next tile will be spawned

    public List<GameObject> Tiles;				

    public GameObject LastTile;					// Saves last grabbed tile




    void Awake()
    {
        
        TilesPool = GameObject.Find("TilesPool");
        PathGeneratorGo = GameObject.Find("PathGenerator");
        StartTile = GameObject.Find("StartTile");
        CheckLastTile();
    
    }

    void Start()
    {
       
        Player = GameObject.FindGameObjectWithTag("Player");

        InstantiateTiles();
    }

    void Update()
    {
      
        
    }

    void FixedUpdate()
    {
        // At most one tile is placed per physics step, so a gap larger than one tile closes over
        // several steps.
        if ( LastTile.transform.position.z - Player.transform.position.z < DistanceValue)
        {
            SpawnTile();
     
        }
    }

    private void SpawnTile()
    {
       
        // The int Range excludes its maximum, so any pool child can be picked; the pool needs at
        // least one tile.
        int randomInteger = Random.Range(0, TilesPool.transform.childCount);
        Transform child = TilesPool.transform.GetChild(randomInteger);
            // Reparenting removes the tile from the pool, so it cannot be picked again until
            // RepositionTile puts it back.
            child.parent = PathGeneratorGo.transform;
            // Renderer bounds set the spacing. For example, a last tile at z 100 that is 40 long,
            // followed by a new tile 20 long, puts the new tile at 100 + 20 + 10 = 130. Both tiles
            // need a renderer.
            child.position = new Vector3(LastTile.transform.position.x, LastTile.transform.position.y, LastTile.transform.position.z + (LastTile.renderer.bounds.size.z / 2) + (child.renderer.bounds.size.z / 2));
            LastTile = child.gameObject;
      
    }

    private void InstantiateTiles()
    {
        foreach (GameObject go in Tiles)
        {
            // Every copy starts at the pool's position. The "as" cast yields null for a
            // non-GameObject result, which the check below skips.
            GameObject spawnedTile = Instantiate(go, TilesPool.transform.position, Quaternion.identity) as GameObject;
            if (spawnedTile != null) spawnedTile.transform.parent = TilesPool.transform;
        }

    }
    private void CheckLastTile()
    {
        int childCount = PathGeneratorGo.transform.childCount;
        // The children are copied into an array so SearchTile can compare their z positions.
        Transform[] transforms = new Transform[childCount];

            for (int j = 0; j < childCount; j++ )
            {
                transforms[j] = PathGeneratorGo.transform.GetChild(j);

            }
            SearchTile(transforms);
            
       
            
       
    }
    private void SearchTile(Transform[] transforms)
    {
        // The scan starts from the first child, so an empty PathGenerator throws here.
        LastTile = transforms[0].gameObject;
       



        for (int i = 0; i < transforms.Length; i++)
        {
            

            // Only a strictly greater z replaces the current pick, so on ties the earlier child
            // stays as LastTile.
            if (LastTile.transform.position.z > transforms[i].position.z)
            {
                continue;
            }
            else if (LastTile.transform.position.z < transforms[i].position.z)
            {
              
                
                    LastTile = transforms[i].gameObject;
           
            }
            
        }
     
    }
    public void RepositionTile(Transform tile)
    {
        // Moving the tile to the pool position and reparenting it makes it a candidate for
        // SpawnTile again.
        tile.position = TilesPool.transform.position;
        tile.parent = TilesPool.transform;
    }
}
