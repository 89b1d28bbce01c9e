/*
 * Holds one player's upgrade counters, kill and damage totals, life and weapon; the constructor
 * resets the stats and equips gun1, so a new instance starts at 100 life with 7 bullets.
 */
using UnityEngine;

public class PlayerStatics{
	public int totalKillCount;
	public int totalFireDamage;
	public int bulletCount = 50;
	public int maxBulletCount = 50;

	public GunTypes gunType;

	public int upMoveSpeedCount;
	public int upBulletSpeedCount;
	public int upFireTimeCount;
	public int upDamageCount;
	public int upHealthGainCount;
	public int upMaxHealthCount;

	public float life;
	public BulletObj bulletObj = new BulletObj();
	public BulletObj bulletObjNoUpgrade = new BulletObj();

	private float upMoveSpeedValue = 0.05f;
	private float upBulletSpeedValue = 0.03f;
	private float upFireTimeValue = 0.05f;
	private float upDamageValue = 0.075f;

	public PlayerStatics()
	{
		ResetPlayerStats(false);
		ChangeGunType (GunTypes.gun1);
	}

	public void ResetPlayerStats (bool isAI)
	{
		upMoveSpeedCount = upBulletSpeedCount = upFireTimeCount = upDamageCount = upHealthGainCount = upMaxHealthCount = 0;
		life = 100;

		totalKillCount = totalFireDamage = 0;
		if(isAI)
		{
			// The int overload of Random.Range excludes the maximum, so AI players start with 300
			// to 999 fire damage.
			totalFireDamage = Random.Range (300,1000);	//when instantiating new ai
		}
	}

	public void ChangeGunType(GunTypes newGunType)
	{
		gunType = newGunType;
		// A value outside the four cases keeps the previous bulletObj and maxBulletCount, but
		// bulletCount is still refilled to that maximum.
		switch(newGunType)
		{
			case GunTypes.gun1:
				bulletObj = Items.BulletOfGun1;
				maxBulletCount = 7;
				break;
			case GunTypes.gun2:
				bulletObj = Items.BulletOfGun2;
				maxBulletCount = 16;
				break;
			case GunTypes.gun3:
				bulletObj = Items.BulletOfGun3;
				maxBulletCount = 32;
				break;
			case GunTypes.gun4:
				bulletObj = Items.BulletOfGun4;
				maxBulletCount = 30;
				break;
		}
		bulletCount = maxBulletCount;
	}
}
