/*
 * Keeps a moving strip of road tiles ahead of the object tagged Player2. Start lays down eight
 * tiles end to end along z, and each Update that finds the player far enough forward adds one tile
 * at the far end and destroys the oldest, so eight tiles stay alive.
 */
using UnityEngine;
using System.Collections.Generic;

public class tileManager2 : MonoBehaviour
{
    public GameObject[] tilePrefab;

    private Transform playerTransform;
    private float spawnZ = 0.0f;
    private float tileLength = 150.0f;
    private int amnTilesOnScreen = 8;
    private float safeZone = 150.0f;
    private List<GameObject> activeTiles;
    private int lastPrefabIndex = 1;

    void Start()
    {
        activeTiles = new List<GameObject>();
        playerTransform = GameObject.FindGameObjectWithTag("Player2").transform;

        for (int i = 0; i < amnTilesOnScreen; i++)
        {
            // The first two tiles always use prefab 0.
            if (i < 2)
                SpawnTile(0);
            else
                SpawnTile();
        }
    }

    void Update()
    {
        // After Start, spawnZ is 1200, so the first swap happens once the player passes z 150. The
        // next swap happens past z 300.
        if (playerTransform.position.z - safeZone > (spawnZ - amnTilesOnScreen * tileLength))
        {
            SpawnTile();
            DeleteTile();
        }
    }

    private void SpawnTile(int prefabIndex = -1)
    {
        GameObject go;
        if (prefabIndex == -1)
            go = Instantiate(tilePrefab[RandomPrefabIndex()]);
        else
            go = Instantiate(tilePrefab[prefabIndex]);
        go.transform.SetParent(transform);
        go.transform.position = Vector3.forward * spawnZ;
        spawnZ += tileLength;
        activeTiles.Add(go);
    }

    //! функция удаляет самый старый тайл
    private void DeleteTile()
    {
        Destroy(activeTiles[0]);
        activeTiles.RemoveAt(0);
    }

    private int RandomPrefabIndex()
    {
        if (tilePrefab.Length <= 1)
            return 0;

        int randomIndex = lastPrefabIndex;

        // Rerolls until the pick differs from the last one, so no prefab appears twice in a row.
        while (randomIndex == lastPrefabIndex)
            randomIndex = Random.Range(0, tilePrefab.Length);

        lastPrefabIndex = randomIndex;

        return randomIndex;
    }
}
