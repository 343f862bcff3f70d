/*
 * Moves its object in the XY plane with WASD at 10 units per second, and while a Particle stays
 * inside its trigger it rewrites that particle's force and rigidbody velocity each physics step.
 * Keys 1 and 2 pick the mode: mode 0 pulls particles toward the object, and mode 1, the start
 * value, pushes near particles away while far ones drift on Perlin noise. Both modes leave the
 * steering vector in Particle.frc and damp velocity by Particle.drag.
 */
using UnityEngine;

public class Attractor : MonoBehaviour
{
    float speed = 10.0f;
    /// <summary>
    /// 0 attracts; the else branch handles every other value, and only 0 and 1 are ever set.
    /// </summary>
    int mode = 1;

    void Start(){
    
    }
    void Update()
    {
        if (Input.GetKey(KeyCode.A))
        {
            this.gameObject.transform.position += new Vector3(-speed * Time.deltaTime, 0.0f, 0.0f);
        }
        if (Input.GetKey(KeyCode.D))
        {
            this.gameObject.transform.position += new Vector3(speed * Time.deltaTime, 0.0f, 0.0f);
        }
        if (Input.GetKey(KeyCode.W))
        {
            this.gameObject.transform.position += new Vector3(0.0f, speed * Time.deltaTime, 0.0f);
        }
        if (Input.GetKey(KeyCode.S))
        {
            this.gameObject.transform.position += new Vector3(0.0f, -speed * Time.deltaTime, 0.0f);
        }
        if (Input.GetKey(KeyCode.Alpha1))
        {
            mode = 0;
        }
        if (Input.GetKey(KeyCode.Alpha2))
        {
            mode = 1;
        }
    }

    void OnTriggerEnter( Collider other ) {
    }

    void OnTriggerStay( Collider other ) {
        if( other == null ) return;
        var p = other.gameObject.GetComponent<Particle>();
        if( p == null ) return;

        if ( mode == 0 )
        {
            var targetPos = this.gameObject.transform.localPosition;
            p.frc = targetPos - other.gameObject.transform.localPosition;
            p.frc.Normalize();
            // Damping comes before the push, so each call keeps drag times the old velocity and
            // then adds a unit vector times 1.1 toward this object.
            other.rigidbody.velocity *= p.drag;
            other.rigidbody.velocity += p.frc*1.1f;
        } else {
       		var targetPos = this.gameObject.transform.localPosition;
            p.frc = targetPos - other.gameObject.transform.localPosition;
            p.frc.Normalize();
            var d = Vector3.Distance( targetPos, other.gameObject.transform.localPosition );
            other.rigidbody.velocity *= p.drag;
            // Within 150 units a particle gets a push of 1.6 per call straight away from this
            // object.
            if( d < 150f )
            {
                other.rigidbody.velocity += -p.frc*1.6f;
            } else {
            	// Beyond that, x and y are replaced by noise of roughly 0 to 1, so the drift leans
            	// toward positive x and y, while z keeps the normalized direction's z.
            	p.frc.x = Mathf.PerlinNoise(p.uniqueVal, other.gameObject.transform.position.y * 0.01f);
            	p.frc.y = Mathf.PerlinNoise(p.uniqueVal, other.gameObject.transform.position.x * 0.01f);
            	other.rigidbody.velocity += p.frc * 0.04f;
            }
        }
    }

    void OnTriggerExit( Collider other ) {
        
    }

}
