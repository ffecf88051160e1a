/// <summary>
/// Sound effects count as enabled when the stored flag is 1, its default.
/// </summary>
public class mAudioManager : Singleton<mAudioManager>
{
	private const string SFX_ENABLED = "sfxnbld";

	public bool isSfxEnabled()
	{
		return PersistedValue.getPersistedValue(SFX_ENABLED, 1, true).getValue() == 1;
	}
}
