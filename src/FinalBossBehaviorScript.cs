/*
 * Drives the final boss mech through MechPhysics. Update moves it on both axes toward an aim point
 * between its parent and the target. Three Invoke chains keep it punching, dashing and changing
 * how boldly it approaches. ThrowPunch, Dash and ChangeBravery each schedule their own next call,
 * so after Start begins them they repeat indefinitely.
 */
using UnityEngine;

public class FinalBossBehaviorScript : MonoBehaviour
{
    public GameObject target;
    private MechPhysics mechPhysics;

    private float bravery;
    private Vector2 offset;

    int dashCounter;

    // Start is called before the first frame update
    void Start()
    {
        Invoke("ThrowPunch", Random.Range(1, 2f));
        Invoke("Dash", Random.Range(2, 6f));
        mechPhysics = GetComponent<MechPhysics>();
        mechPhysics.Lock();
        bravery = 1f;
        Invoke("ChangeBravery", Random.Range(4, 7f));
    }

    void ChangeBravery()
    {
        bravery = Random.Range(-0.5f, 1f);
        // The integer Random.Range(-2, 2) yields -2 to 1 on each axis.
        offset = new Vector2(Random.Range(-2, 2), Random.Range(-2, 2));
        // Two of the three integer results (0 and 1) reset to a straight chase, so about one
        // interval in three keeps the random bravery and offset.
        if (Random.Range(0,3) < 2)
        {
            offset = Vector2.zero;
            bravery = 1f;
        }

        Invoke("ChangeBravery", Random.Range(4, 7f));
    }

    void ThrowPunch()
    {

        if(target)
        {

            dashCounter++;
            // The counter passes 3 on every fourth call that has a target, so every fourth punch
            // is preceded by a secondary action aimed at the target.
            if (dashCounter > 3)
            {
                mechPhysics.TrySecondaryAction(new Vector2(target.transform.position.x - transform.position.x, target.transform.position.y - transform.position.y));
                dashCounter = 0;
            }
            mechPhysics.TryThrowPunch(new Vector2(target.transform.position.x - transform.position.x, target.transform.position.y - transform.position.y));
        }

        Invoke("ThrowPunch", Random.Range(0.6f, 1.3f));
    }

    void Dash()
    {
        mechPhysics.TrySecondaryAction(new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f)));
        Invoke("Dash", Random.Range(2, 6f));
    }

    void Update()
    {
        if (target)
        {
            // The aim point is the parent's position plus bravery times the target's distance from
            // the parent, plus offset. For example, parent y 0, target y 4 and bravery 0.5 give an
            // aim of 2. Negative bravery puts the aim on the far side from the target.
            if (transform.position.y < (target.transform.position.y - transform.parent.position.y) * bravery + transform.parent.position.y + offset.y)
            {
                mechPhysics.TryMoveUp();
            }
            else
            {
                mechPhysics.TryMoveDown();
            }

            if (transform.position.x < (target.transform.position.x - transform.parent.position.x) * bravery + transform.parent.position.x + offset.x)
            {
                mechPhysics.TryMoveRight();
            }
            else
            {
                mechPhysics.TryMoveLeft();
            }
        }
    }
}
