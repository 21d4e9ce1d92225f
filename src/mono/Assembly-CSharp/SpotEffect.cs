/*
 * Implements EffectBase by playing and stopping the ParticleSystem cached from this object in
 * Awake.
 */
using UnityEngine;

public class SpotEffect : VELMELIX.Entity.Effects.EffectBase
{
	private void Awake()
	{
		this.ps = base.GetComponent<ParticleSystem>();
	}

	public override void Play()
	{
		this.ps.Play();
	}

	public override void Stop()
	{
		this.ps.Stop();
	}

	private ParticleSystem ps;
}
