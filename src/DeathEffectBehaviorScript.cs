using UnityEngine;

public class DeathEffectBehaviorScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Removes the effect 4.8 s after it spawns.
        Destroy(gameObject, 4.8f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
