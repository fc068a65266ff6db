/*
 * Periodically spawns copies of a prefab from a pool, one at a time or in clusters, at this
 * object's position or at a random on-screen point. Update checks a deadline each frame and calls
 * Spawn. Spawn picks a base position and passes each final position to SpawnOne, which applies an
 * optional random scale before handing the object to Spawner under the scene root.
 */
using UnityEngine;
using GarsaLio;
using BunnyBonker;
using PathologicalGames;

public class AutoSpawner : MonoBehaviour
{
    public GameObject spawnMe;
    public SpawnPool spawnPool;

    public bool useCluster;
    public float minTime = 1f;
    public float maxTime = 7f;
    public int minCluster = 3;
    public int maxCluster = 10;
    public bool useRandomSpawn = true;
    public float clusterOffestX = 100f;
    public float clusterOffestY = 100f;

    public bool randomScale;
    public float minScale = 0.5f;
    public float maxScale = 1.1f;

    private float nextSpawn;
    // Use this for initialization
    void Start()
    {
        // Setting the deadline to the current time makes the first spawn happen on the first frame
        // after time moves past it.
        nextSpawn = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time > nextSpawn)
        {
            // The next spawn is scheduled before spawning; with the defaults the gap is a random 1
            // to 7 seconds.
            nextSpawn = Random.Range(minTime, maxTime) + Time.time;
            Spawn();
        }
    }

    protected void Spawn()
    {
        Vector3 newPos;
        if (useRandomSpawn)
        {
            newPos = GetRandomSpawnPosition();
        }
        else
        {
            newPos = this.transform.position;
        }
        if (!useCluster)
        {
            SpawnOne(newPos);
        }
        else 
        {
            Vector3 clusterPos;
            // Integer Random.Range excludes its upper bound, so with the defaults a cluster has 3
            // to 9 members and never maxCluster.
            int clusterSize = Random.Range(minCluster, maxCluster);
            for (int i=0; i< clusterSize; i++)
            {
                clusterPos = newPos;

                // Each member is scattered within plus or minus the offsets on x and y, and keeps
                // the base z.
                clusterPos.x = Random.Range(newPos.x - clusterOffestX, newPos.x + clusterOffestX);
                clusterPos.y = Random.Range(newPos.y - clusterOffestY, newPos.y + clusterOffestY);

                SpawnOne(clusterPos);
            }
        }
    }

    protected void SpawnOne(Vector3 spawnPos)
    {
        float scaleOffset = 1f;
        if (randomScale)
        {
            scaleOffset = Random.Range(minScale, maxScale);
        }
        Transform spawnedMe = Spawner.Spawn(spawnPool, GameStatic.GetSceneRoot(), spawnPos, this.spawnMe.name, scaleOffset, 0);
        if (spawnedMe == null)
        {
            return;
        }

    }

    private Vector3 GetRandomSpawnPosition()
    {
        float left = ScreenLayout.GetScreenLeft();
        float right = ScreenLayout.GetScreenRight();

        // The position covers the screen rectangle reported by ScreenLayout, and z comes from this
        // spawner.
        float spawnX = Random.Range(left, right);

        float bottom = ScreenLayout.GetScreenBottom();
        float top = ScreenLayout.GetScreenTop();
        float spawnY = Random.Range(bottom, top);

        return new Vector3()
        {
            x = spawnX,
            y = spawnY,

            z = this.transform.position.z
        };
    }
}
