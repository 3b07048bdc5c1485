/*
 * Arena opponent AI that picks a fighting style from the character its MechPhysics reports.
 * SetFighter polls until the character is 0 or 2. For 0 it starts a punch loop and a close-range
 * finisher loop. For 2 it starts a punch loop and timed juke windows, in which a repeating Juke
 * makes random dashes. Update steers straight at the target on both axes. Each loop keeps itself
 * alive by re-invoking itself.
 */
using UnityEngine;

public class BloodsportFightAI : MonoBehaviour
{
    bool punched = true;

    public GameObject target;
    private MechPhysics mechPhysics;
    private float bravery = 0;
    private Vector2 offset = new Vector2();

    private bool isJuking = false;
    int fighter = 0;
    // Start is called before the first frame update
    void Start()
    {
        mechPhysics = GetComponent<MechPhysics>();
        // The 0.2 s delay gives MechPhysics time to assign a character before the first poll.
        Invoke("SetFighter", 0.2f);
    }
    private void SetFighter()
    {
        // Any value other than 0 or 2, such as before a character is set, retries after 0.5 s.
        int i = mechPhysics.GetCharacter();
        if (i == 0)
        {
            Debug.Log("it's brad");
            Invoke("ThrowPunchBrad", Random.Range(2f, 4f));
            // Runs at once, then repeats every 0.3–0.9 s for the rest of the fight.
            ThrowFinisher();
        } else if (i == 2)
        {
            Debug.Log("it's li");
            Invoke("ThrowPunchLianna", Random.Range(3f, 5f));
            Invoke("StartJuking", Random.Range(5f, 10f));
            // Juke runs every 0.2 s from the start but dashes only while isJuking is true.
            // StartJuking and StopJuking open windows of 0.6–1 s, separated by gaps of 2–5 s.
            InvokeRepeating("Juke", 0f, 0.2f);
        }
        else
        {
            Invoke("SetFighter", 0.5f);
        }
    }
    private void ThrowPunchBrad()
    {
        mechPhysics.TryThrowPunch(new Vector2(target.transform.position.x - transform.position.x, target.transform.position.y - transform.position.y));
        Invoke("ThrowPunchBrad", Random.Range(0.6f, 1.4f));
    }
    private void ThrowFinisher()
    {
        // The secondary action fires only within 2 units of the target, aimed along the line to
        // it.
        if (Vector3.Distance(transform.position, target.transform.position) < 2)
        {
            mechPhysics.TrySecondaryAction(new Vector2(target.transform.position.x - transform.position.x, target.transform.position.y - transform.position.y));
        }
        Invoke("ThrowFinisher", Random.Range(0.3f, 0.9f));
    }
    private void ThrowPunchLianna()
    {
        // Forces one dash right before each punch, then leaves any juke window as it was.
        bool wasJuking = isJuking;
        isJuking = true;
        Juke();
        isJuking = wasJuking;
        mechPhysics.TryThrowPunch(new Vector2(target.transform.position.x - transform.position.x, target.transform.position.y - transform.position.y));
        Invoke("ThrowPunchLianna", Random.Range(0.5f, 2));
    }
    private void StartJuking()
    {
        isJuking = true;
        Invoke("StopJuking", Random.Range(0.6f, 1));
    }
    private void StopJuking()
    {
        isJuking = false;
        Invoke("StartJuking", Random.Range(2f, 5));
    }
    private void Juke()
    {
        if (isJuking) mechPhysics.TrySecondaryAction(new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f)));
    }
    // Update is called once per frame
    void Update()
    {
        // The parent terms cancel out, so this compares directly with the target's y, with no
        // bravery scaling or offset.
        if (transform.position.y < target.transform.position.y-transform.parent.position.y + transform.parent.position.y) mechPhysics.TryMoveUp();
        else mechPhysics.TryMoveDown();

        if (transform.position.x < target.transform.position.x - transform.parent.position.x + transform.parent.position.x) mechPhysics.TryMoveRight();
        else mechPhysics.TryMoveLeft();
    }
}
