/// <summary>
/// Three stages: RESSURECTION, DEATH and JUMP, valued 0 to 2 by order.
/// </summary>
public enum mUnitVoiceStage
{
	RESSURECTION,
	DEATH,
	JUMP
}
