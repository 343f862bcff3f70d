/*
 * Runs a black hole whose health drains over time, whose polarity flips between MATTER and
 * ANTIMATTER at random intervals, and which reacts to what it swallows. Update spins the rings,
 * drains currentHP, counts down to the next flip, fades the inner disk toward light or dark,
 * shrinks the object as health falls, and asks Main to end the game once health runs out.
 * ParticleEaten, called by BlackholeDestroyer, rewards particles that match the current polarity
 * and penalizes the others. OnTriggerStay pushes very close particles away and pulls farther ones
 * in.
 */
using UnityEngine;

public class Blackhole : MonoBehaviour {

    public enum Polarity {
    	ANTIMATTER,
        MATTER
    };

    public GameObject inner, outer, outerDisk, innerDisk;

    public float                 maxhealth = 100f;
    public float                 currentHP { get; set; }
    public float                 healthDepletionSpeed = 10f;

    Polarity                     currentState = Polarity.MATTER;
    Color                        currentColor = new Color(0.5f, 0.5f, 0.5f);
    float                        colorTimer = 0f;
    /// <summary>
    /// Starts at 0, so the first Update flips MATTER to ANTIMATTER and draws a new 10 to 30 second
    /// interval.
    /// </summary>
    float                        timerPolarSwitch = 0f;

	// Use this for initialization
	void Start () {
        currentHP = maxhealth;
	}
	
	// Update is called once per frame
	void Update () {
        // realtimeSinceStartup does not follow Time.timeScale, so the rings keep spinning when
        // game time is paused.
        inner.transform.localRotation = Quaternion.Euler(0f, Time.realtimeSinceStartup * 10f, 0f);
        outer.transform.localRotation = Quaternion.Euler(0f, -Time.realtimeSinceStartup * 10f, 0f);

        // With the defaults, 100 HP and 10 per second, a black hole that eats nothing reaches 0
        // after 10 seconds.
        currentHP -= healthDepletionSpeed * Time.deltaTime;
        timerPolarSwitch -= Time.deltaTime;

        if (timerPolarSwitch <= 0f)
        {
            if (currentState == Polarity.MATTER)
            {
                currentState = Polarity.ANTIMATTER;
            } else 
            {
                currentState = Polarity.MATTER;
            }
            // Resetting the blend factor makes the fade toward the new color start slowly again
            // after each flip.
            colorTimer = 0f;
            newPolarSwitchTimer();
        }



        if (currentState == Polarity.MATTER)
        {
            // colorTimer grows by deltaTime and currentColor feeds back into the lerp, so the fade
            // speeds up and the color equals the target once colorTimer reaches 1.
            currentColor = Color.Lerp(currentColor, new Color(0.9f, 0.9f, 0.9f), colorTimer);
            innerDisk.renderer.material.color = currentColor;
            colorTimer += Time.deltaTime;
        } else
        {
            currentColor = Color.Lerp(currentColor, new Color(0.1f, 0.1f, 0.1f), colorTimer);
            innerDisk.renderer.material.color = currentColor;
            colorTimer += Time.deltaTime;
        }

        // The target width and depth are 30 times the health ratio, floored at 10. For example, 50
        // of 100 HP gives 15, and anything at or below a third gives 10. Lerping by deltaTime
        // eases the scale toward that target, and y stays 1.
        transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(Mathf.Max(30f * (currentHP / maxhealth), 10f), 1f, Mathf.Max(30f * (currentHP / maxhealth), 10f)), Time.deltaTime);

        if (currentHP <= 0f)
        {
            // This runs every frame while HP is at or below zero; Main.GameOver returns early
            // after its first call, so the end screen is built once.
            Singleton<Main>.Instance.GameOver(87, 33);
        }
    }

    public void newPolarSwitchTimer()
    {
        // Next polarity flip in 10 to 30 seconds.
        timerPolarSwitch = Random.Range(10f, 30f);
    }

    /// <summary>
    /// Matches on the names that BoidController gives spawned particles; other names change
    /// nothing. A match adds 3 HP, capped at maxhealth, and 10 score. A mismatch costs 5 HP and 2
    /// score, plays an explosion, and shakes the camera only while the outer disk is inside the
    /// main camera's view.
    /// </summary>
    public void ParticleEaten(GameObject go)
    {
        if (go.name == "Antimatter" && currentState == Polarity.ANTIMATTER) {
            currentHP = Mathf.Min(currentHP + 3f, maxhealth);
            Singleton<Main>.Instance.highscore += 10;
        } else if (go.name == "Antimatter" && currentState == Polarity.MATTER)
        {
            Singleton<Mg_ParticleSystem>.Instance.PlayExplosion(go.transform.position, new Color(0.1f, 0.1f, 0.1f));
            currentHP = Mathf.Min(currentHP - 5f, maxhealth);
            if (outerDisk.renderer.IsVisibleFrom(Camera.main))
            {
                Singleton<Mg_Camera>.Instance.Shake(3f, 1f);
            }
            Singleton<Main>.Instance.highscore -= 2;
        }
        if (go.name == "Matter" && currentState == Polarity.MATTER)
        {
            currentHP = Mathf.Min(currentHP + 3f, maxhealth);
            Singleton<Main>.Instance.highscore += 10;
        } else if (go.name == "Matter" && currentState == Polarity.ANTIMATTER)
        {
            Singleton<Mg_ParticleSystem>.Instance.PlayExplosion(go.transform.position, new Color(0.9f, 0.9f, 0.9f));
            currentHP = Mathf.Min(currentHP - 5f, maxhealth);
            if (outerDisk.renderer.IsVisibleFrom(Camera.main))
            {
                Singleton<Mg_Camera>.Instance.Shake(3f, 1f);
            }
            Singleton<Main>.Instance.highscore -= 2;
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other == null) return;
        var p = other.gameObject.GetComponent<Particle>();
        if (p == null) return;

        var targetPos = this.gameObject.transform.localPosition;
        // Left unnormalized here, so far particles are pulled with a strength that grows with
        // distance.
        p.frc = targetPos - other.gameObject.transform.localPosition;
        var d = Vector3.Distance(targetPos, other.gameObject.transform.localPosition);
        if (d < 12f)
        {
            // Within 12 units the particle only gets a weak push of 0.2 away from the center.
            p.frc.Normalize();
            other.rigidbody.velocity += -p.frc * 0.2f;
        }
        else {
            // Both noise arguments are the particle's own uniqueVal, so this offset is the same on
            // every call for a given particle.
            p.frc.x += Mathf.PerlinNoise(p.uniqueVal, p.uniqueVal);
            p.frc.y += Mathf.PerlinNoise(p.uniqueVal, p.uniqueVal);
            // Force length is about d and is scaled again by d times 0.01, so the pull is roughly
            // 0.01 times d squared per call. For example, at d of 100 the particle gains about
            // 100.
            other.rigidbody.velocity += p.frc * (d * 0.01f);
        }
    }
}
