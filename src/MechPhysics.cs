using UnityEngine;

/// <summary>
/// The body of every mech: moves through its Rigidbody2D, punches the mechs in reach, throws a
/// finisher (Brad) or dashes (everyone else), and shows effects through the FightEffectsManager
/// on one of its children, where there is one.
/// </summary>
public class MechPhysics : MonoBehaviour
{
    public enum PunchType { Bash, Crush }
    public PunchType punch = PunchType.Bash;

    public bool playerTutorial;
    public bool enemyTutorial;

    private float moveSpeed = 3f;
    private float reach = 2.5f;
    private float dashSpeed = 12f;
    // Share of the velocity lost each physics step, so pushes and dashes die down.
    private float friction = 0.1f;

    // -1 until a character is set: 0 is Brad, 2 is Lianna.
    private int character = -1;
    private bool locked = false;
    // Seconds left until the mech can move, punch or use its secondary action again.
    private float stunTimer;
    private float dashTimer;
    private float punchTimer;
    private float secondaryTimer;

    // Start is called before the first frame update
    void Start()
    {
        // A mech nobody gave a character is Brad or Lianna at random.
        if (character == -1) character = Random.Range(0, 2) * 2;
    }
    public int GetCharacter()
    {
        return character;
    }
    public void SetCharacter(int newCharacter)
    {
        character = newCharacter;
    }
    public void Lock()
    {
        locked = true;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }
    public void Unlock()
    {
        locked = false;
    }
    private bool CanAct()
    {
        return !locked && stunTimer <= 0;
    }
    public void TryMoveUp()
    {
        Move(new Vector2(GetComponent<Rigidbody2D>().velocity.x, moveSpeed));
    }
    public void TryMoveDown()
    {
        Move(new Vector2(GetComponent<Rigidbody2D>().velocity.x, -moveSpeed));
    }
    public void TryMoveLeft()
    {
        Move(new Vector2(-moveSpeed, GetComponent<Rigidbody2D>().velocity.y));
    }
    public void TryMoveRight()
    {
        Move(new Vector2(moveSpeed, GetComponent<Rigidbody2D>().velocity.y));
    }
    private void Move(Vector2 velocity)
    {
        // A dash carries the mech until it runs out.
        if (CanAct() && dashTimer <= 0) GetComponent<Rigidbody2D>().velocity = velocity;
    }
    public void TryThrowPunch(Vector2 direction)
    {
        if (!CanAct() || punchTimer > 0) return;
        punchTimer = 0.5f;
        // Bash pushes hard and stuns, Crush pushes less and dents.
        if (punch == PunchType.Bash) Punch(direction, 10f, 0);
        else Punch(direction, 6f, 1);
    }
    public void TrySecondaryAction(Vector2 direction)
    {
        if (!CanAct() || secondaryTimer > 0) return;
        secondaryTimer = 1.5f;
        direction.Normalize();
        if (character == 0)
        {
            // Brad's finisher
            Punch(direction, 25f, 2);
        }
        else
        {
            GetComponent<Rigidbody2D>().velocity = direction * dashSpeed;
            dashTimer = 0.2f;
            FightEffectsManager effects = GetComponentInChildren<FightEffectsManager>();
            if (effects) effects.MakeDirtTrail(transform.position, direction);
        }
    }
    // Every other mech within reach on the side of direction gets the push along it.
    private void Punch(Vector2 direction, float strength, int damageEffect)
    {
        direction.Normalize();
        foreach (MechPhysics mech in FindObjectsOfType(typeof(MechPhysics)) as MechPhysics[])
        {
            Vector2 toMech = mech.transform.position - transform.position;
            if (mech != this && toMech.magnitude <= reach && Vector2.Dot(toMech, direction) > 0)
            {
                mech.GetPunched(direction * strength, damageEffect);
            }
        }
    }
    public void GetPunched(Vector2 push, int damageEffect)
    {
        Debug.Log(gameObject.name + " GOT PUNCHED " + push);
        GetComponent<Rigidbody2D>().velocity = push;
        GetHurt(damageEffect, 0.3f);
    }
    public void GetHurt(int damageEffect, float stunTime)
    {
        stunTimer = stunTime;
        FightEffectsManager effects = GetComponentInChildren<FightEffectsManager>();
        if (effects) effects.ShowDamageEffect(damageEffect);
    }
    public void Die()
    {
        FightEffectsManager effects = GetComponentInChildren<FightEffectsManager>();
        if (effects) effects.MakeDeathEffect(transform.position);
        Destroy(gameObject);
    }
    // Update is called once per frame
    void Update()
    {
        stunTimer -= Time.deltaTime;
        dashTimer -= Time.deltaTime;
        punchTimer -= Time.deltaTime;
        secondaryTimer -= Time.deltaTime;
    }
    private void FixedUpdate()
    {
        GetComponent<Rigidbody2D>().velocity *= 1 - friction;
    }
}
