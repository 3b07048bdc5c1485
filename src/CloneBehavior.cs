using UnityEngine;

public class CloneBehavior : MonoBehaviour
{
    public MechPhysics target;

    private void Start()
    {
        Invoke("SetSelf", 0.1f); // we gotta wait for the mechphysics to be ready
    }
    private void SetSelf()
    {
        int character = target.GetCharacter();
        // A negative character means the target isn't set yet, so retry in 0.5 s.
        if (character > -1) GetComponent<MechPhysics>().SetCharacter(character); // Our base is random so there's never going to be a null
        else Invoke("SetSelf", 0.5f);
    }
    void Update()
    {
        
    }
}
