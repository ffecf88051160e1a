/// <summary>
/// Integer codes 1 to 25 for unit actions: paired start and stop codes for shooting, second
/// shooting, running, jumping and mortar fire, and single codes for direction, death, ground
/// contact, weapon and aiming changes, the juggling target and the medkit. The codes run without
/// gaps and none is 0.
/// </summary>
public static class unitActions
{
	public const int right = 1;
	public const int left = 2;
	public const int startShoot = 3;
	public const int stopShoot = 4;
	public const int startRun = 5;
	public const int stopRun = 6;
	public const int startJump = 7;
	public const int stopJump = 8;
	public const int die = 9;
	public const int changeShootPlace = 10;
	public const int speedChange = 11;
	public const int mortarShootingStart = 12;
	public const int mortarShootingStop = 13;
	public const int shootOnce = 14;
	public const int goOnground = 15;
	public const int goOffground = 16;
	public const int setSecondWeapon = 17;
	public const int pickUpJugglingTarget = 18;
	public const int dropTarget = 19;
	public const int setRotation = 20;
	public const int setAimingAngle = 21;
	public const int setShootPlaceRotation = 22;
	public const int startShoot2 = 23;
	public const int stopShoot2 = 24;
	public const int throwMedkit = 25;
}
