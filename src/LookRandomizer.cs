using UnityEngine;

public class LookRandomizer : MonoBehaviour
{
    public float colorDisparity = 0.2f;
    public Vector2 sizeDifference = new Vector2(-0.1f, 0.2f);

    // Start is called before the first frame update
    void Start()
    {
        // Each RGB channel shifts independently by up to ±colorDisparity, and alpha is left as it
        // is.
        GetComponent<SpriteRenderer>().color += new Color(Random.Range(-colorDisparity, colorDisparity), Random.Range(-colorDisparity, colorDisparity), Random.Range(-colorDisparity, colorDisparity), 0f);
        // Each axis changes independently, so with the defaults a scale of 1 becomes 0.9 to 1.2
        // per axis, z included.
        transform.localScale += new Vector3(Random.Range(sizeDifference.x, sizeDifference.y), Random.Range(sizeDifference.x, sizeDifference.y), Random.Range(sizeDifference.x, sizeDifference.y));
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
