/*
 * Holds every player's shared state. Each frame GameManager calls MyUpdate, copies Position and
 * ForwardAngle to the sprite's transform, and clears TrySpawningBullet after placing a pooled
 * bullet.
 */
using UnityEngine;

/// <summary>
/// Base of every player: position, movement, heading, shooting state, current target and stats.
/// </summary>
public abstract class Player {
	public int OwnerID;
	public Vector2 Position;
	public Vector2 MoveVector;
	public float ForwardAngle;
	public float TargetForward;
	public float ShootDelay;
	public bool IsShooting;
	public bool TrySpawningBullet;
	public Player target;
	public SpriteRenderer sprite;
	public PlayerStatics myStats = new PlayerStatics();

	private const float Acceleration = 0.2f;

	public abstract void MyUpdate();
	public abstract void TakeDamage(float damageToMe);
	public abstract void setEnemyType(int level);
	public abstract void RestartEnemyTargeting(Vector2 playerPos);
	public abstract bool IsPlayer();

	/// <summary>
	/// Adds a fifth of direction per call, so (1, 0) twice gives (0.4, 0).
	/// </summary>
	public void AddToMoveVector(Vector2 direction)
	{
		MoveVector += direction * Acceleration;
	}
}
