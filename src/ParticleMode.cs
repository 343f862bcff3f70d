/// <summary>
/// Names the two particle modes, PARTICLE_MODE_BOIDS and PARTICLE_MODE_NOISE.
/// </summary>
public enum ParticleMode
{
    PARTICLE_MODE_BOIDS,
    PARTICLE_MODE_NOISE
}
