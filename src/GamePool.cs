/*
 * Pools GameObjects cloned from randomly chosen prefabs. Start fills the pool with
 * debugPoolInitCount inactive items. GetItem returns the first inactive item, moved and activated,
 * and only creates a new one when every item is in use. Callers hand an item back by deactivating
 * it. poolCount numbers new items for their names and is reset together with the list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GamePool : MonoBehaviour 
{
	public List<GameObject> PoolPrefabs;

	public int poolCount;
	public int debugPoolInitCount;

    public List<GameObject> PoolList;

    void Start()
    {
        InitStartingPool();
    }

	public void DestroyAllPool()
	{
		for(int i = 0; i < PoolList.Count; i++)
		{
			if(PoolList[i] != null)
			{
				DestroyImmediate(PoolList[i]);
			}
		}

		poolCount = 0;
		PoolList = new List<GameObject>();
	}

    public void InitStartingPool()
    {
		DestroyAllPool();

        for (int i=0; i < debugPoolInitCount; i++)
        {
            GameObject g = SpawnNewItem(transform.position);
            g.SetActive(false);
        }
    }



    public void SpawnItem(Vector3 spawn_post, Vector3 SpawnOffset = new Vector3 ())
    {
        GetItem(spawn_post, SpawnOffset);
    }

    public GameObject GetItem (Vector3 spawn_post, Vector3 SpawnOffset = new Vector3 ())
    {
		for(int i = 0; i < PoolList.Count; i++)
		{
			if(PoolList[i].gameObject != null && !PoolList[i].gameObject.activeInHierarchy)
			{
                // Items are reparented to the pool because users such as enemy cars parent
                // borrowed meshes under themselves.
                PoolList[i].transform.SetParent(transform);
                PoolList[i].transform.position = spawn_post;
                PoolList[i].transform.rotation = Quaternion.identity;

                PoolList[i].gameObject.SetActive(true);
				return PoolList[i];
			}
		}
        return SpawnNewItem(spawn_post);
    }

    GameObject SpawnNewItem(Vector3 spawn_post)
    {
        poolCount++;

		// The integer Range excludes its upper bound, so every index stays inside the list. An
		// empty PoolPrefabs list makes this throw.
		int RandSpawn = UnityEngine.Random.Range(0,PoolPrefabs.Count);
		GameObject chosenPrefab = PoolPrefabs[RandSpawn];
        GameObject g = Instantiate(chosenPrefab, spawn_post, Quaternion.identity);
        g.transform.SetParent(transform);
        g.transform.position = spawn_post;
        g.transform.rotation = Quaternion.identity;
		g.name = chosenPrefab.name + " Pool_" + poolCount;
        PoolList.Add(g);

        return g;
    }
}
