using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Starts the match: creates the AI players, runs them each frame and shows their shots from a pool.
/// </summary>
public class GameManager : MonoBehaviour {
	public static GameManager instance;
	public List<Player> allPlayers = new List<Player>();

	public GameObject playerPrefab;
	public GameObject bulletPrefab;
	public int enemyCount = 5;
	public int level = 0;

	private PoolContainer bulletPool;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		bulletPool = new PoolContainer(bulletPrefab, enemyCount);
		for (int i = 0; i < enemyCount; ++i)
		{
			PlayerController enemy = new PlayerController();
			enemy.sprite = (Instantiate(playerPrefab) as GameObject).GetComponent<SpriteRenderer>();
			enemy.myStats.ResetPlayerStats(true);
			enemy.setEnemyType(level);
			// No human player exists, so spawns keep away from the arena's centre.
			enemy.RestartEnemyTargeting(new Vector2(25, 25));
			allPlayers.Add(enemy);
		}
	}

	void Update()
	{
		bulletPool.Start();
		for (int i = 0; i < allPlayers.Count; ++i)
		{
			Player player = allPlayers[i];
			player.MyUpdate();
			player.sprite.transform.position = player.Position;
			player.sprite.transform.eulerAngles = new Vector3(0, 0, player.ForwardAngle);
			if (player.TrySpawningBullet)
			{
				player.TrySpawningBullet = false;
				bulletPool.GetObject().transform.position = player.Position;
			}
		}
		bulletPool.End();
	}
}
