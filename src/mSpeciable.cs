/// <summary>
/// Implementers provide one parameterless method, doSpecialAbility.
/// </summary>
public interface mSpeciable
{
    void doSpecialAbility();
}
