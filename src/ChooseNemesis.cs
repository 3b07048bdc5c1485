/*
 * Makes this mech the opposite fighter of target: character 0 becomes 2, and 2 becomes 0. Any
 * other value, such as an unassigned one, is retried every 0.5 s after the first 0.1 s wait.
 */
using UnityEngine;

public class ChooseNemesis : MonoBehaviour
{
    public MechPhysics target;

    private void Start()
    {
        Invoke("SetSelf", 0.1f); // we gotta wait for the mechphysics to be ready
    }
    private void SetSelf()
    {
        int character = target.GetCharacter();
        if (character == 0) GetComponent<MechPhysics>().SetCharacter(2); // Lianna
        else if (character == 2) GetComponent<MechPhysics>().SetCharacter(0); // Brad
        else
        {
            Debug.Log("CHARACTER NOT SET");
            Invoke("SetSelf", 0.5f);
        }
    }
    void Update()
    {
        
    }
}
