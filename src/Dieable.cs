/// <summary>
/// Death hooks: onDie, with an animation flag that defaults to true, and onDieFinal.
/// </summary>
public interface Dieable
{
    void onDie(bool showAnimation = true);

    void onDieFinal();
}
