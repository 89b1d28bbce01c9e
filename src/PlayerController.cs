/*
 * Drives a computer-controlled player each frame. MyUpdate fades the damage flash and regenerates
 * life, then ChooseTarget picks the nearest other player on a random timer. Move then steers
 * toward that target, a fixed staticTarget Transform, or a random wandering direction, setting
 * TargetForward and IsShooting. MyUpdate reads both in the same frame to turn and to raise
 * TrySpawningBullet, after it integrates, clamps and decays the velocity.
 */
using UnityEngine;
using System.Collections.Generic;	// hieararchical list, dictionary, array manipulations
using UnityEngine.UI; 				// standard user interface class

public class PlayerController : Player {

	/// <summary>
	/// Shared by all instances and incremented by each constructor, so owner IDs start at 1 and
	/// differ per instance; ChooseTarget uses them to skip itself.
	/// </summary>
	private static int OwnerIDCounter;
	public float TimeTillRecover;

	public PlayerController ()
	{
		OwnerID = OwnerIDCounter = OwnerIDCounter + 1;
		minDecisionTime = 1;
		maxDecisionTime = 2;
		distAwayFromPlayer = 16;
		colorChangeTime = 0;
	}

	public bool IsNewPlayer()
	{
		return false;
	}


	public bool IsDebuff;
	public override void TakeDamage(float damageToMe)
	{
		myStats.life -= damageToMe;
		colorChangeTime = 0.05f;
		sprite.color = Color.red;
	}

	/// <summary>
	/// Levels below 60 keep the constructor values (decisions every 1 to 2 seconds, range 16);
	/// higher bands decide faster and look farther.
	/// </summary>
	public override void setEnemyType(int level)
	{
		if(level >= 60 && level < 80)
		{
			minDecisionTime = 0.7f;
			maxDecisionTime = 1.75f;
			distAwayFromPlayer = 44;
		}
		else if(level >= 80 && level < 95)
		{
			minDecisionTime = 0.55f;
			maxDecisionTime = 1.5f;
			distAwayFromPlayer = 49;
		}
		else if(level >= 95)
		{
			minDecisionTime = 0.4f;
			maxDecisionTime = 1.1f;
			distAwayFromPlayer = 64;
		}
	}

	/// <summary>
	/// Draws positions in 1..49 until one lies outside the 18 by 14 box around playerPos; with
	/// playerPos (25,25), a draw of (30,30) is rejected and (35,30) accepted.
	/// </summary>
	public override void RestartEnemyTargeting(Vector2 playerPos)
	{
		bool shouldFind = false;
		do
		{
			float tempX = Random.Range (1f, 49f);
			float tempY = Random.Range (1f, 49f);
			if(tempX < playerPos.x - 9 || tempX > playerPos.x + 9 || tempY < playerPos.y - 7 || tempY > playerPos.y + 7)
			{
				shouldFind = true;
				Position = new Vector2 (tempX, tempY);
			}
		}while(!shouldFind);

		target = null;
		staticTarget = null;
	}

	public void RotateTowards(float target)
	{
		TargetForward = target;
	}

	public override bool IsPlayer()
	{
		return false;
	}

	private float distanceFromPlayer;
	private float distanceFromPlayerChange;
	private float strafe;
	private bool isStrafe;
	private float strafeChange;
	public float enemyDecisionTime;
	private float randomPointTime;
	private const float DegToRad = Mathf.PI / 180;
	private float decisionTime;
	public Vector3 randomPoint;

	private float minDecisionTime;
	private float maxDecisionTime;
	private float distAwayFromPlayer;
	private float colorChangeTime;
	public Transform staticTarget;
	private float fireTime;

	public override void MyUpdate ()
	{
		// colorChangeTime counts down the red flash set by TakeDamage; once negative, the sprite
		// turns white and the timer is parked at 100000 so the reset is not repeated every frame.
		if(colorChangeTime >= 0)
		{
			colorChangeTime -= Time.deltaTime;
		}
		else if(colorChangeTime < 0)
		{
			sprite.color = Color.white;
			colorChangeTime = 100000;
		}
		fireTime -= Time.deltaTime;
		// Regenerates 0.05 life per frame up to 100; at exactly 100 it rises to 100.05 once and is
		// clamped back the next frame.
		if(myStats.life <= 100)
		{
			myStats.life += 0.05f;
		}else
		{
			myStats.life = 100;
		}

		ChooseTarget();
		Move();
		Position += MoveVector * Time.deltaTime;
		
		Position.x = Mathf.Clamp (Position.x,0,49.5f);
		Position.y = Mathf.Clamp (Position.y,0,49.5f);
		
		MoveVector *= MoveDecay;
		
		// Turns along the shorter arc by at most TurnRate degrees per second: from 350 toward 10,
		// DeltaAngle gives 20 and a 0.016 s frame allows 12, so the angle becomes 362, which mod
		// wraps to 2.
		if (ForwardAngle != TargetForward)
		{
			float remainingAngle = Mathf.DeltaAngle(ForwardAngle, TargetForward);
			
			float amount = Mathf.Min(Mathf.Abs(remainingAngle), TurnRate * Time.deltaTime) * Mathf.Sign (remainingAngle);
			
			ForwardAngle += amount;
			ForwardAngle = mod(ForwardAngle, 360);
		}

		if (ShootDelay > 0)
		{
			ShootDelay -= Time.deltaTime;
		}
		if (IsShooting && fireTime <= 0)
		{
			TrySpawningBullet = true;
			fireTime = myStats.bulletObj.fireTime;
		}
	}

	private void ChooseTarget()
	{
		// The nearest-target search runs only when this timer expires; while a target or
		// staticTarget is set, the next wait is one second longer.
		if((enemyDecisionTime -= Time.deltaTime) <= 0)
		{
			if(target == null && staticTarget == null)
			{
				enemyDecisionTime = Random.Range(minDecisionTime, maxDecisionTime);
			}
			else 
			{
				enemyDecisionTime = Random.Range(minDecisionTime + 1, maxDecisionTime + 1);
			}
		}
		else
		{
			return;
		}

		const float MaxDist = 1000000;
		float minDist = MaxDist;
		
		for (int i = 0; i < GameManager.instance.allPlayers.Count; ++i)
		{
			if (OwnerID != GameManager.instance.allPlayers[i].OwnerID)
			{
				float newDist = (Position - GameManager.instance.allPlayers[i].Position).sqrMagnitude;
				if (newDist < minDist)
				{
					target = GameManager.instance.allPlayers[i];
					minDist = newDist;
				}
			}
		}

		// minDist is a squared distance, so with the default distAwayFromPlayer of 16 only a
		// player within 4 units is kept; with no other players minDist stays 1000000 and target is
		// cleared.
		if(minDist > distAwayFromPlayer)
		{
			target = null;
		}
	}

	public float leaveFollowing = 4f;
	private void Move()
	{
		if (target != null)
		{
			if((distanceFromPlayerChange -= Time.deltaTime) <= 0)
			{
				distanceFromPlayer = Random.Range(2f,3.5f);
				distanceFromPlayerChange = Random.Range(3f, 5f);
			}
			if((strafeChange -= Time.deltaTime) <= 0)
			{
				// isStrafe is set here, but the strafe offset below always applies, scaled by
				// strafe.
				isStrafe = Random.Range(0f,1f) > 0.9f;
				strafe = Random.Range(-2f,2f);
				strafeChange = Random.Range (0.5f, 3f);
			}

			// takes distance from target (real time)
			float distance = Vector2.Distance(target.Position, Position);
			if(distance > leaveFollowing)
			{
				target = null;
				return;
			}

			Vector2 dir = new Vector2(target.Position.x - Position.x, target.Position.y - Position.y);
			Vector2 moveVector = Vector2.zero;
			Vector2 strafeVector = new Vector2(-dir.y, dir.x);

			// Keeps a 1-unit dead band: with distanceFromPlayer 3, the player closes in beyond
			// 3.5, backs off under 2.5, and only strafes in between.
			if(distance > distanceFromPlayer + 0.5f)
			{
				moveVector += dir.normalized;	// moving towards and away from target
			}
			else if(distance < distanceFromPlayer - 0.5f)
			{
				moveVector -= dir.normalized;
			}
			moveVector += strafeVector * strafe;
			if(moveVector.sqrMagnitude > 0.0f)
			{
				AddToMoveVector(moveVector.normalized);
			}

			// Heading is measured from the up axis: a target straight to the right gives atan2 0,
			// minus 90 degrees, so -90, which the turn step wraps to 270.
			TargetForward = (Mathf.Atan2 (dir.y, dir.x) - Mathf.PI/2) / DegToRad;
			IsShooting = true;
		}
		else if(staticTarget != null)
		{
			if((distanceFromPlayerChange -= Time.deltaTime) <= 0)
			{
				distanceFromPlayer = Random.Range(1.5f,3f);
				distanceFromPlayerChange = Random.Range(3f, 5f);
			}

			// takes distance from target (real time)
			float distance = Vector2.Distance(staticTarget.position, Position);

			Vector2 dir = new Vector2(staticTarget.position.x - Position.x, staticTarget.position.y - Position.y);
			Vector2 moveVector = Vector2.zero;
			
			if(distance > distanceFromPlayer + 0.5f)
			{
				moveVector += dir.normalized;	// moving towards and away from target
			}
			else if(distance < distanceFromPlayer - 0.5f)
			{
				moveVector -= dir.normalized;
			}

			if(moveVector.sqrMagnitude > 0.0f)
			{
				AddToMoveVector(moveVector.normalized);
			}

			TargetForward = (Mathf.Atan2 (dir.y, dir.x) - Mathf.PI/2) / DegToRad;
			IsShooting = true;
		}
		else
		{
			// randomPoint is a direction, not a world position: each component comes from -1..1,
			// narrowed to about 0.1 on the outward side when the player is within about 2 units of
			// the 0 or 50 edge, so it heads inward.
			if((randomPointTime -= Time.deltaTime) <= 0)
			{
				IsShooting = false;
				randomPointTime = Random.Range(3f,5f);
				float left;
				float right;
				if((50 - Position.x) <= Random.Range (0f,2f))
				{
					right = 0.1f;
					left = -1;
				}
				else if((50 - Position.x) >= Random.Range (48f,50f))
				{
					right = 1;
					left = 0.1f;
				}
				else 
				{
					right = 1;
					left = -1;
				}

				float down;
				float up;
				if((50 - Position.y) <= Random.Range (0f,2f))
				{
					up = 0.1f;
					down = -1;
				}
				else if((50 - Position.y) >= Random.Range (48f,50f))
				{
					up = 1;
					down = 0.1f;
				}
				else 
				{
					up = 1;
					down = -1;
				}

				randomPoint = new Vector3(Random.Range (left, right), Random.Range (down, up));

				Vector2 dir = new Vector2(randomPoint.x - Position.x, randomPoint.y - Position.y);
				TargetForward = Mathf.Atan2 (dir.y, dir.x) / DegToRad;

				// These replace the atan2 heading with the angle from the up axis, or 360 minus it
				// when x is positive; (0.5,0.5) gives 45, so 315. If either component is exactly
				// 0, the atan2 value stays.
				if(randomPoint.x > 0 && randomPoint.y > 0)
				{
					TargetForward = 360 - Vector2.Angle (new Vector2(0,1), randomPoint);
				}
				else if(randomPoint.x < 0 && randomPoint.y > 0)
				{
					TargetForward = Vector2.Angle(new Vector2(0,1), randomPoint);
				}
				else if(randomPoint.x > 0 && randomPoint.y < 0)
				{
					TargetForward = 360 - Vector2.Angle(new Vector2(0,1), randomPoint);
				}
				else if(randomPoint.x < 0 && randomPoint.y < 0)
				{
					TargetForward = Vector2.Angle(new Vector2(0,1), randomPoint);
				}
			}

			AddToMoveVector(randomPoint.normalized);
		}
	}

	static float TurnRate = 750;
	static float MoveDecay = 0.96f;

	/// <summary>
	/// Floored modulo, so negative angles wrap into 0..b: mod(-5, 360) = -5 - 360 * -1 = 355.
	/// </summary>
	private float mod(float a, float b)
	{
		return a - b * (Mathf.Floor (a/b));
	}
}
