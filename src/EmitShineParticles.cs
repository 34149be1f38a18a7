/*
 * Plays the shine particles and, with them, the particle click sound.
 */
using UnityEngine;

public class EmitShineParticles : Singleton<EmitShineParticles>
{
	public ParticleSystem shineParticles;

	public void EmitTheParticles()
	{
		shineParticles.Play();
		Singleton<SoundManager>.Instance.PlayParticleClickSound();
	}
}
