/// <summary>
/// Derives from HeroWeaponController without adding or overriding members.
/// </summary>
public class mHeroWeaponController : HeroWeaponController
{
}
