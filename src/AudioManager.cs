/*
 * Plays a given clip on MusicTrack, replacing whatever it held.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{

	public AudioSource MusicTrack;
	public AudioSource MusicTrackEnd;

	public void PlaySingle(AudioClip clip)
	{
		MusicTrack.clip = clip;
		MusicTrack.Play();
	}
}
