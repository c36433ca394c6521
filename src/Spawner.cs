/*
 * Places civilians at random floor points inside configured box areas when the scene starts. Area
 * i receives the count at the same index of spawningAreasNumberOfSpwans, and each civilian is a
 * random prefab. Each one gets up to ten tries to find floor before a warning is logged.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class Spawner : MonoBehaviour
{
    public List<BoxCollider> spawningAreas;
    public LayerMask ignoreSpawningAreaColliderMask;
    public List<int> spawningAreasNumberOfSpwans;
    public List<GameObject> civilianPrefabs;
    public Transform civilianTransformParent;
    private int numberCiviliansSpawned = 0;

    // Start is called before the first frame update
    void Start()
    {
        SpawnAllCivilians();

        Logger.Instance.Log(numberCiviliansSpawned + " Civilians Spawned");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void SpawnAllCivilians()
    {
        // Lists of different lengths spawn nobody: the error is logged and the count stays 0.
        if (spawningAreas.Count != spawningAreasNumberOfSpwans.Count)
        {
            Logger.Instance.Err("Spawning areas != count array");
            return;
        }

        for (int i = 0; i < spawningAreas.Count; ++i)
        {
            var spawningArea = spawningAreas[i];
            for (int j = 0; j < spawningAreasNumberOfSpwans[i]; ++j)
            {
                var civilianPrefab = civilianPrefabs[Random.Range(0, civilianPrefabs.Count)];
                // For example, counts {3, 2} ask for five civilians. If one in area 0 finds no
                // floor in ten tries, a warning naming that civilian's index and area 0 is logged,
                // and the total is 4.
                if (SpawnCivilian(civilianPrefab, spawningArea, 10))
                {
                    numberCiviliansSpawned++;
                }
                else
                {
                    Logger.Instance.Warn("Civilian " + j + " not spawned in area " + i);
                }

            }
        }
    }

    private bool SpawnCivilian(GameObject civilianPrefab, BoxCollider spawnArea, int retryAttempts)
    {
        bool civilianSpawned = false;
        for (int i = 0; i < retryAttempts && !civilianSpawned; ++i)
        {
            var randomSpawnX = Random.Range(spawnArea.bounds.min.x, spawnArea.bounds.max.x);
            var randomSpawnZ = Random.Range(spawnArea.bounds.min.z, spawnArea.bounds.max.z);

            var pos = new Vector3(randomSpawnX, 0, randomSpawnZ);

            RaycastHit hit;
            // The ray starts at y = 1 and reaches 5 units down, so it finds only floors between y
            // = 1 and y = -4, whatever the area's own height.
            if (Physics.Raycast(pos + new Vector3(0,1,0), Vector3.down, out hit, 5))
            {
                // A first hit on anything not tagged "floor" uses up one try; on a floor hit, the
                // civilian is placed at the hit's height.
                if (hit.collider.gameObject.tag == "floor")
                {
                    pos = new Vector3(pos.x, hit.point.y, pos.z);
                    Instantiate(civilianPrefab, pos, Quaternion.identity, civilianTransformParent);
                    civilianSpawned = true;
                }
                else
                {
                    Logger.Instance.Log(hit.collider.gameObject.name);
                }
                
            }
        }
        return civilianSpawned;
    }
}
