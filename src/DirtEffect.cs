using UnityEngine;

public class DirtEffect : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // stop burst after a short delay
        Invoke("StopBurst", 0.2f);

        // destroy parent object after it should be finished
        Destroy(gameObject, 1.6f);
    }

    /// <summary>
    /// Emission stops after 0.2 s, and the object is destroyed at 1.6 s so particles already
    /// emitted can fade out first.
    /// </summary>
    private void StopBurst()
    {
        GetComponent<ParticleSystem>().Stop();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
