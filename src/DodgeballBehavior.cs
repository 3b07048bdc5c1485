/*
 * Pushes a ball toward computer-controlled mechs and knocks them back on contact. Start collects
 * every active MechPhysics without a PlayerMechController into targets. FixedUpdate pushes the
 * ball toward the first entry, drops entries that have become null in Unity's sense, and destroys
 * the ball when none remain. The trigger callbacks punch the non-player mechs they touch and push
 * the ball away from anything it touches.
 */
using System.Collections.Generic;
using UnityEngine;

public class DodgeballBehavior : MonoBehaviour
{
    private float speed = 4f;
    private float strength = 10f;

    private List<MechPhysics> targets;
    private Rigidbody2D rb;

    // Use this for initialization
    void Start()
    {
        targets = new List<MechPhysics>();
        MechPhysics[] tempList;

        tempList = FindObjectsOfType(typeof(MechPhysics)) as MechPhysics[];

        foreach (MechPhysics mech in tempList)
        {
            // Player mechs and inactive mechs are skipped, so the ball only homes on active
            // non-player mechs that exist when it starts.
            if (!mech.gameObject.GetComponent<PlayerMechController>() && mech.gameObject.activeSelf)
            {
                targets.Add(mech);
            }
        }

        rb = GetComponent<Rigidbody2D>();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        Vector3 direction = col.transform.position - transform.position;
        direction.Normalize();
        // The knock-back vector has length strength (10) and points from the ball to the touched
        // object.
        direction *= strength;

        if (col.gameObject.GetComponent<MechPhysics>() && !col.gameObject.GetComponent<PlayerMechController>())
        {
            // The integer Random.Range(0, 3) passes 0, 1 or 2, because its upper bound is
            // excluded.
            col.gameObject.GetComponent<MechPhysics>().GetPunched(new Vector2(direction.x, direction.y), Random.Range(0, 3));
        }

        rb.AddForce(new Vector2(-direction.x, -direction.y) * 2);
    }

    private void OnTriggerStay2D(Collider2D col)
    {
        Vector3 direction = col.transform.position - transform.position;
        direction.Normalize();
        direction *= strength;
        // While the overlap lasts, the ball keeps getting a recoil of twice the strength-length
        // vector, so it separates instead of resting inside a mech.
        rb.AddForce(new Vector2(-direction.x, -direction.y) * 2);
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // A destroyed target compares false here, so the else branch drops it and the next physics
        // step chases the following target.
        if (targets[0])
        {
            Vector3 direction = targets[0].transform.position - transform.position;
            direction.Normalize();
            direction *= speed;

            rb.AddForce(new Vector2(direction.x, direction.y));
        }
        else
        {
            targets.RemoveAt(0);
            if (targets.Count == 0)
            {
                Destroy(gameObject);
                // Destroy waits for the frame's end; further physics steps this frame must not
                // index the empty list.
                enabled = false;
            }
        }
    }
}
