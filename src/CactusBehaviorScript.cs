/*
 * Hazard that bounces mechs away. On trigger entry it reverses and rescales the mech's velocity,
 * may bias the bounce toward an arena center, and deals damage. It then ignores entries for
 * rechargeTime seconds. Start gives each cactus a slight random tint, size and position jitter.
 */
using UnityEngine;

public class CactusBehaviorScript : MonoBehaviour
{
    private TimeManager timer;
    private float strength = -2;
    private float maxSpeed = 10;
    /// <summary>
    /// The 99999 value marks center as unset; only a different value adds the pull toward it.
    /// </summary>
    public Vector3 center = new Vector3(99999, 99999, 0); // This is the center of the arena
    private float rechargeTime = 0.5f;
    bool canSpike = true;

    void rechargeSpike()
    {
        canSpike = true;
    }
    private void Start()
    {
        GetComponent<SpriteRenderer>().color += new Color(Random.Range(-0.2f, 0.2f), Random.Range(-0.2f, 0.2f), Random.Range(-0.2f, 0.2f), 0);
        transform.localScale += new Vector3(Random.Range(-0.1f, 0.2f), Random.Range(-0.1f, 0.2f), Random.Range(-0.1f, 0.2f));
        transform.position += new Vector3(Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f), 0);
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (canSpike)
        {
            // The cooldown starts on any trigger entry, even when the collider is not a mech.
            canSpike = false;
            Invoke("rechargeSpike", rechargeTime);
            if (!timer) timer = FindObjectOfType(typeof(TimeManager)) as TimeManager;
            if (col.GetComponent<MechPhysics>())
            {
                // strength -2 reverses and doubles the velocity: (3,0) becomes (-6,0), is
                // normalized to (-1,0) and then scaled to speed 10.
                Vector2 outgoingForce = col.GetComponent<Rigidbody2D>().velocity * strength;
                if (center != new Vector3(99999, 99999, 0))
                {
                    // Can shift around center
                    outgoingForce += new Vector2(center.x - transform.position.x, center.y - transform.position.y);
                }
                // If the sum is zero, Normalize leaves it zero, so the mech gets only the small
                // random nudge.
                outgoingForce.Normalize();
                outgoingForce *= maxSpeed;
                outgoingForce += new Vector2(Random.Range(-0.1f, 0.2f), Random.Range(-0.1f, 0.2f));
                col.GetComponent<Rigidbody2D>().velocity = outgoingForce;
                col.GetComponent<MechPhysics>().GetHurt(2, 0.05f);

                // Hit stop applies only when the mech struck is the player's.
                if (col.GetComponent<PlayerMechController>()) timer.HitStop(0.985f, 1);
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
