/*
 * Plays one-shot sounds on an AudioSource added in Awake, loading each clip from Sounds/Sfx/
 * followed by the clip value as text, unless effects are switched off.
 */
using UnityEngine;

public class mSfxManager : Singleton<mSfxManager>
{
	private const string CLIPS_FOLDER = "Sounds/Sfx/";

	private AudioSource source;

	private void Awake()
	{
		source = gameObject.AddComponent<AudioSource>();
		source.playOnAwake = false;
	}

	public void playClip(mSfxClip clip, float volume = 1f)
	{
		if (!Singleton<mAudioManager>.Instance.isSfxEnabled())
		{
			return;
		}
		source.PlayOneShot(Resources.Load<AudioClip>(CLIPS_FOLDER + clip), volume);
	}
}
