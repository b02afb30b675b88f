/*
 * Builds an endless road from 150-unit tiles laid along world z under this object, following the
 * object tagged Player1. Start lays eight tiles: two from prefab 0 and six random. Once the player
 * has gone far enough, Update adds one tile at the far end and destroys the oldest, so eight stay
 * alive.
 */
using System.Collections.Generic;
using UnityEngine;

public class tileManager1 : MonoBehaviour
{
    public GameObject[] tilePrefab;
    Transform playerTransform;
    float spawnZ;

    float tileLength = 150f;

    int amnTilesOnScreen = 8;
    float safeZone = 150;

    int lastPrefabIndex = 1;

    List<GameObject> activeTiles;


    // Start is called before the first frame update
    void Start()
    {
        activeTiles = new List<GameObject>();
        playerTransform = GameObject.FindGameObjectWithTag("Player1").transform;
        for (int i = 0; i < amnTilesOnScreen; i++)
        {
            if (i < 2)
            {
                SpawnTile(0);
            }
            else SpawnTile();
        }

        
    }

    // Update is called once per frame
    void Update()
    {
        
        // After Start, spawnZ is 1200, so this reads z − 150 > 0. At z 150 a tile is laid at 1200
        // and the one at 0 is removed, and each later tile needs another 150 units. At most one
        // tile is added per frame.
        if(playerTransform.position.z - safeZone>(spawnZ - amnTilesOnScreen*tileLength))
        {
            SpawnTile();
            DeleteTile();
        }
    }

    void SpawnTile(int prefabIndex = -1)
    {
        GameObject go;

        if(prefabIndex == -1)
        {
            go = Instantiate(tilePrefab[RandomPrefabIndex()]);
        }
        else
        {
            go = Instantiate(tilePrefab[prefabIndex]);

        }

        
        go.transform.SetParent(transform);
        go.transform.position = Vector3.forward * spawnZ;
        spawnZ += tileLength;
        activeTiles.Add(go);
    }

    void DeleteTile()
    {
        Destroy(activeTiles[0]);
        activeTiles.RemoveAt(0);

    }

    /// <summary>
    /// lastPrefabIndex starts at 1, so the first random tile is never prefab 1. The loop redraws
    /// until the pick differs from the previous one, which needs at least two prefabs, as checked
    /// above. Forced prefab 0 spawns do not update it.
    /// </summary>
    int RandomPrefabIndex()
    {
        if(tilePrefab.Length <=1)
        {
            return 0;
        }

        int randomIndex = lastPrefabIndex;
        while(randomIndex==lastPrefabIndex)
        {
            randomIndex = Random.Range(0, tilePrefab.Length);
        }
        lastPrefabIndex = randomIndex;

        return randomIndex;
    }
}
