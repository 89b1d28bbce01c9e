/*
 * Drives one PlayerController frame by frame without GameManager.Update: each test gets a fresh
 * GameManager.instance whose allPlayers holds the rivals, sets Time.deltaTime and calls MyUpdate
 * itself. The assertions pin reach, decision timing, fire rate, arena clamping, turning, damage
 * tint and respawning.
 */
using UnityEngine;
using Xunit;

// Time.deltaTime and GameManager.instance are shared by every test.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PlayerControllerTests
{
	private readonly PlayerController ai;

	public PlayerControllerTests()
	{
		// xUnit makes a new class instance per test, so every test starts with its own manager and
		// player list.
		GameManager.instance = new GameObject().AddComponent<GameManager>();
		ai = Spawn(10, 10);
	}

	private static PlayerController Spawn(float x, float y)
	{
		PlayerController player = new PlayerController();
		player.sprite = new GameObject().AddComponent<SpriteRenderer>();
		player.Position = new Vector2(x, y);
		GameManager.instance.allPlayers.Add(player);
		return player;
	}

	private void Frames(int count, float deltaTime)
	{
		Time.deltaTime = deltaTime;
		for (int i = 0; i < count; ++i)
		{
			ai.MyUpdate();
		}
	}

	[Fact]
	public void ChasesTheNearestRivalWithinReachAndDropsItPastLeaveFollowing()
	{
		PlayerController other = Spawn(12, 10);
		// Squared distances are 4 for other and 2.25 for nearest; the nearer one is expected as
		// target, and straight up the y axis is heading 0.
		PlayerController nearest = Spawn(10, 11.5f);
		Frames(1, 0.01f);
		Assert.Same(nearest, ai.target);
		Assert.True(ai.IsShooting);
		Assert.Equal(0, ai.TargetForward, 3);

		// At squared distance 25 both rivals lie within level 95's reach of 64, so dropping the
		// target here comes from leaveFollowing; a zero decision time forces a new choice this
		// frame.
		ai.setEnemyType(95);
		ai.Position = new Vector2(10, 10);
		other.Position = new Vector2(15, 10);
		nearest.Position = new Vector2(10, 15);
		ai.enemyDecisionTime = 0;
		Frames(1, 0.01f);
		Assert.Null(ai.target);
	}

	[Fact]
	public void FiresOnceEveryFireTime()
	{
		Spawn(12, 10);
		ai.setEnemyType(95);
		ai.leaveFollowing = 100;
		int shots = 0;
		// Sixteen frames of 0.125 s are two seconds, giving four shots at fireTime 0.5; clearing
		// the flag mimics GameManager.
		for (int frame = 0; frame < 16; ++frame)
		{
			Frames(1, 0.125f);
			shots += ai.TrySpawningBullet ? 1 : 0;
			ai.TrySpawningBullet = false;
		}
		Assert.Equal(0.5f, ai.myStats.bulletObj.fireTime);
		Assert.Equal(4, shots);
	}

	[Fact]
	public void ApproachesFacesAndShootsAStaticTarget()
	{
		ai.staticTarget = new GameObject().transform;
		ai.staticTarget.position = new Vector3(20, 10);
		Frames(60, 1f / 60);
		Assert.True(ai.Position.x > 12);
		// The target sits along +x, which is heading 270.
		Assert.Equal(270, ai.ForwardAngle, 1);
		Assert.True(ai.IsShooting);
	}

	[Fact]
	public void WandersWithoutShootingWhenAlone()
	{
		Frames(60, 1f / 60);
		Assert.Null(ai.target);
		Assert.False(ai.IsShooting);
		Assert.True(Vector2.Distance(ai.Position, new Vector2(10, 10)) > 1);
	}

	[Fact]
	public void StaysInTheArenaAndTurnsTheShorterWay()
	{
		ai.Position = new Vector2(49, 1);
		// The huge move must be clamped to the arena, here at x 49.5 and y 0.
		ai.MoveVector = new Vector2(100, -100);
		Frames(1, 0.05f);
		Assert.Equal(49.5f, ai.Position.x);
		Assert.Equal(0, ai.Position.y);

		ai.ForwardAngle = 10;
		// From 10 the shorter way to 300 is 70 degrees down through 0; one 0.05 s frame turns 37.5
		// degrees to 332.5, and two more stop at 300 without overshooting.
		ai.RotateTowards(300);
		Frames(1, 0.05f);
		Assert.Equal(332.5f, ai.ForwardAngle);
		Frames(2, 0.05f);
		Assert.Equal(300, ai.ForwardAngle);
	}

	[Fact]
	public void TakesDamageWithARedTintAndRegeneratesUpTo100()
	{
		ai.TakeDamage(30);
		Assert.Equal(70, ai.myStats.life);
		Assert.Equal(Color.red, ai.sprite.color);
		// The red tint outlasts 0.06 s but not 0.08 s; life rises 0.2 over these four frames.
		Frames(3, 0.02f);
		Assert.Equal(Color.red, ai.sprite.color);
		Frames(1, 0.02f);
		Assert.Equal(Color.white, ai.sprite.color);
		Assert.Equal(70.2, ai.myStats.life, 3);

		// Life above 100 comes back to 100 in one frame.
		ai.myStats.life = 120;
		Frames(1, 0.02f);
		Assert.Equal(100, ai.myStats.life);
	}

	/// <summary>
	/// Each row: level, decision time range and reach as a squared distance; for reach 16 a rival
	/// 3.99 away is taken and one 4.01 away is not.
	/// </summary>
	[Theory]
	[InlineData(59, 1, 2, 16)]
	[InlineData(60, 0.7f, 1.75f, 44)]
	[InlineData(80, 0.55f, 1.5f, 49)]
	[InlineData(95, 0.4f, 1.1f, 64)]
	public void EnemyTypeSetsDecisionTimeAndReach(int level, float minDecisionTime, float maxDecisionTime, float reach)
	{
		ai.setEnemyType(level);
		ai.leaveFollowing = 100;
		PlayerController rival = Spawn(10 + (float)System.Math.Sqrt(reach - 0.1), 10);
		Frames(1, 0.001f);
		Assert.InRange(ai.enemyDecisionTime, minDecisionTime, maxDecisionTime);
		Assert.Same(rival, ai.target);

		ai.Position = new Vector2(10, 10);
		rival.Position = new Vector2(10 + (float)System.Math.Sqrt(reach + 0.1), 10);
		ai.enemyDecisionTime = 0;
		Frames(1, 0.001f);
		Assert.Null(ai.target);
	}

	[Fact]
	public void RespawnsOutsideTheBoxAroundThePlayerWithoutTargets()
	{
		// Respawning is random, so 200 rounds check that targets are cleared and every spawn falls
		// in 1..49 outside the box around (25, 25).
		for (int i = 0; i < 200; ++i)
		{
			ai.target = Spawn(1, 1);
			ai.staticTarget = new GameObject().transform;
			ai.RestartEnemyTargeting(new Vector2(25, 25));
			Vector2 p = ai.Position;
			Assert.True(p.x < 16 || p.x > 34 || p.y < 18 || p.y > 32);
			Assert.InRange(p.x, 1, 49);
			Assert.InRange(p.y, 1, 49);
			Assert.Null(ai.target);
			Assert.Null(ai.staticTarget);
		}
	}
}
