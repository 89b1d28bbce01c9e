/*
 * Reuses instances of one prefab each cycle: Start rewinds the hand-out index, and GetObject
 * returns the next instance, creating it and doubling the array when needed. End then moves
 * instances used last cycle but not this one to HidePosition. Each cycle must call Start, any
 * number of GetObject calls, then End.
 */
using UnityEngine;

public class PoolContainer {
	private GameObject[] pool;
	private GameObject prefab;

	private int poolSize;
	private int currentCount;

	private int initializedCount;
	
	private static Vector3 HidePosition = new Vector3(-100, -100, 0);

	private int lastUsed;

	public PoolContainer(GameObject _prefab, int _poolSize, int _initializationCount = 0)
	{
		_prefab.transform.position = HidePosition;

		_poolSize = Mathf.Max (_poolSize, 1);

		prefab = _prefab;

		initializedCount = _initializationCount;

		currentCount = 0;
		poolSize = _poolSize;

		pool = new GameObject[poolSize];

		// _initializationCount must not exceed the clamped pool size, or this loop indexes past
		// the array.
		for (int i = 0; i < initializedCount; ++i)
		{
			pool[i] = GameObject.Instantiate(prefab) as GameObject;
		}
	}

	public void Start()
	{
		lastUsed = currentCount;
		currentCount = 0;
	}

	public GameObject GetObject()
	{
		if (currentCount >= initializedCount)
		{
			initializedCount++;
			
			if (initializedCount >= poolSize)
			{
				GameObject[] newPool = new GameObject[poolSize * 2];
				
				for (int i = 0; i < poolSize; ++i)
				{
					newPool[i] = pool[i];
				}
				
				pool = newPool;
				
				poolSize *= 2;
			}
			
			pool[currentCount] = GameObject.Instantiate(prefab) as GameObject;
		}
		
		return pool[currentCount++];
	}

	public void End()
	{
		for (int i = currentCount; i < lastUsed; ++i)
		{
			pool[i].transform.position = HidePosition;
		}
	}
}
