/// <summary>
/// ParticleEffectType
/// </summary>
public enum ParticleEffectType
{
	/// <summary>
	/// Values follow declaration order, so celebration is 0 and barHittingEffect 6.
	/// </summary>
	celebration,
	Goal,
	PoleHittingLeft,
	waveParticle,
	powerUpParticle,
	PoleHittingRight,
	barHittingEffect
}
