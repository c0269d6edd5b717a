/*
 * Every spawnInterval seconds, spawns a randomly chosen prefab from gameObjectsToSpawn at a random
 * point inside this object's BoxCollider2D bounds. It keeps spawning only while fewer than
 * maximumInstance spawned objects are still alive.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(BoxCollider2D))]
public class GameObjectSpawner : MonoBehaviour
{
    public List<GameObject> gameObjectsToSpawn;
    public int maximumInstance = 20;
    public float spawnInterval = 1.0f;
    private int currentInstance = 0;
    private BoxCollider2D boxCollider2D;
    private List<GameObject> currentGameObjects;
    private float timer;

    private void Start()
    {
        boxCollider2D = GetComponent<BoxCollider2D>();
        currentGameObjects = new List<GameObject>();

        // Starting the timer at the full interval delays the first spawn by spawnInterval seconds
        // instead of spawning on the first frame.
        timer = spawnInterval;
    }

    private void Update()
    {
        timer -= Time.deltaTime;
        if (timer <= 0 && currentInstance < maximumInstance)
        {
            SpawnRandomObject();
            timer = spawnInterval;
        }

        // Remove destroyed objects from the list
        currentGameObjects.RemoveAll(obj => obj == null);
        // Destroyed Unity objects compare equal to null, so pruning them and recounting frees
        // slots for new spawns once spawned objects are destroyed.
        currentInstance = currentGameObjects.Count;
    }

    private void SpawnRandomObject()
    {
        if (gameObjectsToSpawn.Count == 0) return;

        Vector2 spawnPosition = GetRandomPointInCollider();
        int randomIndex = Random.Range(0, gameObjectsToSpawn.Count);
        GameObject spawnedObject = Instantiate(gameObjectsToSpawn[randomIndex], spawnPosition, Quaternion.identity);
        currentGameObjects.Add(spawnedObject);
        currentInstance++;
    }

    private Vector2 GetRandomPointInCollider()
    {
        Vector2 center = boxCollider2D.bounds.center;
        Vector2 size = boxCollider2D.bounds.size;

        // Picks a point in the world-space bounds; e.g. center x 2 and width 4 gives x between 0
        // and 4.
        float randomX = Random.Range(center.x - size.x / 2, center.x + size.x / 2);
        float randomY = Random.Range(center.y - size.y / 2, center.y + size.y / 2);
        return new Vector2(randomX, randomY);
    }
}
