/*
 * Plays a random clip when the particle count rises above last frame's count, starting from a
 * threshold of 10.
 */
using UnityEngine;

public class SoundParticle : MonoBehaviour {

	int _numberOfParticles = 10;
	public AudioClip[] soundPlay;
	public ParticleSystem particle;
	public AudioSource sound;
	void Update () {
		int _count = particle.particleCount;
		if 	(_count > _numberOfParticles)
		{
			if (GameSetting.Instance.SoundEnable) {
				sound.PlayOneShot (soundPlay [Random.Range (0, soundPlay.Length)]);
			}
		}
		_numberOfParticles = _count;
	}
}
