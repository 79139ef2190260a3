/*
 * Plays a clip at a world position through a new temporary object that holds an AudioSource,
 * optionally with linear rolloff. The object is destroyed after the clip's length, and the source
 * is returned to the caller.
 */
using System;
using UnityEngine;

[Serializable]
public class spawnsound : MonoBehaviour
{
	public spawnsound()
	{
	}
	public static AudioSource sfx(AudioClip clip, Vector3 position, float volume, bool linear)
	{
		GameObject gameObject;
		gameObject = new GameObject("One shot audio");
		gameObject.transform.position = position;
		AudioSource audioSource;
		audioSource = (AudioSource) gameObject.AddComponent(typeof(AudioSource));
		if (linear)
		{
			audioSource.rolloffMode = AudioRolloffMode.Linear;
		}
		audioSource.clip = clip;
		audioSource.volume = volume;
		audioSource.Play();
		UnityEngine.Object.Destroy(gameObject, clip.length);
		return audioSource;
	}
	public virtual void Main() {}
}
