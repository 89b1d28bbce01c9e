/*
 * Plays the engine's part for GameManager by sending Awake, Start and Update through reflection
 * and then checking the players it built and moved. The other tests drive PlayerStatics and
 * PoolContainer directly.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class GameTests
{
	[Fact]
	public void GameManagerStartsAndRunsTheAIPlayers()
	{
		// The prefab needs a SpriteRenderer because Start reads one from each copy; without it the
		// sprite is null and Update throws on its transform.
		GameObject playerPrefab = new GameObject();
		playerPrefab.AddComponent<SpriteRenderer>();
		GameManager manager = new GameObject().AddComponent<GameManager>();
		manager.playerPrefab = playerPrefab;
		manager.bulletPrefab = new GameObject();
		Send(manager, "Awake");
		Send(manager, "Start");

		Assert.Same(manager, GameManager.instance);
		Assert.Equal(5, manager.allPlayers.Count);
		Vector2[] spawns = new Vector2[5];
		for (int i = 0; i < 5; ++i)
		{
			Player player = manager.allPlayers[i];
			// FindIndex returns the first match, so this equals i only if no earlier player shares
			// the OwnerID.
			Assert.Equal(i, manager.allPlayers.FindIndex(other => other.OwnerID == player.OwnerID));
			Assert.Equal(100, player.myStats.life);
			Assert.InRange(player.myStats.totalFireDamage, 300, 999);
			// Spawns must lie outside the box reaching 9 across and 7 up or down from the centre
			// given to RestartEnemyTargeting.
			Assert.True(System.Math.Abs(player.Position.x - 25) > 9 || System.Math.Abs(player.Position.y - 25) > 7);
			spawns[i] = player.Position;
		}

		Time.deltaTime = 1f / 60;
		// 120 frames of 1/60 s make two seconds of play.
		for (int frame = 0; frame < 120; ++frame)
		{
			Send(manager, "Update");
		}
		for (int i = 0; i < 5; ++i)
		{
			Player player = manager.allPlayers[i];
			Assert.NotEqual(spawns[i], player.Position);
			Assert.InRange(player.Position.x, 0, 49.5f);
			Assert.InRange(player.Position.y, 0, 49.5f);
			// The conversion back to Vector2 drops z, so this compares what Update copied from
			// Position.
			Assert.Equal(player.Position, (Vector2)player.sprite.transform.position);
			// Instantiate copies the prefab, so each player owns its own sprite object.
			Assert.NotSame(playerPrefab, player.sprite.gameObject);
		}
	}

	private static void Send(GameManager manager, string message)
	{
		// The engine's message methods are private instance methods, hence the NonPublic binding
		// flags.
		typeof(GameManager).GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(manager, null);
	}

	/// <summary>
	/// Each row gives a gun, its fireTime from Items and its expected magazine size.
	/// </summary>
	[Theory]
	[InlineData(GunTypes.gun1, 0.5f, 7)]
	[InlineData(GunTypes.gun2, 0.25f, 16)]
	[InlineData(GunTypes.gun3, 0.1f, 32)]
	[InlineData(GunTypes.gun4, 0.15f, 30)]
	public void ChangingGunSetsBulletAndRefillsTheMagazine(GunTypes gun, float fireTime, int magazine)
	{
		PlayerStatics stats = new PlayerStatics();
		// Emptying the magazine first shows that ChangeGunType refills it.
		stats.bulletCount = 0;
		stats.ChangeGunType(gun);
		Assert.Equal(gun, stats.gunType);
		Assert.Equal(fireTime, stats.bulletObj.fireTime);
		Assert.Equal(magazine, stats.maxBulletCount);
		Assert.Equal(magazine, stats.bulletCount);
	}

	[Fact]
	public void ResetGivesOnlyAnAIADamageTotal()
	{
		PlayerStatics stats = new PlayerStatics();
		stats.life = 5;
		stats.totalKillCount = 3;
		stats.upDamageCount = 2;
		// True asks for an AI reset, which expects a fire damage total of 300 to 999; false
		// expects 0.
		stats.ResetPlayerStats(true);
		Assert.Equal(100, stats.life);
		Assert.Equal(0, stats.totalKillCount);
		Assert.Equal(0, stats.upDamageCount);
		Assert.InRange(stats.totalFireDamage, 300, 999);
		stats.ResetPlayerStats(false);
		Assert.Equal(0, stats.totalFireDamage);
	}

	[Fact]
	public void PoolReusesGrowsAndHidesTheUnused()
	{
		GameObject prefab = new GameObject();
		PoolContainer pool = new PoolContainer(prefab, 2);
		Vector3 hidden = new Vector3(-100, -100);
		// Building the pool is expected to park the prefab at the hidden spot.
		Assert.Equal(hidden, prefab.transform.position);

		pool.Start();
		// Three requests from a pool sized 2 force it to grow.
		GameObject[] used = { pool.GetObject(), pool.GetObject(), pool.GetObject() };
		foreach (GameObject shown in used)
		{
			Assert.NotSame(prefab, shown);
			shown.transform.position = new Vector3(1, 1);
		}
		pool.End();
		Assert.Equal(3, new System.Collections.Generic.HashSet<GameObject>(used).Count);

		pool.Start();
		// After a new Start, the first request hands back the same first object.
		Assert.Same(used[0], pool.GetObject());
		pool.End();
		Assert.Equal(new Vector3(1, 1), used[0].transform.position);
		// End leaves objects used this round where they were put and hides the rest.
		Assert.Equal(hidden, used[1].transform.position);
		Assert.Equal(hidden, used[2].transform.position);
	}
}
