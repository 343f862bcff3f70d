/*
 * Spawns a copy of the explosion template at a point and tints it through renderer.material, so
 * the template's shared material keeps its colour; the copy is destroyed lifetime seconds later.
 */
using UnityEngine;

public class Mg_ParticleSystem : Singleton<Mg_ParticleSystem>
{
    public GameObject explosion;
    public float lifetime = 1f;

    public void PlayExplosion(Vector3 position, Color color)
    {
        GameObject go = Instantiate(explosion, position, Quaternion.identity) as GameObject;
        go.renderer.material.color = color;
        Destroy(go, lifetime);
    }
}
