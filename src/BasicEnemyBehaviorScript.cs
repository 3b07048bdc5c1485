/*
 * Drives an enemy mech from timers, with no input. Repeating Invoke chains throw punches at the
 * target, dash in random directions and reroll how closely the mech follows. Update steers it
 * toward a point between its parent transform and the target. Every action goes through the
 * MechPhysics component on the same object.
 */
using UnityEngine;

public class BasicEnemyBehaviorScript : MonoBehaviour
{
    public GameObject target;

    private MechPhysics mechPhysics;
    private float bravery = 0;
    private Vector2 offset = new Vector2();
    // Start is called before the first frame update
    void Start()
    {
        Invoke("ThrowPunch", Random.Range(3f, 5f));
        Invoke("Dash", Random.Range(5f, 10f));
        mechPhysics = GetComponent<MechPhysics>();
        bravery = Random.Range(-0.5f, 1f);
        ChangeBravery();
    }
    private void ChangeBravery()
    {
        bravery = Random.Range(-0.5f, 1f);
        // These are the int overloads of Random.Range, so each offset axis is one of -2, -1, 0 or
        // 1.
        offset = new Vector2(Random.Range(-2,2), Random.Range(-2, 2));
        // Random.Range(0,3) returns 0, 1 or 2, so two times in three the enemy fully commits, with
        // bravery 1 and no offset.
        if (Random.Range(0,3) < 2)
        {
            offset = Vector2.zero;
            bravery = 1;
        }
        Invoke("ChangeBravery", Random.Range(4f, 7f));
    }
    private void ThrowPunch()
    {
        if (target) mechPhysics.TryThrowPunch(new Vector2(target.transform.position.x - transform.position.x, target.transform.position.y - transform.position.y));
        Invoke("ThrowPunch", Random.Range(0.5f, 3));
    }
    private void Dash()
    {
        mechPhysics.TrySecondaryAction(new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f)));
        Invoke("Dash", Random.Range(5f, 10f));
    }
    // Update is called once per frame
    void Update()
    {
        if (target)
        {
            // The chase point is parent + (target - parent) * bravery + offset. With parent y 0,
            // target y 4, bravery 0.5 and no offset, the mech aims at y 2. A negative bravery puts
            // the point on the far side of the parent.
            if (transform.position.y < (target.transform.position.y- transform.parent.position.y) * bravery + transform.parent.position.y + offset.y) mechPhysics.TryMoveUp();
            else mechPhysics.TryMoveDown();
            // The extra +2 shifts the x chase point two units to the right.
            if (transform.position.x < (target.transform.position.x - transform.parent.position.x) * bravery + transform.parent.position.x + offset.x + 2) mechPhysics.TryMoveRight();
            else mechPhysics.TryMoveLeft();
        }
    }
}
