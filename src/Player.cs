/*
 * Player-driven emitter. When controlsActive is set, Update moves it with WASD or the arrow keys
 * at 50 units per second and switches mode with 1 or Fire1 and 2 or Fire2. Each frame it spins the
 * rings and tells the Pulsar whether the current mode pushes outward. OnTriggerStay steers each
 * Particle inside the trigger: mode 0 pulls with a strength that grows with distance and pushes
 * weakly at close range, and mode 1 pushes near particles hard and nudges others on noise.
 * BlackholeDestroyer skips objects that carry Player, so the player is never swallowed.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour
{
    [System.Serializable]
    public class PlayerColors
    {
        public Color playerMesh;
        public Color sailStart;
        public Color sailMesh;
        public Color[] sailBuild;
    }

    public event System.Action EnterBase;
    public GameObject inner, outer, pulsar;
    public bool controlsActive;

    float speed = 50.0f;
    /// <summary>
    /// Starts in mode 1, the pushing mode, so the Pulsar starts outward.
    /// </summary>
    int mode = 1;
    Pulsar puls;

    private void OnEnterBase()
    {
        if (EnterBase != null) EnterBase();
    }

    void Start()
    {
        puls = pulsar.GetComponent<Pulsar>();
    }

    void Update()
    {
        puls.setOutward(mode != 0);
        inner.transform.localRotation = Quaternion.Euler(0f, Time.realtimeSinceStartup * 90f, 0f);
        outer.transform.localRotation = Quaternion.Euler(0f, -Time.realtimeSinceStartup * 90f, 0f);

        if (controlsActive)
        {
            // Opposite keys cancel each other. Diagonals are faster: W with D moves about 70.7
            // units per second, which is 50 times root 2.
            if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
            {
                this.gameObject.transform.position += new Vector3(-speed * Time.deltaTime, 0.0f, 0.0f);
            }
            if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
            {
                this.gameObject.transform.position += new Vector3(speed * Time.deltaTime, 0.0f, 0.0f);
            }
            if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
            {
                this.gameObject.transform.position += new Vector3(0.0f, speed * Time.deltaTime, 0.0f);
            }
            if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
            {
                this.gameObject.transform.position += new Vector3(0.0f, -speed * Time.deltaTime, 0.0f);
            }
            // If both mode inputs are held in one frame, the later check wins and the mode ends at
            // 0.
            if (Input.GetKey(KeyCode.Alpha1)  || Input.GetButton("Fire1") )
            {
                mode = 1;
            }
            if (Input.GetKey(KeyCode.Alpha2)  || Input.GetButton("Fire2"))
            {
                mode = 0;
            }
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
            // Like Blackhole's pull but scaled by 0.3 instead of 0.01, and with no drag damping.
            // For example, at d of 20 a particle gains about 120 per call.
            p.frc = targetPos - other.gameObject.transform.localPosition;
            var d = Vector3.Distance(targetPos, other.gameObject.transform.localPosition);
            if (d < 12f)
            {
                p.frc.Normalize();
                other.rigidbody.velocity += -p.frc * 0.2f;
            }
            else {
                p.frc.x += Mathf.PerlinNoise(p.uniqueVal, p.uniqueVal);
                p.frc.y += Mathf.PerlinNoise(p.uniqueVal, p.uniqueVal);
                other.rigidbody.velocity += p.frc * (d * 0.3f);
            }
        } else {
       		var targetPos = this.gameObject.transform.localPosition;
            p.frc = targetPos - other.gameObject.transform.localPosition;
            p.frc.Normalize();
            var d = Vector3.Distance( targetPos, other.gameObject.transform.localPosition );
            // Damping applies only in this mode.
            other.rigidbody.velocity *= p.drag;
            // Within 20 units the push is 11.6 per call. Farther away, particles drift on noise at
            // 0.4 per call, leaning toward positive x and y.
            if( d < 20f )
            {
                other.rigidbody.velocity += -p.frc*11.6f;
            } else {
            	p.frc.x = Mathf.PerlinNoise(p.uniqueVal, other.gameObject.transform.position.y * 0.01f);
            	p.frc.y = Mathf.PerlinNoise(p.uniqueVal, other.gameObject.transform.position.x * 0.01f);
            	other.rigidbody.velocity += p.frc * 0.4f;
            }
        }
    }

    void OnTriggerExit( Collider other ) {
        
    }

    public IEnumerator Spawn_R(Vector2 spawnDir)
    {
        yield return null;
    }

    public void HardSetPosition(Vector3 pos, Vector3 dir)
    {
        transform.position = pos;
    }
}
