/*
 * Plays sound through one AudioSource: the fly clip as a one-shot, and the role music as the
 * source's clip, started or stopped.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
	public static MusicManager self;
	public AudioSource source;
	public AudioClip flyClip;
	public AudioClip roleMusic;

	void Awake ()
	{
		self = this;
	}

	public void PlayFly ()
	{
		source.PlayOneShot (flyClip);
	}

	public void PlayRoleMusic (bool play)
	{
		// The clip is set to roleMusic even when play is false, so stopping also replaces the
		// source's clip.
		source.clip = roleMusic;
		if (play)
			source.Play ();
		else
			source.Stop ();
	}
}
