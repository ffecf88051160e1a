/// <summary>
/// Four voice types, valued 0 to 3 in declaration order.
/// </summary>
public enum mUnitVoiceType
{
	ARMSTRONG,
	BALDRICK,
	CARL,
	JUGGERNAUT
}
