/*
 * A flock particle with a rigidbody that BoidController sets up by calling Init and then
 * SetController. Start launches BoidSteering, which every 0.3 to 0.5 seconds, once inited, adds
 * Calc's result times deltaTime to the velocity and clamps the speed to the controller's limits.
 * Calc gives a random ring vector while the particle is within 500 units of its parent's origin,
 * and otherwise points back to that origin. frc, drag and uniqueVal are public because the trigger
 * handlers in Attractor, Player and Blackhole read and write them.
 */
using UnityEngine;
using System.Collections;

public class Particle : MonoBehaviour {
  private GameObject Controller;
  private GameObject chasee;
  private bool inited;
  private float minVelocity;
  private float maxVelocity;
  private float randomness;
  public Vector3 frc;
  public float drag, uniqueVal;
  private ParticleMode mode;

  public float scale;

  void Start () {
    this.StartCoroutine("BoidSteering");
    frc = Vector3.zero;
  }

  public void Init(Transform parent, Vector3 position) {
    this.transform.parent = parent;
  	// Integer Random.Range gives a whole number from -10000 to 9999; used as a Perlin coordinate,
  	// it gives each particle its own noise row.
  	uniqueVal = Random.Range(-10000,10000);
    this.transform.localPosition = position;
    this.rigidbody.velocity = new Vector3(Random.Range(-3.9f, 3.9f), Random.Range(-3.9f, 3.9f), Random.Range(-3.9f, 3.9f));
    frc = Vector3.zero;
    scale = Random.Range(0.5f, 1f);
    if (mode == ParticleMode.PARTICLE_MODE_NOISE)
    {
        // The trigger handlers multiply velocity by drag on each call, so 0.97 keeps 97 percent.
        drag = Random.Range(0.97f, 0.99f);
        // Noise mode forces the vertical speed upward and triples it.
        rigidbody.velocity = new Vector3(this.rigidbody.velocity.x, Mathf.Abs(this.rigidbody.velocity.y) * 3, this.rigidbody.velocity.z);
    } else
    {
        drag = Random.Range(0.95f, 0.998f);
    }
  }

  private void SetMode(ParticleMode newMode)
  {
      mode = newMode;
  }

  private IEnumerator BoidSteering() {
    while (true) {
      if (this.inited) {
        // The kick uses the frame's deltaTime, not the wait time. For example, a vector of length
        // 300 at 0.016 seconds adds about 4.8.
        this.rigidbody.velocity = this.rigidbody.velocity + Calc() * Time.deltaTime;
        float speed = this.rigidbody.velocity.magnitude;
        // With the default limits of 5 and 20, a speed of 25 is cut to 20 and 3 is raised to 5. A
        // zero velocity normalizes to zero and stays zero.
        if (speed > this.maxVelocity) {
          this.rigidbody.velocity = this.rigidbody.velocity.normalized*this.maxVelocity;
        } else if (speed < this.minVelocity) {
          this.rigidbody.velocity = this.rigidbody.velocity.normalized*this.minVelocity;
        }
      }
      float waitTime = Random.Range(0.3f, 0.5f);
      yield return new WaitForSeconds(waitTime);
    }
  }
	
  private Vector3 Calc() {

    var distOut = Vector3.Distance(Vector3.zero, this.gameObject.transform.localPosition);

    float initPositionRadius = 0f;
    float thetaX = 0f;
    float thetaY = 0f;
    // Inside radius 500 the result is a random vector of about 158 to 500 units that ignores
    // position, so the particle jitters. Outside, it points back to the parent origin with a
    // length equal to the distance.
    if (distOut < 500)
    {
        initPositionRadius = 500 * Mathf.Sqrt(Random.Range(0.1f, 1f));
        float angle = 2 * Mathf.PI * Random.Range(0f, 1f);
        thetaX = initPositionRadius * Mathf.Cos(angle);
        thetaY = initPositionRadius * Mathf.Sin(angle);
        return new Vector3(thetaX, thetaY, 0);
    } else
    {
        return -this.gameObject.transform.localPosition;
    }
      
  }

  /// <summary>
  /// Steering stays idle until this runs, and the limits are copied once, so later changes on the
  /// controller are not seen.
  /// </summary>
  public void SetController(GameObject theController) {
    this.Controller = theController;
    BoidController bc = this.Controller.GetComponent<BoidController>();
    this.minVelocity = bc.minVelocity;
    this.maxVelocity = bc.maxVelocity;
    this.randomness = bc.randomness;
    this.inited = true;
  }
}
