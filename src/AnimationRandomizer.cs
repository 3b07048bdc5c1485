using UnityEngine;

public class AnimationRandomizer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Speed between 0.9 and 1.1 keeps copies of one animation from playing in lockstep.
        GetComponent<Animator>().speed = Random.Range(0.9f, 1.1f);
        if (GetComponent<SpriteRenderer>()) GetComponent<SpriteRenderer>().color = new Color(Random.Range(0.7f, 1f), Random.Range(0.7f, 1f), Random.Range(0.7f, 1f), 1);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
