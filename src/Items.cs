public enum GunTypes
{
	gun1,
	gun2,
	gun3,
	gun4
}

/// <summary>
/// Settings of the bullets a gun fires.
/// </summary>
public class BulletObj {
	public float fireTime;	// seconds between two shots
}

/// <summary>
/// The bullet settings of each gun.
/// </summary>
public static class Items {
	public static BulletObj BulletOfGun1 = new BulletObj { fireTime = 0.5f };
	public static BulletObj BulletOfGun2 = new BulletObj { fireTime = 0.25f };
	public static BulletObj BulletOfGun3 = new BulletObj { fireTime = 0.1f };
	public static BulletObj BulletOfGun4 = new BulletObj { fireTime = 0.15f };
}
