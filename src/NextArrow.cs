using UnityEngine;

/// <summary>
/// The arrow a CombatSegment shows once it is cleared. The player touching it is moved to the next
/// section's start, if there is one, and the parent segment starts what comes next.
/// </summary>
public class NextArrow : MonoBehaviour
{
    private Vector3 destination;
    private bool hasDestination = false;

    public void SetDestination(Vector3 newDestination)
    {
        destination = newDestination;
        hasDestination = true;
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.GetComponent<PlayerMechController>())
        {
            if (hasDestination) col.transform.position = destination;
            gameObject.SetActive(false);
            transform.parent.GetComponent<CombatSegment>().StartNextSection();
        }
    }
}
