/// <summary>
/// Derives from HeroBodyController without adding or overriding members.
/// </summary>
public class mHeroBodyController : HeroBodyController
{
}
