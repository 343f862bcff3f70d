/*
 * Spawns flockSize particles at Start, choosing the matter or antimatter prefab with a coin flip
 * for each one. Each particle is placed in a ring around the origin in the XY plane, parented
 * under this object, and given this controller's speed limits through SetController. The names
 * "Matter" and "Antimatter" set here are what Blackhole.ParticleEaten compares against.
 */
using UnityEngine;

public class BoidController : MonoBehaviour {

  public GameObject matter;
  public GameObject antimatter;
  public Vector3 flockCenter;
  public Vector3 flockVelocity;
  public float minVelocity = 5f;
  public float maxVelocity = 20f;
  public float randomness = 1f;
  public int flockSize = 20;

  void Start () {
    for (int i = 0; i < flockSize; i++) {
      Vector3 randomPosition = (
          new Vector3(
          Random.value*collider.bounds.size.x,
          Random.value*collider.bounds.size.y,
          Random.value*collider.bounds.size.z)
      ) - collider.bounds.extents;

      // The square root of a uniform value from 0.1 to 1 spreads points evenly over the ring's
      // area. Radii run from about 158, which is 500 times the root of 0.1, up to 500.
      float initPositionRadius = 500 * Mathf.Sqrt(Random.Range(0.1f, 1f));
      float angle = 2 * Mathf.PI * Random.Range(0f, 1f);
      float thetaX = initPositionRadius * Mathf.Cos(angle);
      float thetaY = initPositionRadius * Mathf.Sin(angle);

      Vector3 pos = new Vector3(thetaX, thetaY, 0);
      // The integer Random.Range excludes its upper bound, so this is 0 or 1 with equal odds.
      if (Random.Range(0, 2) == 0) {
          GameObject m = Instantiate(matter, pos, transform.rotation) as GameObject;
          m.name = "Matter";
          // Init must come first; SetController then sets the inited flag that lets steering
          // begin.
          m.GetComponent<Particle>().Init(transform, pos);
      m.GetComponent<Particle>().SetController(this.gameObject);
      } else
      {
          GameObject m = Instantiate(antimatter, pos, transform.rotation) as GameObject;
          m.name = "Antimatter";
          m.GetComponent<Particle>().Init(transform, pos);
          m.GetComponent<Particle>().SetController(this.gameObject);
      }
    }
  }
}
