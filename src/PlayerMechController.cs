using UnityEngine;

/// <summary>
/// Marks the player's mech and drives it from the keyboard: W/A/S/D or the arrows move it, J
/// punches and K uses the secondary action, both aimed the way it last moved.
/// </summary>
public class PlayerMechController : MonoBehaviour
{
    private MechPhysics mechPhysics;
    private Vector2 facing = new Vector2(1, 0);
    // Start is called before the first frame update
    void Start()
    {
        mechPhysics = GetComponent<MechPhysics>();
    }
    // Update is called once per frame
    void Update()
    {
        Vector2 moved = new Vector2();
        if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
        {
            mechPhysics.TryMoveUp();
            moved.y += 1;
        }
        if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
        {
            mechPhysics.TryMoveDown();
            moved.y -= 1;
        }
        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
        {
            mechPhysics.TryMoveLeft();
            moved.x -= 1;
        }
        if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
        {
            mechPhysics.TryMoveRight();
            moved.x += 1;
        }
        if (moved != Vector2.zero) facing = moved;

        if (Input.GetKey(KeyCode.J)) mechPhysics.TryThrowPunch(facing);
        if (Input.GetKey(KeyCode.K)) mechPhysics.TrySecondaryAction(facing);
    }
}
