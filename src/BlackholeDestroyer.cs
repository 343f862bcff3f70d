/*
 * Acts as the black hole's mouth: any non-Player collider entering this trigger is reported to the
 * Blackhole on goBH and destroyed 0.1 seconds later.
 */
using UnityEngine;

public class BlackholeDestroyer : MonoBehaviour {
    public GameObject goBH;

    Blackhole blackhole;
	// Use this for initialization
	void Start () {
        // goBH must carry a Blackhole component before anything enters the trigger.
        blackhole = goBH.GetComponent<Blackhole>();
	}
	
	void OnTriggerEnter (Collider other) {
        GameObject go = other.gameObject;
        if (go.GetComponent<Player>() == null)
        {
            blackhole.ParticleEaten(go);
            GameObject.Destroy(go, 0.1f);
        }
	}
}
